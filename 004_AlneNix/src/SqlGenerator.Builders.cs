/*
 * Builds SQL text for several database dialects (MSSQL, Oracle, PostgreSQL, DB2, and a few MDB
 * branches) and returns it as strings without running anything. WhereClause splits a condition
 * string into SqlCondition entries at top-level And/Or keywords, and each SqlCondition then
 * separates its leading connector from its predicate. CaseExpression renders its parts as a Case …
 * End block, or as Decode on Oracle. The builder classes inherit from SqlBuilderBase, which holds
 * the owning SqlGenerator and an optional settings override. Most of their methods switch on the
 * DBType from those settings, and a type with no case usually yields an empty string or a default
 * form.
 */
using Microsoft.CSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;

namespace AlneNix{
 public partial class SqlGenerator {
  public partial class WhereClause {
    /// <summary>
    /// Normalizes the input through WhereConditionStr and resets whereCache so WhereStr is rebuilt
    /// later. It then cuts the text into conditions. A condition after the first keeps its leading
    /// And/Or, which SqlCondition.Analyze removes. Input that is null, empty or shorter than two
    /// characters leaves every field unchanged.
    /// </summary>
    public void Analyze(string wherestr) {
      if (TextExtensions.isNull(wherestr)) return;
      if (wherestr.Length < 2) return;
      WhereConditionStr = wherestr;
      whereCache = "";
      string WORKWHERESTR;
      WORKWHERESTR = this.conditionText;
      conditionList = new List<SqlCondition>();

      int POS0; int POS1; int POS2;
      string condstr  = "";
      string wstr     = "";
      // The search always starts at 1, not 0. After each cut, the work string begins with the
      // And/Or just found, so starting at 1 skips that keyword and finds the next one.
      int ip = 1;
      do {
        POS0 = sqlHelper.SQLAraaySearchPos (new string[] { cAnd, cOr }, WORKWHERESTR, ip, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref wstr);
        if ( 0 <= POS0) {
          // An And that comes after a Between belongs to "Between x And y", not to a connector.
          // For example, with "And b Between 2 And 3 Or c=4", the first match is the And after 2.
          // Because Between comes earlier, the search is repeated from just past that And and
          // reaches Or.
          POS1 = sqlHelper.SQLSearchPos (cBetween, WORKWHERESTR, ip, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko });
          if ((0 <= POS1) && (POS1 < POS0)) POS0 = sqlHelper.SQLAraaySearchPos (new string[] { cAnd, cOr }, WORKWHERESTR, POS0 + 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref wstr);
        }
        // With no connector left, the end position is pushed past the string's length so the whole
        // remainder becomes the last condition and the work string becomes empty.
        if (0 <= POS0) POS2 = POS0; else POS2 = WORKWHERESTR.Length + 999;
        condstr = TextExtensions.SubstringPos (WORKWHERESTR, 0, POS2 - 1).Trim();
        WORKWHERESTR = TextExtensions.SubstringPos (WORKWHERESTR, POS2, WORKWHERESTR.Length + 999);
        // The loop adds an entry on every pass, including the final one, so a string with n
        // top-level connectors yields n + 1 conditions.
        conditionList.Add ( new SqlCondition (condstr));
      } while (0 <= POS0);
    }
    /// <summary>
    /// Reflection sets every non-public instance field of this object that currently holds a string
    /// to "". Fields that are null are not strings at runtime and keep their value. The condition
    /// list is then emptied in place rather than replaced.
    /// </summary>
    public void Clear() {
      FieldInfo [] fiArr = this.GetType().GetFields(BindingFlags.NonPublic|BindingFlags.Instance) ;  
      foreach(FieldInfo fi in fiArr) {
        if( fi.GetValue(this) is string) {
          string tstr = (string)fi.GetValue(this);
          tstr = "";
          fi.SetValue(this,tstr);
        }
      }
      conditionList.Clear();
    }
    public string WhereStr {
      get {
        // Caching is lazy: a null or empty cache is rebuilt as "Where " plus the condition text,
        // and Analyze or Clear empties it.
        if (TextExtensions.isNull(whereCache)) whereCache = sqlHelper.AddStrBefore ("Where ", conditionText);
        return whereCache;
      }
      // The setter keeps any leading Where in the cache and stores a stripped copy as the
      // condition text. It does not parse the text; call Analyze to refill the condition list.
      set {
        string wstr = value.Trim();
        wstr = sqlHelper.DelSQLSpc(wstr);
        whereCache = wstr;
        WhereConditionStr = wstr;
      }
    }
    public string WhereConditionStr {
      get {
        return conditionText;
      }
      set {
        string wstr = value.Trim();
        wstr = sqlHelper.DelSQLSpc(wstr);
        // The leading cWhere keyword is stripped so conditionText holds only the condition body,
        // which WhereStr and Analyze both rely on.
        wstr = sqlHelper.DelHeadStr(cWhere, wstr);
        conditionText = wstr;
      }
    }

    public  List<SqlCondition> TSqlConditions  {
      get {
        return conditionList;
      }
    }
  }
  public class SqlPredicate {
    public   SqlPredicate() {
    }
  }
  public class SqlExpression {
    public   SqlExpression() {
    }
  }
  public class SqlStatement {
    public   SqlStatement() {
    }
  }
  public class SqlOperand {
    public   SqlOperand() {
    }
  }


