using System;
using System.Collections.Generic;
using System.Data;

namespace AlneNix
{
    // The check before a row is written, the changed-column list, row-by-row writes and in-memory
    // columns, which the screens call on any table row editor.
    public partial class DataRowEditor
    {
        /// <summary>
        /// Checks the row being edited (the pending new row in add mode) before it is written.
        /// Every column of RequiredList must hold a value; with NullErr a decimal column holding 0
        /// counts as empty too, as in the required-field colouring of the screens, which leaves
        /// integer fields (a first line numbered 0) alone. Every date
        /// column of tName that holds a value must hold a valid date. A failure ends through
        /// Err.Exit with the captions of the columns concerned.
        /// </summary>
        public void ChkRequiredFldAndDateFormat(bool NullErr, List<string> RequiredList)
        {
            DataRow row = AddMode ? NewAddRow : (CurrentIndex < Table.Rows.Count ? Table.Rows[CurrentIndex] : null);
            if (row == null || row.RowState == DataRowState.Deleted) return;
            TxTable teigi = AppStartup.Teigi.GetTable(tName);
            Func<string, string> caption = fld =>
            {
                FieldDef f = teigi == null ? null : teigi.GetField(fld);
                return f == null ? fld : f.Caption;
            };

            string required = "";
            foreach (string fld in RequiredList ?? new List<string>())
            {
                if (!FieldExist(fld)) continue;
                object vl = row[fld];
                bool empty = vl == null || vl is DBNull || vl.ToString().Trim() == "";
                if (!empty && NullErr && TextExtensions.In(Table.Columns[fld].DataType.Name, "Decimal", "Double") && converter.ConvD(vl) == 0)
                {
                    empty = true;
                }
                if (empty) required = TextExtensions.AddLine(required, caption(fld));
            }
            if (TextExtensions.isNotNull(required))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(33793) + "\r\n" + required);
            }

