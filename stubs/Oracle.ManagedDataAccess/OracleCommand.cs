// Stand-in for Oracle.ManagedDataAccess.Client.OracleCommand, OracleParameter, OracleDataAdapter
// and OracleCommandBuilder (Oracle's managed ADO.NET client, not served). A command runs only on
// an open connection; since no OracleConnection can open here (see OracleConnection.cs), running
// one fails the way the real client fails on a closed connection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand() { CommandType = CommandType.Text; CommandText = ""; CommandTimeout = 0; }

        /// <summary>Bytes read ahead per round trip.</summary>
        public long FetchSize { get; set; } = 131072;
        /// <summary>Bytes of a LONG column fetched with the row (-1: the whole value).</summary>
        public int InitialLONGFetchSize { get; set; }
        public bool AddToStatementCache { get; set; } = true;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        /// <summary>
        /// Cancel does nothing in this stub, while the real OracleCommand tries to stop the command
        /// that is running on its connection.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { CheckOpen(); }
        protected override DbParameter CreateDbParameter() { return new OracleParameter(); }

        /// <summary>
        /// ExecuteNonQuery, ExecuteScalar and ExecuteDbDataReader always throw in this stub and
        /// never run CommandText. The real client sends the command to the server over an open
        /// connection and returns its result.
        /// </summary>
        public override int ExecuteNonQuery() { throw NotOpen(); }
        public override object ExecuteScalar() { throw NotOpen(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw NotOpen(); }

        private void CheckOpen() { throw NotOpen(); }

        // No OracleConnection can be open here (see OracleConnection.Open), so every command ends
        // as it does on a connection that is not open.
        private Exception NotOpen()
        {
            // With no connection, or one that is not open, this gives the same
            // InvalidOperationException and message as the real client.
            if (DbConnection == null || DbConnection.State != ConnectionState.Open)
                return new InvalidOperationException("Connection must be open for this operation");
            return new OracleException(3114, "ORA-03114: not connected to ORACLE");
        }
    }

    public sealed class OracleParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override int Size { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

        public override int Add(object value) { items.Add((OracleParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as OracleParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as OracleParameter); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (OracleParameter)value); }
        public override void Remove(object value) { items.Remove(value as OracleParameter); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OracleParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OracleParameter)value; }
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }
    }

    public sealed class OracleCommandBuilder : DbCommandBuilder
    {
        public OracleCommandBuilder() { QuotePrefix = "\""; QuoteSuffix = "\""; }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return ":p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return ":" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return ":p" + parameterOrdinal; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter) return;
            ((OracleDataAdapter)adapter).RowUpdating += (s, e) => RowUpdatingHandler(e);
        }
    }
}