  public class SqlLiteral : SqlOperand {
    public   SqlLiteral() {
    }
  }

/// <summary>
/// Holds one piece produced by WhereClause.Analyze: the normalized text, the And/Or connector when
/// the piece starts with one, and the predicate after that connector.
/// </summary>
public class SqlCondition {
  // ---------------------------------------------------------
  // For Ex; Where = "{id} IN (423)"
  // ---------------------------------------------------------
  AppUtilities sqlHelper = AppGlobals.UL;
  string conditionText;
  string predicateText;
  string andOrText;

  public   SqlCondition() {
  }

  /// <summary>
  /// Parses the text at once, so PredicateStr and AndOrStr are filled as soon as the object exists.
  /// </summary>
  public   SqlCondition(string conditionst ){
    Analyze (conditionst);
  }

  public void Analyze ( string conditionstr) {
    if (TextExtensions.isNull(conditionstr))  return ;
    ConditionStr = conditionstr ;
    string work;
    work = conditionText ;
    string andorstr = "";
    // The search starts at 0, and only a match at position 0 counts as the connector. For "Or
    // c=4", AndOrStr takes the matched word and PredicateStr becomes "c=4". For "a=1", no match is
    // at position 0, so AndOrStr keeps its previous value (null on a new object) and the whole
    // text becomes the predicate.
    int pos0 = sqlHelper.SQLAraaySearchPos (new string[] {cAnd, cOr}, work, 0, new TSQLSearchPosOptions[] {TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko}, true, ref andorstr);
    if (pos0 == 0) {
      AndOrStr = andorstr;
      work = TextExtensions.SubstringPos(work, pos0 + andorstr.Length, work.Length);
    }
    PredicateStr = work.Trim();
  }
  public string ConditionStr {
    get {
      return (conditionText);
    }
    set {
      string wstr = value.Trim();

      wstr = sqlHelper.DelSQLSpc(wstr);
      conditionText = wstr;
    }
  }
  public string PredicateStr {
    get {
      return predicateText;
    }
    set {
      predicateText = value.Trim() ;
    }
  }
  public string AndOrStr {
    get  {
      return andOrText ;
    }
    set {
      andOrText = value ;
    }
  }
}

/// <summary>
/// Holds a case operand, a list of WhenThen pairs and an else value. Str turns them into SQL for
/// the dialect of the attached SqlGenerator.
/// </summary>
public class CaseExpression {

  public SqlGenerator sql;
  string caseValue = "";
  string elseText = "";
  public List<WhenThen> WhenThens;


  /// <summary>
  /// This constructor leaves sql null, and Str reads sql.Info, so sql must be assigned before Str
  /// is used.
  /// </summary>
  public   CaseExpression(string caseVal="", List<WhenThen> whenThenList=null, string elseVal="") {
    SetCaseExpression( caseVal, whenThenList, elseVal);
  }


  public CaseExpression(SqlGenerator Sql, string caseVal="", List<WhenThen> whenThenList=null, string elseVal="") {
    sql = Sql;
    SetCaseExpression( caseVal, whenThenList, elseVal);
  }

  public void SetCaseExpression( string caseVal="", List<WhenThen> whenThenList=null, string elseVal="") {
    CaseVal = caseVal;
    WhenThens = whenThenList;
    ElseVal = elseVal;
  }

  public string CaseVal {
    get  {
      return caseValue;
    }
    // The setter trims the value and drops a leading cCase keyword, so a value given as "Case kbn"
    // and one given as "kbn" end up the same. CaseStr adds "Case " back. A null value would fail
    // on Trim.
    set {
      string wstr = value;

      wstr = wstr.Trim();
      wstr = AppGlobals.UL.DelHeadStr(cCase, wstr);
      caseValue = wstr;
    }
  }
  public string CaseStr {
    get {
      string wstr = "";
      wstr = "Case " + caseValue;
      return wstr;
    }
    set {
      CaseVal = value;
    }
  }


  public string ElseVal {
    get  {
      return elseText;
    }
    // The setter drops a leading cElse and a trailing cEnd, so input like "Else 'X' End" is stored
    // as the bare value. ElseStr and Str add the keywords back.
    set {
      string wstr = value;
      wstr = wstr.Trim();
      wstr = AppGlobals.UL.DelHeadStr(cElse, wstr);
      wstr = AppGlobals.UL.DelLastStr(wstr, cEnd);
      elseText = wstr;
    }
  }

