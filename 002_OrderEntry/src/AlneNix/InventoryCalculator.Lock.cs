using System;

namespace AlneNix
{
    public partial class InventoryCalculator : SqlBuilder
    {
        /// <summary>Writes each lock statement to the log (LockWithRetry).</summary>
        public bool WriteLockSQL;

        /// <summary>
        /// The statement that takes the row locks of a dummy update ("update T set X=X where W")
        /// and gives up after LockTimeoutMSec. SQL Server runs the update under SET LOCK_TIMEOUT
        /// (error 1222 on timeout) and sets the default back after it; Oracle takes the locks with
        /// SELECT ... FOR UPDATE WAIT (error 30006); PostgreSQL runs the update under
        /// statement_timeout; DB2 runs the update as it is. MDB and unknown types have no row
        /// locks: no statement.
        /// </summary>
        private string BuildLockSql(TDBType dbType, string SQLStr, int LockTimeoutMSec)
        {
            switch (dbType)
            {
                case TDBType.MSSQLType:
                    return "SET LOCK_TIMEOUT " + LockTimeoutMSec.ToString() + ";\r\n" + SQLStr + ";\r\nSET LOCK_TIMEOUT -1";
                case TDBType.OracleType:
                    {
                        string body = SQLStr.Trim();
                        int u = TextExtensions.Pos(body, DdlBuilder.cUpdate + " ", true);
                        int s = TextExtensions.Pos(body, " set ", true);
                        if (u < 0 || s < u)
                        {
                            return SQLStr;
                        }
                        string table = body.Substring(u + DdlBuilder.cUpdate.Length, s - u - DdlBuilder.cUpdate.Length).Trim();
                        int w = TextExtensions.Pos(body, " where ", true);
                        string where = w < 0 ? "" : body.Substring(w);
                        int seconds = (LockTimeoutMSec + 999) / 1000;
                        return "select 1 from " + table + where + " for update wait " + seconds.ToString();
                    }
                case TDBType.PostgreSQLType:
                    return "set statement_timeout = " + LockTimeoutMSec.ToString() + ";\r\n" + SQLStr + ";\r\nset statement_timeout = 0";
                case TDBType.DB2Type:
                    return SQLStr;
                default:
                    return "";
            }
        }

        /// <summary>
        /// The lock timeout statements of each database type, for _SetLockTimeOut. A type with no
        /// such setting gets an empty statement.
        /// </summary>
        private sealed class LockTimeoutHelper
        {
            public static readonly LockTimeoutHelper Instance = new LockTimeoutHelper();

            /// <summary>The query that reads the session's lock timeout in milliseconds.</summary>
            public string LockTimeoutQuery(TDBType dbType)
            {
                switch (dbType)
                {
                    case TDBType.MSSQLType:
                        return "select @@LOCK_TIMEOUT";
                    default:
                        return "";
                }
            }

            /// <summary>The statement that sets the session's lock timeout in milliseconds.</summary>
            public string LockTimeoutStatement(TDBType dbType, int LockTimeoutMSec)
            {
                switch (dbType)
                {
                    case TDBType.MSSQLType:
                        return "SET LOCK_TIMEOUT " + LockTimeoutMSec.ToString();
                    default:
                        return "";
                }
            }
        }
    }
}