            if (teigi == null) return;
            string dates = "";
            foreach (FieldDef f in teigi.Fields)
            {
                string fld = f.Name;
                bool isDate = TextExtensions.In(f.Tp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate)
                    || (!f.isUserField && f.Tp == TFieldTp.tpNon && fld.EndsWith("DATE") && TextExtensions.NotIn(fld, "INPUTDATE", "APPROVEDATE", "LASTSIMEDATE"));
                if (!isDate || !FieldExist(fld) || Table.Columns[fld].DataType != typeof(string)) continue;
                string vl = row[fld] is DBNull ? "" : row[fld].ToString();
                if (!converter.IsDate(vl)) dates = TextExtensions.AddLine(dates, caption(fld) + " : " + vl);
            }
            if (TextExtensions.isNotNull(dates))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31674) + "\r\n" + dates);
            }
        }

        /// <summary>
        /// The names of the columns whose value in the current row differs from the value read.
        /// </summary>
        public List<string> GetChangedFieldList()
        {
            List<string> result = new List<string>();
            if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex].RowState != DataRowState.Modified) return result;
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                if (Changed(i)) result.Add(Table.Columns[i].ColumnName);
            }
            return result;
        }

        /// <summary>
        /// Inserts the added rows one by one into TableName (tName when empty), each through its
        /// own editor and Post. With ErrMode 3 a row that fails gets the error text in its
        /// ResultField column and the others go on; any other ErrMode lets the error through as
        /// Post does. Returns the number of rows written, or minus the number of rows that
        /// failed.
        /// </summary>
        public int InsertAll(int ErrMode, string ResultField, string TableName = "")
        {
            string tbl = TextExtensions.isNull(TableName) ? tName : TableName;
            return WriteEachRow(ErrMode, ResultField, DataRowState.Added, r =>
            {
                DataRowEditor one = new DataRowEditor();
                one.tName = tbl;
                one.GetSQL("select * from " + tbl + " where 1=2");
                return one;
            });
        }

        /// <summary>
        /// Updates the changed rows one by one, each read again by its primary key and written
        /// through its own editor and Post. ErrMode, ResultField and the result are as in
        /// InsertAll.
        /// </summary>
        public int UpdateAll(int ErrMode, string ResultField)
        {
            return WriteEachRow(ErrMode, ResultField, DataRowState.Modified, r =>
            {
                DataRowEditor one = new DataRowEditor();
                one.tName = tName;
                one.GetSQL("select * from " + tName + MakeWhereByPrimaryKey(false, r));
                return one;
            });
        }

        private int WriteEachRow(int ErrMode, string ResultField, DataRowState state, Func<DataRow, DataRowEditor> open)
        {
            int written = 0, failed = 0;
            int oldCrnt = CurrentIndex;
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                if (Table.Rows[i].RowState != state) continue;
                CurrentIndex = i;
                try
                {
                    DataRowEditor one = open(Table.Rows[i]);
                    DbControl.CopyDt2Dt(this, one, null, false, null, true, true);
                    one.Post(true, false, true);
                    written++;
                }
                catch (Exception ex)
                {
                    if (ErrMode != 3) throw;
                    failed++;
                    if (TextExtensions.isNotNull(ResultField) && FieldExist(ResultField))
                    {
                        Table.Rows[i][ResultField] = converter.BetweenAddStr("\r\n", Table.Rows[i][ResultField].ToString(), ex.Message);
                    }
                }
            }
            CurrentIndex = oldCrnt;
            return failed > 0 ? -failed : written;
        }

        /// <summary>
        /// Sets Value in column Name of the row being edited, first adding the column to the
        /// loaded table when it has none: a string column of Length characters (no limit for 0),
        /// or, for a negative Length, a column of the value's own type.
        /// </summary>
        public void AddField(string Name, object Value, int Length, bool ReadOnly)
        {
            if (!FieldExist(Name))
            {
                DataColumn col = Length < 0 && Value != null && !(Value is DBNull) ? new DataColumn(Name, Value.GetType()) : new DataColumn(Name, typeof(string));
                if (col.DataType == typeof(string) && Length > 0) col.MaxLength = Length;
                Table.Columns.Add(col);
            }
            SetAddedField(Name, Value, ReadOnly);
        }

        /// <summary>
        /// As AddField, with a column of the given database type.
        /// </summary>
        public void AddField(string Name, object Value, DbType Type, bool ReadOnly)
        {
            if (!FieldExist(Name))
            {
                Type t;
                switch (Type)
                {
                    case DbType.Date:
                    case DbType.DateTime:
                    case DbType.DateTime2: t = typeof(DateTime); break;
                    case DbType.Int16:
                    case DbType.Int32: t = typeof(int); break;
                    case DbType.Int64: t = typeof(long); break;
                    case DbType.Decimal:
                    case DbType.Currency: t = typeof(decimal); break;
                    case DbType.Double: t = typeof(double); break;
                    case DbType.Boolean: t = typeof(bool); break;
                    default: t = typeof(string); break;
                }
                Table.Columns.Add(new DataColumn(Name, t));
            }
            SetAddedField(Name, Value, ReadOnly);
        }

        private void SetAddedField(string Name, object Value, bool ReadOnly)
        {
            DataColumn col = Table.Columns[Name];
            object vl = DBNull.Value;
            if (Value != null && !(Value is DBNull) && !(col.DataType != typeof(string) && TextExtensions.isNull(Value.ToString())))
            {
                vl = col.DataType == typeof(DateTime) && Value is string ? (object)converter.YYYYMMDDSToTDateTime(Value.ToString()) : Convert.ChangeType(Value, col.DataType);
            }
            col.ReadOnly = false;
            if (AddMode)
            {
                NewAddRow[Name] = vl;
            }
            else if (CurrentIndex < Table.Rows.Count)
            {
                Table.Rows[CurrentIndex][Name] = vl;
            }
            col.ReadOnly = ReadOnly;
        }
    }
}