  public string ElseStr {
    get {
      string wstr = "" ;
      wstr = AppGlobals.UL.AddStrBefore("Else ", elseText);
      return wstr;
    }
    set {
      ElseVal = value;
    }
  }
  /// <summary>
  /// With oya true, it joins each pair's own Str with spaces to form the When … Then clauses. With
  /// false, it lists each pair's WhenVal and ThenVal, comma-separated, which is the argument list
  /// Decode takes. WhenThens is iterated directly, so it must not be null here.
  /// </summary>
  string BuildWhenThens(bool oya) {
    string returnstr = "";
    foreach (WhenThen whenthen in WhenThens) {
      if (oya) returnstr = AppGlobals.UL.BetweenAddStr(" ", returnstr, whenthen.Str);
      else     returnstr = AppGlobals.UL.BetweenAddStr(",", returnstr, AppGlobals.UL.BetweenAddStr(",", whenthen.WhenVal, whenthen.ThenVal));
    }
    return (returnstr);
  }
public string Str {
  get {
    string wstr = "";
    // With no pairs and no case operand, an else value is returned alone rather than wrapped in an
    // empty Case.
    if (WhenThens == null || WhenThens.Count == 0) {
      if (TextExtensions.isNull(CaseVal.Trim()) && TextExtensions.isNotNull(ElseVal.Trim())) {
        wstr = ElseVal;
        return wstr;
      }
    }

    switch (sql.Info.DBType) {

      case TDBType.OracleType:
      // A non-empty case operand on Oracle produces Decode(operand, when1, then1, …, else). For
      // example, operand kbn, pairs (1,'A') and (2,'B'), and else 'Z' give roughly
      // Decode(kbn,1,'A',2,'B','Z').
      if (!TextExtensions.isNull(CaseVal))		wstr = "Decode(" + AppGlobals.UL.BetweenAddStr(",",  CaseVal,  BuildWhenThens(false),  ElseVal) + ")";
      else {
				wstr = CaseStr + " " + BuildWhenThens(true) + " " +  ElseStr;
				// " End" is appended through AddStrAfter, and the whole expression is then passed
				// to sql.Kakko so it can be embedded in a larger expression.
				wstr = AppGlobals.UL.AddStrAfter(wstr, " End", true);
				wstr = sql.Kakko(wstr);
      }
      break;
    
      case TDBType.MSSQLType:
      case TDBType.DB2Type:
      default:
				wstr = CaseStr + " " + BuildWhenThens(true) + " " +  ElseStr;
				wstr = AppGlobals.UL.AddStrAfter(wstr, " End", true);
				wstr = sql.Kakko(wstr);
      break;
    }
    return (wstr);
  }
}
}

  /// <summary>
  /// Shared base for the builders: it holds the SqlGenerator they call back into, plus an optional
  /// settings object.
  /// </summary>
  public class SqlBuilderBase {
    SqlGenerator sqlGenerator;
    protected DbConnectionSettings _Info;
    public   SqlBuilderBase() {
    }
    public   SqlBuilderBase(SqlGenerator Sql) {
      SetSql(Sql);
    }
    protected SqlGenerator SQL {
      get {
        return sqlGenerator;
      }
      set {
        sqlGenerator = value;
      }
    }
    public void SetSql(SqlGenerator Sql) {
      SQL = Sql;
    }
// ハンドルする値をユーザアカウントではなく、設定ファイル情報にするとき
  public void SetDBInfo(DbConnectionSettings info) {
      _Info = info;
    }

    protected  DbConnectionSettings Info {
      get {
        // Falls back to the owning generator's settings, so a builder with neither SetSql nor
        // SetDBInfo called fails here.
        if (_Info == null) return SQL.Info;
        return _Info;
      }
    }
  }

  // -------------------------------------
  // 数値関数
  // -------------------------------------
  public class SqlFunctionBuilder : SqlBuilderBase {
    /// <summary>
    /// Null or empty input, and database types not listed, return the argument unchanged with no
    /// function wrapped around it.
    /// </summary>
    public string Len(string FieldStr) {
      string returnstr = FieldStr;
      if (TextExtensions.isNull(FieldStr)) return (returnstr);
      switch (Info.DBType) {
        case TDBType.MSSQLType:
        returnstr = "Len(" + FieldStr + ")";
        break;
        case TDBType.OracleType:
        case TDBType.PostgreSQLType:
        case TDBType.DB2Type:
        returnstr = "Length(" + FieldStr + ")";
        break;
      }
      return returnstr;
  }
  /// <summary>
  /// Oracle gets the native Least or Greatest over all values. MSSQL, PostgreSQL and DB2 get a Case
  /// with one When per value, true when that value compares &lt;= (or &gt;=) to every other value,
  /// with Then returning that value. Other types, and a null or empty list, return "".
  /// </summary>
  public string LeastGreatest(List<string> Vals, bool GetLeast) {
    string returnstr = ""; 
    List<WhenThen> whenthens = new List<WhenThen>() ; 
    returnstr = ""; 
    if (Vals == null || Vals.Count == 0) return returnstr; 
	 string tbstr = ""; 

    // Inside this loop only the Oracle list is built; the other listed dialects collect WhenThen
    // pairs for the Case built after it.
    foreach ( string val in  Vals) {
      switch (Info.DBType) {
        case TDBType.OracleType:
          tbstr = AppGlobals.UL.BetweenAddStr(",", tbstr, val);
          break;
        case TDBType.MSSQLType:
        case TDBType.PostgreSQLType:
        case TDBType.DB2Type:
          WhenThen whenthen = BuildComparisons (val, Vals, GetLeast);
          if (whenthen != null) whenthens.Add (whenthen);
          break;
      }
    }
    switch (Info.DBType) {
      case TDBType.OracleType:
        if (!TextExtensions.isNull(tbstr)) {
          if (GetLeast) returnstr = "Least(" + tbstr + ")";
          else returnstr = "Greatest(" + tbstr + ")";
        }
        break;

      case TDBType.MSSQLType:
      case TDBType.PostgreSQLType:
      case TDBType.DB2Type:
        returnstr = SQL.Case("", whenthens, "");
        break;
    }
    return returnstr;
  }
  public string Least(List<string> Vals) {
    return LeastGreatest( Vals, true);
  }
  public string Greatest(List<string> Vals) {
    return LeastGreatest( Vals, false);
  }
  public string ToNumber(string fld) {
    string returnstr = ""; 
    switch (Info.DBType) {
      case TDBType.MSSQLType:
        returnstr = "CONVERT(DECIMAL," + fld + ")";
        break;
      case TDBType.OracleType:
        returnstr = "to_number(" + fld + ")";
        break;
      case TDBType.PostgreSQLType:
        // PostgreSQL's to_number takes a format mask, so a quoted run of nines is passed.
        returnstr = "to_number(" + fld + "," + SQL.MojiIns("9999999999999999") + ")";
        break;
      case TDBType.UnKnownDBType:
      default:
        returnstr = "to_number(" + fld + ")";
        break;
    }

    return returnstr;
  }

