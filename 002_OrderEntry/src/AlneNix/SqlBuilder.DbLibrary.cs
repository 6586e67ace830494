/*
 * Builds DDL statements through the SQL builders and runs them through DBL, so that temporary
 * tables, views, schemas, indexes, constraints and columns can be created, checked and dropped,
 * mostly reporting the outcome as a bool. The main path is temporary-table creation. A public
 * Create method picks the schema and the mode, and _CreateTempTable then checks its inputs. It
 * rewrites the name for the database type with MakeCreateTblName, drops an earlier Oracle copy,
 * and hands off to _CreateTempTblByTeig or _CreateTempTblBySubQuery, which create the table and
 * its indexes. DBL._ActTransName is shared state: _CreateTempTable marks it only when it is unset,
 * and clears it only while it still holds that mark.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
  /// <summary>
  /// DB関連
  /// </summary>
  public partial class SqlBuilder
  {
    /// <summary>
    /// DDL関係
    ///
    /// 20110301作成
    /// </summary>
    public partial class DbLibrary
    {
      public partial class TableDdl : DdlObjectBase
      {
        /// <summary>
        /// スキーマのあるテーブル名がテーブルであるか
        ///
        /// 20050501
        /// </summary>
        /// <param name="SchmTbl">スキーマ付きテーブル名</param>
        public bool IsTable(string SchmTbl)
        {
          // The result is true only when the type string returned for SchmTbl upper-cases to
          // "TABLE". Any other value, including an empty one, gives false.
          bool al = false;

          //このテーブルが存在しているか
          string tableType = DBL.GetStr(SQL.Table.IsTable(SchmTbl));

          /// SQLの特別理解&SQL最短完成教室参照
          if (tableType.ToUpper() == "TABLE")
          {
            al = true;
          }
          else
          {
            al = false;
          }

          return al;
        }
      }
      public class TempTableDdl : DdlObjectBase
      {

        /// <summary>
        /// Returns the name exactly as given. Nothing here applies the per-database rewriting that
        /// MakeCreateTblName does.
        /// </summary>
        public string MentTmpTblName(string TmpTblName)
        {
          return TmpTblName;
        }

        public bool CreateTempTableFromSubQuery(ref string TempTbl, string SubQueryStr, List<string> commaFieldsList, bool CreateAsPermanentTbl = false)
        {
          // Uses SQL.Info.User as the schema, and the table is temporary unless
          // CreateAsPermanentTbl is passed as true.
          return _CreateTempTable(SQL.Info.User, ref TempTbl, TCreateTempTblMode.FromSubQuery, SubQueryStr, commaFieldsList, CreateAsPermanentTbl);

        }
        public bool CreateTempTableFromTbl(ref string TempTbl, string MasterTbl, List<string> commaFieldsList, bool CreateAsPermanentTbl)
        {
          // Takes its schema from AppGlobals.SQLUserName, whereas the other two Create methods use
          // SQL.Info.User, so a permanent copy is named under that schema.
          return _CreateTempTable(AppGlobals.SQLUserName, ref TempTbl, TCreateTempTblMode.FromTbl, MasterTbl, commaFieldsList, CreateAsPermanentTbl);

        }
        public bool CreateTempTableFromTeigi(ref string TempTbl, string TeigiStr, List<string> commaFieldsList, bool CreateAsPermanentTbl)
        {
          return _CreateTempTable(SQL.Info.User, ref TempTbl, TCreateTempTblMode.FromTeigi, TeigiStr, commaFieldsList, CreateAsPermanentTbl);
        }

        /// <summary>
        /// CreateTbl is passed by ref, so the caller gets back the rewritten name (for example
        /// "#Work" on SQL Server) to use in later SQL. An empty name or source text reports through
        /// AppStartup.Err.Exit and returns false, and any exception returns false.
        /// </summary>
        protected bool _CreateTempTable(string SchemaName, ref string CreateTbl, TCreateTempTblMode CreateMode, string CreateTableMasterStr, List<string> commaFieldsList, bool CreateAsPermanentTbl)
        {

          try
          {
            //20130819 トランザクション突っ込みDropしたらその後抜けていなかったので強制でも抜ける
            //20171201 バッチのテンポラリテーブルを削除しても生かされ続けるのを救うのに一応足す
            if (TextExtensions.isNull(DBL._ActTransName))
            {
              // The mark is set only when no transaction name is active. This lets the end of the
              // method tell whether it owns the name and may clear it.
              DBL._ActTransName = "CreateTempTable";
            }

            bool al;
            string subQueryStr = "";

            string tableName;
            string sql = "";

            al = true;

            if (TextExtensions.isNull(CreateTbl))
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(20632) + MessageTranslator.TransMsg(20638));
              al = false;
              return al;
            }

            if (TextExtensions.isNull(CreateTableMasterStr))
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(20634));
              al = false;
              return al;
            }

            // CreateTermpTable用のSQLを作成する
            switch (CreateMode)
            {
              // FromTeigi keeps the text as a table definition. FromTbl builds "Select * From T
              // Where 1=2", which matches no row, so only T's column layout is copied.
              // FromSubQuery uses the caller's query as is.
              case TCreateTempTblMode.FromTeigi:
                subQueryStr = CreateTableMasterStr;
                break;
              case TCreateTempTblMode.FromTbl:
                tableName = CreateTableMasterStr;
                sql = "Select * From " + tableName + " Where 1=2";
                break;
              case TCreateTempTblMode.FromSubQuery:
                sql = CreateTableMasterStr;
                break;
            }

            // The name is rewritten before the drop below, so that the drop targets the same
            // database-specific name the create will use.
            CreateTbl = MakeCreateTblName(CreateAsPermanentTbl, CreateTbl, SchemaName);

            switch (SQL.Info.DBType)
            {
              // Only Oracle drops an existing table of that name first. A failed drop sets al to
              // false, but creation still runs and the switch below overwrites al with its result.
              case TDBType.OracleType:
                if (!DBL.Ddl.TempTable.Drop(CreateTbl))
                {
                  al = false;
                }
                break;
              case TDBType.MSSQLType:
                //SQLSERVERのIF OBJECT_ID('tempdb..' + テーブル名) IS NOT NULL File 'テーブル変数名');は昔大量処理で行って、エラーになる場合のある処理なので現在は無し
                break;
              case TDBType.PostgreSQLType:
              case TDBType.MDBType:
              case TDBType.DB2Type:
                break;

            }

            switch (CreateMode)
            {
              case TCreateTempTblMode.FromTeigi:
                al = _CreateTempTblByTeig(CreateTbl, subQueryStr, commaFieldsList, CreateAsPermanentTbl);

                break;
              case TCreateTempTblMode.FromTbl:
                // InertData is false here, so only the empty structure from the Where 1=2 query is
                // made. The FromSubQuery case passes true so that rows are inserted afterwards.
                al = _CreateTempTblBySubQuery(CreateTbl, sql, commaFieldsList, false, CreateAsPermanentTbl);

                break;
              case TCreateTempTblMode.FromSubQuery:
                al = _CreateTempTblBySubQuery(CreateTbl, sql, commaFieldsList, true, CreateAsPermanentTbl);
                break;
            }

            // The name is cleared and DBL.OOPdce closed only while the mark set above is still in
            // place. A transaction name the caller already had is left untouched and its
            // connection stays open.
            if (DBL._ActTransName == "CreateTempTable")
            {
              DBL._ActTransName = "";
              DBL.OOPdce.Close();
            }
            return al;
          }
          catch (Exception)
          {
            // On an exception the mark is cleared, but unlike the normal path DBL.OOPdce is not
            // closed here.
            if (DBL._ActTransName == "CreateTempTable")
            {
              DBL._ActTransName = "";
            }
            return false;
          }
        }

        /// <summary>
        /// Creates the table from definition text. A negative count from ExeSQLNoInputDate counts
        /// as failure, and so does a failed index creation; in either case the method stops and
        /// returns false.
        /// </summary>
        protected bool _CreateTempTblByTeig(string CreateTbl, string TeigiStr, List<string> commaFieldsList, bool CreateAsPermanentTbl)
        {
          bool al = true;

          //テキストをテンポラリテーブルにして作成(テンポラリーテーブルは上で消しているのでDropしない）
          if (0 > DBL.ExeSQLNoInputDate(SQL.TempTable.CreateByTeig(CreateTbl, TeigiStr, CreateAsPermanentTbl)))
          {
            al = false;
            return al;
          }

          //パフォーマンス向上のためにインデックスも作成。
          if (!DBL.Ddl.Index.CreateByList(CreateTbl, commaFieldsList, CreateAsPermanentTbl))
          {
            al = false;
            return al;
          }
          return al;
        }

        protected bool _CreateTempTblBySubQuery(string CreateTbl, string SubQueryStr, List<string> commaFieldsList, bool InertData, bool CreateAsPermanentTbl)
        {
          bool al;

          // Only Oracle and DB2 run an insert. For example, tbl "U_Work_7" and selectSql "select a
          // from b" give "Insert Into U_Work_7 (select a from b)". Every other database type
          // returns true without running any SQL.
          Func<string, string, bool> InsertIntoFields = (tbl, selectSql) =>
            {
              bool blRV = true;
              //20170102 WITH句はホントはOracleでは INSERT INTO () によってINSERT INTO の（）の中に入れなくちゃいけないので普通素直に動かない
              switch (SQL.Info.DBType)
              {
                case TDBType.OracleType:
                case TDBType.DB2Type:
                  string insVal = "Insert Into " + tbl + " (" + selectSql + ")";

                  if (0 > DBL.ExeSQLNoInputDate(insVal))
                  {
                    blRV = false;
                    return blRV;
                  }
                  break;
              }
              return blRV;
            };

          al = true;

          // SQLからテンポラリテーブルを作成する
          string sql = SQL.TempTable.CreateBySubQuery(CreateTbl, SubQueryStr, CreateAsPermanentTbl);

          // The result of the create statement is not checked. A failure shows up only through a
          // later step or an exception.
          DBL.ExeSQLNoInputDate(sql);

          // For names starting with "#", which MakeCreateTblName produces for non-permanent SQL
          // Server tables, commaFieldsList is ignored and no index is made.
          if (!CreateTbl.StartsWith("#")) // SQLServerのテンポラリテーブルではテーブル構文が取れないのでこちらでとる
          {
            //インデックス実行
            if (!DBL.Ddl.Index.CreateByList(CreateTbl, commaFieldsList, CreateAsPermanentTbl))
            {
              al = false;
              return al;
            }
          }

          if (InertData)
          {
            if (!InsertIntoFields(CreateTbl, SubQueryStr))
            {
              al = false;
              return al;
            }
          }

          return al;
        }



        //テンポラリテーブルをお現在のスキーマに作成するか別スキーマに作成するかを決定して作って返す
        public string MakeCreateTblName(bool CreateAsPermanentTbl, string CreateTbl, string SchemaName)
        {
          // al starts as the unmodified input. It is therefore what gets returned for an empty
          // name and for database types with no case in the switch below, such as MDBType.
          string al = CreateTbl;

          if (TextExtensions.isNull(CreateTbl))
          {
            return al;
          }

          CreateTbl = SQL.Lib.GetTableNameOnly(CreateTbl);

          // Every leading '#' is removed, so "##Work" becomes "Work" before the prefix for the
          // database type is added.
          while (CreateTbl[0] == '#')
          {
            CreateTbl = CreateTbl.Remove(0, 1);
          }

          if (CreateAsPermanentTbl)
          {
            // A permanent table is placed under SchemaName through AddPeriod, whatever the
            // database type.
            al = SqlBuilder.Util.AddPeriod(SchemaName) + CreateTbl;

          }
          else
          {

            // Given "Work": SQL Server gives "#Work", Oracle gives "SchemaName_Work_<session id>"
            // (a per-session name from USERENV), PostgreSQL gives "Work", and DB2 gives
            // "SESSION.Work".
            switch (SQL.Info.DBType)
            {
              case TDBType.MSSQLType:
                al = "#" + CreateTbl;
                break;
              case TDBType.OracleType:
                //Session idに応じたテンポラリテーブルにする
                int sessionID = DBL.GetInt("select USERENV('SESSIONID') from DUAL");
                al = SchemaName + "_" + CreateTbl + "_" + sessionID;
                break;
              case TDBType.PostgreSQLType:
                al = CreateTbl;
                break;
              case TDBType.DB2Type:
                al = "SESSION." + CreateTbl;
                break;
            }
          }
          return al;
        }

        public bool IsExist(string Tbl)
        {
          bool al = false;
          // Oracle and PostgreSQL check with an existence query, while SQL Server and DB2 try to
          // open the table. Any other database type reports false.
          switch (SQL.Info.DBType)
          {
            case TDBType.OracleType:
            case TDBType.PostgreSQLType:
              al = DBL.ExistsSQL(SQL.TempTable.IsExist(Tbl));
              break;
            case TDBType.MSSQLType:
            case TDBType.DB2Type:
              al = DBL.Ddl.Table.IsExistTblFromOpen(Tbl);
              break;
          }

          return al;

        }

        //テンポラリテーブルの削除
        public bool Drop(string TempTbl)
        {
          // A table that does not exist counts as dropped and returns true. Only a drop that
          // returns -1 gives false, and the result of the truncate is ignored.
          bool al = true;
          //存在しないとtruncateもdeleteも使えないのでDATASETをOpenする必要がある

          if (IsExist(TempTbl))
          {

            DBL.Ddl.Table.Truncate(TempTbl);//パフォーマンスのための解体してdeleteで
            if (-1 == DBL.ExeSQLNoInputDate(SQL.Table.Drop(TempTbl)))
            {
              al = false;
            }
          }
          return al;
        }




      }
      public class ViewDdl : DdlObjectBase
      {
        public bool Drop(string SchmTbl)
        {
          // Success here requires a positive count, whereas TempTableDdl.Drop and TDDLIndex.Drop
          // fail only on a negative one.
          return 0 < DBL.ExeSQLNoInputDate(SQL.View.Drop(SchmTbl));
        }
      }
      public class SchemaDdl : DdlObjectBase
      {

        public bool IsExist(string schema)
        {
          return DBL.ExistsSQL(SQL.Schema.IsExist(schema));
        }



        public bool Create(string schema)
        {
          return 0 < DBL.ExeSQLNoInputDate(SQL.Schema.Create(schema));
        }

        public bool Drop(string schema)
        {
          return 0 < DBL.ExeSQLNoInputDate(SQL.Schema.Drop(schema));
        }
      }
      public class TDDLIndex : DdlObjectBase
      {

        public bool Create(bool IsPrimaryKey, bool isUnique, string SchmTbl, string Name, List<string> Fields)
        {
          // True only when ExeSQLNoInputDate reports a positive count for the generated create
          // statement.
          return 0 < DBL.ExeSQLNoInputDate(SQL.Index.Create(IsPrimaryKey, isUnique, SchmTbl, Name, Fields));
        }

        /// <summary>
        /// インデックス（SQLはあちこちに会ったので最短完成教室に突っ込んだ）
        /// </summary>
        /// <param name="SchmTbl"></param>
        /// <param name="Index"></param>
        public bool IsExist(string SchmTbl, string Index)
        {
          // Existence is read from the count returned by ExeSQLNoInputDate, not from ExistsSQL as
          // the other IsExist methods do.
          return 0 < DBL.ExeSQLNoInputDate(SQL.Index.IsExist(SchmTbl, Index));
        }
        public bool Drop(bool IsPrimaryKey, string SchmTable, string IndexName)
        {


          bool al = true;

          // The index name is checked before the table name. Each empty input reports its own
          // message through AppStartup.Err.Exit and returns false without running SQL.
          if (TextExtensions.isNull(IndexName))
          {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(39202));
            al = false;
            return al;
          }




          if (TextExtensions.isNull(SchmTable))
          {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(20951));

            al = false;
            return al;
          }

          // Only a negative count from the drop statement counts as failure.
          if (0 > DBL.ExeSQLNoInputDate(SQL.Index.Drop(IsPrimaryKey, SchmTable, IndexName)))
          {
            al = false;
          }

          return al;

        }

        /// <summary>
        /// Each list entry is a comma-separated field list and becomes one index that is neither
        /// unique nor a primary key. It is named through MakeIndexName with a 1-based counter, so
        /// three entries use 1, 2 and 3. A failure does not stop the loop, and an empty list
        /// returns true with no SQL run.
        /// </summary>
        public bool CreateByList(string TableName, List<string> CommaFieldsList, bool CreateAsPermanentTbl= true)
        {
          bool al;
          int count = 0;

          al = true;
          foreach (string CommaFields in CommaFieldsList)
          {
            count++;
            if (!DBL.Ddl.Index.Create(false, false, TableName, SQL.Index.MakeIndexName(TableName, count, CreateAsPermanentTbl), CommaFields))
            {
              al = false;
            }
          }
          return al;
        }

        public bool Create(bool IsPrimaryKey, bool isUnique, string SchmTbl, string Name, string CommaFields)
        {
          // The result of the statement is ignored and true is returned. A failure surfaces only
          // if ExeSQLNoInputDate throws.
          DBL.ExeSQLNoInputDate(SQL.Index.Create(IsPrimaryKey, isUnique, SchmTbl, Name, CommaFields));
          return true;
        }
      }
      public class TDDLConstraint : DdlObjectBase
      {
        public bool AddCheck(string SchmTbl, FieldDef Field)
        {
          bool al = true;
          // A field with no check constraint text leaves the database untouched and returns true.
          if (!TextExtensions.isNull(Field.CheckConstraint))
          {
            al = Add(TConstraintType.Check, SchmTbl, Field.Name, Field.CheckConstraint);
          }
          return al;
        }



        public bool IsExist(TConstraintType ConstraintType, string SchmTbl, string TgtField)
        {
          // The constraint name is derived only from type, table and field. IsExist, Add and Drop
          // therefore all look for the same name without it being passed in.
          string constraintName = SQL.Constraint.MakeConstraintName(ConstraintType, SchmTbl, TgtField);
          return DBL.ExistsSQL(SQL.Constraint.SQLExistConstraint(ConstraintType, SchmTbl, constraintName));
        }

        public bool Add(TConstraintType ConstraintType, string SchmTbl, string TgtField, string ConstraintVal)
        {
          // An existing constraint is dropped first, so Add replaces it. False is returned only
          // when that drop reports failure.
          if (IsExist(ConstraintType, SchmTbl, TgtField) && !(Drop(ConstraintType, SchmTbl, TgtField)))
          {
            return false;
          }
          string constraintName = SQL.Constraint.MakeConstraintName(ConstraintType, SchmTbl, TgtField);
          // A DDL statement reports no row count (-1) and a failed one throws, so having run is
          // success.
          DBL.ExeSQLNoInputDate(SQL.Constraint.Add(ConstraintType, SchmTbl, constraintName, ConstraintVal, TgtField));
          return true;
        }

        public bool Drop(TConstraintType ConstraintType, string SchmTbl, string TgtField)
        {
          // Returns true whether or not the constraint existed. A failed drop statement shows only
          // if it throws.
          if (IsExist(ConstraintType, SchmTbl, TgtField))
          {
            string constraintName = SQL.Constraint.MakeConstraintName(ConstraintType, SchmTbl, TgtField);
            DBL.ExeSQLNoInputDate(SQL.Constraint.Drop(ConstraintType, SchmTbl, constraintName));
            return true;
          }
          else
          {
            return true;
          }
        }
      }
      public class FieldDdl : DdlObjectBase
      {
        /// <summary>
        /// テーブルにフィールドを加える
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <param name="FieldDefinition"></param>
        /// <param name="CheckVal"></param>
        public bool Add(string TableName, string FieldName, string FieldDefinition, string CheckVal)
        {
          try
          {
            // An empty table name or definition returns false before any SQL is built.
            if (TextExtensions.isNull(TableName) || TextExtensions.isNull(FieldDefinition))
            {
              return false;
            }

            // A null CheckVal makes Trim throw, which the catch turns into a shown error and
            // false.
            CheckVal = CheckVal.Trim();
            string checkval = "";

            checkval = SQL.Constraint.MakeCheckStr(SQL.Constraint.MakeConstraintName(TConstraintType.Check, TableName, FieldName), CheckVal);


            switch (SQL.Info.DBType)
            {
              // Only SQL Server runs the ALTER, for example "Alter Table T Add Qty int " followed
              // by the check text. Every other database type returns true without changing the
              // table.
              case TDBType.MSSQLType:
                DBL.ExeSQLNoInputDate("Alter Table " + TableName + " Add " + FieldDefinition + " " + checkval);
                break;
              case TDBType.OracleType:
                break;
              case TDBType.PostgreSQLType:
                break;
              case TDBType.MDBType:
                break;
              case TDBType.DB2Type:
                break;
            }

            return true;
          }
          catch (Exception e)
          {
            AppStartup.Err.Show(MessageTranslator.TransMsg(31754), e);
            return false;
          }

        } //制約込み追加

        /// <summary>
        /// フィールドを追加（存在するとfalse）
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <param name="FieldDefinition"></param>
        /// <param name="CheckVal"></param>
        public bool AddWithCheck(string TableName, string FieldName, string FieldDefinition, string CheckVal)
        {
          bool al;
          // An empty DBName checks the current database. A field that already exists gives false
          // and nothing is added.
          if (!IsExist(TableName, FieldName, ""))
          {
            al = Add(TableName, FieldName, FieldDefinition, CheckVal);
          }
          else
          {
            al = false;
          }
          return al;
        }

        /// <summary>
        /// フィールドの存在を確認
        /// </summary>
        /// <param name="Tbl"></param>
        /// <param name="Field"></param>
        /// <param name="DBName">指定すると別DBもチェックできる</param>
        public bool IsExist(string Tbl, string Field, string DBName = "")
        {
          try
          {

            return DBL.ExistsSQL(SQL.Field.IsExist(DBName, Tbl, Field));


          }
          catch
          {
            // Any exception during the check counts as "field does not exist".
            return false;
          }
        }
      }

      public enum TCreateTempTblMode
      {
        FromTeigi,//テンポラリテーブルの作成モード　文字列からから作成
        /// <summary>
        /// FromTbl copies the column layout of an existing table with no rows. FromSubQuery creates
        /// the table from a query and then fills it with that query's rows on Oracle and DB2.
        /// </summary>
        FromTbl,
        FromSubQuery
      }

    }

    public struct TDBVersion
    {
      public TDBType DBType;
      public string ProductInfo;//frmlogin時点で取得
      public string VerStr;
      public decimal VersionNumber;
      public string ProductName;
      public string SPName;
      public string Details; //SelectVersion()から取得
      public string Architect;//CliantComputer(32Bit/64bit OSなど）
    }

    //対象外レベルはファントムが起こる
    public enum TIsolationLevel
    {
      il_Read_Uncommitted, il_Read_Committed, il_Repeatable_Read, il_Snapshot, il_Serializable
    }
  }
}
