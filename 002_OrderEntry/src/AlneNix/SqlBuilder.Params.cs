using System;
using System.Data.Common;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        /// <summary>
        /// A command on this store's open connection and current transaction whose values go as
        /// parameters: {0}, {1}... in SQLStr stand for Values in order, written in the marker
        /// form of the connection's client (@p0 for SQL Server, :p0 for Oracle, ? for OleDb).
        /// </summary>
        public DbCommand MakeParamCommand(string SQLStr, params object[] Values)
        {
            DbCommand dbCmd = _CreateDbCommand(DBConnType);
            string[] markers = new string[Values.Length];
            for (int i = 0; i < Values.Length; i++)
            {
                DbParameter p = dbCmd.CreateParameter();
                switch (DBConnType)
                {
                    case TDBConnType.MSSQLType:
                        p.ParameterName = "@p" + i.ToString();
                        markers[i] = p.ParameterName;
                        break;
                    case TDBConnType.OracleType:
                    case TDBConnType.OracleODPType:
                        p.ParameterName = "p" + i.ToString();
                        markers[i] = ":" + p.ParameterName;
                        break;
                    default:
                        p.ParameterName = "p" + i.ToString();
                        markers[i] = "?";
                        break;
                }
                p.Value = Values[i] ?? (object)DBNull.Value;
                dbCmd.Parameters.Add(p);
            }
            PrepareCommand(dbCmd, OOPdce, DBTran, string.Format(SQLStr, markers));
            // Callers also run the command themselves (ExecuteReader), so its connection is open;
            // the executors reopen and close it around their own runs.
            if (!IsOpenedConnection(OOPdce)) OpenConnection(OOPdce, true);
            return dbCmd;
        }

        /// <summary>
        /// True when the query, with Values passed as parameters (see MakeParamCommand), returns
        /// a row.
        /// </summary>
        public bool ExistsSQLParams(string SQLStr, params object[] Values)
        {
            return ExistsByCommand(MakeParamCommand(SQLStr, Values));
        }

        /// <summary>
        /// GetDataTable with Values passed as parameters (see MakeParamCommand). A local table
        /// gets the same user filter as in GetDataTable; the query names the table without an
        /// alias.
        /// </summary>
        public int GetDataTableParams(out DbDataAdapter _dbAdp, out DbCommandBuilder _dbCmdBld, bool _keepDataTbl, ref System.Data.DataTable _dataTbl, string selectStr, params object[] Values)
        {
            string tgtTableName = SQL.GetTgtTableName(selectStr);
            if (TextExtensions.In(tgtTableName, AppGlobals.LocalTblSet) && tgtTableName != AppStartup.LTmpTbl)
            {
                selectStr = this.AddUserWhere(selectStr, "", true);
            }
            return this.CreateAdapterAndFill(out _dbAdp, out _dbCmdBld, _keepDataTbl, ref _dataTbl, this.DBConnType, MakeParamCommand(selectStr, Values));
        }
    }
}