  /// <summary>
  /// Only MSSQL uses keta, as the scale of DECIMAL with AppGlobals.NN.NumKeta as the precision; the
  /// other branches ignore it.
  /// </summary>
  public string ToNumber(string fld, int keta) {
    string returnstr = ""; 
    switch (Info.DBType) {
      case TDBType.MSSQLType:
        returnstr = "CONVERT(DECIMAL(" + AppGlobals.NN.NumKeta.ToString() + "," + keta.ToString() + ")," + fld + ")";
        break;
      case TDBType.OracleType:
        returnstr = "to_number(" + fld + ")";
        break;
      case TDBType.PostgreSQLType:
        returnstr = "to_number(" + fld + "," + SQL.MojiIns("9999999999999999") + ")";
        break;
      case TDBType.UnKnownDBType:
      default:
        returnstr = "to_number(" + fld + ")";
        break;
    }

    return returnstr;
  }
  public string Coalesce(string[] Vals) {
			string returnstr; int maxi; int temki;
			returnstr = ""; 
      if (Vals.Length == 0) return returnstr;
			// Loops over the index range that GetStrArrayStartMaxInd reports, both ends included.
			// Empty entries are skipped, and if nothing remains the result is "" instead of an
			// empty COALESCE().
			AppGlobals.UL.GetStrArrayStartMaxInd(Vals, out temki, out maxi);
			string tbstr = ""; 
			for (int vali = temki; vali <=  maxi; vali++) {
        if (!TextExtensions.isNull(Vals[vali])) tbstr = AppGlobals.UL.BetweenAddStr(",", tbstr, Vals[vali]);
			} 
      if (!TextExtensions.isNull(tbstr)) returnstr = "COALESCE(" + tbstr + ")";
			return returnstr;
	}

