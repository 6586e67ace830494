/*
 * Builds SQL text fragments for several database dialects, choosing the wording from Info.DBType
 * (MSSQL, Oracle, PostgreSQL, DB2 and others). The builder owns a set of nested helper objects,
 * and the constructor hands this instance to each of them so they all read the same connection
 * settings. One group of methods quotes literals and builds null-tolerant comparisons, row limits,
 * dates, casts and concatenations. Another group splits an existing query into its With, Select,
 * From, Where and Group By parts, using the search helpers reached through AppStartup.Ui. Most
 * methods read Info.DBType, so Info must be assigned before they are called; only MojiIns checks
 * for a null Info.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AlneNix
{
    public partial class DdlBuilder
    {

        /// <summary>
        /// Connection settings that pick the dialect for every generated fragment; null until Info
        /// is assigned.
        /// </summary>
        private DbConnectionSettings dbInfo = null;

        public DbConnectionSettings Info
        {
            get
            {
                return this.dbInfo;
            }
            set
            {
                this.dbInfo = value;
            }
        }
        // Read on use: the four stores of AppStartup build their DdlBuilder before AppStartup.Ui is set.
        private AppUtilities sqlSearch => AppStartup.Ui;

        /// <summary>
        /// The constructor passes this builder to Query explicitly, before the reflective pass in
        /// SetDDLQuerys visits the public fields.
        /// </summary>
        public DdlBuilder.QueryAnalyzer Query = new DdlBuilder.QueryAnalyzer();

        /// <summary>
        /// Each public helper field here is created by its initializer before the constructor body
        /// runs, so SetDDLQuerys finds them all populated.
        /// </summary>
        public DdlBuilder.SqlLibrary Lib = new DdlBuilder.SqlLibrary();

        public DdlBuilder.DatabaseCommands Database = new DdlBuilder.DatabaseCommands();

        public DdlBuilder.TableCollection Table = new DdlBuilder.TableCollection();

        public DdlBuilder.TableCreator TempTable = new DdlBuilder.TableCreator();

        public DdlBuilder.ViewCollection View = new DdlBuilder.ViewCollection();

        public DdlBuilder.SchemaDdl Schema = new DdlBuilder.SchemaDdl();

        public DdlBuilder.IndexDdl Index = new DdlBuilder.IndexDdl();

        public DdlBuilder.ConstraintDdl Constraint = new DdlBuilder.ConstraintDdl();

        public DdlBuilder.SequenceDdl Sequence = new DdlBuilder.SequenceDdl();

        public DdlBuilder.TriggerDdl Trigger = new DdlBuilder.TriggerDdl();

        public DdlBuilder.ColumnDdl Field = new DdlBuilder.ColumnDdl();

        public DdlBuilder.FunctionBuilder Func = new DdlBuilder.FunctionBuilder();

        public DdlBuilder.ConvertBuilder Conv = new DdlBuilder.ConvertBuilder();
        /// <summary>
        /// Clause keywords used as search targets when a query string is split into parts; the
        /// splitters search for them as whole words.
        /// </summary>
        public const string cSelect = "Select";
        public const string cUpdate = "Update";
        public const string cInsert = "Insert";
        public const string cDelete = "Delete";
        public const string cFrom = "From";
        public const string cWhere = "Where";
        public const string cSet = "Set";
        public const string cValues = "Values";
        public const string cWith = "With";
        public const string cUnion = "Union";
        public const string cExcept = "Except";
        public const string cIntersect = "Intersect";
        public const string cMinus = "Minus";
        public const string cGroupBy = "Group By";
        public const string cOrderBy = "Order By";
        public const string cHaving = "Having";
        public const string cLeftJoin = "Left Join";
        public const string cRightJoin = "Right Join";
        public const string cFullJoin = "Full Outer Join";
        public const string cInnerJoin = "Inner Join";
        public const string cCrossJoin = "Cross Join";
        public const string OnKeyword = "On";
        public const string cAnd = "and";
        public const string cOr = "or";
        public const string cBetween = "Between";
        public const string cNot = "Not";
        public const string cLimit = "Limit";
        public const string cOffset = "Offset";
        public const string ForKeyword = "For";
        public const string cCase = "Case";
        public const string cWhen = "When";
        public const string cThen = "Then";
        public const string cElse = "Else";
        public const string cEnd = "End";
        private const int DefaultLimit = 10;
        private const int OpNone = 0;
        private const int OpOne = 1;
        private const int OpTwo = 2;
        private const int OpThree = 3;
        private const int OpFour = 4;
        private const int OpFive = 5;
        private const int OpSix = 6;

        /// <summary>
        /// Order matters: Query is wired first, then SetSql runs the reflective pass that gives
        /// every SqlDialectBase field a reference to this builder.
        /// </summary>
        public DdlBuilder()
        {
            this.Query.SetSql(this);
            this.SetSql();
        }

        /// <summary>
        /// Case文の生成。主にSelect時のオプション。
        /// </summary>
        /// <param name="CaseVal">Case文に使用する値</param>
        /// <param name="WhenThens">シングルクオート省いた文を入力</param>
        public string Case(string CaseVal = "", List<string> WhenThens = null, string ElseVal = "")
        {
            // Each raw string is turned into a pair through WhenThenPair's string constructor;
            // WhenThens must be a list here, because the loop dereferences it.
            List<WhenThenPair> whentenList = new List<WhenThenPair>();
            foreach (string whenthen in WhenThens)
            {
                whentenList.Add(new WhenThenPair(whenthen));
            }
            DdlBuilder.CaseBuilder strBldr = new DdlBuilder.CaseBuilder(this, CaseVal, whentenList, ElseVal);

            return strBldr.Str;
        }

        /// <summary>
        /// A null WhenThens gives a null pair, which is passed on unchanged to the single-pair
        /// overload.
        /// </summary>
        public string Case(string CaseVal = "", string WhenThens = null, string ElseVal = "")
        {
            WhenThenPair whenthen = null;
            if (WhenThens != null)
            {
                whenthen = new WhenThenPair(WhenThens);
            }
            return this.Case(CaseVal, whenthen, ElseVal);
        }

        public string Case(string CaseVal = "", List<WhenThenPair> WhenThenList = null, string ElseVal = "")
        {
            DdlBuilder.CaseBuilder strBldr = new DdlBuilder.CaseBuilder(this, CaseVal, WhenThenList, ElseVal);

            return strBldr.Str;
        }

        /// <summary>
        /// On Oracle the THEN value is rewritten in place, so the caller's WhenThenPair object is
        /// changed. An empty quoted literal becomes a cast NULL of length 1. Any value containing a
        /// quote is cast with a length equal to its whole text, quotes included. For example,
        /// ThenVal 'ABC' has 5 characters and becomes cast('ABC' as nvarchar2(5)).
        /// </summary>
        public string Case(string CaseVal = "", WhenThenPair WhenThen = null, string ElseVal = "")
        {
            if (this.Info.DBType == TDBType.OracleType)
            {
                if (WhenThen.ThenVal == this.MojiIns(""))
                {
                    WhenThen.ThenVal = " cast(NULL as nvarchar2(1))";
                }
                else if (TextExtensions.Pos(WhenThen.ThenVal, "'", false) >= 0) //OracleはTHEN句に単なる'Str'をおくと文字長が自動で決まらない。
                {
                    WhenThen.ThenVal = " cast(" + WhenThen.ThenVal + " as nvarchar2(" + WhenThen.ThenVal.Length.ToString() + "))";
                }
                List<WhenThenPair> whentenList = new List<WhenThenPair>();
                whentenList.Add(WhenThen);
                DdlBuilder.CaseBuilder strBldr = new DdlBuilder.CaseBuilder(this, CaseVal, whentenList, ElseVal);

                return strBldr.Str;
            }
            else
            {
                List<WhenThenPair> whentenList = new List<WhenThenPair>();
                whentenList.Add(WhenThen);
                DdlBuilder.CaseBuilder strBldr = new DdlBuilder.CaseBuilder(this, CaseVal, whentenList, ElseVal);

                return strBldr.Str;
            }
        }

        /// <summary>
        /// Wraps a non-empty string in parentheses; a null or empty input gives an empty string
        /// rather than "()".
        /// </summary>
        public string Kakko(string str)
        {
            string text;
            if (TextExtensions.isNotNull(str))
            {
                text = "(" + str + ")";
            }
            else
            {
                text = "";
            }
            return text;
        }

        /// <summary>
        /// Only Oracle needs the literal converted with an explicit date format; every other
        /// dialect gets the input back unchanged.
        /// </summary>
        public string DateTimeIns(string str)
        {
            string text = str;
            if (this.Info.DBType == TDBType.OracleType)
            {
                text = "TO_Date(" + text + ",'yyyy/MM/dd hh24:mi:ss')";
            }
            return text;
        }

        public string MojiIns(string str)
        {
            return this.MojiIns(str, false);
        }

        public string QuoteValue(string str)
        {
            return this.MojiIns(str);
        }

        /// <summary>
        /// With no Info the result is an empty string, not even a pair of quotes. When
        /// AppGlobals.UseSingleQuoteOnFieldVal is on, embedded quotes are doubled. MSSQL with
        /// UseUnicode adds the N prefix unless ForceNoUnicode is set. For example, O'Neil on MSSQL
        /// with both settings on becomes N'O''Neil'. A null str concatenates as empty and yields ''
        /// or N''.
        /// </summary>
        public string MojiIns(string str, bool ForceNoUnicode = false)
        {
            string text;
            if (this.Info == null)
            {
                text = "";
            }
            else
            {
                if (TextExtensions.isNotNull(str) && GFE_UseSingleQuote())
                {
                    str = str.Replace("'", "''");
                }

                switch (this.Info.DBType)
                {
                    case TDBType.MSSQLType:
                        if (this.Info.UseUnicode && !ForceNoUnicode)
                        {
                            text = "N'" + str + "'";
                        }
                        else
                        {
                            text = "'" + str + "'";
                        }
                        break;
                    case TDBType.OracleType:
                    case TDBType.MDBType:
                    case TDBType.DB2Type:
                    case TDBType.UnKnownDBType:
                    default:
                        text = "'" + str + "'";
                        break;
                }
            }
            return text;
        }

        private static bool GFE_UseSingleQuote()
        {
            return AppGlobals.UseSingleQuoteOnFieldVal;
        }

        /// <summary>
        /// Only Oracle text longer than 1000 characters is split. The loop relies on CutStr
        /// shortening str through the ref argument on each pass. Each piece is quoted separately,
        /// wrapped in TO_CLOB and joined with ||. For example, if CutStr removes 1000 characters
        /// per call, a 2500-character value yields three TO_CLOB terms.
        /// </summary>
        public string MojiInsLarge(string str)
        {
            if (this.Info.DBType == TDBType.OracleType && TextExtensions.isNotNull(str) && str.Length > 1000)
            {
                string text = "";
                while (TextExtensions.isNotNull(str))
                {
                    string str2 = this.sqlSearch.CutStr(1000, ref str);
                    text = this.sqlSearch.BetweenAddStr("||", text, "TO_CLOB(" + this.MojiIns(str2) + ")");
                }
                return text;
            }
            return this.MojiIns(str);
        }

        /// <summary>
        /// String and date values are always quoted, with a null becoming ''. A DBNull also becomes
        /// '', because its ToString is empty. CLOB values go through MojiInsLarge. Every other
        /// field type is emitted unquoted: null or DBNull becomes 0, and a value such as 42 becomes
        /// the text 42.
        /// </summary>
        public string Literal(AppGlobals.TFieldType ft, object val)
        {
            string str = "";
            if (TextExtensions.In(ft, new object[]
            {
                AppGlobals.TFieldType.ftString,
                AppGlobals.TFieldType.ftDateTime
            }))
            {
                if (val == null)
                {
                    str = "";
                }
                else
                {
                    str = val.ToString();
                }
                str = this.MojiIns(str);
                // On Oracle a date literal is additionally wrapped in TO_Date, so the value string
                // must match the yyyy/MM/dd hh24:mi:ss format.
                if (this.Info.DBType == TDBType.OracleType && ft == AppGlobals.TFieldType.ftDateTime)
                {
                    str = this.DateTimeIns(str);
                }
            }
            else
            {
                if (TextExtensions.In(ft, new object[]
                {
                    AppGlobals.TFieldType.ftCLOB
                }))
                {
                    if (val == null)
                    {
                        str = "";
                    }
                    else
                    {
                        str = val.ToString();
                    }
                    str = this.MojiInsLarge(str);
                }
                else
                {
                    if (val == null || val is DBNull)
                    {
                        str = "0";
                    }
                    else
                    {
                        str = val.ToString();
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// A negative number is put in parentheses so its minus sign does not meet an operator
        /// written before it; for example, -5 gives (-5) while 5 stays 5.
        /// </summary>
        public string KakkoF(decimal v)
        {
            string text;
            if (v < 0m)
            {
                text = "(" + this.sqlSearch.ConvS(v, false) + ")";
            }
            else
            {
                text = this.sqlSearch.ConvS(v, false);
            }
            return text;
        }

        /// <summary>
        /// Each dialect currently gets the same Upper or Lower call. A ChgCase value other than
        /// these two yields an empty string.
        /// </summary>
        public string ChangeCase(string FieldStr, TSQLChangeCase ChgCase)
        {
            string text = "";
            switch (ChgCase)
            {
                case TSQLChangeCase.UpperCase:
                    switch (this.Info.DBType)
                    {
                        default:
                            text = "Upper(" + FieldStr + ")";
                            break;
                    }
                    break;
                case TSQLChangeCase.LowerCase:
                    switch (this.Info.DBType)
                    {
                        default:
                            text = "Lower(" + FieldStr + ")";
                            break;
                    }
                    break;
            }
            return text;
        }

        public string UpperCase(string FieldStr)
        {
            return this.ChangeCase(FieldStr, TSQLChangeCase.UpperCase);
        }

        public string LowerCase(string FieldStr)
        {
            return this.ChangeCase(FieldStr, TSQLChangeCase.LowerCase);
        }

        public string Cast(string Field, string FieldType)
        {
            return this.Conv.Cast(Field, FieldType);
        }

        public string Cast(string Field, FieldDef field)
        {
            return this.Conv.Cast(Field, field);
        }

        /// <summary>
        /// Oracle converts with to_nchar and ignores KetaMax. Other dialects cast through Conv to
        /// nvarchar, or to nvarchar(max) when KetaMax is set.
        /// </summary>
        public string Cast(string Field, bool KetaMax = false)
        {
            string text;
            if (this.Info.DBType == TDBType.OracleType)
            {
                text = "to_nchar(" + Field + ")";
            }
            else
            {
                if (KetaMax)
                {
                    text = "nvarchar(max)";
                }
                else
                {
                    text = "nvarchar";
                }
                text = this.Conv.Cast(Field, text);
            }
            return text;
        }

        /// <summary>
        /// Quotes the value like MojiIns, then on Oracle wraps the literal in to_nchar so it is
        /// typed as national character text.
        /// </summary>
        public string MojiIns_Cast9(string str)
        {
            string text = this.MojiIns(str);
            if (this.Info.DBType == TDBType.OracleType)
            {
                text = "to_nchar(" + text + ")";
            }
            return text;
        }

        public string StrToInt(string Field)
        {
            return this.Conv.StrToInt(Field);
        }

        public string IntToStr(string Field, int VarcharLen = 0)
        {
            return this.Conv.IntToStr(Field, VarcharLen);
        }

        public string ConstToVarcharField(string ConstVal, int VarcharLength = 52)
        {
            return this.Conv.ConstToVarcharField(ConstVal, VarcharLength);
        }

        /// <summary>
        /// Positions are 1-based, as in SQL. An empty field, a start of 0 or less, or a length of 0
        /// or less gives an empty string. For example, Substr("CODE", 2, 3) on MSSQL gives
        /// SubString(CODE,2,3), and on Oracle it gives SubStr(CODE,2,3).
        /// </summary>
        public string Substr(string FieldStr, int CopyStartPos, int CopyLength)
        {
            string result = "";
            string str = "";
            if (TextExtensions.isNull(FieldStr))
            {
                return result;
            }
            if (CopyStartPos <= 0)
            {
                return result;
            }
            if (CopyLength <= 0)
            {
                return result;
            }
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                    str = "SubString";
                    break;
                case TDBType.OracleType:
                case TDBType.DB2Type:
                    str = "SubStr";
                    break;
            }
            result = str + "(" + FieldStr + "," + CopyStartPos.ToString() + "," + CopyLength.ToString() + ")";
            return result;
        }

        public string CopyStr(string FieldStr, int CopyStartPos, int CopyLength)
        {
            return this.Substr(FieldStr, CopyStartPos, CopyLength);
        }

        public string Len(string FieldStr)
        {
            return this.Func.Len(FieldStr);
        }

        /// <summary>
        /// Returns the string concatenation operator: + on MSSQL and || on Oracle, PostgreSQL and
        /// DB2. Any other dialect gets an empty string.
        /// </summary>
        public string Joint()
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                    result = "+";
                    break;
                case TDBType.OracleType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    result = "||";
                    break;
            }
            return result;
        }

        public string Joint(string firstStr, string secondStr)
        {
            return firstStr + this.Joint() + secondStr;
        }

        /// <summary>
        /// BetweenStr places the operator between consecutive items. A null list gives an empty
        /// string.
        /// </summary>
        public string Joint(List<string> strList)
        {
            string text = "";
            if (strList != null)
            {
                foreach (string str in strList)
                {
                    text = TextExtensions.BetweenStr(text, this.Joint(), str);
                }
            }
            return text;
        }

        /// <summary>
        /// Only DB2 is rewritten. The outer parentheses are removed, then the expression is split
        /// at a / that lies outside parentheses. If both the numerator and the denominator are
        /// non-empty, they are rebuilt through _Waru; otherwise, and on every other dialect, the
        /// input is returned unchanged.
        /// </summary>
        public string Waru(string CalcStr)
        {
            string result;
            string text = "";
            string text2 = "";
            result = CalcStr;
            if (this.Info.DBType == TDBType.DB2Type)
            {
                AppStartup.Ui.DivideStrAtKeyStr("/", AppStartup.Ui.DelKakko(CalcStr), out text, out text2, new TSQLSearchPosOptions[]
                {
                    TSQLSearchPosOptions.OpExceptKakko
                }, TDivideStrOpt.OpExceptKey);
                if (!TextExtensions.isNull(text) && !TextExtensions.isNull(text2))
                {
                    result = this._Waru(text, text2);
                }
                else
                {
                    result = CalcStr;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only when every character is a digit or a period. An empty string returns
        /// true, while a sign or space returns false, so "12.5" is true and "-1" is false.
        /// </summary>
        private bool IsNumeric(string jgw)
        {
            bool result = true;
            string[] array = new string[]
            {
                ".",
                "0",
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9"
            };
            string text = jgw;
            for (int i = 0; i < text.Length; i++)
            {
                if (!TextExtensions.In(text[i].ToString(), array))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits text around an unbalanced open or close character; only the first character of
        /// jgy and jgz is used. Defaults are "", the untrimmed input and "". These are returned
        /// when the trimmed text is empty or a key is empty.
        /// </summary>
        private void SplitAtBalancedKey(string jgx, string jgy, string jgz, ref string jha, ref string jhb, ref string jhc)
        {
            int num;
            int[] array = new int[11];
            jha = "";
            jhb = jgx;
            jhc = "";
            jgx = jgx.Trim();
            if (TextExtensions.isNull(jgx))
            {
                return;
            }
            if (jgy.Length <= 0 || jgz.Length <= 0)
            {
                return;
            }
            int i = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            int left;
            int right;
            // Slots 1 to 10 of the array record where each nesting depth was last opened.
            num = 1;
            for (; num <= 10;)
            {
                array[num] = 0;
                num++;
            }
            right = 0;
            left = 0;
            num = 1;
            // The scan starts at index 1, so a key character in the first position is not counted.
            // Depth is opens minus closes. When the depth rises, its position is stored. When it
            // falls to -1, that close position is kept and the scan stops.
            for (; num < jgx.Length; )
            {
                if (jgx[num] == jgy[0])
                {
                    left++;
                }
                if (jgx[num] == jgz[0])
                {
                    right++;
                }
                i = left - right;
                if (num3 != i)
                {
                    if (0 < i && num3 < i)
                    {
                        array[i] = num;
                    }
                    if (i == -1)
                    {
                        num4 = num;
                        break;
                    }
                    num3 = i;
                }
                num++;
            }
            // A balanced string returns whole, in jhb.
            if (i == 0)
            {
                jha = "";
                jhb = jgx;
                jhc = "";
                return;
            }
            // An unclosed opener splits at the last opening recorded for the final depth. For
            // example, with x*(y+z and "(" ")", the opener sits at index 2, so jha takes positions
            // 0..2 and jhb takes 3 onward.
            if (0 < i)
            {
                num2 = array[i];
                jha = TextExtensions.SubstringPos(jgx, 0, num2);
                jhb = TextExtensions.SubstringPos(jgx, num2 + 1, jgx.Length);
                jhc = "";
                return;
            }
            // An extra closer splits around it. For a)b the closer is at index 1, so jhb takes
            // positions 0..0 and jhc takes 1 onward.
            if (i == -1)
            {
                jha = "";
                jhb = TextExtensions.SubstringPos(jgx, 0, num4 - 1);
                jhc = TextExtensions.SubstringPos(jgx, num4, jgx.Length);
                return;
            }
        }


        /// <summary>
        /// On DB2 each side is parsed by the shared CalcExpressionParser.Instance and rebuilt by
        /// CastFieldsToDecimal before the / is placed between them. Other dialects just join the
        /// two sides with /.
        /// </summary>
        public string _Waru(string Bunsi, string Bunbo)
        {
            if (this.Info.DBType == TDBType.DB2Type)
            {
                //DECIMAL型は丸められてしまうので。以下の対処を行っている。
                List<TCalc> str1 = DdlBuilder.CalcExpressionParser.Instance.ParseCalcExpression(Bunsi);
                Bunsi = this.CastFieldsToDecimal(str1);
                List<TCalc> str2 = DdlBuilder.CalcExpressionParser.Instance.ParseCalcExpression(Bunbo);
                Bunbo = this.CastFieldsToDecimal(str2);
            }
            return Bunsi + "/" + Bunbo;
        }

        /// <summary>
        /// In SQL a &lt;&gt; test against NULL is unknown, so the extra is null branch keeps rows
        /// whose field is NULL. For example, A and 'x' give (A&lt;&gt;'x' or A is null).
        /// </summary>
        public string NotEqOrNull(string Field, string value)
        {
            string str = "";
            str = Field + "<>" + value;
            string result = "(" + str + " or " + Field + " is null)";
            return result;
        }

        /// <summary>
        /// Also true when the compared value itself is NULL, so a null parameter or column on
        /// either side counts as not equal.
        /// </summary>
        public string NotEqOrNullW(string Field, string value)
        {
            string str = "";
            str = Field + "<>" + value;
            string result = "(" + str + " or " + Field + " is null or " + value + " is null)";
            return result;
        }

        /// <summary>
        /// Keeps NULL fields, which a plain not in would drop.
        /// </summary>
        public string NotInOrNull(string Field, string value)
        {
            string str = "";
            str = Field + " not in(" + value + ")";
            string result = "(" + str + " or " + Field + " is null)";
            return result;
        }

        /// <summary>
        /// True when the values differ or when exactly one side is NULL. When both sides are NULL,
        /// every branch is false or unknown, so the pair counts as equal.
        /// </summary>
        public string NotEqHikaku(string Field, string value)
        {
            string str = "";
            str = Field + "<>" + value;
            string result = "(" + str + " or ((" + Field + " is null and " + value + " is not null) or (" + Field + " is not null and " + value + " is null)))";
            return result;
        }

        /// <summary>
        /// Outside Oracle an empty string counts as missing too, so the test is Field='' or Field
        /// is null. On Oracle only is Null is emitted, because Oracle stores '' as NULL. Dialects
        /// not listed get an empty string.
        /// </summary>
        public string IsNull(string Field, bool ForceNoUnicode = false)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    result = " (" + Field + "=" + this.MojiIns("", ForceNoUnicode) + " or " + Field + " is null) ";
                    break;
                case TDBType.OracleType:
                    result = " (" + Field + " is Null) ";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Treats zero the same as NULL, for numeric columns.
        /// </summary>
        public string IsNull0(string Field)
        {
            return " (" + Field + "=0 or " + Field + " is null) ";
        }

        public string IsNotNull0(string Field)
        {
            return " " + Field + " is not Null ";
        }

        /// <summary>
        /// Outside Oracle the CASE reuses IsNull, so an empty string is replaced by DefVal as well
        /// as NULL. Oracle uses nvl, which replaces only NULL; there '' is already NULL.
        /// </summary>
        public string NullFunc(string Field, string DefVal)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    result = " (case when " + this.IsNull(Field, false) + " then " + DefVal + " else " + Field + " end) ";
                    break;
                case TDBType.OracleType:
                    result = " nvl(" + Field + "," + DefVal + ") ";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Tests only is Null, with no comparison to '', so it suits numeric columns.
        /// </summary>
        public string NullFuncNum(string Field, string DefVal)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    result = " (case when  " + Field + " is Null  then " + DefVal + " else " + Field + " end) ";
                    break;
                case TDBType.OracleType:
                    result = " nvl(" + Field + "," + DefVal + ") ";
                    break;
            }
            return result;
        }

        public string NullFunc0(string Field)
        {
            return this.NullFuncNum(Field, "0");
        }

        /// <summary>
        /// The default passes through KakkoF. For example, on Oracle -5 gives nvl(F,(-5)).
        /// </summary>
        public string NullFuncDefNum(string Field, decimal DefNum)
        {
            return this.NullFuncNum(Field, this.KakkoF(DefNum));
        }

        public string NullFuncDefNumField(string NumField, string DefNumField)
        {
            return this.NullFuncNum(NumField, DefNumField);
        }

        /// <summary>
        /// An empty search string becomes a null-or-empty test instead of Field='', which on Oracle
        /// would never match.
        /// </summary>
        public string EqChkNull(string Field, string str)
        {
            if (TextExtensions.isNull(str))
            {
                return this.IsNull(Field, false);
            }
            return " " + Field + "=" + this.MojiIns(str) + " ";
        }

        /// <summary>
        /// Rows whose field is null or empty are kept alongside those that differ from SearchStr.
        /// </summary>
        public string NotEqStr(string Field, string SearchStr)
        {
            return "(" + Field + "<>" + this.MojiIns(SearchStr) + " or " + this.IsNull(Field, false) + ")";
        }

        /// <summary>
        /// Mirrors IsNull: outside Oracle the field must be both non-empty and not null, while on
        /// Oracle only is not Null is emitted.
        /// </summary>
        public string IsNotNull(string Field, bool ForceNoUnicode = false)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    result = " (" + Field + "<>" + this.MojiIns("", ForceNoUnicode) + " and " + Field + " is not null) ";
                    break;
                case TDBType.OracleType:
                    result = " (" + Field + " is not Null) ";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same as IsNotNull, but uses not like '' instead of &lt;&gt; ''.
        /// </summary>
        public string IsNotNullForTextVal(string Field)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    result = " (" + Field + " not like " + this.MojiIns("") + " and " + Field + " is not null) ";
                    break;
                case TDBType.OracleType:
                    result = " (" + Field + " is not null) ";
                    break;
            }
            return result;
        }

        public string NullFuncDef(string Field, string DefStr)
        {
            return this.NullFunc(Field, this.MojiIns(DefStr));
        }

        public string NullFuncDefStrField(string StrField, string DefStrField)
        {
            return this.NullFunc(StrField, DefStrField);
        }

        /// <summary>
        /// A count of 0 or less gives an empty string. The fragment belongs in a different place
        /// per dialect: ROWNUM in Where, TOP after Select, and LIMIT or FETCH FIRST at the end, so
        /// the caller must place it. For example, 10 on MSSQL gives TOP (10).
        /// </summary>
        public string LimitRowCount(int LimitRowCount)
        {
            string result = "";
            if (0 < LimitRowCount)
            {
                switch (this.Info.DBType)
                {
                    case TDBType.OracleType:
                        result = "ROWNUM<=" + LimitRowCount.ToString();
                        break;
                    case TDBType.MSSQLType:
                        result = "TOP (" + LimitRowCount.ToString() + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        result = "LIMIT " + LimitRowCount.ToString();
                        break;
                    default:
                        switch (this.Info.DBType)
                        {
                            case TDBType.DB2Type:
                                result = "FETCH FIRST " + LimitRowCount.ToString() + " ROWS ONLY";
                                break;
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Exactly one output is non-empty. On Oracle, num 5 with and gives wstr " and rownum&lt;=5
        /// " to append to a Where clause and an empty sstr. Every other dialect gets sstr " top 5 "
        /// and an empty wstr.
        /// </summary>
        public void MakeTopStr(int num, out string sstr, string and, out string wstr)
        {
            if (this.Info.DBType == TDBType.OracleType)
            {
                sstr = "";
                wstr = " " + and + " rownum<=" + num.ToString() + " ";
                return;
            }
            sstr = " top " + num.ToString() + " ";
            wstr = "";
        }

        /// <summary>
        /// Oracle and DB2 need a one-row system table to select a bare expression. MSSQL and
        /// PostgreSQL need none and get an empty string.
        /// </summary>
        public string FromDummyTbl()
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.OracleType:
                    result = "From DUAL";
                    break;
                case TDBType.DB2Type:
                    result = "From SYSIBM.SYSDUMMY1";
                    break;
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                    result = "";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Besides the comparison, null rows match, and outside Oracle empty rows match as well,
        /// because the test reuses IsNull.
        /// </summary>
        public string SmallerThan(string Field, string SearchStr, bool IncludeEq)
        {
            string str;
            if (IncludeEq)
            {
                str = "=";
            }
            else
            {
                str = "";
            }
            return "(" + Field + "<" + str + this.MojiIns(SearchStr) + " or " + this.IsNull(Field, false) + ")";
        }

        public string LargerThan(string Field, string SearchStr, bool IncludeEq)
        {
            string str;
            if (IncludeEq)
            {
                str = "=";
            }
            else
            {
                str = "";
            }
            return "(" + Field + ">" + str + this.MojiIns(SearchStr) + " or " + this.IsNull(Field, false) + ")";
        }

        /// <summary>
        /// Returns a complete statement rather than a fragment; only Oracle appends From DUAL.
        /// </summary>
        public string Now()
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.OracleType:
                    result = "Select " + this.Func.TimeStamp() + " " + this.FromDummyTbl();
                    break;
                case TDBType.MSSQLType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                case TDBType.UnKnownDBType:
                default:
                    result = "Select " + this.Func.TimeStamp();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Produces today's date as yyyymmdd text, shifted by days or months. When month is given,
        /// day is ignored. For example, Today(-1) on MSSQL gives convert(nvarchar,
        /// dateadd(day,-1,getdate()), 112). Dialects other than MSSQL and Oracle get an empty
        /// string.
        /// </summary>
        public string Today(int day = 0, int? month = null)
        {
            string result = "";
            string str = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                    if (day == 0 && month == null)
                    {
                        result = "convert(nvarchar, getdate(), 112)";
                    }
                    else
                    {
                        if (month == null)
                        {
                            str = "day," + day.ToString();
                        }
                        else
                        {
                            str = "month," + month;
                        }
                        result = "convert(nvarchar, dateadd(" + str + ",getdate()), 112)";
                    }
                    break;
                case TDBType.OracleType:
                    if (day == 0 && month == null)
                    {
                        result = " to_nchar(sysdate,'yyyymmdd') ";
                    }
                    else if (month == null)
                    {
                        result = " to_nchar(sysdate+" + day.ToString() + ",'yyyymmdd') ";
                    }
                    else
                    {
                        result = " to_nchar(add_months(sysdate," + month + "),'yyyymmdd') ";
                    }
                    break;
            }
            return result;
        }

        public string Today_Date()
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                    result = "getdate()";
                    break;
                case TDBType.OracleType:
                    result = "sysdate";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only MSSQL produces text, reading dt as yyyymmdd (style 112). Oracle and every other
        /// dialect get an empty string.
        /// </summary>
        public string ToDate(string dt)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                    result = "convert(date , " + dt + ",112)";
                    break;
                case TDBType.OracleType:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Counts days from dt1 to dt2 (dt2 minus dt1). On MSSQL both arguments are read as
        /// yyyymmdd text.
        /// </summary>
        public string DateSa(string dt1, string dt2)
        {
            string result = "";
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                    result = "datediff(day,convert(date , " + dt1 + ",112),convert(date , " + dt2 + ",112))";
                    break;
                case TDBType.OracleType:
                    result = " (to_Date(" + dt2 + ") -  (to_Date(" + dt1 + "))) ";
                    break;
            }
            return result;
        }

        /// <summary>
        /// A null or empty field is returned as given. Dialects other than MSSQL and Oracle get an
        /// empty string.
        /// </summary>
        public string SQLLen(string FieldStr)
        {
            string result = "";
            if (TextExtensions.isNull(FieldStr))
            {
                return FieldStr;
            }
            switch (this.Info.DBType)
            {
                case TDBType.MSSQLType:
                    result = "Len(" + FieldStr + ")";
                    break;
                case TDBType.OracleType:
                    result = "Length(" + FieldStr + ")";
                    break;
            }
            return result;
        }

        public void SetSql()
        {
            this.SetDDLQuerys();
        }

        /// <summary>
        /// Walks every public field by reflection. Each field holding a SqlDialectBase receives
        /// this builder through SetSql, and the value is then written back into the field.
        /// Constants and other fields fail the type test and are skipped.
        /// </summary>
        public void SetDDLQuerys()
        {
            FieldInfo[] array = this.GetType().GetFields();
            for (int i = 0; i < array.Length; i++)
            {
                FieldInfo fieldInfo = array[i];
                if (fieldInfo.GetValue(this) is DdlBuilder.SqlDialectBase)
                {
                    DdlBuilder.SqlDialectBase dialect = (DdlBuilder.SqlDialectBase)fieldInfo.GetValue(this);
                    dialect.SetSql(this);
                    fieldInfo.SetValue(this, dialect);
                }
            }
        }

        /// <summary>
        /// A With clause is recognized only when it appears outside parentheses before the first
        /// Select. The text between them is returned, trimmed, and RestStr starts at that Select.
        /// Otherwise the result is empty and RestStr is the whole query. For example, With a as
        /// (...) Select * From a with IncludeWith false returns a as (...).
        /// </summary>
        public string GetWithStr(string QuerySQLStr, bool IncludeWith, out string RestStr)
        {
            string str = "";
            RestStr = QuerySQLStr;
            int num = this.sqlSearch.SQLSearchPos(DdlBuilder.cWith, QuerySQLStr, 0, new TSQLSearchPosOptions[]
            {
                TSQLSearchPosOptions.OpWordSearch,
                TSQLSearchPosOptions.OpExceptKakko
            });
            int num2 = this.sqlSearch.SQLSearchPos(DdlBuilder.cSelect, QuerySQLStr, 0, new TSQLSearchPosOptions[]
            {
                TSQLSearchPosOptions.OpWordSearch,
                TSQLSearchPosOptions.OpExceptKakko
            });
            if (-1 < num && num < num2)
            {
                int start = num;
                if (!IncludeWith)
                {
                    start = num + DdlBuilder.cWith.Length;
                }
                str = TextExtensions.SubstringPos(QuerySQLStr, start, num2 - 1).Trim();
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, num2, QuerySQLStr.Length).Trim();
            }
            return str;
        }

        /// <summary>
        /// Runs of spaces are squeezed first, so RestStr comes from the normalized text, not from
        /// QuerySQLStr as passed in. The select list ends at the first From outside subqueries; if
        /// there is no From, it runs to the end.
        /// </summary>
        public string GetSelectStr(string QuerySQLStr, bool IncludeSelect, out string RestStr)
        {
            string text = "";
            QuerySQLStr = this.sqlSearch.DelSQLSpc(QuerySQLStr);
            RestStr = QuerySQLStr;
            int i;
            int end;
            int num = 0;
            int val1 = QuerySQLStr.Length;
            i = this.sqlSearch.SQLSearchPos(cSelect, QuerySQLStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
            end = this.sqlSearch.SQLSearchPos(cFrom, QuerySQLStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptSubQuery });
            if (end < val1 && 0 <= end)
            {
                val1 = end;
            }
            // With no Select keyword, num stays 0, so the text from the start up to From is
            // returned.
            if (i == -1)
            {
                if (-1 == this.sqlSearch.SQLSearchPos(DdlBuilder.cFrom, QuerySQLStr, 0, new TSQLSearchPosOptions[]
                {
                    TSQLSearchPosOptions.OpWordSearch,
                    TSQLSearchPosOptions.OpExceptSubQuery
                }))
                {
                    num = 0;
                }
            }
            else if (IncludeSelect)
            {
                num = i;
            }
            else
            {
                num = i + DdlBuilder.cSelect.Length;
            }
            if (0 <= num)
            {
                // Stepping back one when a From was found makes RestStr begin at From. For
                // example, Select a, b From t with IncludeSelect false returns a, b and RestStr
                // From t.
                if (val1 < QuerySQLStr.Length)
                {
                    val1--;
                }
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, val1 + 1, QuerySQLStr.Length);
                text = TextExtensions.SubstringPos(QuerySQLStr, num, val1);
                text = text.Trim();
            }
            return text;
        }

        /// <summary>
        /// Convenience overload that discards the remainder.
        /// </summary>
        public string GetSelectStr(string QuerySQLStr, bool IncludeSelect)
        {
            string empty;
            return this.GetSelectStr(QuerySQLStr, IncludeSelect, out empty);
        }

        public string GetFromStr(string QuerySQLStr, bool IncludeFrom, out string RestStr)
        {
            string str = "";
            RestStr = QuerySQLStr;
            string text = "";
            int num = this.sqlSearch.SQLSearchPos(DdlBuilder.cFrom, QuerySQLStr, 0, new TSQLSearchPosOptions[]
            {
                TSQLSearchPosOptions.OpWordSearch,
                TSQLSearchPosOptions.OpExceptSubQuery
            });
            if (0 <= num)
            {
                // Finds the first of the clause keywords that can follow From, searching from the
                // From position and skipping text in parentheses.
                int num2 = this.sqlSearch.SQLAraaySearchPos(new string[]
                {
                    DdlBuilder.cWhere,
                    DdlBuilder.cGroupBy,
                    DdlBuilder.cHaving,
                    DdlBuilder.cOrderBy,
                    DdlBuilder.cUnion,
                    DdlBuilder.cIntersect,
                    DdlBuilder.cExcept,
                    DdlBuilder.cMinus,
                    DdlBuilder.cLimit,
                    DdlBuilder.cOffset,
                    DdlBuilder.ForKeyword
                }, QuerySQLStr, num, new TSQLSearchPosOptions[]
                {
                    TSQLSearchPosOptions.OpWordSearch,
                    TSQLSearchPosOptions.OpExceptKakko
                }, true, ref text);
                if (-1 == num2)
                {
                    // With no terminating keyword, the end bound is set past the end of the text,
                    // so the From part runs to the end and RestStr is empty.
                    num2 = QuerySQLStr.Length + 999;
                }
                int start = num;
                if (!IncludeFrom)
                {
                    start = num + DdlBuilder.cFrom.Length;
                }
                str = TextExtensions.SubstringPos(QuerySQLStr, start, num2 - 1).Trim();
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, num2, QuerySQLStr.Length).Trim();
            }
            return str;
        }

        public string GetFromStr(string QuerySQLStr, bool IncludeFrom)
        {
            string empty;
            return this.GetFromStr(QuerySQLStr, IncludeFrom, out empty);
        }

        public string GetWhereStr(string QuerySQLStr, bool IncludeWhere, out string RestStr)
        {
            string str;
            int num;
            int num2;
            string text = "";
            str = "";
            RestStr = QuerySQLStr;
            num = this.sqlSearch.SQLSearchPos(DdlBuilder.cWhere, QuerySQLStr, 0, new TSQLSearchPosOptions[]
            {
                TSQLSearchPosOptions.OpWordSearch,
                TSQLSearchPosOptions.OpExceptSubQuery
            });
            if (0 <= num)
            {
                // The Where part ends at the first Union, Group By, Having, Order By, LIMIT,
                // OFFSET or FOR found after Where outside subqueries.
                num2 = this.sqlSearch.SQLAraaySearchPos(new string[]
                {
                    DdlBuilder.cUnion,
                    DdlBuilder.cGroupBy,
                    DdlBuilder.cHaving,
                    DdlBuilder.cOrderBy,
                    "LIMIT",
                    "OFFSET",
                    "FOR"
                }, QuerySQLStr, num, new TSQLSearchPosOptions[]
                {
                    TSQLSearchPosOptions.OpWordSearch,
                    TSQLSearchPosOptions.OpExceptSubQuery
                }, true, ref text);
                if (num2 == -1)
                {
                    num2 = QuerySQLStr.Length;
                }
                else
                {
                    // Stepping back one character ends the Where text just before the terminating
                    // keyword. RestStr then starts at that same position and is left untrimmed
                    // here.
                    num2--;
                }
                if (IncludeWhere)
                {
                    str = TextExtensions.SubstringPos(QuerySQLStr, num, num2);
                }
                else
                {
                    str = TextExtensions.SubstringPos(QuerySQLStr, num + DdlBuilder.cWhere.Length, num2);
                }
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, num2, QuerySQLStr.Length);
                str = str.Trim();
            }
            return str;
        }

        /// <summary>
        /// Convenience overload that discards the remainder and by default leaves out the Where
        /// keyword.
        /// </summary>
        public string GetWhereStr(string QuerySQLStr, bool IncludeWhere = false)
        {
            string text = "";
            string result = this.GetWhereStr(QuerySQLStr, IncludeWhere, out text);
            return result;
        }

        /// <summary>
        /// Works like GetFromStr: it returns the Group By part up to the next Having, Order By, set
        /// operator, Limit, Offset or For outside subqueries, trimmed. RestStr begins at that
        /// keyword, and both stay empty or unchanged when no Group By exists.
        /// </summary>
        public string GetGroupByStr(string QuerySQLStr, bool IncludeGroupBy, out string RestStr)
        {
            string str = "";
            RestStr = QuerySQLStr;
            string text = "";
            int num = this.sqlSearch.SQLSearchPos(DdlBuilder.cGroupBy, QuerySQLStr, 0, new TSQLSearchPosOptions[]
            {
                TSQLSearchPosOptions.OpWordSearch,
                TSQLSearchPosOptions.OpExceptSubQuery
            });
            if (0 <= num)
            {
                int num2 = this.sqlSearch.SQLAraaySearchPos(new string[]
                {
                    DdlBuilder.cHaving,
                    DdlBuilder.cOrderBy,
                    DdlBuilder.cUnion,
                    DdlBuilder.cIntersect,
                    DdlBuilder.cExcept,
                    DdlBuilder.cMinus,
                    DdlBuilder.cLimit,
                    DdlBuilder.cOffset,
                    DdlBuilder.ForKeyword
                }, QuerySQLStr, num, new TSQLSearchPosOptions[]
                {
                    TSQLSearchPosOptions.OpWordSearch,
                    TSQLSearchPosOptions.OpExceptSubQuery
                }, true, ref text);
                // Same end-of-text bound as in GetFromStr when nothing follows the Group By list.
                if (-1 == num2)
                {
                    num2 = QuerySQLStr.Length + 999;
                }
                int start = num;
                if (!IncludeGroupBy)
                {
                    // The start skips cGroupBy.Length characters, so the keyword itself is cut
                    // off. The text is trimmed afterwards.
                    start = num + DdlBuilder.cGroupBy.Length;
                }
                str = TextExtensions.SubstringPos(QuerySQLStr, start, num2 - 1).Trim();
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, num2, QuerySQLStr.Length).Trim();
            }
            return str;
        }
    }
}
