/*
 * Builds CREATE TABLE text for permanent or temporary tables, either from a column-definition
 * string or from a SELECT, plus a query that checks whether a table exists. CreateAsPermanentTbl
 * chooses between a plain table and each dialect's temporary form. For Oracle, the subquery path
 * first passes the SELECT through MakeNoDataSubQueryStr so that only its column layout is copied.
 * Text is returned rather than run, and database types with no case give an empty string.
 */
using System;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// テーブル操作クラス
        /// </summary>
        public class TableCreator : SqlDialectBase
        {
            /// <summary>
            /// テーブル作成文の作成
            /// </summary>
            /// <param name="CreateTbl"></param>
            /// <param name="TeigiStr"></param>
            /// <param name="CreateAsPermanentTbl"></param>
            /// <returns></returns>
            public string CreateByTeig(string CreateTbl, string TeigiStr, bool CreateAsPermanentTbl)
            {
                string R = "";

                // Permanent tables use the same CREATE TABLE on all four types, e.g. ("app.WORK",
                // "NO int, QTY int", true) gives "Create Table app.WORK (NO int, QTY int)".
                if (CreateAsPermanentTbl == true)
                {
                    //強制的に通常のテ－ブルとして作る
                    switch (SQL.Info.DBType)
                    {
                        case TDBType.MSSQLType:
                        case TDBType.OracleType:
                        case TDBType.PostgreSQLType:
                        case TDBType.DB2Type:
                            R = "Create Table " + CreateTbl + " (" +
                                TeigiStr + ")";
                            break;
                    }
                }
                else
                {
                    switch (SQL.Info.DBType)
                    {
                        // MSSQL uses the plain CREATE TABLE for temporary tables too, so the
                        // temporary nature must come from the name itself, such as the '#' prefix
                        // that MakeIndexName strips.
                        case TDBType.MSSQLType:
                            R = "Create Table " + CreateTbl + " (" +
                                TeigiStr + ")";
                            break;
                        case TDBType.PostgreSQLType:
                            R = "Create Temporary Table " + CreateTbl + " (" +
                                TeigiStr + ") ON COMMIT PRESERVE ROWS";
                            break;
                        case TDBType.OracleType:
                            R = "Create Global Temporary Table " + CreateTbl + " (" + TeigiStr + ") ON COMMIT PRESERVE ROWS";
                            break;
                        case TDBType.DB2Type:
                            // DB2 declares a session table. WITH REPLACE discards an earlier
                            // declaration of the same name instead of failing.
                            R = "DECLARE GLOBAL TEMPORARY TABLE " + CreateTbl + " (" + TeigiStr + ") ON COMMIT PRESERVE ROWS NOT LOGGED WITH REPLACE";
                            break;

                    }
                }                

                return R;
            }

            /// <summary>
            /// TableのWhere条件にありえないsqlを入れて返す
            /// </summary>
            /// <param name="SubQueryStr"></param>
            /// <returns></returns>
            protected string MakeNoDataSubQueryStr(string SubQueryStr)
            {
                string R = "";

                string wh;

                //SubQueryStrの フィールドのデータタイプを参考に、Whereを1=2にしてRを作る
                string SQ = SubQueryStr;

                // Cuts the query at the first whole-word union, so only the first SELECT is
                // rewritten, and its columns define the result.
                int i = AppStartup.Ui.SQLSearchPos(DdlBuilder.cUnion, SQ, 1,
                    TSQLSearchPosOptions.OpWordSearch);

                if (i >= 0)
                {
                    SQ = TextExtensions.SubstringPos(SQ, 1, i - 1);
                }

                SQ = AppStartup.Ui.DelKakko(SQ);

                wh = SQL.GetWhereStr(SQ);

                // The existing condition is put in parentheses so that its ORs cannot bypass the
                // added 1=2.
                string wh1 = TextExtensions.isNotNull(wh) == true ? "(" + wh + ")" : wh;

                // Example: "a>0 or b>0" becomes "1=2 and (a>0 or b>0)", which can never be true,
                // so the query returns the columns and no rows.
                wh1 = AppStartup.Ui.BetweenAddStr(" and ", "1=2", wh1);

                // If the query has a Where clause, its text is replaced in place by the guarded
                // version. Otherwise the query is rebuilt from its Select, From, the new Where and
                // the rest, e.g. "Select A From T Order By A" becomes "Select A From T Where 1=2
                // Order By A".
                if (TextExtensions.isNotNull(wh) == true)
                {
                    AppStartup.Ui.ReplaseSearchStr(ref SQ, wh, wh1);

                    R = SQ;
                }
                else
                {
                    wh1 = "Where " + wh1;

                    //R = 右記のものを連結する　" ", SELECT文, FROM文, 1=2, その他の文
                    R = AppStartup.Ui.BetweenAddStr(" ",
                                SQL.GetSelectStr(SQ, true),
                                SQL.GetFromStr(SQ, true),
                                wh1,
                                SQL.GetElseWhereStr(SQ));
                }

                return R;
            }

            /// <summary>
            /// サブクエリーの結果の夕ブル作成
            /// </summary>
            /// <param name="CreateTbl"></param>
            /// <param name="SubQueryStr"></param>
            /// <param name="CreateAsPermanentTbl"></param>
            /// <returns></returns>
            public string CreateBySubQuery(string CreateTbl, string SubQueryStr, bool CreateAsPermanentTbl)
            {
                string R = "";

                // Built for every type, but only the Oracle branches use it. DB2 gets an empty
                // table through With No Data or Definition Only, while MSSQL Select Into and
                // PostgreSQL As also copy the subquery's rows.
                string NodataSubQryStr = MakeNoDataSubQueryStr(SubQueryStr);

                //根本的に違うものを連結しなければならないのだが、PostgreSQLでは中身が違うのでこのように一度に描くしかない
                if (CreateAsPermanentTbl == true)
                {
                    //強制的に通常のテ－ブルとして作る
                    switch (SQL.Info.DBType)
                    {
                        case TDBType.MSSQLType:
                            // MSSQL requires an alias on a derived table, hence the "tmp" after
                            // the parentheses.
                            R = "Select * Into " + CreateTbl + " From (" +
                                SubQueryStr + ") tmp";
                            break;
                        case TDBType.PostgreSQLType:
                            R = "Create Table " + CreateTbl + " As (" +
                                SubQueryStr + ")";
                            break;
                        case TDBType.OracleType:
                            R = "Create Table " + CreateTbl + " As (" + NodataSubQryStr + ")";
                            break;
                        case TDBType.DB2Type:
                            R = "Create Table " + CreateTbl + " As (" + SubQueryStr + ") With No Data";
                            break;                        
                    }
                }
                else
                {
                    switch (SQL.Info.DBType)
                    {
                        case TDBType.MSSQLType:
                            R = "Select * Into " + CreateTbl + " From (" +
                                SubQueryStr + ") tmp";
                            break;
                        case TDBType.PostgreSQLType:
                            R = "Create Temporary Table " + CreateTbl + " As (" +
                                SubQueryStr + ")";
                            break;
                        case TDBType.OracleType:
                            R = "Create Global Temporary Table " + CreateTbl + " ON COMMIT PRESERVE ROWS As (" + NodataSubQryStr + ")";
                            break;
                        case TDBType.DB2Type:
                            R = "Declare Global Temporary Table " + CreateTbl + " As (" + SubQueryStr + ") Definition Only Including Column Defaults On Commit Preserve Rows Not Logged With Replace";
                            break;
                    }
                }

                return R;
            }
            /// <summary>
            /// テーブルの存在検索
            /// </summary>
            /// <param name="Tbl"></param>
            /// <returns></returns>
            public string IsExist(string Tbl)
            {
                // Only Oracle and PostgreSQL get a query, and the schema part of Tbl is dropped in
                // both. Oracle checks USER_TABLES for the uppercased name. PostgreSQL lowercases
                // the name and looks only at LOCAL TEMPORARY entries, so a permanent table with
                // that name is not found.
                string R = "";

                //検索条件
                string TblName = SQL.Lib.GetTableNameOnly(Tbl);

                switch (SQL.Info.DBType)
                {
                    case TDBType.OracleType:
                        TblName = TblName.ToUpper();
                        R = "Select TABLE_NAME From USER_TABLES where TABLE_NAME=" + SQL.MojiIns(TblName);                        
                        break;
                    case TDBType.PostgreSQLType:
                        TblName = TblName.ToLower();
                        R = "Select table_name From information_schema.tables Where table_type=" + SQL.MojiIns("LOCAL TEMPORARY")
                            + " and  table_name=" + SQL.MojiIns(TblName);
                        break;
                    case TDBType.MSSQLType:
                        break;
                    case TDBType.MDBType:
                        break;
                    case TDBType.DB2Type:
                        break;
                }

                return R;
            }
        }
    }
}