  public string Ceil(string FieldStr) {
    string returnstr;
    switch (Info.DBType) {
      case TDBType.MSSQLType:
        returnstr = "Ceiling(" + FieldStr + ")";
        break;

      case TDBType.OracleType:
      case TDBType.PostgreSQLType:
      case TDBType.DB2Type:
        returnstr = "Ceil(" + FieldStr + ")";
        break;

      default:
        returnstr = "Ceil(" + FieldStr + ")";
        break;
    }
    return returnstr;
  }
  public string Floor(string FieldStr) {
    string returnstr;
    returnstr = "Floor(" + FieldStr + ")";
    return returnstr;
  }
  public string Trunc(string FieldStr, int Keta) {
    string returnstr;
    switch (Info.DBType) {
      case TDBType.MSSQLType:
        // A nonzero third argument makes T-SQL's Round truncate instead of round, which matches
        // Trunc on the other dialects.
        returnstr = "Round(" + FieldStr + "," + Keta.ToString() + ",1)";
        break;

      case TDBType.OracleType:
      case TDBType.PostgreSQLType:
      case TDBType.DB2Type:
        returnstr = "Trunc(" + FieldStr + "," + Keta.ToString() + ")";
        break;

      default:
        returnstr = "Trunc(" + FieldStr + "," + Keta.ToString() + ")";
        break;
    }
    return returnstr;
  }
  /// <summary>
  /// The offset is about half a unit in the digit after the last kept place. For Keta = 2 it is
  /// 4.9999999999999999 × 0.001, about 0.005. RoundUp of 1.231 becomes Round(1.2359…, 2) = 1.24,
  /// and RoundDown of 1.239 becomes Round(1.234…, 2) = 1.23. NoRound returns the field as given,
  /// and a mode not listed returns "".
  /// </summary>
  public string RoundCtrl(string FieldStr, int Keta,  TSQLRound Mode) {
	string returnstr = "";
	decimal upper = 4.9999999999999999m * AppGlobals.UL.ConvD(Math.Pow(10, -(Keta+1) ));
    switch (Mode) {
      case TSQLRound.NoRound:
        returnstr = FieldStr;
        break;
      case TSQLRound.RoundUp:
        returnstr = "Round((" + FieldStr + ")+(" + AppGlobals.UL.ConvS(upper, false) + ")," + Keta.ToString() + ")";
        break;
      case TSQLRound.Round:
        returnstr = "Round((" + FieldStr + ")," + Keta.ToString() + ")";
        break;
      case TSQLRound.RoundDown:
        returnstr = "Round((" + FieldStr + ")-(" + AppGlobals.UL.ConvS(upper, false) + ")," + Keta.ToString() + ")";
        break;
      case TSQLRound.RoundCut:
        returnstr = Trunc(FieldStr, Keta);
        break;
    }
    return returnstr;
  }
  public string RoundCut(string FieldStr, int Keta) {
    string returnstr = RoundCtrl(FieldStr, Keta, TSQLRound.RoundCut);
    return returnstr;
  }
  public string RoundDown(string FieldStr, int Keta) {
    string returnstr = RoundCtrl(FieldStr, Keta, TSQLRound.RoundDown);
    return returnstr;
  }
  public string RoundUp(string FieldStr, int Keta) {
    string returnstr = RoundCtrl(FieldStr, Keta, TSQLRound.RoundUp);
    return returnstr;
  }
  public string Round(string FieldStr, int Keta) {
    string returnstr = RoundCtrl(FieldStr, Keta, TSQLRound.Round);
    return returnstr;
  }
  public   SqlFunctionBuilder() {
  }
  WhenThen BuildComparisons(string thisval,  List<string> ListVals, bool GetLeast) {
    WhenThen whenthen = null;
    string cond = "";
    if (TextExtensions.isNull(thisval)) return whenthen; 
    string leftright; if (GetLeast)  leftright = "<="; else leftright = ">="; 
    foreach ( string compareval in ListVals) {
      if (thisval != compareval && TextExtensions.isNotNull(compareval) ) {
        cond = SQL.BetweenAnd( cond, "(" + thisval + leftright + compareval + ")");
      }
    }
    if (TextExtensions.isNotNull(cond)) whenthen = new WhenThen(cond, thisval);
    return  whenthen; 
  }
  // --------------------------------------------------------------------------
  public string TimeStamp() {
			return "Current_Timestamp";
	}
  /// <summary>
  /// Nests replace calls around the value; the innermost runs first and removes each separator
  /// character in turn, so a formatted timestamp is left as digits only.
  /// </summary>
  private string RemoveTimeSeparators (string val) {
			string swk; 
      swk = "replace(" + val + ",";
			swk = swk + SQL.MojiIns("-") + ",";
			swk = swk + SQL.MojiIns("") + ")";
      swk = "replace(" + swk + ",";
			swk = swk + SQL.MojiIns(":") + ",";
			swk = swk + SQL.MojiIns("") + ")";
      swk = "replace(" + swk + ",";
			swk = swk + SQL.MojiIns(" ") + ",";
			swk = swk + SQL.MojiIns("") + ")";
      swk = "replace(" + swk + ",";
			swk = swk + SQL.MojiIns(".") + ",";
			swk = swk + SQL.MojiIns("") + ")";
      swk = "replace(" + swk + ",";
			swk = swk + SQL.MojiIns(".") + ",";
			swk = swk + SQL.MojiIns("") + ")";
			return swk; 
  }
  /// <summary>
  /// MSSQL has no format mask here. Style 120 gives "yyyy-mm-dd hh:mi:ss", and removing the
  /// separators leaves 14 digits. The Oracle result ends with a space, and types not listed return
  /// null.
  /// </summary>
  public string TimeStampYYYYMMDD24hmmss() {
			string returnstr = null; 
			TDBType tdbtype = Info.DBType; 
      switch(tdbtype) {
				case TDBType.OracleType :
					string swk2 = null; 
					swk2 = "yyyymmddhh24miss";
					returnstr = "to_char(" + TimeStamp() + "," + SQL.MojiIns(swk2) + ") ";
					break;
				case TDBType.MSSQLType :
					string style = "120";
					returnstr = "CONVERT(varchar, " + TimeStamp() + "," + style + ")";
					returnstr = RemoveTimeSeparators(returnstr);
					break;
				case TDBType.PostgreSQLType :
					string swk3 = null; 
					swk3 = "YYYYMMDDHH24MISS";
					returnstr = "to_char(" + TimeStamp() + "," + SQL.MojiIns(swk3) + ")";
					break;
			} 	
			return returnstr; 
	}
  public string TimeStampYYYYMMDD24hmmssmmm() {
			// miri sec
			string returnstr = null; 
			TDBType tdbtype = Info.DBType; 
      switch (tdbtype) {
				case TDBType.OracleType :
					string swk2 = null; 
					swk2 = "yyyymmddhh24missFF[3]";
					returnstr = "to_char(" + TimeStamp() + "," + SQL.MojiIns(swk2) + ") ";
					break;
				case TDBType.MSSQLType :
					// Style 121 adds ".mmm" to the style-120 form, so removing the separators
					// leaves 17 digits including milliseconds.
					string style = "121";
					returnstr = "CONVERT(varchar, " + TimeStamp() + "," + style + ")";
					returnstr = RemoveTimeSeparators(returnstr);
					break;
				case TDBType.PostgreSQLType :
					string swk3 = null; 
					swk3 = "YYYYMMDDHH24MISSMS";
					returnstr = "to_char(" + TimeStamp() + "," + SQL.MojiIns(swk3) + ")";
					break;
      }
			return returnstr; 
  }
  public string TimeStampYYMMDD24hmmss() {
			string returnstr = null; 
			TDBType tdbtype = Info.DBType; 
      switch (tdbtype) {
				case TDBType.OracleType :
					string swk2 = "yymmddhh24miss";
					returnstr = "to_char(" + TimeStamp() + "," + SQL.MojiIns(swk2) + ") ";
					break;
				case TDBType.MSSQLType :
					string style = "120";
					// The 14-digit style-120 result is cut to its right 12 characters, which drops
					// the two century digits.
					string keta = "12";
					returnstr = "CONVERT(varchar, " + TimeStamp() + "," + style + ")";
					returnstr = RemoveTimeSeparators(returnstr);
					returnstr = "Right(" + returnstr + "," + keta + ")";
					break;
				case TDBType.PostgreSQLType :
					string swk3 = "YYMMDDHH24MISS";
					returnstr = "to_char(" + TimeStamp() + "," + SQL.MojiIns(swk3) + ")";
					break;
      }
			return returnstr; 
	}
  } // class

