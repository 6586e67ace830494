/*
 * Parses SQL text into an object model of clauses, tables and fields. SelectStatement normalizes a
 * query and cuts it into With, Select, From, Where, Group By, Having, set-operator and Order By
 * parts, then feeds the Select, From and Where parts to SelectClause, FromClause and WhereClause.
 * FromClause splits its text into SqlTable2 entries, one per comma item or join step, and
 * SelectClause splits its text into SqlField entries. When a JournalSchema is given, each select
 * field is linked to its table's definition and "*" is expanded into the defined fields, which
 * needs the From part analyzed before the Select part. Insert, Update and Delete statements only
 * hold their text and keyword.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace AlneNix
{
	public partial class SqlGenerator
	{
		//SQLの基本クラス
		public partial class SqlStatementBase
		{
			protected AppUtilities UL = AppGlobals.UL;	//共通的な処理をまとめたクラス
			/// <summary>
			/// Virtual so SelectStatement can split the text into parts on every assignment; at
			/// this level it only stores and returns the text.
			/// </summary>
			public virtual string QueryStr {
				get {
					return _queryStr;
				}
				set {
					_queryStr = value;
				}
			}
		}

		//SELECTクラス
		public class SelectStatement : SqlStatementBase
		{
			/// <summary>
			/// Analyze creates these on first use and later clears and reuses the same instances.
			/// </summary>
			public SqlGenerator.SelectClause Select;
			public SqlGenerator.FromClause From;
			public SqlGenerator.WhereClause Where;

			public string _withstr; //With文
			/// <summary>
			/// All parts are filled together by the QueryStr setter; the Str properties below read
			/// and write them one at a time but don't re-run clause analysis.
			/// </summary>
			private string selectPart;
			private string fromPart;	//From文
			private string wherePart;	//Where文
			private string groupByPart;	//GroupBy文
			private string havingPart;	//Having文
			private string setOperatorsPart;//集合演算子
			private string orderByPart;	//OrderBy文
			private string remainderText;
			
			/// <summary>
			/// Analyze runs after the base constructor, so the parts and the three clause objects
			/// are ready once construction ends.
			/// </summary>
			public SelectStatement(SqlGenerator Sql, string querystr) : base(Sql, querystr) 
			{
				Analyze(querystr);
			}
			public SelectStatement(SqlGenerator Sql, string querystr, JournalSchema teigi)
				: base(Sql, querystr, teigi) {
				Analyze(querystr);
			}
			/// <summary>
			/// Besides the base, pushes the schema into the From tables so their TeigiTable lookups
			/// use it; select fields already linked are only re-linked when AnalyzeSelect or
			/// SetTeigiField runs again.
			/// </summary>
			public override void SetTeigi(JournalSchema teigi) {
				base.SetTeigi(teigi);
				if (From != null) From.SetTeigi(teigi);
			}

			/// <summary>
			/// The order matters: setting QueryStr fills the parts, AnalyzeFrom must come before
			/// AnalyzeSelect because field linking in SetTeigiField reads From.SqlTables, and Where
			/// has no dependency on either.
			/// </summary>
			public override void Analyze(string querystr) {
				QueryStr = querystr;			
				AnalyzeFrom();
				AnalyzeSelect();				
				AnalyzeWhere();
			}
			
			/// <summary>
			/// After a change through SelectStr, call this to re-parse; with an empty select part
			/// the clause is just left cleared and no linking happens.
			/// </summary>
			public void AnalyzeSelect() {
				if(Select == null) {
					Select = new SelectClause();
				} else {
					Select.Clear();
				}
				if(!TextExtensions.isNull(selectPart)) {
					Select.Analyze(selectPart);
					SetTeigiField();
				}
			}
			/// <summary>
			/// The schema is handed to From before parsing, so each SqlTable2 created while parsing
			/// gets the definition source.
			/// </summary>
			public void AnalyzeFrom() {
				if(From == null) {
					From = new FromClause();
				} else {
					From.Clear();
				}
				if(_teigi != null) From.SetTeigi(_teigi);
				if(!TextExtensions.isNull(fromPart)) {
					From.Analyze(fromPart);
				}
			}
			public void AnalyzeWhere() {
				if(Where == null) {
					Where = new WhereClause();
				} else {
					Where.Clear();
				}
				if(!TextExtensions.isNull(wherePart)) {
					Where.Analyze(wherePart);
				}
			}

			//テーブル定義を設定
			public void SetTeigiField() {
				//テーブル定義を取得
				if(From != null && From.SqlTables != null && 0 < From.SqlTables.Count) {
					// Links every select field to the first From table that has a definition and
					// matches it; fields with no match keep whatever TeigiField they had.
					if(Select != null && 0 < Select.SqlFields.Count) {
						//表示フィールドごと
						for(int n=0; n<Select.SqlFields.Count; n++) {
							SqlField fld = Select.SqlFields[n];
							// The match test reads (field alias set and equal to this table's
							// alias) or (no field alias and exactly one table), since && binds
							// tighter than ||; the breaks stop at the first matching table.
							foreach(SqlTable2 tbl in From.SqlTables) {
								//テーブル定義
								if(tbl.TeigiTable != null) {
									//テーブルエイリアスが一致、またはエイリアスなしでテーブルが1つ
									if(TextExtensions.isNotNull(fld.TableAliasName) && fld.TableAliasName == tbl.TableAliasName || TextExtensions.isNull(fld.TableAliasName) && From.SqlTables.Count == 1) {
										//「*」ならテーブルのすべてのフィールド
										if(fld.FieldName == "*") {
											// A "*" entry is replaced in place by one new field
											// per defined field of the table; if the definition
											// has no fields the "*" entry stays as it is.
											List<SqlField> fields = new List<SqlField>();
											foreach(FieldDef tf in tbl.TeigiTable.Fields) {
												SqlField sf = new SqlField(tf.Name);
												sf.TeigiField = tf;
												sf.SqlTable = tbl;
												fields.Add(sf);
											}
											if(0 < fields.Count) {
												Select.SqlFields.RemoveAt(n);
												for(int m=0; m < fields.Count; m++) {
													Select.SqlFields.Insert(n + m, fields[m]);
												}
												// Moves n onto the last inserted field so the loop
												// continues with the original next field. Example:
												// [a, *, b] with three defined fields becomes [a, x,
												// y, z, b]; n goes from 1 to 3, and the loop step
												// reaches b at 4.
												n = n + (fields.Count - 1);
											}
											//フィールド定義はしないのでbreak
											break;
										} else {
											//フィールド定義
											fld.TeigiField = tbl.TeigiTable.GetField(fld.FieldName);
											// Once SqlTable is set, the field's TableAliasName and
											// TableName are read from this table.
											fld.SqlTable = tbl;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			//Sqlの元の文字列
			public override string QueryStr {
				// When no text is stored, it is rebuilt from the select, from and where parts
				// only; the other parts are not included.
				get {
					if(TextExtensions.isNull(_queryStr)) {
						_queryStr = UL.BetweenAddStr(" ", selectPart, fromPart, wherePart);
					}
					return _queryStr; 
				}
				set {
					// Each part is cut from the normalized text by its own extraction call with
					// true; every call overwrites rest, so only the rest from the Order By
					// extraction is kept in remainderText.
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					_queryStr = s;
					string rest;
					_withstr = SQL.GetWithStr(_queryStr, true, out rest);
					selectPart = SQL.GetSelectStr(_queryStr, true, out rest);
					fromPart = SQL.GetFromStr(_queryStr, true, out rest);
					wherePart = SQL.GetWhereStr(_queryStr, true, out rest);
					groupByPart = SQL.GetGroupByStr(_queryStr, true, out rest);
					havingPart = SQL.GetHavingStr(_queryStr, true, out rest);
					setOperatorsPart = SQL.GetSetOperatorsStr(_queryStr, true, out rest);
					orderByPart = SQL.GetOrderByStr(_queryStr, true, out rest);
					remainderText = rest;
				}
			}
			
			public string WithStr {
				get {
					// When the part is empty, the getter retries extraction from the stored query
					// text, passing false instead of the setter's true; the Select, From and Where
					// getters below follow the same pattern.
					if(TextExtensions.isNull(_withstr)) {
						if(!TextExtensions.isNull(_queryStr)) {
							string rest;
							_withstr = SQL.GetWithStr(_queryStr, false, out rest);
						}
					}
					return _withstr;
				}
				set {
					string s = value.Trim();
					// The setters only normalize and store the part; Select, From and Where are
					// not updated until the matching Analyze method is called.
					s = UL.DelSQLSpc(s);
					_withstr = s;
				}
			}
			public string SelectStr {
				get {
					if(TextExtensions.isNull(selectPart)) {
						if(!TextExtensions.isNull(_queryStr)) {
							string rest;
							selectPart = SQL.GetSelectStr(_queryStr, false, out rest);
						}
					}
					return selectPart;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					selectPart = s;
				}
			}
			public List<SqlField> SelectFields {
				get {
					// Returns the clause's own list, so edits to it change the statement's fields.
					return Select.SqlFields;
				}
			}
			public List<FieldDef> SelectTeigiFields {
				get {
					// Gives one FieldDef per select field, with placeholders for fields not linked
					// to a definition.
					if(Select == null && !TextExtensions.isNull(selectPart)) {
						Select = new SelectClause(selectPart);
					}
					return Select.TeigiFields;
				}
			}
			public string FromStr {
				get {
					if(TextExtensions.isNull(fromPart)) {
						if(!TextExtensions.isNull(_queryStr)) {
							string rest;
							fromPart = SQL.GetFromStr(_queryStr, false, out rest);
						}
					}
					return fromPart;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					fromPart = s;
				}
			}
			public List<SqlTable2> FromTables {
				get {
					// A FromClause built here is given no schema, so its tables' TeigiTable is
					// null.
					if(From.SqlTables == null && !TextExtensions.isNull(fromPart)) {
						From = new FromClause(fromPart);
					}
					return From.SqlTables;
				}
			}
			public string WhereStr {
				get {
					if(TextExtensions.isNull(wherePart)) {
						if(!TextExtensions.isNull(_queryStr)) {
							string rest;
							wherePart = SQL.GetWhereStr(_queryStr, false, out rest);
						}
					}
					return wherePart;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					wherePart = s;
				}
			}
			public string GroupByStr {
				get {
					// Group By, Having and Order By are stored as given, without the trimming or
					// normalization the other parts get, and have no lazy extraction.
					return groupByPart;
				}
				set {
					groupByPart = value;
				}
			}

			public string HavingStr {
				get {
					return havingPart;
				}
				set {
					havingPart = value;
				}
			}

			public string OrderByStr {
				get {
					return orderByPart;
				}
				set {
					orderByPart = value;
				}
			}
			public List<SqlCondition> WhereConditions {
				get {
					// Rebuilds Where from wherePart only when the current clause has no condition
					// list.
					if(Where.TSqlConditions == null && !TextExtensions.isNull(wherePart)) {
						Where = new WhereClause(wherePart);
					}
					return Where.TSqlConditions;
				}
			}
			//テキストボックスから検索されるキーワード
			public override string Keyword {
				// Each statement class returns its own keyword constant here.
				get { return cSelect; }
			}
		}

		//INSERTクラス
		public class InsertStatement : SqlStatementBase
		{
			/// <summary>
			/// No parsing is done for this statement kind; the text goes only to the base
			/// constructor.
			/// </summary>
			public InsertStatement(SqlGenerator Sql, string querystr) : base(Sql, querystr) 
			{
				
			}
			//テキストボックスから検索されるキーワード
			public override string Keyword {
				get { return cInsert; }
			}
		}
		//UPDATEクラス
		public class UpdateStatement : SqlStatementBase
		{
			public UpdateStatement(SqlGenerator Sql, string querystr) : base(Sql, querystr) 
			{
				
			}
			//テキストボックスから検索されるキーワード
			public override string Keyword {
				get { return cUpdate; }
			}
		}

		//DELETEクラス
		public class DeleteStatement : SqlStatementBase
		{
			public DeleteStatement(SqlGenerator Sql, string querystr) : base(Sql, querystr) 
			{
				
			}
			//テキストボックスから検索されるキーワード
			public override string Keyword {
				get { return cDelete; }
			}
		}

		//SelectのField(列)
		public class SelectClause {
			/// <summary>
			/// selectStrText holds the text with the Select keyword, selectClauseText the text
			/// without it, and betweenSelectAndFieldText a leading modifier such as Distinct or TOP
			/// n.
			/// </summary>
			private string selectStrText;	//Select文
			private string selectClauseText;	//Select句
			private List<SqlField> sqlFieldList;
			private string betweenSelectAndFieldText;
			private AppUtilities sqlUtil = AppGlobals.UL;
			public SelectClause() {
				
			}
			public SelectClause(string selectstr) {
				Analyze(selectstr);
			}
			public void Clear() {
				// Blanks each private instance field currently holding a string; null fields stay
				// null because null is not a string. The field list is emptied rather than
				// dropped, so SqlFields won't re-parse lazily afterward.
				foreach(System.Reflection.FieldInfo tmp in this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) {
					if(tmp.GetValue(this) is string) {
						string s = (string)tmp.GetValue(this);
						s = "";
						tmp.SetValue(this, s);
					}
				}
				sqlFieldList.Clear();
			}

			//===SQL表現
			public string SelectStr {
				get {
					if(TextExtensions.isNull(selectStrText)) {
						// Composes the full text from the clause text when it is empty.
						selectStrText = sqlUtil.AddStrBefore("Select ", selectClauseText);
					}
					return selectStrText;
				}
				set {
					string s = value.Trim();
					s = sqlUtil.DelSQLSpc(s);
					selectStrText = s;
					// The full text is also passed on so the clause text is derived by stripping
					// the leading Select keyword.
					SelectClauseStr = s;
				}
			}
			public string SelectClauseStr {
				get {
					return selectClauseText;
				}
				set {
					string s = value.Trim();
					s = sqlUtil.DelSQLSpc(s);
					s = sqlUtil.DelHeadStr(cSelect, s);
					selectClauseText = s;
				}
			}
			//フィールド名一覧
			public List<string> FieldStrs {
				get {
					// Each FieldStr is rebuilt from the parsed parts, so aliases follow any table
					// set on the field.
					List<string> list = new List<string>();
					foreach(SqlField fld in SqlFields) {
						list.Add(fld.FieldStr);
					}
					return list;
				}
			}

			//===Select(表示)フィールド
			//表示するフィールド名一覧
			public List<string> DisplayFieldNames {
				get { 
					List<string> list = new List<string>();
					foreach(SqlField fld in SqlFields) {
						list.Add(fld.DisplayFieldName);
					}
					return list;
				}
			}
			//静的フィールド名一覧
			public List<string> StaticFieldNames {
				get {
					List<string> list = new List<string>();
					foreach(SqlField fld in SqlFields) {
						list.Add(fld.FieldName);
					}
					return list;
				}
			}

			//Sqlフィールド
			public List<SqlField> SqlFields {
				get {
					// Parses lazily from the clause text; stays null when nothing was parsed and
					// there is no clause text.
					if(sqlFieldList == null && !TextExtensions.isNull(selectClauseText)) {
						Analyze(selectClauseText);
					}
					return sqlFieldList;
				}
			}
			//Sqlフィールドのディクショナリ
			public Dictionary<string, SqlField> SqlFieldsDict {
				get {
					Dictionary<string, SqlField> d = new Dictionary<string, SqlField>();
					foreach(SqlField fld in SqlFields) {
						// Keys are upper-cased display names and the first field wins, so "ID" and
						// "id" yield one entry.
						if(!d.ContainsKey(fld.DisplayFieldName.ToUpper())) {
							d.Add(fld.DisplayFieldName.ToUpper(), fld);
						}
					}
					return d;
				}
			}
			//テーブル定義フィールド
			public List<FieldDef> TeigiFields {
				get {
					List<FieldDef> list = new List<FieldDef>();
					foreach(SqlField fld in SqlFields) {
						// A placeholder named after the display name keeps this list aligned one
						// to one with SqlFields.
						if(fld.TeigiField == null) {
							list.Add(new FieldDef(fld.DisplayFieldName, "", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, null, null, TFieldTp.tpNon, 0, null,
								System.Windows.Forms.ImeMode.NoControl, null, null, null, null));
						} else {
							list.Add(fld.TeigiField);
						}
					}
					return list;
				}
			}
			//テーブル定義フィールドのディクショナリ
			public Dictionary<string, FieldDef> TeigiFieldsDict {
				get {
					Dictionary<string, FieldDef> d = new Dictionary<string, FieldDef>();
					foreach(SqlField fld in SqlFields) {
						// Same first-wins rule on upper-cased display names as SqlFieldsDict, with
						// placeholders for unlinked fields.
						if(!d.ContainsKey(fld.DisplayFieldName.ToUpper())) {
							if(fld.TeigiField == null) {
								d.Add(fld.DisplayFieldName.ToUpper(), new FieldDef(fld.DisplayFieldName, "", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, null, null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null));
							} else {
								d.Add(fld.DisplayFieldName.ToUpper(), fld.TeigiField);
							}
						}
					}
					return d;
				}
			}

			//1文字Select文を解析して、フィールドに分解
			public void Analyze(string selectstr) {
				// Empty input leaves the previous parse in place.
				if(TextExtensions.isNull(selectstr)) return;
				SelectClauseStr = selectstr;
				sqlFieldList = new List<SqlField>();
				// The clause is split at commas into one text item per field.
				List<string> list = sqlUtil.GetListSQLCutAtKugiri(this.selectClauseText, ",");
				string tmp = "";
				// Select Distinct文示標準SQL構文表現
				// https://msdn.microsoft.com/ja-jp/library/ms187731.aspx
				for(int n=0; n<list.Count; n++) {
					// Only the first item can carry a modifier. Example: "Distinct a, b" gives
					// items "Distinct a" and "b"; the modifier "Distinct" is stored and the first
					// field becomes "a".
					if(n == 0) {
						tmp  = list[n];
						betweenSelectAndFieldText = ExtractSelectModifier(ref tmp);
						list[n] = tmp;
					}
					sqlFieldList.Add(new SqlField(list[n]));
				}
			}
			/// <summary>
			/// Splits at spaces and returns the leading modifier words, writing the remaining words
			/// back into s; text without a modifier is returned unchanged with an empty modifier.
			/// </summary>
			private string ExtractSelectModifier(ref string s) {
				string rtn = "";
				int pos1;
				int pos2;
				List<string> list = sqlUtil.GetListSQLCutAtKugiri(s, " ");
				//Distinct/All があると、フィールドなしは無し
				if( list[0].ToUpper() == "Distinct".ToUpper()	//Distinct
				 || list[0].ToUpper() == "All".ToUpper()) {	//All
					// For "Distinct a" or "All a", word 0 is the modifier and fields start at word
					// 1.
					pos1 = 0;
					pos2 = 1;
				} else if(list[0].ToUpper() == "TOP".ToUpper()) {
					if(list[2].ToUpper() == "PERCENT".ToUpper()) {
						// For "TOP 10 PERCENT a" the modifier is words 0 to 2; for "TOP 10 a" it
						// is words 0 to 1.
						pos1 = 2;
						pos2 = 3;
					} else {
						pos1 = 1;
						pos2 = 2;
					}
				} else {
					return rtn;
				}
				TextExtensions.TextDelim(list, " ");
				// The modifier is rebuilt from words 0 through pos1 and the field text from pos2
				// through the last word.
				rtn = sqlUtil.ListToKugiriStr(list, " ", 0, pos1);
				s = sqlUtil.ListToKugiriStr(list, " ", pos2, list.Count - 1);
				return rtn;
			}
			public string BetweenSelectAndFieldStr {
				get {
					return betweenSelectAndFieldText;
				}
				set {
					string s = value.Trim();
					s = sqlUtil.DelSQLSpc(s);
					betweenSelectAndFieldText = s;
				}
			}
		}
		//フィールド解析
		public class SqlField{
			/// <summary>
			/// rawFieldStr keeps the text as parsed; fieldNameText is the bare column,
			/// virtualNameText the alias after "as" or a space, and displayNameText the name the
			/// field is shown under.
			/// </summary>
			private string rawFieldStr = "";			//フィールド名(As含む)
			private string fieldNameText = "";			//フィールド名(AS含まない)
			private string virtualNameText = "";	//フィールド名As以降
			private string displayNameText = "";	//表示フィールド名
			private string tableNameCache;			//テーブル名
			private string aliasNameText = "";		//テーブル別名
			private SqlTable2 ownerTable;		//Fromテーブル
			private FieldDef fieldDefinition;	//フィールド定義
			protected AppUtilities UL = AppGlobals.UL;		//共通的な処理をまとめたクラス
			//コンストラクタ
			public SqlField() {
				
			}
			public SqlField(string fieldstr) {
				Analyze(fieldstr);
			}
			//フィールド文字列の解析を行い、プロパティにセットする。
			public void Analyze() {
				Analyze(rawFieldStr);
			}
			//フィールド文字列の解析を行い、プロパティにセットする。
			public void Analyze(string fieldstr) {
				// Empty input leaves all values as they were.
				if(TextExtensions.isNull(fieldstr)) return;
				rawFieldStr = fieldstr;
				//Select別名指定のas文が使われている
				int pos = UL.SQLSearchPos("as", rawFieldStr, 0, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptKakko});
				// The last standalone "as" outside parentheses is used. Example: "t.code as c"
				// gives table alias t, field code, and virtual and display name c.
				if(0 <= pos) {	//AS文が見つかった	"aaa.fld as fld2"等
					TableFieldName = TextExtensions.SubstringPos(rawFieldStr, 0, UL.PosTyousei(pos - 1, 0, rawFieldStr.Length));
					VirtualFieldName = TextExtensions.SubstringPos(rawFieldStr, UL.CalcStrEndPos(pos, "as") + 1, rawFieldStr.Length);
					DisplayFieldName = VirtualFieldName;
				} else {
					//テーブルエイリアスにスペースで区切られてフィールドエイリアスがある場合
					//	"aaa.fld fld2"等
					int pos2 = UL.SQLSearchPos(" ", rawFieldStr, 0, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptKakko});
					// Without "as", the last space outside parentheses splits "t.code c" the same
					// way.
					if(0 <= pos2) {
						TableFieldName = TextExtensions.SubstringPos(rawFieldStr, 0, pos2 - 1).Trim();
						//テーブルエイリアスの後から
						VirtualFieldName = TextExtensions.SubstringPos(rawFieldStr, UL.CalcStrEndPos(pos2, " ") + 1, rawFieldStr.Length);
						DisplayFieldName = VirtualFieldName;
					} else {
						TableFieldName = rawFieldStr;
						VirtualFieldName = "";
						// FieldName is already set by the TableFieldName assignment above, so the
						// display name is the bare column.
						DisplayFieldName = FieldName;
					}
				}
			}
			public string FieldStr {
				get {
					string s = "";
					// Example: alias t, field code, virtual c gives "t.code as c"; when the
					// virtual name is empty or equal to the field name the "as" part is dropped,
					// giving "t.code".
					if(TextExtensions.isNull(VirtualFieldName) || FieldName == VirtualFieldName) {
						s = UL.BetweenAddStr(".", TableAliasName, FieldName);
					} else if(TextExtensions.isNull(TableAliasName) && TextExtensions.isNotNull(VirtualFieldName)) {
						s = FieldName + " as " + VirtualFieldName;
					} else if(TextExtensions.isNotNull(TableAliasName) && FieldName != VirtualFieldName) {
						s = UL.BetweenAddStr(".", TableAliasName, FieldName) + " as " + VirtualFieldName;
					}
					return s;
				}
				set {
					string s = value;
					s = UL.DelSQLSpc(s);
					Analyze(s);
				}
			}
			public string FieldName {
				get {
					return fieldNameText;
				}
				set {
					fieldNameText = value.Trim();
				}
			}
			public string VirtualFieldName {
				get {
					return virtualNameText;
				}
				set {
					virtualNameText = value.Trim();
				}
			}
			public string DisplayFieldName {
				get {
					return displayNameText;
				}
				set {
					displayNameText = value.Trim();
				}
			}
			public string TableAliasName {
				get {
					// A linked table overrides the stored alias, and the value read is written
					// back.
					if(ownerTable != null) {
						aliasNameText = ownerTable.TableAliasName;
					}
					return aliasNameText;
				}
				set {
					aliasNameText = value.Trim();
				}
			}
			public string TableFieldName {
				get {
					return UL.BetweenAddStr(".", TableAliasName, FieldName);
				}
				set {
					// Counts the dots outside parentheses and splits only when there is exactly
					// one. Examples: "t.code" gives alias t and field code; "code" and "db.t.code"
					// both leave the alias empty and keep the whole text as the field name.
					string s = value.Trim();
					int tpos = 0;
					int kugiBef = 0;
					int cnt = 0;
					int pos;
					do {
						pos = UL.SQLSearchPos(".", s, tpos, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpExceptKakko});
						if(0 <= pos) {
							cnt++;
							// The next search starts just past the dot found, and kugiBef keeps
							// the position of the last dot.
							tpos = UL.PosTyousei(pos + 1, 1, s.Length);	//次の検索の開始位置、残りの文字が無い場合は、最後の文字を指定
							kugiBef = pos;
						}
					} while(0 <= pos);
					if(0 <= kugiBef && cnt == 1) {
						this.TableAliasName = TextExtensions.SubstringPos(s, 0, kugiBef - 1);
						this.FieldName = TextExtensions.SubstringPos(s, kugiBef + 1, s.Length);
					} else {
						this.TableAliasName = "";
						this.FieldName = s;
					}
				}
			}
			//Tablenameテーブル名
			public string TableName {
				get {
					// Like the alias, the table name comes from the linked table when one is set.
					if(ownerTable != null) {
						tableNameCache = ownerTable.TableName;
					}
					return tableNameCache;
				}
				set {
					tableNameCache = value;
				}
			}
			public SqlTable2 SqlTable {
				get {
					return ownerTable;
				}
				set {
					ownerTable = value;
				}
			}
			public FieldDef TeigiField {
				get {
					return fieldDefinition;
				}
				set {
					fieldDefinition = value;
				}
			}

		}

		//FROM文解析
		public class FromClause
		{
			/// <summary>
			/// The schema is not a string field, so Clear keeps it.
			/// </summary>
			private JournalSchema teigiDatabase;
			private List<SqlTable2> fromTableList;	//Fromテーブル
			private string fromStrText;	//FROM文
			private string fromClauseText;	//From句
			protected AppUtilities UL = AppGlobals.UL;	//共通的な処理をまとめたクラス
			public FromClause() {
				
			}
			/// <summary>
			/// Setting the schema pushes it to existing tables; reading SqlTables here may parse
			/// fromStrText first, and tables built then already get the new schema.
			/// </summary>
			public void SetTeigi(JournalSchema teigi) {
				teigiDatabase = teigi;
				if(SqlTables != null) {
					foreach(SqlTable2 tbl in SqlTables) {
						tbl.SetTeigi(teigiDatabase);
					}
				}
			}

			public FromClause(string fromstr) {
				Analyze(fromstr);
			}
			public FromClause(string fromstr, JournalSchema teigi) {
				// The schema is set first so tables created during parsing carry it.
				SetTeigi(teigi);
				Analyze(fromstr);
			}
			//From文分解
			public void Analyze(string fromstr) {
				// Empty input leaves the previous table list in place.
				if(TextExtensions.isNull(fromstr)) return;
				//初期化
				FromStr = fromstr;
				fromTableList = new List<SqlTable2>();
				int pos1;
				List<string> list = UL.GetListSQLCutAtKugiri(fromClauseText, ",");	//カンマで切って配列に入れる
				foreach(string s in list) {
					//Join含む場合
					pos1 = UL.SQLSearchPos("Join", s, 0, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko}); //Join
					// A join chain becomes one table per step. Example: "A a Left Join B b On x
					// Inner Join C c On y" yields "A a", "Left Join B b On x" and "Inner Join C c
					// On y".
					if(0 <= pos1) {	//Join文字列あり
						string statment = "";
						string before = "";
						string after = s.Trim();
						int cpos = 0;
						//JoinStatment検索対象文字列
						List<string> tslist = new List<string>(){"Left ", "Right ", "Full ", "Cross ", "Inner ", "Join "};
						do {
							cpos = UL.SQLListSearchPos(tslist, after, cpos, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko}, true, out statment);
							if(0 <= cpos) {
								// The text before the found keyword is the previous step; the
								// remainder starts at that keyword.
								before = TextExtensions.SubstringPos(after, 0, cpos - 1);	//ステートメント前の文字列
								fromTableList.Add(new SqlTable2(before, teigiDatabase)); //データベース定義付きで追加
								after = TextExtensions.SubstringPos(after, cpos, after.Length).Trim();	//ステートメント後の文字列
								cpos = UL.SQLSearchPos("Join", after, 0, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko});	//Join文字列検索
								// The next keyword search starts one past the Join in the
								// remainder, so it skips the keywords of the current step and
								// finds the one opening the next step.
								cpos++;		//Join文字列の次の位置
							} else if(TextExtensions.isNotNull(after)) {
								fromTableList.Add(new SqlTable2(after, teigiDatabase)); //データベース定義付きで追加
							}
						} while(0 <= cpos && TextExtensions.isNotNull(after));
					} else {
						fromTableList.Add(new SqlTable2(s, teigiDatabase)); //データベース定義付きで追加
					}
				}
			}

			/// <summary>
			/// Besides blanking the string fields, the table list is emptied but kept, so SqlTables
			/// won't re-parse lazily afterward.
			/// </summary>
			public void Clear() {
				foreach(System.Reflection.FieldInfo tmp in this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) {
					if(tmp.GetValue(this) is string) {
						string s = (string)tmp.GetValue(this);
						s = "";
						tmp.SetValue(this, s);
					}
				}
				if(fromTableList != null) fromTableList.Clear();
			}
			//Sqlテーブル
			public List<SqlTable2> SqlTables {
				get {
					// Parses lazily from the stored From text; stays null when that text is empty.
					if(fromTableList == null) {
						Analyze(fromStrText);
					}
					return fromTableList;
				}
			}
			//テーブルディクショナリ
			public Dictionary<string, SqlTable2> SqlTablesDict {
				get {
					// Keyed by upper-cased table name, not alias, with the first entry winning, so
					// a table joined to itself appears once.
					Dictionary<string, SqlTable2> d = new Dictionary<string, SqlTable2>();
					foreach(SqlTable2 tbl in SqlTables) {
						if(!d.ContainsKey(tbl.TableName.ToUpper())) {
							d.Add(tbl.TableName.ToUpper(), tbl);
						}
					}
					return d;
				}
			}
			//テーブル定義
			public List<TableDef> TeigiTables {
				get {
					List<TableDef> list = new List<TableDef>();
					// Reads fromTableList directly, without the lazy parse in SqlTables; entries
					// are null for tables with no definition.
					foreach(SqlTable2 tbl in fromTableList) {
						list.Add(tbl.TeigiTable);
					}
					return list;
				}
			}
			//テーブル定義ディクショナリ
			public Dictionary<string, TableDef> TeigiTablesDict {
				get {
					Dictionary<string, TableDef> d = new Dictionary<string, TableDef>();
					foreach(SqlTable2 tbl in fromTableList) {
						if(!d.ContainsKey(tbl.TableName.ToUpper())) {
							d.Add(tbl.TableName.ToUpper(), tbl.TeigiTable);
						}
					}
					return d;
				}
			}
			public string FromStr {
				get {
					if(TextExtensions.isNull(fromStrText)) {
						// Composes the full text with the From prefix when it is empty.
						fromStrText = UL.AddStrBefore("From ", fromClauseText);
					}
					return fromStrText;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					fromStrText = s;
					FromClauseStr = s;
				}
			}
			public string FromClauseStr {
				get {
					return fromClauseText;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					// The leading From keyword is stripped to leave the clause text.
					s = UL.DelHeadStr(cFrom, s);
					fromClauseText = s;
				}
			}
		}
		//FROM文	From(Dmテーブル)

		public class SqlTable2 {
			/// <summary>
			/// joinTypeValue caches the join kind derived from joinStatementText; onConditions
			/// holds the parsed form of joinOnCondition.
			/// </summary>
			private TJoinType? joinTypeValue;		//ジョインタイプ
			private string joinStatementText = "";	//ジョインstatment
			private string joinOnCondition;	//prefix除くオン条件
			private WhereClause onConditions;	//オン条件
			private string tableStrText;
			private string tableNameText = "";
			private string databaseNameText = "";
			private JournalSchema teigiTableRef;
			private string tableAliasText = "";
			protected AppUtilities UL = AppGlobals.UL;	//共通的な処理をまとめたクラス
			//コンストラクタ
			public SqlTable2() { }
			public SqlTable2(string tablestr) {
				Analyze(tablestr);
			}
			public SqlTable2(string tablestr, JournalSchema teigi) {
				SetTeigi(teigi);
				Analyze(tablestr);
			}
			//1文のテーブル解析
			public void Analyze(string tablestr) {
				// Empty input leaves previous values in place.
				if(TextExtensions.isNull(tablestr)) return;
				TableStr = tablestr;
				//Join文確認(データベースのテーブル名に空白が入っていたり、Joinが入っている名称はないという想定)
				int pos1 = UL.SQLSearchPos("Join", tableStrText, 0, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko});
				// For "Left Join B b On a.id = b.id", the text after On becomes the condition, and
				// the part before it is split at Join into the join statement and the table with
				// its alias.
				if(0 <= pos1) {	//JOIN文あり
					string tablewithalias="";
					string joinon="";
					string wafter="";
					string wbefore="";
					UL.DivideStrAtKeyStr(cOn, tableStrText, out wafter, out joinon, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko}, TDivideStrOpt.OpExceptKey);
					UL.DivideStrAtKeyStr("Join", wafter, out wbefore, out tablewithalias, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko}, TDivideStrOpt.OpDivideAfterKey);
					JoinStatmentStr = wbefore;
					TableWithAliasStr = tablewithalias;
					JoinOnStr = joinon;
				} else {		//JOIN文不在
					TableWithAliasStr = tableStrText;
				}
				// Reads JoinType to cache the kind now; the cache is kept until JoinType is set,
				// so later Analyze calls don't recompute it.
				_ = JoinType;
			}
			//Joinステートメント
			public TJoinType JoinType {
				get{
					// Comparison ignores case; text that matches no phrase, including the empty
					// statement of the first table in a From item, yields Natural.
					if(!joinTypeValue.HasValue) {
						if(joinStatementText.ToUpper() == cLeftJoin.ToUpper() || joinStatementText.ToUpper() == "Left Outer Join".ToUpper()) {
							joinTypeValue = TJoinType.LeftJoin;
						} else if(joinStatementText.ToUpper() == cRightJoin.ToUpper() || joinStatementText.ToUpper() == "Right Outer Join".ToUpper()) {
							joinTypeValue = TJoinType.RightJoin;
						} else if(joinStatementText.ToUpper() == "Full Join".ToUpper() || joinStatementText.ToUpper() == cFullJoin.ToUpper()) {
							joinTypeValue = TJoinType.FullJoin;
						} else if(joinStatementText.ToUpper() == cCrossJoin.ToUpper()) {
							joinTypeValue = TJoinType.CrossJoin;
						} else if(joinStatementText.ToUpper() == "Join".ToUpper() || joinStatementText.ToUpper() == cInnerJoin.ToUpper()) {
							joinTypeValue = TJoinType.InnerJoin;
						} else {
							joinTypeValue = TJoinType.Natural;
						}
					}
					return joinTypeValue.Value;
				}
				set {
					// Writes the matching canonical statement text, empty for Natural.
					joinTypeValue = value;
					switch(joinTypeValue) {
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
			//ジョインステートメント
			public string JoinStatmentStr {
				get {
					return joinStatementText;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					joinStatementText = s;
				}
			}
			//ジョイン条件(接頭辞付き)
			public string JoinOnStr {
				get {
					// Reads the stored condition with the On prefix added back.
					return UL.AddStrBefore("On ", joinOnCondition);
				}
				set {
					JoinOnConditionStr = value.Trim();
				}
			}
			//ジョイン条件抽出と条件文(OnのPrefix無し)
			public string JoinOnConditionStr {
				get {
					return joinOnCondition;
				}
				set {
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					s = UL.DelHeadStr(cOn, s);
					joinOnCondition = s;
					// Each assignment also re-parses the condition into a new WhereClause.
					onConditions = new WhereClause(s);
				}
			}
			public List<SqlCondition> JoinOnSqlConditions {
				get {
					// Rebuilds the parsed conditions from the stored text when the clause has
					// none.
					if(onConditions.TSqlConditions == null && !TextExtensions.isNull(joinOnCondition)) {
						onConditions = new WhereClause(joinOnCondition);
					}
					return onConditions.TSqlConditions;				
				}
			}
			//Joinステートメント全体
			public string JoinStr {
				get {
					// Joins statement, table with alias and On clause with spaces; for a table
					// with no join only the table and alias remain.
					return UL.BetweenAddStr(" ", JoinStatmentStr, TableWithAliasStr, JoinOnStr);
				}
			}

			//テーブル名
			public string TableName {
				get {
					return tableNameText;
				}
				set {
					// Splits at the last dot outside parentheses: "db.T" gives DatabaseName db and
					// table T. Without a prefix DatabaseName is left as it was.
					string s = value.Trim();
					string before = "";
					string after = "";
					//データベース名付きの場合、「.」で区切って前後で分ける
					UL.DivideStrAtKeyStr(".", s, out before, out after, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpExceptKakko, TSQLSearchPosOptions.OpGetLastPos}, TDivideStrOpt.OpExceptKey);
					if(TextExtensions.isNotNull(before)) {
						DatabaseName = before;
						tableNameText = after;
					} else {
						tableNameText = s;
					}
				}
			}
			//データベース名
			public string DatabaseName {
				get {
					return databaseNameText;
				}
				set {
					databaseNameText = value;
				}
			}
			public void SetTeigi(JournalSchema teigi)
			{
				// Only stores the schema; the lookup happens on each TeigiTable read.
				teigiTableRef = teigi;
			}
			//テーブル定義名
			public TableDef TeigiTable {
				// Looks the definition up by table name on every read, not by alias; null when no
				// schema is set.
				get { return teigiTableRef == null ? null : teigiTableRef.GetTable(tableNameText); }
			}
			//エイリアス
			public string TableAliasName {
				get {
					return tableAliasText;
				}
				set {
					tableAliasText = value.Trim();
				}
			}
			//テーブル名 エイリアスつき
			public string TableWithAliasStr {
				get {
					return UL.BetweenAddStr(" ", tableNameText, tableAliasText);
				}
				set {
					// The text after the last space outside subqueries becomes the alias: "Orders
					// o" gives table Orders and alias o.
					string s = value;
					s = s.Trim();
					string t_name;
					string t_alias;
					//エイリアスがつくもの
					UL.DivideStrAtKeyStr(" ", s, out t_name, out t_alias, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptSubQuery}, TDivideStrOpt.OpExceptKey);
					TableName = t_name;
					TableAliasName = t_alias;
				}
			}
			//テーブル文
			public string TableStr {
				get {
					return tableStrText;
				}
				set {
					// Stored trimmed and normalized, and this is the text Analyze inspects.
					string s = value.Trim();
					s = UL.DelSQLSpc(s);
					tableStrText = s;
				}
			}
		}		
		
		//Where文
		public partial class WhereClause {
			/// <summary>
			/// whereCache is the text Analyze() without arguments re-parses.
			/// </summary>
			private string whereCache;		//Where文
			private string conditionText;
			private List<SqlCondition> conditionList;
			private AppUtilities sqlHelper = AppGlobals.UL;	//共通的な処理をまとめたクラス
			//コンストラクタ
			public WhereClause() { }
			public WhereClause(string wherestr) {
				Analyze(wherestr);
			}
			public void Analyze() {
				Analyze(whereCache);
			}
		}
	}
}
