/*
 * Builds SQL text for views, schemas, indexes, constraints, sequences, triggers and columns,
 * choosing the wording for the database type held in SQL.Info.DBType (one constraint method takes
 * the type as an argument instead). Each nested class derives from SqlDialectBase and only returns
 * strings; nothing here runs SQL, so callers execute both the DDL and the existence queries
 * themselves. Overloads that take a combined schema-and-table string split it with
 * SQL.Lib.GetSchemaNameOnly and GetTableNameOnly and forward to the overload that takes separate
 * parts. The switch-based methods start from an empty result, so a database type with no case
 * yields an empty string, which callers must treat as nothing to run.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// テーブルのデザインに関するSQLを操作するクラス
    /// </summary>
    public partial class DdlBuilder
    {
        /// <summary>
        /// ビュー操作クラス
        /// </summary>
        public class ViewCollection : SqlDialectBase
        {
            /// <summary>
            /// ビュー削除文を返す
            /// </summary>
            /// <param name="SchmTbl"></param>
            /// <returns></returns>
            public string Drop(string SchmTbl)
            {
                // Stays empty for MDB, unknown and any other type without a case, so the caller
                // gets no statement for those databases.
                string R = "";

                // Oracle adds CASCADE CONSTRAINTS and PostgreSQL adds CASCADE, so objects that
                // depend on the view go with it. MSSQL and DB2 share the bare form, e.g.
                // "app.V_ORDERS" gives "Drop View app.V_ORDERS".
                switch (SQL.Info.DBType)
                {
                    case TDBType.MSSQLType:
                    case TDBType.DB2Type:
                        R = "Drop View " + SchmTbl;
                        break;
                    case TDBType.OracleType:
                        R = "Drop View " + SchmTbl + " CASCADE CONSTRAINTS";
                        break;
                    case TDBType.PostgreSQLType:
                        R = "Drop View " + SchmTbl + " CASCADE";
                        break;
                }

                return R;
            }
        }

        /// <summary>
        /// スキーマの操作クラス
        /// </summary>
        public class SchemaDdl : SqlDialectBase
        {
            /// <summary>
            /// スキーマの存在検索
            /// </summary>
            /// <param name="schema"></param>
            /// <returns></returns>
            public string IsExist(string schema)
            {
                string R = "";

                // Returns a query whose rows show that the schema exists. For MSSQL and PostgreSQL
                // it gives one SCHEMATA row. Oracle reads All_OBJECTS by owner, which returns a
                // row per object, so callers should test for any rows rather than exactly one. MDB
                // and DB2 give an empty string.
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                    case TDBType.PostgreSQLType:
                        R = "SELECT  SCHEMA_NAME  FROM INFORMATION_SCHEMA.SCHEMATA Where  schema_name=" + SQL.MojiIns(schema);
                        break;
                    case TDBType.OracleType:
                        R = "SELECT  OWNER  FROM All_OBJECTS Where owner =" + SQL.MojiIns(schema);
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                }

                return R;
            }

            /// <summary>
            /// スキーマの作成
            /// </summary>
            /// <param name="schema"></param>
            /// <returns></returns>
            public string Create(string schema)
            {
                string R = "";

                // Only MSSQL and PostgreSQL get a statement; Oracle, MDB and DB2 return an empty
                // string. The schema goes in as an identifier, so it is not passed through MojiIns
                // the way the lookup query's literal is.
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                    case TDBType.PostgreSQLType:
                        R = "CREATE SCHEMA " + schema;
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                }

                return R;
            }

            /// <summary>
            /// スキーマの削除
            /// </summary>
            /// <param name="schema"></param>
            /// <returns></returns>
            public string Drop(string schema)
            {
                string R = "";

                // No CASCADE is added, so on both supported types the drop only succeeds for a
                // schema that holds no objects. Other types return an empty string.
                switch (Info.DBType)
                {
                    case TDBType.MSSQLType:
                    case TDBType.PostgreSQLType:
                        R = "DROP SCHEMA " + schema;
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                }

                return R;
            }
        }

        /// <summary>
        /// インデックスの操作クラス
        /// </summary>
        public class IndexDdl : SqlDialectBase
        {
            /// <summary>
            /// スキーマとテーブルが指定されている場合はそこにあればbool.Trueを返す
            /// Nallの場合スキーマ・テーブル名における検索はしない
            /// </summary>
            /// <param name="Schema"></param>
            /// <param name="Table"></param>
            /// <param name="Index"></param>
            /// <returns></returns>
            public string IsExist(string Schema, string Table, string Index)
            {
                string R = "";

                string WhereT = "";
                string WhereS = "";

                // The index argument is reduced with GetTableNameOnly, the helper used elsewhere
                // to take the table part of a schema-qualified name. Schema filtering therefore
                // comes only from the Schema argument.
                Index = SQL.Lib.GetTableNameOnly(Index);

                // The table and schema filters are appended only when isNull reports a value.
                // Passing null for both searches the index name across everything the dialect's
                // catalog view covers, and two tables with same-named indexes can both match.
                switch (SQL.Info.DBType)
                {
                    case TDBType.MSSQLType:
                        if (TextExtensions.isNull(Table) == false)
                        {
                            WhereT = " and o.name=" + SQL.MojiIns(Table);
                        }

                        if (TextExtensions.isNull(Schema) == false)
                        {
                            WhereS = " and s.name=" + SQL.MojiIns(Schema);
                        }

                        // Joins sysindexes to sysobjects for the table name and to sys.schemas for
                        // the schema name. The optional filters built above refer to the o and s
                        // aliases, so they must stay in step with this FROM list.
                        R = "Select i.name From sysindexes i,sysobjects o,sys.schemas s Where 255<i.id and i.id=o.id and o.uid=s.schema_id and i.name="
                            + SQL.MojiIns(Index) + WhereS + WhereT;
                        break;
                    case TDBType.OracleType:
                        if (TextExtensions.isNull(Table) == false)
                        {
                            WhereT = " and TABLE_NAME=" + SQL.MojiIns(Table);
                        }

                        if (TextExtensions.isNull(Schema) == false)
                        {
                            WhereS = " and TABLE_OWNER=" + SQL.MojiIns(Schema);
                        }

                        // USER_INDEXES lists only the connected user's indexes, so the TABLE_OWNER
                        // filter narrows within that set rather than reaching other users.
                        R = "Select INDEX_NAME From USER_INDEXES Where INDEX_NAME=" + SQL.MojiIns(Index) + WhereS + WhereT;
                        break;
                    case TDBType.PostgreSQLType:
                        if (TextExtensions.isNull(Table) == false)
                        {
                            WhereT = " and tablename=" + SQL.MojiIns(Table);
                        }

                        if (TextExtensions.isNull(Schema) == false)
                        {
                            WhereS = " and schemaname=" + SQL.MojiIns(Schema);
                        }

                        // Only the index name is lowercased, e.g. "IX_ORD1" is compared as
                        // 'ix_ord1', matching how pg_indexes stores unquoted names. The table and
                        // schema filters use the values exactly as passed.
                        R = "Select indexname From pg_indexes Where indexname=" + SQL.MojiIns(Index.ToLower()) + WhereS + WhereT;
                        break;
                    case TDBType.DB2Type:
                        if (TextExtensions.isNull(Table) == false)
                        {
                            WhereT = " and TABNAME=" + SQL.MojiIns(Table);
                        }

                        if (TextExtensions.isNull(Schema) == false)
                        {
                            WhereS = " and TABSCHEMA=" + SQL.MojiIns(Schema);
                        }

                        // DB2 keeps indexes in SYSCAT.INDEXES, keyed by INDNAME with the owning
                        // table in TABNAME and TABSCHEMA.
                        R = "Select INDNAME From SYSCAT.INDEXES Where INDNAME=" + SQL.MojiIns(Index) + WhereS + WhereT;
                        break;
                }

                return R;
            }

            /// <summary>
            /// 使わなくなりそうなもの
            /// Schemaとテーブルをそれぞれ個別に渡していた形
            /// テーブルは指定されているところもあったが・・・のでNullも可になっている
            /// </summary>
            /// <param name="SchmTbl"></param>
            /// <param name="Index"></param>
            /// <returns></returns>
            public string IsExist(string SchmTbl, string Index)
            {
                string R;

                // Splits the combined name, e.g. "app.ORDERS" into schema "app" and table
                // "ORDERS", and forwards them to the three-part overload. That overload's null
                // handling applies when either part is missing.
                string tbl = SQL.Lib.GetTableNameOnly(SchmTbl);
                string sch = SQL.Lib.GetSchemaNameOnly(SchmTbl);

                R = IsExist(sch, tbl, Index);

                return R;
            }

            /// <summary>
            /// インデックスの名称作成
            /// </summary>
            /// <param name="TblName"></param>
            /// <param name="IndNum"></param>
            /// <returns></returns>
            public string MakeIndexName(String TblName, int IndNum, bool CreateAsPermanentTbl)
            {

                string R = "";
                string SchemaName = "";
                string Tbl = "";

                // Trimmed first so leading or trailing spaces don't end up inside the generated
                // index name.
                TblName = TblName.Trim();
                // For permanent tables only the bare table name is used, for every database type,
                // e.g. ("app.ORDERS", 2, true) gives "ORDERS2".
                if (CreateAsPermanentTbl == true)
                {
                    Tbl = SQL.Lib.GetTableNameOnly(TblName);
                }
                else
                {
                    switch (SQL.Info.DBType)
                    {
                        case TDBType.MSSQLType:
                            // A temporary MSSQL name such as "#WORK" is split into schema and
                            // table, and then the "#" is stripped, giving "WORK1" for IndNum 1.
                            SQL.Lib.DivideSchemaTable(TblName, out SchemaName, out Tbl);
                            AppStartup.Ui.ReplaseSearchStr(ref Tbl, "#", "", true);
                            break;
                        case TDBType.OracleType:
                        case TDBType.PostgreSQLType:
                        case TDBType.DB2Type:
                            // These dialects keep the full trimmed name, including any schema
                            // prefix, so "app.WORK" with IndNum 3 gives "app.WORK3".
                            Tbl = TblName;
                            break;
                    }
                }

                // For a database type with no case above, such as MDB on a temporary table, Tbl
                // stays empty and the name is just the number, e.g. "1".
                R = Tbl + IndNum.ToString();

                return R;
            }

            /// <summary>
            /// インデックスの削除
            /// </summary>
            /// <param name="IsPrimaryKey"></param>
            /// <param name="Schema">←スキーマ名</param>
            /// <param name="Table">←テーブル名</param>
            /// <param name="Index">←インデックス名</param>
            /// <returns></returns>
            public string Drop(bool IsPrimaryKey, string Schema, string Table, string Index)
            {
                string R = "";

                // As in IsExist, only the name part of Index is kept, so a qualified index name
                // does not end up doubled with the schema.
                Index = SQL.Lib.GetTableNameOnly(Index);

                // tblSchma is the schema-qualified table, or the table alone when Schema is empty.
                string tblSchma = AppStartup.Ui.BetweenAddStr(".", Schema, Table);

                //クエリーを作る
                if (IsPrimaryKey == true)
                {
                    // Primary keys are constraints, so every dialect drops them through ALTER
                    // TABLE, e.g. (true, "app", "ORD", "PK_ORD") gives "Alter Table app.ORD Drop
                    // constraint PK_ORD".
                    R = "Alter Table " + tblSchma + " Drop constraint " + Index;
                }
                else
                {
                    switch (SQL.Info.DBType)
                    {
                        case TDBType.MSSQLType:
                            // MSSQL names the index through its table, e.g. (false, "app", "ORD",
                            // "ORD1") gives "Drop Index app.ORD.ORD1".
                            R = "Drop Index " + tblSchma + "." + Index;
                            break;
                        case TDBType.OracleType:
                        case TDBType.PostgreSQLType:
                        case TDBType.DB2Type:
                            // In these dialects an index belongs to the schema, not the table, so
                            // the table is left out here. With an empty schema the index name
                            // stands alone.
                            R = "Drop Index " + AppStartup.Ui.BetweenAddStr(".", Schema, Index);
                            break;

                    }
                }

                return R;
            }

            /// <summary>
            /// インデックスの削除   
            /// </summary>
            /// <param name="IsPrimaryKey"></param>
            /// <param name="Table"></param>
            /// <param name="Index"></param>
            /// <returns></returns>
            public string Drop(bool IsPrimaryKey, string SchmTbl, string Index)
            {
                // Splits the combined name and forwards it to the four-argument Drop, so both
                // overloads produce identical text for the same table.
                string sch = SQL.Lib.GetSchemaNameOnly(SchmTbl);
                string tbl = SQL.Lib.GetTableNameOnly(SchmTbl);

                //クエリーを作る
                string R = Drop(IsPrimaryKey, sch, tbl, Index);
                
                return R;
            }
            /// <summary>
            /// インデックスの作成
            /// </summary>
            /// <param name="IsPrimaryKey"></param>
            /// <param name="isUnique"></param>
            /// <param name="SchmTbl"></param>
            /// <param name="Name"></param>
            /// <param name="commaFields"></param>
            /// <returns></returns>
            public string Create(bool IsPrimaryKey, bool isUnique, string SchmTbl, string Name, string commaFields)
            {

                string R = "";

                string Unique = "";

                //ユニークだったらユニーク指定する
                if (isUnique == true)
                {
                    // When isUnique is false this stays empty, which gives "Create  Index" with
                    // two spaces. The database accepts that.
                    Unique = "unique";
                }

                // A primary key ignores isUnique and is added as a named table constraint, e.g.
                // (true, _, "app.ORD", "PK_ORD", "NO,SEQ") gives "Alter Table app.ORD Add
                // Constraint PK_ORD Primary Key (NO,SEQ)".
                if (IsPrimaryKey == true)
                {
                    R = "Alter Table " + SchmTbl
                        + " Add Constraint " + Name
                        + " Primary Key (" + commaFields + ")";
                }
                else
                {
                    // The text is the same for every database type, e.g. (false, true, "app.ORD",
                    // "ORD1", "CODE") gives "Create unique Index ORD1 On app.ORD (CODE)". Both the
                    // primary key and the index form use SchmTbl and Name exactly as passed.
                    R = "Create " + Unique + " Index " + Name + " On " + SchmTbl
                       + " (" + commaFields + ")";
                }

                return R;
            }

            /// <summary>
            /// インデックスの作成
            /// </summary>
            /// <param name="IsPrimaryKey"></param>
            /// <param name="isUnique"></param>
            /// <param name="SchmTbl"></param>
            /// <param name="Name"></param>
            /// <param name="Fields"></param>
            /// <returns></returns>
            public string Create(bool IsPrimaryKey, bool isUnique, string SchmTbl, string Name, List<string> Fields)
            {
                string R = "";

                //インデックスを作る
                foreach (string s in Fields)
                {
                    // Fields are joined in list order with commas, e.g. ["NO", "SEQ"] gives
                    // "NO,SEQ". The order sets the index's column order. An empty list yields
                    // empty parentheses in the statement.
                    R = AppStartup.Ui.BetweenAddStr(",", R, s);
                }

                return Create(IsPrimaryKey, isUnique, SchmTbl, Name, R);
            }
        }

        /// <summary>
        /// Constraintの操作クラス
        /// </summary>
        public class ConstraintDdl : SqlDialectBase
        {
            /// <summary>
            /// EvaluateLibAccessでのConstraintsNameの作成方法が違う
            /// </summary>
            /// <param name="ConstraintType"></param>
            /// <param name="TableName"></param>
            /// <param name="FieldName"></param>
            /// <returns></returns>
            public string MakeConstraintName(TConstraintType ConstraintType, string TableName, string FieldName)
            {
                string R = "";
            
                // Names are built from the table part of TableName, so the schema never appears in
                // a constraint name. Only Check and ForeignKey are supported here.
                switch (ConstraintType)
                {
                    case TConstraintType.Check:
                        switch (SQL.Info.DBType)
                        {
                            case TDBType.MSSQLType:
                            case TDBType.OracleType:
                            case TDBType.PostgreSQLType:
                                // Check names get a CHECK suffix, e.g. ("app.ORDERS", "QTY") gives
                                // "ORDERS_QTYCHECK". The DB2 branch leaves out the suffix and
                                // gives "ORDERS_QTY".
                                R = SQL.Lib.GetTableNameOnly(TableName) + "_" + FieldName + "CHECK";
                                break;
                            case TDBType.DB2Type:
                                R = SQL.Lib.GetTableNameOnly(TableName) + "_" + FieldName;
                                break;
                        }
                        break;

                    case TConstraintType.ForeignKey:
                        // Commas are removed so that a multi-column key "CODE,SEQ" gives
                        // "ORDERS_CODESEQ". The two branches below build the same text, and types
                        // with no case leave R empty.
                        string fieldname = FieldName.Replace(",", "");
                        switch (SQL.Info.DBType)
                        {
                            case TDBType.MSSQLType:
                            case TDBType.OracleType:
                            case TDBType.PostgreSQLType:
                                R = SQL.Lib.GetTableNameOnly(TableName) + "_" + fieldname;
                                break;
                            case TDBType.DB2Type:
                                R = SQL.Lib.GetTableNameOnly(TableName) + "_" + fieldname;
                                break;
                        }
                        break;

                    default:
                        // Any other constraint type is reported through AppStartup.Err.Exit with a
                        // translated message. If that call returns, the method still returns the
                        // empty R.
                        string msg = MessageTranslator.TransMsg(21153) + "\r\n" +
                        MessageTranslator.TransMsg(21158);

                        AppStartup.Err.Exit(msg);
                        break;
                }

                return R;
            }

            /// <summary>
            /// Builds the inline clause for a table definition, e.g. ("ORDERS_QTYCHECK",
            /// "QTY&gt;0") gives "Constraint ORDERS_QTYCHECK Check (QTY&gt;0)". When either
            /// argument fails isNotNull the result is empty, so no half-built clause is produced.
            /// </summary>
            public string MakeCheckStr(string ConstraintName, string CheckStr)
            {
                string R = "";

                if (TextExtensions.isNotNull(CheckStr) && TextExtensions.isNotNull(ConstraintName))
                {
                    R = "Constraint " + ConstraintName + " Check (" + CheckStr + ")";
                }

                return R;
            }

            /// <summary>
            /// Constraintの有効化：仕様通り
            /// </summary>
            /// <param name="SchmTbl"></param>
            /// <param name="CheckConstraintName"></param>
            /// <returns></returns>
            public string SQLEnableCheckConstraint(TDBType _dbType, string SchmTbl, string CheckConstraintName)
            {
                string R = "";

                // Reads the _dbType argument rather than SQL.Info, so the caller chooses the
                // dialect. PostgreSQL, MDB and unknown types get an empty string.
                switch (_dbType)
                {
                    case TDBType.OracleType:
                        R = "Alter Table " + SchmTbl + " Enable Constraint " + CheckConstraintName;
                        break;
                    case TDBType.MSSQLType:
                        R = "Alter Table " + SchmTbl + " Check Constraint " + CheckConstraintName;
                        break;
                    case TDBType.DB2Type:
                        // DB2 turns enforcement back on for the existing check, e.g. "Alter Table
                        // app.ORDERS Alter Check ORDERS_QTY Enforced".
                        R = "Alter Table " + SchmTbl + " Alter Check " + CheckConstraintName + " Enforced";
                        break;
                }

                return R;
            }

            /// <summary>
            /// Constraintの無効化
            /// </summary>
            /// <param name="SchmTbl"></param>
            /// <param name="CheckConstraintName"></param>
            /// <returns></returns>
            public string SQLDisableCheckConstraint(string SchmTbl, string CheckConstraintName)
            {
                string R = "";

                // Counterpart of the enable method, but it takes the dialect from SQL.Info.DBType.
                // MSSQL NoCheck and DB2 Not Enforced keep the constraint defined but stop it being
                // checked. PostgreSQL and other types return an empty string.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        R = "Alter Table " + SchmTbl + " Disable Constraint " + CheckConstraintName;
                        break;
                    case TDBType.MSSQLType:
                        R = "Alter Table " + SchmTbl + " NoCheck Constraint " + CheckConstraintName;
                        break;
                    case TDBType.DB2Type:
                        R = "Alter Table " + SchmTbl + " Alter Check " + CheckConstraintName + " Not Enforced";
                        break;
                }

                return R;
            }

            /// <summary>
            /// Constraintの存在, 
            /// 
            /// 条件 SchmTbl　が未設定なら検索条件を入れない
            /// </summary>
            /// <param name="ConstraintType"></param>
            /// <param name="SchmTbl"></param>
            /// <param name="ConstraintName"></param>
            /// <returns></returns>
            public string SQLExistConstraint(TConstraintType ConstraintType, string SchmTbl, string ConstraintName)
            {
                string R = "";

                //検索条件
                string Where = "";
                // Splits SchmTbl so the table and schema can become separate filters. Each part
                // filters only when present.
                string table = SQL.Lib.GetTableNameOnly(SchmTbl);
                string owner = SQL.Lib.GetSchemaNameOnly(SchmTbl);


                // Conditions are chained with SQL.BetweenAnd in the order constraint name, table,
                // owner. Each dialect uses its own catalog column names for the same three
                // filters.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        if (TextExtensions.isNull(ConstraintName) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "CONSTRAINT_NAME=" + SQL.MojiIns(ConstraintName));
                        }

                        if (TextExtensions.isNull(table) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABLE_NAME=" + SQL.MojiIns(table));
                        }

                        if (TextExtensions.isNull(owner) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "OWNER=" + SQL.MojiIns(owner));
                        }

                        // USER_CONS_COLUMNS has one row per constraint column, so a multi-column
                        // constraint returns several rows with the same name.
                        R = "Select CONSTRAINT_NAME From USER_CONS_COLUMNS Where " + Where;

                        break;
                    case TDBType.MSSQLType:
                        if (TextExtensions.isNull(ConstraintName) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "CONSTRAINT_NAME=" + SQL.MojiIns(ConstraintName));
                        }

                        if (TextExtensions.isNull(table) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABLE_NAME=" + SQL.MojiIns(table));
                        }

                        if (TextExtensions.isNull(owner) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABLE_SCHEMA=" + SQL.MojiIns(owner));
                        }

                        // CONSTRAINT_TABLE_USAGE links each constraint to the table it is defined
                        // on, which is what the table and schema filters match.
                        R = "Select CONSTRAINT_NAME from INFORMATION_SCHEMA.CONSTRAINT_TABLE_USAGE Where " + Where;

                        break;
                    case TDBType.PostgreSQLType:
                        if (TextExtensions.isNull(ConstraintName) == false)
                        {
                            // The constraint name and table are lowercased to match the names
                            // PostgreSQL stores, e.g. "ORDERS_QTYCHECK" becomes 'orders_qtycheck'.
                            // The schema is used as given.
                            Where = SQL.BetweenAnd(Where, "CONSTRAINT_NAME=" + SQL.MojiIns(ConstraintName.ToLower()));
                        }

                        if (TextExtensions.isNull(table) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABLE_NAME=" + SQL.MojiIns(table.ToLower()));
                        }

                        if (TextExtensions.isNull(owner) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABLE_SCHEMA=" + SQL.MojiIns(owner));
                        }

                        R = "Select CONSTRAINT_NAME from INFORMATION_SCHEMA.TABLE_CONSTRAINTS Where " + Where;

                        break;
                    case TDBType.DB2Type:
                        if (TextExtensions.isNull(ConstraintName) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "CONSTNAME=" + SQL.MojiIns(ConstraintName));
                        }

                        if (TextExtensions.isNull(table) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABNAME=" + SQL.MojiIns(table));
                        }

                        if (TextExtensions.isNull(owner) == false)
                        {
                            Where = SQL.BetweenAnd(Where, "TABSCHEMA=" + SQL.MojiIns(owner));
                        }

                        // DB2 keeps foreign keys and checks in separate catalogs. The union of
                        // SYSCAT.REFERENCES and SYSCAT.CHECKS is filtered as one derived set c, so
                        // the filters see one column set.
                        R = "Select c.CONSTNAME From (Select CONSTNAME,TABSCHEMA,TABNAME From SYSCAT.REFERENCES union Select CONSTNAME,TABSCHEMA,TABNAME From SYSCAT.CHECKS) c Where " + Where;
                        break;
                }

                return R;
            }

            /// <summary>
            /// Constraintの削除
            /// </summary>
            /// <param name="ConstraintType"></param>
            /// <param name="SchmTbl"></param>
            /// <param name="ConstraintName"></param>
            /// <returns></returns>
            public string Drop(TConstraintType ConstraintType, string SchmTbl, string ConstraintName)
            {
                string Err = "";

                string R = "";

                // Check and CnstAll produce the same ALTER TABLE ... DROP CONSTRAINT text, e.g.
                // "Alter Table app.ORDERS Drop Constraint ORDERS_QTYCHECK". Any other type,
                // including ForeignKey, goes to AppStartup.Err.Exit and leaves R empty if that
                // call returns.
                switch (ConstraintType)
                {
                    case TConstraintType.Check:
                        R = "Alter Table " + SchmTbl + " Drop Constraint " + ConstraintName;
                        break;
                    case TConstraintType.CnstAll:
                        R = "Alter Table " + SchmTbl + " Drop Constraint " + ConstraintName;
                        break;
                    default:
                        Err = MessageTranslator.TransMsg(21153) + "\r\n" +
                        MessageTranslator.TransMsg(21158);

                        AppStartup.Err.Exit(Err);
                        break;
                }
                return R;
            }

            /// <summary>
            /// Constraintの追加
            /// </summary>
            /// <param name="ConstraintType"></param>
            /// <param name="SchmTbl"></param>
            /// <param name="ConstraintName"></param>
            /// <param name="ConstraintVals"></param>
            /// <param name="TgtField"></param>
            /// <returns></returns>
            public string Add(TConstraintType ConstraintType, string SchmTbl, string ConstraintName, string ConstraintVals, string TgtField)
            {
                string Err = "";

                string TblName = SQL.Lib.GetTableNameOnly(SchmTbl);

                string R = "";
                switch (ConstraintType)
                {
                    // For example, (Check, "app.ORDERS", "ORDERS_QTYCHECK", "QTY>0", _) gives
                    // "Alter Table app.ORDERS Add Constraint ORDERS_QTYCHECK Check (QTY>0)".
                    // TgtField is read only by the foreign-key branch.
                    case TConstraintType.Check:
                        R = "Alter Table " + SchmTbl + " Add Constraint " + ConstraintName + " Check (" + ConstraintVals + ")";
                        break;
                    case TConstraintType.ForeignKey:    //未実証
                        // The field list (TgtField) is the key's columns and ConstraintVals the
                        // REFERENCES target, e.g. "XITEM(CODE)".
                        R = "Alter Table " + SchmTbl + " Add Constraint " + ConstraintName + " foreign Key (" + TgtField + ") References " + ConstraintVals;
                        break;
                    default:
                        // Other constraint types are reported the same way as in Drop, with a
                        // different second message, and R stays empty.
                        Err = MessageTranslator.TransMsg(21153) + "\r\n" +
                        MessageTranslator.TransMsg(21161);

                        AppStartup.Err.Exit(Err);
                        break;
                }
                return R;
            }
        }

        /// <summary>
        /// シーケンスの操作クラス
        /// </summary>
        public class SequenceDdl : SqlDialectBase
        {

            /// <summary>
            /// シーケンスの名称の取得
            /// </summary>
            /// <param name="TableName"></param>
            /// <param name="FieldName"></param>
            /// <returns></returns>
            public string MakeSequenceName(string TableName, string FieldName)
            {
                // Uppercases the whole name, e.g. ("orders", "no") gives "SEQUENCE_ORDERS_NO".
                // IsExistStr and DropSequenceStr rebuild the name through this method, so
                // creating, checking and dropping all agree on the spelling.
                return ("Sequence_" + TableName + "_" + FieldName).ToUpper();
            }

            /// <summary>
            /// シーケンスの作成文
            /// </summary>
            /// <param name="SequenceName"></param>
            /// <param name="StartVal"></param>
            /// <param name="IncVal"></param>
            /// <param name="MinVal"></param>
            /// <param name="MaxVal"></param>
            /// <param name="CycleVal"></param>
            /// <param name="CacheVal"></param>
            /// <returns></returns>
            public string CreateStr(string SequenceName, string StartVal = "1", string IncVal = "1", string MinVal = "1", string MaxVal = "", string CycleVal = "Cycle", int CacheVal = 20)
            {
                // Values are spliced in as text, and each clause is left out when its argument is
                // blank. StartVal, IncVal, MinVal, MaxVal and CycleVal must be non-null, because
                // each is trimmed before it is tested.
                string R = "";

                string istart = "";
                string iIncVal = "";
                string iMinVal = "";
                string iMaxVal = "";
                string iCycleVal = "";
                string iCache = "";

                // Only Oracle, PostgreSQL and DB2 get a statement; MSSQL and any type without a
                // case return an empty string.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                        if (StartVal.Trim() != "")
                        {
                            istart = " Start With " + StartVal;
                        }

                        if (IncVal.Trim() != "")
                        {
                            iIncVal = " Increment By " + IncVal;
                        }

                        if (TextExtensions.isNull(MinVal.Trim()) == false)
                        {
                            // "NO" in any letter case asks for no lower bound. Oracle spells it as
                            // one word, NoMinValue, while PostgreSQL and DB2 take "No MinValue".
                            if(MinVal.Trim().ToUpper() == "NO" )
                            {
                                if(SQL.Info.DBType == TDBType.OracleType)
                                {
                                    iMinVal = " NoMinValue";
                                }
                                else
                                {
                                    iMinVal = " No MinValue";
                                }
                            }
                            else
                            {
                                iMinVal = " MinValue " + MinVal;
                            }
                        }

                        if (TextExtensions.isNull(MaxVal.Trim()) == false)
                        {
                            // The same "NO" rule applies to the upper bound; any other non-blank
                            // value becomes "MaxValue n".
                            if (MaxVal.Trim().ToUpper() == "NO")
                            {
                                if (SQL.Info.DBType == TDBType.OracleType)
                                {
                                    iMaxVal = " NoMaxValue";
                                }
                                else
                                {
                                    iMaxVal = " No MaxValue";
                                }
                            }
                            else
                            {
                                iMaxVal = " MaxValue " + MaxVal;
                            }
                        }

                        // Any non-blank value other than "Cycle" in any letter case, such as "No",
                        // turns cycling off. A blank value leaves the clause out, so the database
                        // default applies.
                        if (CycleVal.Trim() != "")
                        {
                            if (CycleVal.Trim().ToUpper() == "CYCLE")
                            {
                                iCycleVal = " Cycle";

                            }
                            else
                            {
                                if (SQL.Info.DBType == TDBType.OracleType)
                                {
                                    iCycleVal = " NoCycle";
                                }
                                else
                                {
                                    iCycleVal = " No Cycle";
                                }
                            }

                        }

                        // The cache clause is written only for Oracle: 0 gives NOCACHE and any
                        // other value gives CACHE n. Other dialects get no cache clause, whatever
                        // CacheVal is.
                        if (SQL.Info.DBType == TDBType.OracleType)
                        {
                            if(CacheVal != 0)
                            {
                                iCache = " CACHE " + CacheVal.ToString();
                            }
                            else
                            {
                                iCache = " NOCACHE ";
                            }
                        }
                        else
                            iCache = "";

                        // Clauses join in a fixed order. On Oracle, ("S", "1", "1", "1", "999",
                        // "Cycle", 20) gives "Create Sequence S Start With 1 Increment By 1
                        // MinValue 1 MaxValue 999 Cycle CACHE 20".
                        R = "Create Sequence "
                            + SequenceName
                            + istart + iIncVal + iMinVal + iMaxVal + iCycleVal + iCache;

                        break;
                    case TDBType.MSSQLType:
                        break;
                }

                return R;
            }

            /// <summary>
            /// シーケンスの存在検索文
            /// </summary>
            /// <param name="TableName"></param>
            /// <param name="FieldName"></param>
            /// <param name="Schema"></param>
            /// <returns></returns>
            public string IsExistStr(string TableName, string FieldName, string Schema)
            {
                // Built the same way for every database type, from all_sequences and LedgerDb's
                // MojiIns, and returns a count of 0 when the sequence is absent. The name is
                // rebuilt through MakeSequenceName and so compared in upper case, while Schema is
                // compared as passed.
                return "select count(*) from all_sequences where sequence_owner=" + AppStartup.LedgerDb.MojiIns(Schema) + " and sequence_name =" + AppStartup.LedgerDb.MojiIns(MakeSequenceName(TableName, FieldName));
            }

            /// <summary>
            /// シーケンスの削除文
            /// </summary>
            /// <param name="TableName"></param>
            /// <param name="FieldName"></param>
            /// <param name="Schema"></param>
            /// <returns></returns>
            public string DropSequenceStr(string TableName, string FieldName, string Schema)
            {
                // Schema-qualifies the rebuilt name, e.g. ("orders", "no", "app") gives "Drop
                // Sequence app.SEQUENCE_ORDERS_NO". MSSQL and other types get an empty string.
                string R = "";

                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                        R = "Drop Sequence "
                        + AppStartup.Ui.BetweenAddStr(".", Schema, MakeSequenceName(TableName, FieldName));
                        break;
                    case TDBType.MSSQLType:
                        break;
                }

                return R;
            }
        }

        /// <summary>
        /// トリガーの操作クラス
        /// </summary>
        public class TriggerDdl : SqlDialectBase
        {
            /// <summary>
            /// Joins the schema and name with a period and uppercases the whole result, schema
            /// included, e.g. ("orders", "no", "app") gives "APP.TRIGGER_ORDERS_NO". With the
            /// default empty schema it is just "TRIGGER_ORDERS_NO".
            /// </summary>
            public string MakeTriggerName(string TableName, string FieldName, string Schema = "")
            {
                string R;

                R = "Trigger_" + TableName + "_" + FieldName;

                R = AppStartup.Ui.BetweenAddStr(".", Schema, R);

                return R.ToUpper();
            }


            public string Create(string Trigger)
            {
                string R = "";

                return R;
            }

            public string Drop(string Trigger)
            {
                string R = "";

                return R;
            }

            /// <summary>
            /// 検索文
            /// </summary>
            /// <param name="TriggerName"></param>
            /// <returns></returns>
            public string IsExistStr(string TriggerName)
            {
                string R = "";

                // Each form returns a single count row. The schema filter comes from connection
                // info rather than a parameter: Oracle uses SQL.Info.SchemaName, MSSQL uses
                // LedgerDb.Info.Schema with its period dropped, and PostgreSQL and DB2 apply none.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        R = "Select Count( * ) From all_triggers Where trigger_name=" +
                            SQL.MojiIns(TriggerName) + " and owner=" + SQL.MojiIns(SQL.Info.SchemaName);
                        break;
                    case TDBType.MSSQLType:
                        R = "Select Count( * ) From sysobjects Where name=" +
                            SQL.MojiIns(TriggerName) + " and uid=(Select uid " +
                            " From sysusers where name=" + SQL.MojiIns(AppStartup.Ui.DropPeriod(AppStartup.LedgerDb.Info.Schema)) + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        // ToLower is applied to the whole MojiIns result, so a name passed in
                        // upper case still matches PostgreSQL's lower-case catalog entry.
                        R = "Select Count( * ) From information_schema.triggers Where trigger_name=" +
                            SQL.MojiIns(TriggerName).ToLower();
                        break;
                    case TDBType.DB2Type:
                        R = "Select Count( * ) From SYSIBM.SYSTRIGGERS Where name=" +
                            SQL.MojiIns(TriggerName);
                        break;
                }

                return R;
            }

            /// <summary>
            /// Like検索文
            /// </summary>
            /// <param name="SchemaName"></param>
            /// <param name="TriggerName"></param>
            /// <param name="CountBln"></param>
            /// <returns></returns>
            public string IsExistLike(string SchemaName, string TriggerName, bool CountBln)
            {
                string R = "";
                string sel = "";

                // CountBln false selects a count; true selects the names under the alias
                // TriggerName. DB2 and other types get no select list, and the second switch gives
                // them no statement either.
                if (CountBln == false)
                {
                    sel = "Count( * )";
                }
                else
                {
                    switch (SQL.Info.DBType)
                    {
                        case TDBType.OracleType:
                            sel = "trigger_name as TriggerName";
                            break;
                        case TDBType.MSSQLType:
                            sel = "name as TriggerName";
                            break;
                        case TDBType.PostgreSQLType:
                            sel = "trigger_name as TriggerName";
                            break;
                    }
                }

                // TriggerName is used as a prefix, because "%" is appended before MojiIns, so
                // "TRIGGER_ORDERS" also matches "TRIGGER_ORDERS_NO". SchemaName filters only on
                // Oracle, and the MSSQL form searches sysobjects without any schema condition.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        R = "Select " + sel + " From all_triggers Where trigger_name Like " +
                            SQL.MojiIns(TriggerName + "%") + " and owner=" + SQL.MojiIns(SchemaName);
                        break;
                    case TDBType.MSSQLType:
                        R = "Select " + sel + " From sysobjects Where name Like " +
                            SQL.MojiIns(TriggerName + "%");
                        break;
                    case TDBType.PostgreSQLType:
                        R = "Select " + sel + " From information_schema.triggers Where trigger_name  Like " +
                            SQL.MojiIns(TriggerName + "%").ToLower();
                        break;
                }

                return R;
            }

            /// <summary>
            /// トリガーの有効化
            /// </summary>
            /// <returns></returns>
            public string Enable(string SchmTbl, string TriggerName)
            {
                string R = "";

                // Only PostgreSQL gets ALTER TABLE ... ENABLE TRIGGER here. Every other listed
                // type returns an empty string, so callers must skip empty text.
                switch(SQL.Info.DBType)
                {
                    case TDBType.PostgreSQLType:
                        R = "Alter Table " + SchmTbl + " ENABLE TRIGGER  " + TriggerName;
                        break;
                    case TDBType.MSSQLType:
                        break;
                    case TDBType.OracleType:
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                    case TDBType.UnKnownDBType:
                        break;
                }
             
                return R;
            }

            /// <summary>
            /// トリガーの無効化
            /// </summary>
            /// <param name="SchmTbl"></param>
            /// <returns></returns>
            public string Disable(string SchmTbl, string TriggerName)
            {
                string R = "";

                // As in Enable, only PostgreSQL produces a statement, e.g. "Alter Table app.ORDERS
                // DISABLE TRIGGER  TRIGGER_ORDERS_NO". The other types return an empty string.
                switch (SQL.Info.DBType)
                {
                    case TDBType.PostgreSQLType:
                        R = "Alter Table " + SchmTbl + " DISABLE TRIGGER  " + TriggerName;
                        break;
                    case TDBType.MSSQLType:
                        break;
                    case TDBType.OracleType:
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                    case TDBType.UnKnownDBType:
                        break;
                }

                return R;
            }
        }

        /// <summary>
        /// フィールドの操作
        /// </summary>
        public partial class ColumnDdl : SqlDialectBase
        {
            /// <summary>
            /// フィールド削除文
            /// </summary>
            /// <param name="TableName"></param>
            /// <param name="FiledName"></param>
            /// <returns></returns>
            public string Drop(string TableName, string FiledName)
            {
                string R = "";

                // Each dialect has its own column-drop syntax: MSSQL "Drop Column X", Oracle "Drop
                // (X)" and PostgreSQL "Drop X". DB2 is set to an empty string explicitly, as are
                // types with no case.
                switch (SQL.Info.DBType)
                {
                    case TDBType.MSSQLType:
                        R = "Alter Table " + TableName + " Drop Column " + FiledName;
                        break;
                    case TDBType.OracleType:
                        R = "Alter Table " + TableName + " Drop (" + FiledName + ")";
                        break;
                    case TDBType.PostgreSQLType:
                        R = "Alter Table " + TableName + " Drop " + FiledName;
                        break;
                    case TDBType.DB2Type:
                        R = "";
                        break;
                }

                return R;
            }

            /// <summary>
            /// フィールドの存在検索
            /// </summary>
            /// <param name="database"></param>
            /// <param name="schema"></param>
            /// <param name="table"></param>
            /// <param name="field"></param>
            /// <returns></returns>
            public string IsExist(string database, string schema, string table, string field)
            {
                string R = "";

                // Table and column names are case-folded to the way each catalog stores unquoted
                // names: upper for Oracle, MSSQL and DB2, lower for PostgreSQL. The schema is
                // compared as passed, and the database argument is read only by the MSSQL branch.
                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        table = table.ToUpper();
                        field = field.ToUpper();
                        R = "Select TABLE_NAME,COLUMN_NAME From DBA_TAB_COLUMNS Where OWNER="
                                + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table)
                                + " and COLUMN_NAME=" + SQL.MojiIns(field);
                        break;
                    case TDBType.MSSQLType:
                        // AddPeriod turns the database name into the prefix of
                        // INFORMATION_SCHEMA.COLUMNS, so the query can look into another database
                        // on the same server. The prefix is uppercased as well.
                        database = AppStartup.Ui.AddPeriod(database);
                        database = database.ToUpper();
                        table = table.ToUpper();
                        field = field.ToUpper();
                        R = "Select TABLE_SCHEMA,TABLE_NAME,COLUMN_NAME From " + database + "INFORMATION_SCHEMA.COLUMNS Where TABLE_SCHEMA="
                                + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table)
                                + " and COLUMN_NAME=" + SQL.MojiIns(field);
                        break;
                    case TDBType.PostgreSQLType:
                        table = table.ToLower();
                        field = field.ToLower();
                        R = "Select table_schema,table_name,column_name From information_schema.columns Where table_schema="
                                + SQL.MojiIns(schema) + " and table_name=" + SQL.MojiIns(table)
                                + " and column_name=" + SQL.MojiIns(field);
                        break;
                    case TDBType.DB2Type:
                        table = table.ToUpper();
                        field = field.ToUpper();
                        R = "Select TABLE_SCHEMA,TABLE_NAME,COLUMN_NAME From SYSIBM.COLUMNS Where TABLE_SCHEMA="
                                + SQL.MojiIns(schema) + " and TABLE_NAME=" + SQL.MojiIns(table)
                                + " and COLUMN_NAME=" + SQL.MojiIns(field);
                        break;
                }

                return R;
            }

            /// <summary>
            /// フィールド定義の作成
            /// </summary>
            /// <param name="TxField"></param>
            /// <param name="NeedCollation"></param>
            /// <returns></returns>
            public string Definition(FieldDef TxField, bool NeedCollation)
            {
                // The pieces join with single spaces in the order name, type, default, NOT NULL.
                // Each part after the name comes from its own Definition helper, and an empty part
                // adds nothing.
                string s = "";


                //Name Type DefaultVal NotNull
                switch (SQL.Info.DBType)
                {
                    case TDBType.MSSQLType:
                        // MSSQL wraps the name in brackets, so a column named after a reserved
                        // word or containing spaces is still accepted.
                        s = AppStartup.Ui.BetweenAddStr(" ",
                            "[" + TxField.Name + "]",
                            DefinitionFieldType(TxField.Type, TxField.Length, TxField.DecimalPoint, false));
                        // When NeedCollation is set, string and memo types get COLLATE
                        // database_default, so the column takes the current database's collation,
                        // e.g. "[NAME] <type> COLLATE database_default".
                        if (NeedCollation && TextExtensions.In(TxField.Type,TFieldType.String, TFieldType.Memo, TFieldType.UniMemo, TFieldType.UniString))
                        {
                            s += " COLLATE database_default";
                        }
                        break;
                    case TDBType.OracleType:
                    case TDBType.MDBType:
                    case TDBType.PostgreSQLType:
                    case TDBType.DB2Type:
                    case TDBType.UnKnownDBType:
                    default:
                        s = AppStartup.Ui.BetweenAddStr(" ",
                                    TxField.Name,
                                    DefinitionFieldType(TxField.Type, TxField.Length, TxField.DecimalPoint, false));
                        break;
                }

                // The default clause is added after any collation and gets the field type along
                // with the value. The NOT NULL clause comes last.
                s = AppStartup.Ui.BetweenAddStr(" ", s,
                    DefinitionDefault(TxField.Type, TxField.DefaultVal));

                s = AppStartup.Ui.BetweenAddStr(" ", s,
                    DefinitionNotNull(TxField.NotNull));

                return s;
            }

            /// <summary>
            /// フィールドの属性作成
            /// </summary>
            /// <param name="field"></param>
            /// <returns></returns>
            public string DefinitionFieldType(FieldDef field)
            {
                // Shortcut for the four-argument overload with false as the last argument, the
                // same call Definition makes for the column type.
                return DefinitionFieldType(field.Type, field.Length, field.DecimalPoint, false);
            }
        }
    }
}