  public class SqlTypeConverter : SqlBuilderBase{

    /// <summary>
    /// Returns the field unchanged when either argument is empty. Otherwise the cast is wrapped in
    /// spaces so it can be concatenated directly.
    /// </summary>
    public string Cast(string Field, string FieldType) {
      string returnstr = Field;
      if (TextExtensions.isNull(Field)) return returnstr;
      if (TextExtensions.isNull(FieldType)) return returnstr;
      returnstr = " cast(" + Field + " as " + FieldType + ") ";
      return returnstr;
  }
  public string Cast(string Field, FieldDef field) {
      return  Cast(Field, SQL.Field.DefinitionFieldType(field)) ;
  }
  public string StrToInt(string Field) {
      return Cast( Field, "integer" ) ;
  }
  /// <summary>
  /// A length of 0 means no length at all. DB2 passes the length as a second argument to Varchar(),
  /// while the other dialects use the "(n)" suffix. Oracle returns the field as it is.
  /// </summary>
  public string IntToStr(string Field, int VarcharLen=0) {
      string returnstr; string len;
      if (VarcharLen == 0) len = "";
      else if (Info.DBType == TDBType.DB2Type) len = "," + VarcharLen.ToString();
      else len = "(" + VarcharLen.ToString() + ")";
      switch (Info.DBType) {
        case TDBType.DB2Type:
        returnstr = "Varchar(RTRIM(Char(" + Field + "))" + len + ")";
        break;
        case TDBType.MSSQLType:
        case TDBType.PostgreSQLType:
        returnstr = Cast( Field, "Varchar" + len ) ;
        break;
        case TDBType.OracleType:
        returnstr = Field;
        break;
        default:
        returnstr = Cast( Field, "Varchar" + len ) ;
        break;
      }
      return returnstr;
  }

  /// <summary>
  /// Only PostgreSQL casts the constant; the default length is 52 and every other type gets the
  /// value back unchanged.
  /// </summary>
  public string ConstToVarcharField(string ConstVal, int VarcharLength=52) {
      string returnstr = ConstVal;
      if (Info.DBType == TDBType.PostgreSQLType) returnstr = Cast( ConstVal, "varchar("+VarcharLength.ToString()+")" ) ;
      else returnstr = ConstVal ; 
      return returnstr;
  }

  public string TpDateStrToDatetime(string DateStrFieldName) {
      string timeType = "DateTime";
      if (Info.DBType == TDBType.OracleType) timeType = "Date";
      TDBType tdbtype = Info.DBType; 
      // Only a value of length 9 is converted. Characters 1–4, 5–6 and 7–8 are joined with "/" and
      // cast to DateTime, or to Date on Oracle; any other length yields null. TpDateStrToDateShift
      // returns the ninth character.
      return  SQL.Case("", new WhenThen(SQL.Func.Len(DateStrFieldName) + "=9", Cast(SQL.Joint(new List<string> { SQL.Substr(DateStrFieldName, 1, 4), SQL.MojiIns("/"), SQL.Substr(DateStrFieldName, 5, 2), SQL.MojiIns("/"), SQL.Substr(DateStrFieldName, 7, 2) }), timeType)), "null");
  }

  public string TpDateStrToDateShift(string DateStrFieldName) {
      TDBType tdbtype = Info.DBType; 
      return SQL.Substr(DateStrFieldName, 9, 1);
  }

    public   SqlTypeConverter() {
    }
}
  // ---------------------------------------------------
  // ---------------------------------------------------
  public class DatabaseBuilder : SqlBuilderBase{

