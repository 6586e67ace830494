using System;
using System.Data.Common;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        /// <summary>
        /// Runs one scalar query for ExecuteCommand, either on the caller's thread or on a pool
        /// task (AppGlobals.UseTaskOnGetObj).
        /// </summary>
        private sealed class CommandExecutor
        {
            public SqlBuilder Owner;
            public DbCommand Command;
            public Func<DbCommand, object> Executor;

            public object InvokeCommand()
            {
                return Executor(Command);
            }

            /// <summary>
            /// ExecuteScalar on the command's connection, opened for the call and closed after it
            /// unless a named transaction is active. As in ExecuteWithRetry, a SQL Server snapshot
            /// update conflict (3960) outside a transaction is run again, up to 20 times; any other
            /// database error is reported through Err.InCatch and gives null.
            /// </summary>
            public object ExecuteScalarWithRetry(DbCommand dbCmd)
            {
                if (dbCmd == null)
                {
                    return null;
                }
                int retCount = 0;
                while (true)
                {
                    try
                    {
                        Owner.OpenConnection(dbCmd.Connection, true);
                        object result = dbCmd.ExecuteScalar();
                        if (TextExtensions.isNull(Owner._ActTransName))
                        {
                            Owner.CloseConnection(dbCmd.Connection, "");
                        }
                        return result;
                    }
                    catch (DbException dbe1)
                    {
                        DbOperationException ex1 = AppStartup.Err.ConvertDbErrToTException(dbe1);
                        ex1.AddDBCommandOnKeyValList(dbCmd);
                        Owner.AddDbErrorInfo(dbe1, ex1);
                        if (TextExtensions.isNull(Owner._ActTransName))
                        {
                            Owner.CloseConnection(dbCmd.Connection, "");
                        }
                        bool conflict = false;
                        string addMsg = "";
                        if (dbe1 is System.Data.SqlClient.SqlException && ((System.Data.SqlClient.SqlException)dbe1).Number == 3960)
                        {
                            if (TextExtensions.isNull(Owner._ActTransName) && retCount < 20)
                            {
                                retCount++;
                                continue;
                            }
                            addMsg = "\r\n" + MessageTranslator.TransMsg(TextExtensions.isNull(Owner._ActTransName) ? 39622 : 39327) + "\r\n";
                            conflict = true;
                        }
                        AppStartup.Err.InCatch(MessageTranslator.TransMsg(31745) + addMsg, ex1, false, conflict);
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// What ExecuteSqlCore learns about one statement before running it.
        /// </summary>
        private sealed class ExecState
        {
            public SqlBuilder Owner;
            /// <summary>The statement is an INSERT.</summary>
            public bool HasInsert;
            /// <summary>The INSERT names the INPUTDATE column, so it stamps its rows itself.</summary>
            public bool InsertFound;
            /// <summary>The target is a local table (AppGlobals.LocalTblSet).</summary>
            public bool WithTime;
            /// <summary>Position of the top-level WHERE, -1 when there is none.</summary>
            public int WherePos;

            /// <summary>入力日、入力者の確認（挿入時）</summary>
            public void AddInputDate(string sqlStr)
            {
                string s = sqlStr.TrimStart();
                HasInsert = s.StartsWith(DdlBuilder.cInsert, StringComparison.OrdinalIgnoreCase);
                if (!HasInsert)
                {
                    return;
                }
                int open = s.IndexOf('(');
                int values = TextExtensions.Pos(s, "values", true);
                int select = TextExtensions.Pos(s, "select", true);
                int end = s.Length;
                if (values >= 0) end = Math.Min(end, values);
                if (select >= 0) end = Math.Min(end, select);
                InsertFound = open >= 0 && open < end && TextExtensions.Pos(s.Substring(open, end - open), "INPUTDATE", true) >= 0;
                WherePos = TextExtensions.Pos(s, " where ", true);
            }
        }
    }
}
