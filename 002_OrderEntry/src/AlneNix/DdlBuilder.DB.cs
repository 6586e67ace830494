/*
 * Turns abstract field descriptions into column-definition text for the engine in SQL.Info.DBType,
 * and takes SQL text apart into its pieces. ColumnDdl maps a TFieldType, length, scale and
 * auto-increment flag to an engine type name. It also builds the Default and Not Null clauses that
 * go beside that type. SqlLibrary classifies a statement by its leading keyword and splits dotted
 * table names, FROM lists, SELECT lists and WHERE clauses into parallel arrays the caller
 * supplies. It relies on AppStartup.Ui helpers for the keyword-aware searching. The array-filling
 * methods check the bounds of the arrays passed together and stop the program through
 * AppStartup.Err.Exit when that check fails.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
    public partial class DdlBuilder
    {

        public partial class ColumnDdl : SqlDialectBase
        {


            /// <summary>
            /// Chooses the type text in two levels: first by SQL.Info.DBType, then by fieldType. An
            /// engine outside the four handled leaves the result empty, while an unhandled field
            /// type under a known engine gives the literal Unknown. Length and DecimalPoint only
            /// matter for Decimal, String and Binary. The AutoInc argument only matters for SQL
            /// Server Int and Long; the other engines express auto-increment only through the
            /// AutoInc and AutoIncLong field types.
            /// </summary>
            public string DefinitionFieldType(TFieldType fieldType, int Length, int DecimalPoint, bool AutoInc)
            {
                string rtnFieldType = "";

                switch (SQL.Info.DBType)
                {
                    #region OracleType
                    case TDBType.OracleType:
                        switch (fieldType)
                        {
                            case TFieldType.Bool:
                                rtnFieldType = "boolean";
                                break;
                            case TFieldType.Short:
                                rtnFieldType = "NUMBER(5)";
                                break;
                            case TFieldType.Int:
                                rtnFieldType = "NUMBER(10)";
                                break;
                            case TFieldType.Long:
                                rtnFieldType = "NUMBER(19)";
                                break;
                            // Oracle gives auto-increment columns a plain INTEGER; this branch
                            // adds no identity clause.
                            case TFieldType.AutoInc:
                                rtnFieldType = "INTEGER";
                                break;
                            case TFieldType.AutoIncLong:
                                rtnFieldType = "INTEGER";
                                break;
                            case TFieldType.Float:
                                rtnFieldType = "BINARY_FLOAT";
                                break;
                            case TFieldType.Double:
                                rtnFieldType = "BINARY_DOUBLE";
                                break;
                            case TFieldType.Decimal:
                                // Length 0 means no precision was given, so bare NUMBER is used
                                // and DecimalPoint is dropped; Length 12 with DecimalPoint 2 gives
                                // NUMBER(12,2).
                                if (Length == 0)
                                    rtnFieldType = "NUMBER";
                                else
                                {
                                    rtnFieldType = "NUMBER(" + Length.ToString() + "," + DecimalPoint.ToString() + ")";
                                }
                                break;
                            case TFieldType.DateTime:
                                rtnFieldType = "timestamp";
                                break;
                            case TFieldType.String:
                            case TFieldType.UniString:
                                // UniString always becomes a national-character column, and String
                                // does too when SQL.Info.UseUnicode is set. A Length of 0 falls
                                // back to a size of 2000, so String with Length 0 and UseUnicode
                                // off yields VARCHAR2(2000).
                                if (fieldType == TFieldType.UniString || (fieldType == TFieldType.String && SQL.Info.UseUnicode))
                                {
                                    if (Length == 0)
                                        rtnFieldType = "NVARCHAR2(" + 2000.ToString() + ")";
                                    else
                                        rtnFieldType = "NVARCHAR2(" + Length.ToString() + ")";
                                }
                                else if (Length == 0)
                                    rtnFieldType = "VARCHAR2(" + 2000.ToString() + ")";
                                else
                                    rtnFieldType = "VARCHAR2(" + Length.ToString() + ")";
                                break;
                            case TFieldType.Memo:
                            case TFieldType.UniMemo:
                                rtnFieldType = "CLOB";
                                break;
                            case TFieldType.Binary:
                                rtnFieldType = "BLOB";
                                break;
                            default:
                                rtnFieldType = "Unknown";
                                break;
                        }
                        break;
                    #endregion OracleType

                    #region MSSQLType
                    case TDBType.MSSQLType:
                        switch (fieldType)
                        {
                            case TFieldType.Bool:
                                rtnFieldType = "bit";
                                break;
                            case TFieldType.Short:
                                rtnFieldType = "smallint";
                                break;
                            case TFieldType.Int:
                            case TFieldType.AutoInc:
                                rtnFieldType = "int";
                                // AutoInc always gets the identity clause, and a plain Int gets it
                                // only when the AutoInc argument is true, giving int
                                // IDENTITY(1,1). BetweenAddStr is given a space as the separator
                                // for joining the two parts.
                                if (fieldType == TFieldType.AutoInc || (fieldType == TFieldType.Int && AutoInc))
                                    rtnFieldType = AppStartup.Ui.BetweenAddStr(" ", rtnFieldType, "IDENTITY(1,1)");
                                break;
                            case TFieldType.Long:
                            case TFieldType.AutoIncLong:
                                rtnFieldType = "bigint";
                                // Same rule as the Int case for 64-bit columns: AutoIncLong, or
                                // Long with AutoInc true, yields bigint IDENTITY(1,1).
                                if (fieldType == TFieldType.AutoIncLong || (fieldType == TFieldType.Long && AutoInc))
                                    rtnFieldType = AppStartup.Ui.BetweenAddStr(" ", rtnFieldType, "IDENTITY(1,1)");
                                break;
                            case TFieldType.Float:
                                rtnFieldType = "real";
                                break;
                            case TFieldType.Double:
                                // In SQL Server a float without a size is the 8-byte type and real
                                // is the 4-byte one, so Double maps to float and Float to real.
                                rtnFieldType = "float";
                                break;
                            case TFieldType.Decimal:
                                if (Length == 0)
                                    rtnFieldType = "Decimal";
                                else
                                {
                                    rtnFieldType = "Decimal(" + Length.ToString() + "," + DecimalPoint.ToString() + ")";
                                }
                                break;
                            case TFieldType.DateTime:
                                rtnFieldType = "datetime";
                                break;
                            case TFieldType.String:
                            case TFieldType.UniString:
                                if (fieldType == TFieldType.UniString || (fieldType == TFieldType.String && SQL.Info.UseUnicode))
                                {
                                    // Unicode columns keep Length as given, so Length 50 gives
                                    // NVARCHAR(50). The non-Unicode branch doubles it, so Length
                                    // 50 with UseUnicode off gives VARCHAR(100). Length 0 leaves
                                    // the size off entirely in both branches.
                                    if (Length == 0)
                                        rtnFieldType = "NVARCHAR";
                                    else
                                        rtnFieldType = "NVARCHAR(" + Length.ToString() + ")";
                                }
                                else if (Length == 0)
                                    rtnFieldType = "VARCHAR";
                                else
                                    rtnFieldType = "VARCHAR(" + (Length * 2).ToString() + ")";
                                break;
                            case TFieldType.Memo:
                            case TFieldType.UniMemo:
                                // Memo follows the same Unicode switch as String: UniMemo, or Memo
                                // with UseUnicode on, gives NTEXT, and any other case gives TEXT.
                                if (fieldType == TFieldType.UniMemo || (fieldType == TFieldType.Memo && SQL.Info.UseUnicode))
                                    rtnFieldType = "NTEXT";
                                else
                                    rtnFieldType = "TEXT";
                                break;
                            case TFieldType.Binary:
                                // Length picks the size form. 0 gives bare VARBINARY, 1 to 8000
                                // puts the length in parentheses, and anything above 8000 gives
                                // VARBINARY(MAX). A negative Length matches none of the branches
                                // and leaves the result empty.
                                if (Length == 0)
                                    rtnFieldType = "VARBINARY";
                                else if ((0 < Length) && (Length <= 8000))
                                    rtnFieldType = "VARBINARY(" + Length.ToString() + ")";
                                else if (8000 < Length)
                                    rtnFieldType = "VARBINARY(MAX)";
                                break;
                            default:
                                rtnFieldType = "Unknown";
                                break;
                        }
                        break;
                    #endregion MSSQLType

                    #region PostgreSQLType
                    case TDBType.PostgreSQLType:
                        switch (fieldType)
                        {
                            case TFieldType.Bool:
                                rtnFieldType = "boolean";
                                break;
                            case TFieldType.Short:
                                rtnFieldType = "smallint";
                                break;
                            // PostgreSQL expresses auto-increment through the serial and bigserial
                            // types below, so Int and Long stay plain whatever the AutoInc
                            // argument says.
                            case TFieldType.Int:
                                rtnFieldType = "integer";
                                break;
                            case TFieldType.Long:
                                rtnFieldType = "bigint";
                                break;
                            case TFieldType.AutoInc:
                                rtnFieldType = "serial";
                                break;
                            case TFieldType.AutoIncLong:
                                rtnFieldType = "bigserial";
                                break;
                            case TFieldType.Float:
                                rtnFieldType = "real";
                                break;
                            case TFieldType.Double:
                                rtnFieldType = "double precision";
                                break;
                            case TFieldType.Decimal:
                                if (Length == 0)
                                    rtnFieldType = "Decimal";
                                else
                                {
                                    rtnFieldType = "Decimal(" + Length.ToString() + "," + DecimalPoint.ToString() + ")";
                                }
                                break;
                            case TFieldType.DateTime:
                                // Unlike the other engines here, the PostgreSQL DateTime column is
                                // time-zone aware.
                                rtnFieldType = "timestamp  with time zone";
                                break;
                            case TFieldType.String:
                            case TFieldType.UniString:
                                // PostgreSQL ignores UseUnicode: String and UniString both map to
                                // VARCHAR, with the size taken straight from Length and omitted
                                // when Length is 0.
                                if (Length == 0)
                                    rtnFieldType = "VARCHAR";
                                else
                                    rtnFieldType = "VARCHAR(" + Length.ToString() + ")";
                                break;
                            case TFieldType.Memo:
                            case TFieldType.UniMemo:
                                rtnFieldType = "TEXT";
                                break;
                            case TFieldType.Binary:
                                rtnFieldType = "";
                                break;
                            default:
                                rtnFieldType = "Unknown";
                                break;
                        }
                        break;
                    #endregion PostgreSQLType


                    #region IBMDB2Type
                    case TDBType.DB2Type:
                        switch (fieldType)
                        {
                            case TFieldType.Bool:
                                rtnFieldType = "boolean";
                                break;
                            case TFieldType.Short:
                                rtnFieldType = "SMALLINT";
                                break;
                            case TFieldType.Int:
                                rtnFieldType = "INTEGER";
                                break;
                            case TFieldType.Long:
                                rtnFieldType = "BIGINT";
                                break;
                            // DB2 appends the identity clause to the integer type, giving INTEGER
                            // GENERATED ALWAYS AS IDENTITY. As in PostgreSQL, the AutoInc argument
                            // has no effect on Int or Long.
                            case TFieldType.AutoInc:
                                rtnFieldType = "INTEGER";
                                rtnFieldType = AppStartup.Ui.BetweenAddStr(" ", rtnFieldType, "GENERATED ALWAYS AS IDENTITY");
                                break;
                            case TFieldType.AutoIncLong:
                                rtnFieldType = "BIGINT";
                                rtnFieldType = AppStartup.Ui.BetweenAddStr(" ", rtnFieldType, "GENERATED ALWAYS AS IDENTITY");
                                break;
                            case TFieldType.Float:
                                rtnFieldType = "real";
                                break;
                            case TFieldType.Double:
                                rtnFieldType = "double precision";
                                break;
                            case TFieldType.Decimal:
                                // As with the other engines, Length 0 leaves precision to the
                                // engine and DecimalPoint is ignored.
                                if (Length == 0)
                                    rtnFieldType = "Decimal";
                                else
                                    rtnFieldType = "Decimal(" + Length.ToString() + "," + DecimalPoint.ToString() + ")";
                                break;
                            case TFieldType.DateTime:
                                rtnFieldType = "timestamp";
                                break;
                            case TFieldType.String:
                            case TFieldType.UniString:
                                // As in PostgreSQL, both string kinds map to VARCHAR without
                                // regard to UseUnicode.
                                if (Length == 0)
                                    rtnFieldType = "VARCHAR";
                                else
                                    rtnFieldType = "VARCHAR(" + Length.ToString() + ")";
                                break;
                            case TFieldType.Memo:
                            case TFieldType.UniMemo:
                                rtnFieldType = "LONG VARCHAR";
                                break;
                            case TFieldType.Binary:
                                rtnFieldType = "";
                                break;
                            default:
                                rtnFieldType = "Unknown";
                                break;
                        }
                        break;
                    #endregion IBMDB2Type

                }
                return rtnFieldType;
            }

            /// <summary>
            /// Builds the Default clause for a column, and a null DefaultVal gives an empty result.
            /// Otherwise the value is converted with Convert.ToString. Text and memo types are
            /// passed through SQL.QuoteValue so they appear as literals, while numbers and other
            /// types go in as converted. For example, an Int field with default 0 yields Default 0,
            /// and a String field yields Default followed by the quoted text.
            /// </summary>
            public string DefinitionDefault(TFieldType fieldType, object DefaultVal)
            {
                string rtnDefaultStr = "";
                string defaultValStr = "";
                if (DefaultVal != null)
                {
                    defaultValStr = Convert.ToString(DefaultVal);
                    switch (fieldType)
                    {
                        case TFieldType.String:
                        case TFieldType.UniString:
                        case TFieldType.Memo:
                        case TFieldType.UniMemo:
                            defaultValStr = SQL.QuoteValue(defaultValStr);
                            break;

                        // SQL Server identity and PostgreSQL serial columns generate their own
                        // values, so a default given for them is discarded. Clearing the text lets
                        // the isNotNull check below skip the clause. Oracle and DB2 keep whatever
                        // default was given.
                        case TFieldType.AutoInc:
                        case TFieldType.AutoIncLong:
                            switch (SQL.Info.DBType)
                            {
                                case TDBType.MSSQLType:
                                case TDBType.PostgreSQLType:
                                    defaultValStr = "";
                                    break;
                            }
                            break;
                    }

                    if (defaultValStr.isNotNull())
                        rtnDefaultStr = "Default " + defaultValStr;
                }
                return rtnDefaultStr;
            }

            /// <summary>
            /// Only TNotNull.NullNG produces the Not Null text; any other value yields an empty
            /// string, leaving nullability to the engine's default.
            /// </summary>
            public string DefinitionNotNull(TNotNull notnull)
            {
                string rtnNotNullStr = "";
                if (notnull == TNotNull.NullNG)
                    rtnNotNullStr = "Not Null";
                return rtnNotNullStr;
            }

            /// <summary>
            /// Takes a schema-qualified table such as sales.Orders and splits it with
            /// GetSchemaNameOnly and GetTableNameOnly. It then forwards the parts to the overload
            /// that takes schema and table separately. An unqualified name passes an empty schema.
            /// </summary>
            public string IsExist(string database, string SchmTbl, string field)
            {
                string schamaName = SQL.Lib.GetSchemaNameOnly(SchmTbl);
                string tableName = SQL.Lib.GetTableNameOnly(SchmTbl);
                return IsExist(database, schamaName, tableName, field);
            }

        }


        /// <summary>
        /// Parses SQL text without touching a database. Its only fields are the fixed keyword lists
        /// used for classification, so one instance can serve any number of calls.
        /// </summary>
        public class SqlLibrary
        {
            // The leading keywords of each statement class, as listed in GetSQLStatementSQLLangType.
            private static readonly string[] DMLStrList = { cSelect, cWith, cInsert, cUpdate, cDelete };
            private static readonly string[] DDLStrList = { "Create", "Alter", "Drop" };
            private static readonly string[] DCLStrList = { "Revoke", "Grant", "Commit", "Rollback" };

            public SqlLibrary()
            {
            }

            /// <summary>
            /// Classifies a statement by its first keyword. The text is passed through DelSQLSpc,
            /// then tested against DMLStrList, DDLStrList and DCLStrList in that order, and the
            /// first list that matches decides the type. When nothing matches, SQLStatement stays
            /// empty and UnKnowType is returned.
            /// </summary>
            public TSQLLangType GetSQLStatementSQLLangType(string QuerySQLStr, out string SQLStatement)
            {
                TSQLLangType rtnStatementSQLLang;
                string retKey = "";

                //***文字列の検索キー値を設定
                SQLStatement = "";
                rtnStatementSQLLang = TSQLLangType.UnKnowType;
                //*****SQLクエリーの前後の不要な空白を除去
                QuerySQLStr = AppStartup.Ui.DelSQLSpc(QuerySQLStr);
                //***SQL文の分類
                //SQL文=DDL+DCL+DML
                //
                //１）データ操作言語（DML：Data Manipulation Language）
                //  DML文はデータの操作を行うSQL文で、以下の2種類がある。
                //    　Select文 ： 表からデータを検索
                //      with文 : 検索したレコードに対して、Select、Insert、Update、Delete、SQLの結果集合を返す文
                //    　Insert文 ： 表へのデータの追加（新規レコードの追加）
                //    　Update文 ： 表中のデータの変更
                //    　Delete文 ： 表からのレコードの削除
                //
                //２）データ定義言語（DDL：Data Definition Language）
                //  DDLはデータベースとテーブルを定義づけるSQL文で、以下の種類がある。
                //    　Create文 ： データベース、表、索引の定義
                //    　Alter文 ： 表の構成変更
                //    　Drop文 ： データベース、表、索引の削除
                //
                //３）データ制御言語（DCL：Data Control Language）
                //  DCLはデータベースに与えるデータベースアクセス、アクセス制限などを行うSQL文で、以下の種類がある。
                //    　Revoke文、
                //    　Grant文、
                //    　CommitWork文、
                //    　RollbackWork文

                //***DMLのＳＱＬ文か判定
                if (AppStartup.Ui.IsSameAsSearchArray(QuerySQLStr, DMLStrList, false, true, true, ref retKey))
                {
                    // retKey holds the list entry that matched, and GetTSQLQueryType relies on it
                    // to learn which DML keyword started the statement.
                    SQLStatement = retKey;
                    rtnStatementSQLLang = TSQLLangType.DMLType;
                    return rtnStatementSQLLang;
                }

                //***DDLのＳＱＬ文か判定
                if (AppStartup.Ui.IsSameAsSearchArray(QuerySQLStr, DDLStrList, false, true, true, ref retKey))
                {
                    SQLStatement = retKey;
                    rtnStatementSQLLang = TSQLLangType.DDLType;
                    return rtnStatementSQLLang;
                }

                //***DCLのＳＱＬ文か判定
                if (AppStartup.Ui.IsSameAsSearchArray(QuerySQLStr, DCLStrList, false, true, true, ref retKey))
                {
                    SQLStatement = retKey;
                    rtnStatementSQLLang = TSQLLangType.DCLType;
                    return rtnStatementSQLLang;
                }

                return rtnStatementSQLLang;
            }



            /// <summary>
            /// Refines a DML classification into a query type. DDL, DCL and unknown statements all
            /// return UnKnowType, though retrunKeyword still carries any keyword matched. Keyword
            /// comparisons upper-case both sides, so the case used in the query does not matter.
            /// </summary>
            public TSQLQueryType GetTSQLQueryType(string querystr, out string retrunKeyword)
            {
                TSQLQueryType QueryType = TSQLQueryType.UnKnowType;

                retrunKeyword = "";
                switch (GetSQLStatementSQLLangType(querystr, out retrunKeyword))
                {
                    case TSQLLangType.DMLType:
                        if (retrunKeyword.ToUpper() == cSelect.ToUpper())
                        {
                            QueryType = TSQLQueryType.SelectType;
                            return QueryType;
                        }
                        else if (retrunKeyword.ToUpper() == cInsert.ToUpper())
                        {
                            QueryType = TSQLQueryType.InsertType;
                            return QueryType;
                        }
                        else if (retrunKeyword.ToUpper() == cUpdate.ToUpper())
                        {
                            QueryType = TSQLQueryType.UpdateType;
                            return QueryType;
                        }
                        else if (retrunKeyword.ToUpper() == cDelete.ToUpper())
                        {
                            QueryType = TSQLQueryType.DeleteType;
                            return QueryType;
                        }
                        else if (retrunKeyword.ToUpper() == cWith.ToUpper())
                        {
                            // A WITH statement is typed by the verbs SQLSearchPos finds from
                            // position 1 with the OpExceptKakko option, and a negative position
                            // means not found. The four checks run in sequence, and each later hit
                            // overwrites the earlier type and keyword. So Delete wins over Insert,
                            // Insert over Update, and Update over Select: a WITH statement where
                            // both select and insert are found is reported as InsertType with
                            // keyword insert.
                            if (0 <= AppStartup.Ui.SQLSearchPos(cSelect, querystr, 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko }))
                            {
                                QueryType = TSQLQueryType.SelectType;
                                retrunKeyword = cSelect;
                            }
                            if (0 <= AppStartup.Ui.SQLSearchPos(cUpdate, querystr, 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko }))
                            {
                                QueryType = TSQLQueryType.UpdateType;
                                retrunKeyword = cUpdate;
                            }
                            if (0 <= AppStartup.Ui.SQLSearchPos(cInsert, querystr, 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko }))
                            {
                                QueryType = TSQLQueryType.InsertType;
                                retrunKeyword = cInsert;
                            }
                            if (0 <= AppStartup.Ui.SQLSearchPos(cDelete, querystr, 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko }))
                            {
                                QueryType = TSQLQueryType.DeleteType;
                                retrunKeyword = cDelete;
                            }
                        }
                        break;
                    default:
                        break;
                }

                return QueryType;
            }

            /// <summary>
            /// Returns only the leading keyword that GetSQLStatementSQLLangType matched, or an
            /// empty string for an unrecognised statement.
            /// </summary>
            public string GetSQLStatement(string QuerySQLStr)
            {
                string rtnStr = "";
                GetSQLStatementSQLLangType(QuerySQLStr, out rtnStr);
                return rtnStr;
            }
            /// <summary>
            /// Returns only the classification and discards the matched keyword.
            /// </summary>
            public TSQLLangType GetSQLLangType(string QuerySQLStr)
            {
                string rtnStr = "";
                return GetSQLStatementSQLLangType(QuerySQLStr, out rtnStr);
            }


            //* 指定テーブル名のスキーマ名を戻す
            public string GetSchemaNameOnly(string TableStr)
            {
                string retDataBaseName = "";
                string retSchemaName;
                string retTableName;
                // The schema is the second dotted part counted from the end; a bare table name
                // leaves it empty.
                DivideSchemaTable(TableStr, out retDataBaseName, out retSchemaName, out retTableName);
                return retSchemaName;
            }


            /// <summary>
            /// 指定テーブル名のデータベース名を戻す
            /// </summary>
            /// <param name="TableStr"></param>
            /// <returns></returns>
            public string GetDatabaseNameOnly(string TableStr)
            {
                string retDataBaseName;
                string retSchemaName = "";
                string retTableName = "";
                // A database name is only found when the text has at least three dotted parts.
                DivideSchemaTable(TableStr, out retDataBaseName, out retSchemaName, out retTableName);
                return retDataBaseName;
            }

            //* 指定文字列内のテーブル名部分（エイリアス名部分）を戻す
            public string GetTableBetuName(string TableStr)
            {
                string retTableName = "";
                string retTableBetuName = "";
                DivideFromStr(TableStr, out retTableName, out retTableBetuName);
                // A table reference with no alias is treated as an error: the program is stopped
                // through AppStartup.Err.Exit with a translated message, so an empty alias is
                // never returned.
                if (retTableBetuName.isNull())
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(20508));
                return retTableBetuName;

            }


            //* 指定テーブル名のテーブル名称のみ戻す
            public string GetTableNameOnly(string TableStr)
            {
                string retDataBaseName = "";
                string retSchemaName = "";
                string retTableName;
                DivideSchemaTable(TableStr, out retDataBaseName, out retSchemaName, out retTableName);
                return retTableName;
            }

            //* テーブル名からテーブル名、スキーマテーブル名、データベーステーブル名、に分解する
            public void DivideSchemaTable(string TableStr, out string DataBaseName, out string SchemaName, out string TableName)
            {
                int i, j;
                // Six slots take up to six dotted parts, of which only the last three are used.
                string[] SchemaStrs = new string[6];

                DataBaseName = "";
                SchemaName = "";
                TableName = "";

                // A blank or whitespace-only name leaves all three outputs empty.
                if (TableStr.Trim().isNull())
                    return;

                AppStartup.Ui.SetElementOfArrayCutAtKugiri(TableStr, ".", ref SchemaStrs);

                j = 0;
                // Walking from the last slot back, the first non-empty part found is the table,
                // the second the schema and the third the database, and any earlier parts are
                // ignored. For db.dbo.Orders this gives Orders, dbo and db; for Orders alone only
                // the table is set. Scanning backwards keeps the result the same wherever in the
                // array the split parts begin.
                for (i = 5; i >= 0; i--)
                {
                    if (!SchemaStrs[i].isNull())
                    {
                        j++;
                        switch (j)
                        {
                            case 1:
                                TableName = SchemaStrs[i];
                                break;
                            case 2:
                                SchemaName = SchemaStrs[i];
                                break;
                            case 3:
                                DataBaseName = SchemaStrs[i];
                                break;
                        }
                    }
                }
            }
            /// <summary>
            /// Two-part form for callers that do not need the database name, which is discarded.
            /// </summary>
            public void DivideSchemaTable(string TableStr, out string SchemaName, out string TblName)
            {
                string retDataBaseName = "";
                DivideSchemaTable(TableStr, out retDataBaseName, out SchemaName, out TblName);
            }

            /// <summary>
            /// 指定文字列をFrom文の文字列とみなしてテーブル名とテーブル別名に分割する
            /// </summary>
            /// <param name="FromStr">Ｆｒｏｍ文の文字列</param>
            /// <param name="TblName">テーブル名文字列</param>
            /// <param name="TblBetuName">テーブル別名文字列</param>
            public void DivideFromStr(string FromStr, out string TblName, out string TblBetuName)
            {
                FromStr = FromStr.Trim();
                // The split uses the last matching space (OpGetLastPos) with OpExceptSubQuery, so
                // Orders o yields Orders and o. Both parts are trimmed afterwards to drop spaces
                // left around the split.
                AppStartup.Ui.DivideStrAtKeyStr(" ", FromStr, out TblName, out TblBetuName, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptSubQuery }, TDivideStrOpt.OpExceptKey);
                TblName = TblName.Trim();
                TblBetuName = TblBetuName.Trim();
            }


            /// <summary>
            /// 指定文字列の指定テーブル別名を置換する
            /// </summary>
            public void ReplaseTblBetuName(ref string Str, string SearchStr, string ReplaseStr)
            {
                // OpWordSearch is passed so the alias is matched as a word and not as any run of
                // letters inside other names.
                AppStartup.Ui.ReplaseSearchStr(ref Str, SearchStr, ReplaseStr, true, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch });
            }



            /// <summary>
            /// 指定文字列軍部をFrom文の文字列とみなし、テーブル名配列、テーブル名別名配列の値を設定する
            /// </summary>
            /// <param name="FromStr">From文の文字列</param>
            /// <param name="TableStrs">テーブル名とテーブル別名が一体となった文字列配列</param>
            /// <param name="Tables">テーブル名の文字列配列</param>
            /// <param name="BetuNames">テーブル別名文字列配列</param>
            /// <returns></returns>
            public int SetFromTableArray(string FromStr, ref string[] TableStrs, ref string[] Tables, ref string[] BetuNames)
            {

                int rtnSettedMaxInd, i;
                int TableStrsMaxInd = 0;
                int TableStrsMinInd = 0;

                FromStr = FromStr.Trim();

                // All three arrays are filled at the same indexes, so their upper bounds and then
                // their lower bounds are checked through CheckIndMaxMin. If either check fails the
                // program stops via AppStartup.Err.Exit. The lower bound obtained is where filling
                // starts.
                if (!AppStartup.Ui.CheckIndMaxMin(new int[] { TableStrs.GetUpperBound(0), Tables.GetUpperBound(0), BetuNames.GetUpperBound(0) }, ref TableStrsMaxInd, false))
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(20664));
                if (!AppStartup.Ui.CheckIndMaxMin(new int[] { TableStrs.GetLowerBound(0), Tables.GetLowerBound(0), BetuNames.GetLowerBound(0) }, ref TableStrsMinInd, true))
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(20665));

                //*** FromStrの文字列を区切り文字配置列に設定する
                rtnSettedMaxInd = AppStartup.Ui.SetElementOfArrayCutAtKugiri(FromStr, ",", ref TableStrs);
                //***区切り文字配置列の値を順次、テーブル名、テーブル内名に変換する
                for (i = TableStrsMinInd; i < TableStrsMinInd + rtnSettedMaxInd; i++)
                    DivideFromStr(TableStrs[i], out Tables[i], out BetuNames[i]);

                // Returns the number of comma-separated entries. For Orders o, Customers c it is
                // 2, with Tables holding Orders and Customers and BetuNames holding o and c from
                // the lower bound on.
                return rtnSettedMaxInd;

            }

            /// <summary>
            /// Splits a SELECT list at commas into FieldStrs and breaks each entry into parts
            /// through DivideFieldStr. The parts go at the same index of Fields, BetuNames,
            /// CorrectFields and TableBetuNames. The five arrays are bound-checked together as in
            /// SetFromTableArray, and the extra field name DivideFieldStr yields is discarded.
            /// Returns the number of entries.
            /// </summary>
            public int SetSelectFieldArray(string SelectStr, ref string BetweenSelectAndFieldStr, ref string[] FieldStrs, ref string[] Fields, ref string[] BetuNames, ref string[] CorrectFields, ref string[] TableBetuNames)
            {
                int rtnSettedMaxInd, i;


                int TableStrsMaxInd = 0;
                int TableStrsMinInd = 0;
                string GetTgtFieldName;

                BetweenSelectAndFieldStr = "";

                if (!AppStartup.Ui.CheckIndMaxMin(new int[] { FieldStrs.GetUpperBound(0), Fields.GetUpperBound(0), BetuNames.GetUpperBound(0), CorrectFields.GetUpperBound(0), TableBetuNames.GetUpperBound(0) }, ref TableStrsMaxInd, false))
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(20664));
                if (!AppStartup.Ui.CheckIndMaxMin(new int[] { FieldStrs.GetLowerBound(0), Fields.GetLowerBound(0), BetuNames.GetLowerBound(0), CorrectFields.GetLowerBound(0), TableBetuNames.GetLowerBound(0) }, ref TableStrsMinInd, true))
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(20665));

                rtnSettedMaxInd = AppStartup.Ui.SetElementOfArrayCutAtKugiri(SelectStr, ",", ref FieldStrs);
                for (i = TableStrsMinInd; i <= TableStrsMinInd + rtnSettedMaxInd - 1; i++)
                {
                    // Only the first entry can carry a Distinct, All or TOP prefix, so it alone
                    // goes through GetStrDistinctToSelectString. That call strips the prefix from
                    // FieldStrs in place and returns it in BetweenSelectAndFieldStr. For Distinct
                    // Name, Code the prefix is Distinct and the first entry becomes Name.
                    if (i == TableStrsMinInd)
                        BetweenSelectAndFieldStr = GetStrDistinctToSelectString(ref FieldStrs[i]);

                    DivideFieldStr(FieldStrs[i], out Fields[i], out GetTgtFieldName, out BetuNames[i], out CorrectFields[i], out TableBetuNames[i]);
                }
                return rtnSettedMaxInd;
            }


            /// <summary>
            /// Splits the text at spaces into nine slots and decides from the first word how many
            /// words belong to the prefix. dStart is the last prefix word and dEnd the first field
            /// word: Distinct or All is word 0, TOP n is words 0 and 1, and TOP n PERCENT is words
            /// 0 to 2. Any other first word leaves RefStrs untouched and returns an empty prefix.
            /// Comparisons upper-case both sides, so distinct or Top also match.
            /// </summary>
            private string GetStrDistinctToSelectString(ref string RefStrs)
            {
                string rtnStr;
                string[] tmpStrs = new string[9];

                rtnStr = "";
                AppStartup.Ui.SetElementOfArrayCutAtKugiri(RefStrs, " ", ref tmpStrs);

                int dStart, dEnd;
                if (tmpStrs[0].ToUpper() == "Distinct".ToUpper() || tmpStrs[0].ToUpper() == "All".ToUpper())
                {
                    dStart = 0;
                    dEnd = 1;
                }
                else if (tmpStrs[0].ToUpper() == "TOP".ToUpper())
                {
                    // For TOP 10 PERCENT Name, word 2 is PERCENT, so the prefix is TOP 10 PERCENT
                    // and the field text restarts at word 3 with Name.
                    if (tmpStrs[2].ToUpper() == "PERCENT".ToUpper())
                    {
                        dStart = 2;
                        dEnd = 3;
                    }
                    else
                    {
                        dStart = 1;
                        dEnd = 2;
                    }
                }
                else
                    return rtnStr;

                rtnStr = AppStartup.Ui.ArrayStrToStr(tmpStrs, " ", 0, dStart);
                // Rejoins the words from dEnd through slot 8 with spaces and writes them back over
                // the caller's field text.
                RefStrs = AppStartup.Ui.ArrayStrToStr(tmpStrs, " ", dEnd, 8);
                return rtnStr;
            }

            /// <summary>
            /// Pass-through; all parsing of a single field entry is done by
            /// AppStartup.Ui.DivideFieldStr.
            /// </summary>
            public void DivideFieldStr(string FieldStr, out string TblFieldName, out string FieldName, out string BetuFieldName, out string TgtFieldName, out string TableBetuName)
            {
                AppStartup.Ui.DivideFieldStr(FieldStr, out TblFieldName, out FieldName, out BetuFieldName, out TgtFieldName, out TableBetuName);
            }

            /// <summary>
            /// Where文を'Where文の述語、次の述語までの述語集合、検索文字列の3つに区切る（検索文字列がブランクでも良い）
            /// </summary>
            /// <param name="WhereStr">Where文字列。but頭文字には"where"はない</param>
            /// <param name="PredicateStr">頭からの述語の文字列</param>
            /// <param name="AndOrStr">And又はOrの文字列</param>
            public void DivideWhereStr(ref string WhereStr, ref string PredicateStr, ref string AndOrStr)
            {
                // Consumes the first predicate of WhereStr. On return, PredicateStr holds that
                // predicate, AndOrStr holds the text from after it through the connecting And or
                // Or, and WhereStr holds what follows. Repeated calls therefore walk the clause
                // one predicate at a time. An empty WhereStr returns at once with both outputs
                // empty.
                int PosOfAnd, PosOfOr, PredicateEndPos, PredicateActualEndPos;
                string preSerchStr = "";

                AndOrStr = "";
                PredicateStr = "";

                if (WhereStr.isNull())
                    return;

                // preSerchStr receives the connector keyword that was found, and its length is
                // used below to cut past it.
                PosOfAnd = AppStartup.Ui.SQLAraaySearchPos(new string[] { cAnd, cOr }, WhereStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref preSerchStr);

                // PosOfOr holds the position of a Between keyword here. When Between comes before
                // the first connector, that And is part of the range, as in x between 1 and 5, so
                // the connector search is repeated from just past it. Only one such skip is made
                // per call.
                PosOfOr = AppStartup.Ui.SQLSearchPos(cBetween, WhereStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko });
                if (0 <= PosOfOr && PosOfOr < PosOfAnd)
                    PosOfAnd = AppStartup.Ui.SQLAraaySearchPos(new string[] { cAnd, cOr }, WhereStr, PosOfAnd + 1, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, true, ref preSerchStr);

                //*** And,Orが検出されないときの設定指定
                if (0 <= PosOfAnd)
                    PredicateEndPos = PosOfAnd;
                else
                    PredicateEndPos = WhereStr.Length + 9999;

                // CheckStr1 is the predicate text up to the connector, trimmed. When no connector
                // was found, PredicateEndPos lies far past the end, so the substrings here and
                // below take all remaining text.
                string CheckStr1 = TextExtensions.SubstringPos(WhereStr, 0, PredicateEndPos - 1).Trim();
                //*** <> != = < <= > >= などの位置でIsAndで検出された位置を探す
                PredicateActualEndPos = AppStartup.Ui.PosTyousei(AppStartup.Ui.SQLSearchPos(CheckStr1, WhereStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch }) + CheckStr1.Length - 1, 0, WhereStr.Length);

                //*** Where文の第１述語の分割
                PredicateStr = TextExtensions.SubstringPos(WhereStr, 0, PredicateActualEndPos);
                // PredicateActualEndPos is where the trimmed predicate ends inside WhereStr: the
                // position of CheckStr1 plus its length less one, kept between 0 and the string
                // length by PosTyousei. For a = 1 and b = 2, the predicate is a = 1, AndOrStr
                // covers the spaces and the and keyword, and WhereStr is left holding b = 2.
                AndOrStr = TextExtensions.SubstringPos(WhereStr, PredicateActualEndPos + 1, PredicateEndPos + preSerchStr.Length);

                //*** Where文の検索文字分残りの分割
                WhereStr = TextExtensions.SubstringPos(WhereStr, PredicateEndPos + preSerchStr.Length, WhereStr.Length);
            }



            /// <summary>
            /// 文字列のWhere文を取り出して、述語配列と「不等号（and　or」）配列に分離する
            /// </summary>
            public void SetWherePredicateArray(string WhereStr, ref string[] PredicateArrayStr
                            , ref string[] AndOrArrayStr, bool TrimPredicateArrayStr, bool TrimAndOrArrayStr)
            {
                // Calls DivideWhereStr until the clause is used up. Each non-empty predicate and
                // the connector after it are stored at the same index, starting at the lower bound
                // of PredicateArrayStr. For a = 1 and b = 2 or c = 3 the arrays hold a = 1, b = 2,
                // c = 3 and and, or, and an empty last connector. The caller must size both arrays
                // for every predicate.
                string wkWhereStr, PredicateStr, AndOrStr;
                wkWhereStr = WhereStr;
                PredicateStr = "";
                AndOrStr = "";

                int i = PredicateArrayStr.GetLowerBound(0) - 1;

                while (!wkWhereStr.isNull())
                {
                    DivideWhereStr(ref wkWhereStr, ref PredicateStr, ref AndOrStr);
                    if (!PredicateStr.isNull())
                    {
                        // An empty predicate takes no slot, so the filled indexes stay contiguous.
                        i++;

                        if (TrimPredicateArrayStr)
                            PredicateStr = PredicateStr.Trim();
                        if (TrimAndOrArrayStr)
                            AndOrStr = AndOrStr.Trim();

                        PredicateArrayStr[i] = PredicateStr;
                        AndOrArrayStr[i] = AndOrStr;
                    }
                }
            }
            /// <summary>
            /// Defaults both trim flags to true.
            /// </summary>
            public void SetWherePredicateArray(string WhereStr, ref string[] PredicateArrayStr
                            , ref string[] AndOrArrayStr)
            {
                SetWherePredicateArray(WhereStr, ref PredicateArrayStr, ref AndOrArrayStr, true);
            }
            /// <summary>
            /// Defaults only the connector trim to true and leaves predicate trimming to the
            /// caller.
            /// </summary>
            public void SetWherePredicateArray(string WhereStr, ref string[] PredicateArrayStr
                            , ref string[] AndOrArrayStr, bool TrimPredicateArrayStr)
            {
                SetWherePredicateArray(WhereStr, ref PredicateArrayStr, ref AndOrArrayStr, TrimPredicateArrayStr, true);
            }





        }

        /// <summary>
        /// Join kinds with no explicit values, so their order fixes the integers, starting at
        /// Natural = 0.
        /// </summary>
        public enum TJoinType
        {
            Natural, InnerJoin, LeftJoin, RightJoin, FullJoin, CrossJoin
        }

    }
}