  /// <summary>
  /// For MSSQL the folder is joined directly to the file names, so it must end with a path
  /// separator. SIZE values carry no unit, so SQL Server reads them as megabytes. PostgreSQL gets a
  /// bare CREATE DATABASE, and MDB, DB2 and other types return "".
  /// </summary>
  public string Create(TDBType dbType, string database, string folder, int datasize, int logsize) {
      string returnstr = ""; 
// SQLServerData, Oracleでは、フォルダは存在しなければ作れない
      switch (dbType) {
      case TDBType.MSSQLType:
        {
// Size=正しくは、Datasize
          returnstr = "Create Database " + database + " ON";
          returnstr = returnstr + "(NAME=" + database + "_Data, ";
          returnstr = returnstr + "FILENAME=" + SQL.MojiIns(folder + database + "_Data.MDF") + ", ";
          returnstr = returnstr + "SIZE =" + datasize.ToString() + ")";
          returnstr = returnstr + " LOG ON";
          returnstr = returnstr + "(NAME=" + database + "_Log, ";
          returnstr = returnstr + "FILENAME=" + SQL.MojiIns(folder + database + "_Log.LDF") + ", ";
          returnstr = returnstr + "SIZE =" + logsize.ToString() + ")";
          break;
        }
      case TDBType.PostgreSQLType:
        returnstr = "CREATE DATABASE " + database;
        break;
      case TDBType.MDBType:
        break;
      case TDBType.DB2Type:
        break;
      }
      return returnstr;
  }
  public string Drop(string database) {
    return "";
  }
  public string Version() {
      string returnstr = "";
      switch (SQL.Info.DBType) {
        case TDBType.MSSQLType:
          returnstr = "Select @@Version";
          break;
        case TDBType.OracleType:
          returnstr = "Select * from V$VERSION";
          break;
        case TDBType.PostgreSQLType:
          returnstr = "Select version()";
          break;
        case TDBType.DB2Type:
        // Builds one text column that lists the instance fields from ENV_GET_INST_INFO() as
        // "NAME=value" lines. SQL.Joint() is placed between each pair of pieces, Chr(13) Chr(10)
        // goes between lines, and numeric columns go through SQL.IntToStr before joining.
        returnstr = "Select (";
		returnstr = returnstr + SQL.MojiIns("INST_NAME=");
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " INST_NAME";
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("IS_INST_PARTITIONABLE=");
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " " +SQL.IntToStr("IS_INST_PARTITIONABLE",10);
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("NUM_DBPARTITIONS=");
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " " +SQL.IntToStr("NUM_DBPARTITIONS",10);
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("INST_PTR_SIZE=");
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " " +SQL.IntToStr("INST_PTR_SIZE",10);
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("RELEASE_NUM=");
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " " +SQL.IntToStr("RELEASE_NUM",10);
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("SERVICE_LEVEL=");
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " SERVICE_LEVEL ";
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("BLD_LEVEL=" );
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " BLD_LEVEL ";
		returnstr = returnstr + SQL.Joint();
		returnstr = returnstr + " Chr(13) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " Chr(10) ";
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + SQL.MojiIns("FIXPACK_NUM=");
		returnstr = returnstr + SQL.Joint(); 
		returnstr = returnstr + " " +SQL.IntToStr("FIXPACK_NUM",2);
		returnstr = returnstr + ") as Version From Table(ENV_GET_INST_INFO()) As INSTINFO";
		break;
      }
      return returnstr;
  }
  /// <summary>
  /// MDB, DB2 and other types return "".
  /// </summary>
  public string VersionNo() {
    string returnstr = ""; 
    switch (SQL.Info.DBType) {
      case TDBType.OracleType:
      	returnstr = "Select VERSION from V$INSTANCE";
        break;
      case TDBType.PostgreSQLType:
      	returnstr = "Show  SERVER_VERSION";
        break;
      case TDBType.MSSQLType:
      	returnstr = "SELECT  SERVERPROPERTY(" + SQL.MojiIns("productversion") + ") as Version";
        break;
      case TDBType.MDBType:
        break;
      case TDBType.DB2Type:
        break;
    }
    return returnstr;
  }
  public   DatabaseBuilder() {
  }
  }  // DatabaseBuilder
  // ---------------------------------------------------
  public class TableBuilder : SqlBuilderBase{

    /// <summary>
    /// Tables go to this class's Drop and views to the view builder's Drop on the same generator.
    /// </summary>
    public string DropTableAndView(string SchmTbl, bool IsTable) {
      string returnstr = ""; 
      if (IsTable) returnstr = Drop(SchmTbl);
      else returnstr = SQL.View.Drop(SchmTbl);
      return returnstr;
    }

    /// <summary>
    /// Oracle and PostgreSQL add cascade options so dependent constraints or objects are dropped
    /// too. Types not listed return "".
    /// </summary>
    public string Drop(string SchmTbl) {
      string returnstr = ""; 
      switch (SQL.Info.DBType) {
        case TDBType.MSSQLType:
        case TDBType.DB2Type:
          returnstr = "Drop Table " + SchmTbl;
          break;
        case TDBType.OracleType:
          returnstr = "Drop Table " + SchmTbl + " CASCADE CONSTRAINTS";
          break;
        case TDBType.PostgreSQLType:
          returnstr = "Drop Table " + SchmTbl + " CASCADE";
          break;
      }
      return returnstr;
  }
    public string Truncate(string SchmTbl) {
      string returnstr = ""; 
      switch (Info.DBType) {
        case TDBType.MSSQLType:
        case TDBType.OracleType:
        case TDBType.PostgreSQLType:
        	returnstr = "TRUNCATE Table " + SchmTbl;
          break;
        // DB2 gets a DELETE here rather than TRUNCATE, so rows are removed through a normal
        // delete.
        case TDBType.DB2Type:
          returnstr = "DELETE From " + SchmTbl;
          break;
      }
      return returnstr;
  }
    /// <summary>
    /// The query returns one row per match with a TABLE_TYPE of 'TABLE', 'VIEW' or, outside Oracle,
    /// 'UNKNOWN', and no rows when nothing matches. The table name is upper-cased except on
    /// PostgreSQL, where it is lower-cased; the schema is passed as given.
    /// </summary>
    public string IsTable(string schema, string table) {
      string returnstr = ""; 
      switch (Info.DBType) {
        case TDBType.OracleType:
          table = table.ToUpper();
          returnstr = "Select " + SQL.MojiIns("TABLE") + " as TABLE_TYPE FROM dba_tables where OWNER=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table);
          returnstr = returnstr + " Union Select " + SQL.MojiIns("VIEW") + " as TABLE_TYPE From dba_views where OWNER=" + SQL.MojiIns(schema) + " and VIEW_NAME=" + SQL.MojiIns(table);
          break;
        case TDBType.MSSQLType:
          table = table.ToUpper();
          returnstr = "Select " + SQL.Case("Case ", new List<string> { "When TABLE_TYPE=" + SQL.MojiIns("VIEW") + " Then " + SQL.MojiIns("VIEW"), "When TABLE_TYPE=" + SQL.MojiIns("BASE TABLE") + " Then " + SQL.MojiIns("TABLE") }, "Else " + SQL.MojiIns("UNKNOWN") + " End") + " as TABLE_TYPE From INFORMATION_SCHEMA.TABLES Where TABLE_SCHEMA=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table);
          break;
        case TDBType.PostgreSQLType:
          table = table.ToLower();
          returnstr = "Select " + SQL.Case("Case ", new List<string> { "When table_type=" + SQL.MojiIns("VIEW") + " Then " + SQL.MojiIns("VIEW"), "When table_type=" + SQL.MojiIns("BASE TABLE") + " Then " + SQL.MojiIns("TABLE") }, "Else " + SQL.MojiIns("UNKNOWN") + " End") + " as TABLE_TYPE From information_schema.tables Where table_schema=" + SQL.MojiIns(schema) + " and  table_name=" + SQL.MojiIns(table);
          break;
        case TDBType.DB2Type:
          table = table.ToUpper();
          returnstr = "Select " + SQL.Case("Case ", new List<string> { "When TYPE=" + SQL.MojiIns("V") + " Then " + SQL.MojiIns("VIEW"), "When TYPE=" + SQL.MojiIns("T") + " Then " + SQL.MojiIns("TABLE") }, "Else " + SQL.MojiIns("UNKNOWN") + " End") + " as TABLE_TYPE From SYSCAT.TABLES Where TABSCHEMA=" + SQL.MojiIns(schema) + " and TABNAME=" + SQL.MojiIns(table);
          break;
      }
      return returnstr;
  }

    /// <summary>
    /// Splits a qualified name with the generator's Lib helpers and delegates to the two-argument
    /// overload.
    /// </summary>
    public string IsTable(string SchmTbl) {
      string schema = SQL.Lib.GetSchemaNameOnly(SchmTbl);
      string table = SQL.Lib.GetTableNameOnly(SchmTbl);
      string returnstr = IsTable(schema, table);
      return returnstr;
    }

    /// <summary>
    /// Same lookups as IsTable, but the query returns only the name. On Oracle the schema is also
    /// upper-cased, and only the Oracle query also searches views.
    /// </summary>
    public string IsExist(string schema, string table) {
      string returnstr = ""; 
      switch (Info.DBType) {
        case TDBType.OracleType:
          table = table.ToUpper();
          schema = schema.ToUpper();
          returnstr = "Select TABLE_NAME FROM dba_tables where OWNER=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table);
          returnstr = returnstr + " Union Select VIEW_NAME as TABLE_NAME From dba_views where OWNER=" + SQL.MojiIns(schema) + " and VIEW_NAME=" + SQL.MojiIns(table);
          break;
        case TDBType.MSSQLType:
          table = table.ToUpper();
          returnstr = "Select TABLE_NAME From INFORMATION_SCHEMA.TABLES Where TABLE_SCHEMA=" + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table);
          break;
        case TDBType.PostgreSQLType:
          table = table.ToLower();
          returnstr = "Select table_name From information_schema.tables Where table_schema=" + SQL.MojiIns(schema) + " and  table_name=" + SQL.MojiIns(table);
          break;
        case TDBType.DB2Type:
          table = table.ToUpper();
          returnstr = "Select TABNAME as TABLE_NAME From SYSCAT.TABLES Where TABSCHEMA=" + SQL.MojiIns(schema) + " and TABNAME=" + SQL.MojiIns(table);
          break;
      }
      return returnstr;
  }

    /// <summary>
    /// Splits the qualified name the same way as IsTable(SchmTbl) and delegates to the two-argument
    /// overload.
    /// </summary>
    public string IsExist(string SchmTbl) {
      string schema = SQL.Lib.GetSchemaNameOnly(SchmTbl);
      string table = SQL.Lib.GetTableNameOnly(SchmTbl);
      string returnstr = IsExist(schema, table);
      return returnstr;
    }

    public   TableBuilder() {
    }
}  // TableBuilder

 }
// AlneNix
}
