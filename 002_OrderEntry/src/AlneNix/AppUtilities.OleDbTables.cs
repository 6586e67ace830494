/*
 * Writes the columns and rows of a DataTable or DataGridView into files reached through OleDb
 * (delimited text, Excel workbooks and Access databases), and manages the tables or sheets inside
 * those files. Column types are mapped from CLR type names to OleDbType, and each column's name is
 * taken from the table or from the grid column. For each file kind the code builds SELECT, INSERT,
 * UPDATE and DELETE texts, with matching parameter lists, on an OleDbDataAdapter the caller
 * supplies. The public methods create, drop or test for a table through one OleDbConnection the
 * caller owns, and the SaveTo overloads choose between the OleDb export path and a plain-file
 * export path. Dropping one Excel sheet rebuilds the remaining sheets by running table creation,
 * command preparation and an adapter Update, in that order, on an open connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// for Object DataTable DataGridView
    /// </summary>
    public partial class AppUtilities
    {
        /// <summary>
        /// Maps a CLR type to the OleDbType given to adapter parameters by switching on Type.Name,
        /// so only the short name counts and the namespace is ignored. For example,
        /// typeof(int).Name is "Int32" and gives Integer, typeof(DateTime) gives DBTimeStamp, and a
        /// type with no case of its own, such as Guid, falls to the default and gives VarWChar, the
        /// same result as String.
        /// </summary>
        private OleDbType getSqlDbType(Type dataType)
        {
            // A grid column whose ValueType is unset arrives here as null; treating it as string
            // gives it a parameter type instead of failing on dataType.Name.
            if (dataType == null)
            {
                dataType = typeof(string);
            }

            OleDbType retType;
            switch (dataType.Name)
            {
                case "Boolean":
                    retType = OleDbType.Boolean;
                    break;

                case "Decimal":
                    retType = OleDbType.Decimal;
                    break;

                case "Double":
                    retType = OleDbType.Double;
                    break;

                case "SByte":
                    retType = OleDbType.TinyInt;
                    break;

                case "Byte":
                    retType = OleDbType.UnsignedTinyInt;
                    break;

                case "Int16":
                    retType = OleDbType.SmallInt;
                    break;

                case "Int":
                case "Integer":
                case "Int32":
                    retType = OleDbType.Integer;
                    break;

                case "Long":
                case "Int64":
                    retType = OleDbType.BigInt;
                    break;

                case "UInt16":
                    retType = OleDbType.UnsignedSmallInt;
                    break;

                case "UInt32":
                    retType = OleDbType.UnsignedInt;
                    break;

                case "UInt64":
                    retType = OleDbType.UnsignedBigInt;
                    break;

                case "Single":
                    retType = OleDbType.Single;
                    break;

                case "Char":
                    retType = OleDbType.Char;
                    break;

                case "String":
                    retType = OleDbType.VarWChar;
                    break;

                case "TimeSpan":
                    retType = OleDbType.DBTime;
                    break;

                case "DateTime":
                    retType = OleDbType.DBTimeStamp;
                    break;

                // Any unlisted type name, such as "Guid" or "Byte[]" for a byte array, is sent as
                // variable-length Unicode text.
                default:
                    retType = OleDbType.VarWChar;
                    break;
            }

            return retType;
        }

        /// <summary>DataGridView のフィールド名を取得する</summary>
        /// <param name="col">dataGridViewのカラム</param>
        /// <returns>フィールド名</returns>
        private string getFieldName(DataGridViewColumn col)
        {
            // Picks the name used both as the SQL column name and as the adapter SourceColumn for
            // a grid column: its Name, else its HeaderText, else its index as text. Each fallback
            // is taken when TextExtensions.isNull reports the previous value as empty. For
            // example, a column with Name "" and HeaderText "Qty" gives "Qty", and a column with
            // both empty at index 3 gives "3". PrepareCommand_OleDb and CreateOleDBTable call this
            // repeatedly for the same column and rely on getting the same text each time.
            string retName = "";

            retName = col.Name;

            if (TextExtensions.isNull(retName))
            {
                retName = col.HeaderText;
            }

            if (TextExtensions.isNull(retName))
            {
                // Convert.ToString of the zero-based Index means every column ends up with some
                // field name, even one with no name and no header.
                retName = Convert.ToString(col.Index);
            }
            return retName;
        }

        /// <summary>データベースの更新処理用のコマンドをoledbのアダプタに追加</summary>
        /// <param name="dTableorGrid">追加する元データ</param>
        /// <param name="dAdpt">処理を追加するadapter</param>
        /// <param name="dConn">接続先</param>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="tableName">接続先がExcelあるいはMdbのテーブル名あるいはシート名</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="fieldList">対象外の列名リスト</param>
        private void PrepareCommand_OleDb(object dTableorGrid, ref OleDbDataAdapter dAdpt, OleDbConnection dConn, TFileType fileType, string tableName, string filePath, List<string> fieldList = null)
        {
            // 手続き
            // 1 元がGridなのかTableなのか判断する
            DataTable dtable = null;
            DataGridView dgv = null;
            // Fills the adapter passed by ref with Select, Insert, Update and Delete commands
            // bound to dConn, taking the SQL form and parameter style from fileType. Only a
            // DataTable or a DataGridView is handled; any other object, including null, returns
            // with the adapter untouched. For grids, fieldList names columns to leave out. The
            // text and Excel branches give such columns neither a placeholder nor a parameter,
            // while the Access branch takes every grid column. Each parameter's SourceColumn holds
            // the field name, so DataAdapter.Update reads values from the DataRow column with that
            // name.
            if (dTableorGrid is DataTable)
            {
                dtable = (DataTable)dTableorGrid;

                if ((dTableorGrid == null) | (dtable.Columns.Count == 0))
                {
                    // A DataTable with no columns is passed to AppGlobals.Err.Exit together with
                    // message 31683 from MessageTranslator.
                    AppGlobals.Err.Exit(MessageTranslator.TransMsg(31683));
                    // 出力元Tableは空です。Table is empty
                }
            }
            else if (dTableorGrid is DataGridView)
            {
                dgv = (DataGridView)dTableorGrid;
                if ((dTableorGrid == null) | (dgv.Columns.Count == 0))
                {
                    // The grid case reports an empty column set the same way, using message 31684.
                    AppGlobals.Err.Exit(MessageTranslator.TransMsg(31684));
                    // 出力元Tableは空です。Table is empty
                }
            }
            else
            {
                // An unsupported source object leaves every command on dAdpt exactly as it was
                // before the call.
                return;
            }
            // 2 File種別よって、DbType・SqlTypeを取得して、Commandに割り当てる
            switch (fileType)
            {
                // Text sources (csv and txt, plain or through Jet or ACE) address the file itself
                // as the table, so this branch uses filePath and never reads tableName.
                case TFileType.csv:
                case TFileType.txt:
                case TFileType.olejet_csv:
                case TFileType.oleace_csv:
                case TFileType.olejet_txt:
                case TFileType.oleace_txt:
                    {
                        // 2.1	必要な情報の初期化
                        string updateList = "";
                        string keyList = "";
                        string colList = "";
                        string valList = "";
                        // 2.2 列数分のループ
                        if (dTableorGrid is DataTable)
                        {
                            // DataTable columns are never filtered: fieldList applies only to grid
                            // sources, and every table column goes into all four lists.
                            foreach (DataColumn dc in dtable.Columns)
                            {
                                // 更新条件リスト
                                updateList = BetweenAddStr(",", updateList, dc.ColumnName + " = @" + dc.ColumnName);
                                // Where条件リスト
                                keyList = BetweenAddStr(",", keyList, dc.ColumnName + " = @W_" + dc.ColumnName);
                                // Insert文のフィールドリスト
                                colList = BetweenAddStr(",", colList, dc.ColumnName);
                                // insert文のパラメ－タリスト
                                valList = BetweenAddStr(",", valList, "@" + dc.ColumnName);
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            foreach (DataGridViewColumn dc in dgv.Columns)
                            {
                                string fieldname = getFieldName(dc);
                                // A null fieldList includes every column. Otherwise a column is
                                // skipped in all four lists when its resolved name appears in the
                                // list, matched exactly and case-sensitively by List.Contains.
                                if (fieldList == null || !fieldList.Contains(fieldname))
                                {
                                    // 更新条件リスト
                                    updateList = BetweenAddStr(",", updateList, fieldname + " = @" + fieldname);
                                    // Where条件リスト
                                    keyList = BetweenAddStr(",", keyList, fieldname + " = @W_" + fieldname);
                                    // Insert文のフィールドリスト
                                    colList = BetweenAddStr(",", colList, fieldname);
                                    // insert文のパラメ－タリスト
                                    valList = BetweenAddStr(",", valList, "@" + fieldname);
                                }
                            }
                        }
                        // Only the file-name part becomes the table name, so filePath
                        // "C:\data\orders.csv" gives "[orders.csv]" in every statement and the
                        // folder is left out of the SQL text.
                        string filename = Path.GetFileName(filePath);

                        // 2.3 SELECT文
                        dAdpt.SelectCommand = new OleDbCommand("Select * From [" + filename + "]", dConn);

                        // 2.4 INSERT文

                        dAdpt.InsertCommand = new OleDbCommand("INSERT INTO [" + filename + "]  (" + colList + ") values (" + valList + ")", dConn);
                        // Parameters are added in column order, which is the order of the names in
                        // colList and valList. Each takes its OleDbType from getSqlDbType and its
                        // runtime value from the row column named in SourceColumn.
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                // For example, a column "Qty" of type Int32 yields parameter
                                // "@Qty" with OleDbType.Integer and SourceColumn "Qty".
                                dAdpt.InsertCommand.Parameters.Add("@" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                // This exclusion test repeats the rule used in the list-building
                                // loop, which keeps the parameters in step with the placeholders
                                // in valList. Changing one loop without the other would put the
                                // two out of line.
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    dAdpt.InsertCommand.Parameters.Add("@" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                        }

                        // 2.5 UPDATE文
                        dAdpt.UpdateCommand = new OleDbCommand("update  [" + filename + "] Set " + updateList + " where " + updateList, dConn);
                        // The update command gets two parameters per column: first all the "@name"
                        // set values, then all the "@W_name" values, and both groups read the same
                        // source column.
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.Add("@" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.Add("@W_" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    dAdpt.UpdateCommand.Parameters.Add("@" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    dAdpt.UpdateCommand.Parameters.Add("@W_" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                        }

                        // 2.6 DELETE文
                        if (dTableorGrid is DataTable)
                        {
                            // Deleting binds only the "@W_" group, one parameter per column in
                            // column order.
                            dAdpt.DeleteCommand = new OleDbCommand("delete  From [" + filename + "]  where " + updateList, dConn);
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.DeleteCommand.Parameters.Add("@W_" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            dAdpt.DeleteCommand = new OleDbCommand("delete  From [" + filename + "]  where " + updateList, dConn);
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    dAdpt.DeleteCommand.Parameters.Add("@W_" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                        }
                        break;
                    }
                // Excel workbooks address each sheet as "[name$]", so tableName "Orders" becomes
                // "[Orders$]". The placeholders are bare "?" marks, which OleDb fills by position.
                // The order of the Parameters.Add calls must therefore match the order of the "?"
                // marks in the SQL text; the parameter names only keep the parameters distinct.
                case TFileType.xls:
                case TFileType.xlsx:
                case TFileType.olejet_xls:
                case TFileType.oleace_xls:
                case TFileType.oleace_xlsx:
                    {
                        // 2.1	必要な情報の初期化
                        string columList = "";
                        string updateList = "";
                        string keyList = "";
                        string insertlic1 = "";
                        string insertlic2 = "";
                        // 2.2 列数分のループ
                        if (dTableorGrid is DataTable)
                        {
                            // Names are wrapped in brackets here so that sheet headers containing
                            // spaces or symbols stay single identifiers in the SQL.
                            foreach (DataColumn dc in dtable.Columns)
                            {
                                // 作成用リスト
                                columList = BetweenAddStr(",", columList, "[" + dc.ColumnName + "] " + getSqlType(fileType, dc.DataType));
                                // Update文リスト
                                updateList = BetweenAddStr(",", updateList, "[" + dc.ColumnName + "] = ?");
                                // Delete文リスト
                                keyList = BetweenAddStr(",", keyList, "[" + dc.ColumnName + "] = ''");
                                // Insert文のフィールドリスト
                                insertlic1 = BetweenAddStr(",", insertlic1, "[" + dc.ColumnName + "]");
                                // insert文のパラメ－タリスト
                                insertlic2 = BetweenAddStr(",", insertlic2, "?");
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            foreach (DataGridViewColumn dc in dgv.Columns)
                            {
                                // The same exact-match exclusion against fieldList applies, so a
                                // hidden grid column gets no bracketed name and no "?" in any
                                // list.
                                if (fieldList == null || !fieldList.Contains(getFieldName(dc)))
                                {
                                    string fieldname = getFieldName(dc);
                                    // 作成用リスト
                                    columList = BetweenAddStr(",", columList, "[" + fieldname + "] " + getSqlType(fileType, dc.ValueType));
                                    // Update文リスト
                                    updateList = BetweenAddStr(",", updateList, "[" + fieldname + "] = ?");
                                    // Delete文リスト
                                    keyList = BetweenAddStr(",", keyList, "[" + fieldname + "] = ''");
                                    // Insert文のフィールドリスト
                                    insertlic1 = BetweenAddStr(",", insertlic1, "[" + fieldname + "]");
                                    // insert文のパラメ－タリスト
                                    insertlic2 = BetweenAddStr(",", insertlic2, "?");
                                }
                            }
                        }

                        // 2.3 SELECT文
                        dAdpt.SelectCommand = new OleDbCommand("Select * From [" + tableName + "$]", dConn);

                        // 2.4 INSERT文
                        if (dTableorGrid is DataTable)
                        {
                            // Each insert parameter name is "@" plus the column index, "_" and the
                            // column name, for example "@0_Code" and "@1_Qty". The index keeps
                            // names distinct even when two columns resolve to the same text.
                            dAdpt.InsertCommand = new OleDbCommand("INSERT INTO [" + tableName + "$]  (" + insertlic1 + ") values (" + insertlic2 + ")", dConn);
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                // AddWithValue stores the getSqlType result as the initial value.
                                // During DataAdapter.Update that value is replaced by the row
                                // value read through SourceColumn.
                                dAdpt.InsertCommand.Parameters.AddWithValue("@" + i.ToString() + "_" + dtable.Columns[i].ColumnName, getSqlType(fileType, dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            dAdpt.InsertCommand = new OleDbCommand("INSERT INTO [" + tableName + "$]  (" + insertlic1 + ") values (" + insertlic2 + ")", dConn);
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    // Here i counts every grid column, excluded ones included, so
                                    // the numbers can skip. Columns A, B and C with B excluded
                                    // give "@0_A" and "@2_C", still added in the same order as
                                    // their "?" marks.
                                    dAdpt.InsertCommand.Parameters.AddWithValue("@" + i.ToString() + "_" + getFieldName(dgv.Columns[i]), getSqlType(fileType, dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                        }

                        // 2.5 UPDATE文
                        dAdpt.UpdateCommand = new OleDbCommand("update  [" + tableName + "$] Set " + updateList + " where " + updateList, dConn);
                        // The set values come first and the condition values second, and the
                        // second group is numbered from the column count upward. With three
                        // columns the names run "@0Code", "@1Qty", "@2Price", then "@3w_Code",
                        // "@4w_Qty", "@5w_Price".
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.AddWithValue("@" + i.ToString() + dtable.Columns[i].ColumnName, getSqlType(fileType, dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                // Condition parameters use Add with an OleDbType from getSqlDbType
                                // rather than AddWithValue, so they carry an explicit type and no
                                // initial value.
                                dAdpt.UpdateCommand.Parameters.Add("@" + (i + dtable.Columns.Count).ToString() + "w_" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    dAdpt.UpdateCommand.Parameters.AddWithValue("@" + i.ToString() + getFieldName(dgv.Columns[i]), getSqlType(fileType, dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    dAdpt.UpdateCommand.Parameters.Add("@" + (i + dgv.Columns.Count).ToString() + "w_" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                        }

                        // 2.6 DELETE文
                        dAdpt.DeleteCommand = new OleDbCommand("update  [" + tableName + "$] Set " + keyList + " where " + updateList, dConn);
                        // For sheets the delete command is an UPDATE that writes an empty string
                        // into every column listed in keyList, so the row stays in the sheet with
                        // blank cells; the Jet and ACE Excel drivers do not support DELETE. Only
                        // condition parameters are bound, because the "= ''" assignments have no
                        // placeholders.
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.DeleteCommand.Parameters.Add("@" + i.ToString() + "w_" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                if (fieldList == null || !fieldList.Contains(getFieldName(dgv.Columns[i])))
                                {
                                    // Grid delete parameters are numbered by the grid index i, so
                                    // excluded columns leave gaps in the numbering, just as they
                                    // do in the insert names.
                                    dAdpt.DeleteCommand.Parameters.Add("@" + i.ToString() + "w_" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                                }
                            }
                        }
                        break;
                    }
                // Access databases use tableName in brackets, without "$". Column names appear
                // unbracketed in the INSERT, UPDATE and DELETE texts and bracketed only in
                // columList.
                case TFileType.mdb:
                case TFileType.accdb:
                case TFileType.olejet_mdb:
                case TFileType.oleace_accdb:
                    {
                        // 2.1	必要な情報の初期化
                        string columList = "";
                        string updateList = "";
                        string keyList = "";
                        string insertlic1 = "";
                        string insertlic2 = "";
                        // 2.2 列数分のループ
                        if (dTableorGrid is DataTable)
                        {
                            foreach (DataColumn dc in dtable.Columns)
                            {
                                // 作成用リスト
                                columList = BetweenAddStr(",", columList, "[" + dc.ColumnName + "] " + getSqlType(fileType, dc.DataType));
                                // Update文リスト
                                updateList = BetweenAddStr(",", updateList, dc.ColumnName + " = ?");
                                // Delete文リスト
                                keyList = BetweenAddStr(",", keyList, dc.ColumnName + " = ''");
                                // Insert文のフィールドリスト
                                insertlic1 = BetweenAddStr(",", insertlic1, dc.ColumnName);
                                // insert文のパラメ－タリスト
                                insertlic2 = BetweenAddStr(",", insertlic2, "?");
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            foreach (DataGridViewColumn dc in dgv.Columns)
                            {
                                // This grid loop has no fieldList test, so every grid column gets
                                // a field, a "?" placeholder and, further on, a parameter.
                                string fieldname = getFieldName(dc);
                                // 作成用リスト
                                columList = BetweenAddStr(",", columList, "[" + fieldname + "] " + getSqlType(fileType, dc.ValueType));
                                // Update文リスト
                                updateList = BetweenAddStr(",", updateList, fieldname + " = ?");
                                // Delete文リスト
                                keyList = BetweenAddStr(",", keyList, fieldname + " = ''");
                                // Insert文のフィールドリスト
                                insertlic1 = BetweenAddStr(",", insertlic1, fieldname);
                                // insert文のパラメ－タリスト
                                insertlic2 = BetweenAddStr(",", insertlic2, "?");
                            }
                        }

                        // 2.3 SELECT文
                        dAdpt.SelectCommand = new OleDbCommand("Select * From [" + tableName + "]", dConn);

                        // 2.4 INSERT文
                        dAdpt.InsertCommand = new OleDbCommand("INSERT INTO [" + tableName + "]  (" + insertlic1 + ") values (" + insertlic2 + ")", dConn);
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.InsertCommand.Parameters.AddWithValue("@" + i.ToString() + "_" + dtable.Columns[i].ColumnName, getSqlType(fileType, dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            // The parameter count here equals dgv.Columns.Count, which matches the
                            // number of "?" marks in insertlic2 built from every column.
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                dAdpt.InsertCommand.Parameters.AddWithValue("@" + i.ToString() + "_" + getFieldName(dgv.Columns[i]), getSqlType(fileType, dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                            }
                        }

                        // 2.5 UPDATE文
                        dAdpt.UpdateCommand = new OleDbCommand("update  [" + tableName + "] Set " + updateList + " where " + updateList, dConn);
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.AddWithValue("@" + i.ToString() + dtable.Columns[i].ColumnName, getSqlType(fileType, dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.Add("@" + (i + dtable.Columns.Count).ToString() + "w_" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.AddWithValue("@" + i.ToString() + getFieldName(dgv.Columns[i]), getSqlType(fileType, dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                            }
                            // The same two-group numbering as in the Excel branch applies: set
                            // values from 0 and condition values from the column count upward.
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                dAdpt.UpdateCommand.Parameters.Add("@" + (i + dgv.Columns.Count).ToString() + "w_" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                            }
                        }

                        // 2.6 DELETE文
                        dAdpt.DeleteCommand = new OleDbCommand("delete  From [" + tableName + "]  where " + updateList, dConn);
                        // Each condition parameter is numbered from 0 with a "w_" infix and reads
                        // its own source column, one per column in column order.
                        if (dTableorGrid is DataTable)
                        {
                            for (int i = 0; i < dtable.Columns.Count; i++)
                            {
                                dAdpt.DeleteCommand.Parameters.Add("@" + i.ToString() + "w_" + dtable.Columns[i].ColumnName, getSqlDbType(dtable.Columns[i].DataType)).SourceColumn = dtable.Columns[i].ColumnName;
                            }
                        }
                        else if (dTableorGrid is DataGridView)
                        {
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                dAdpt.DeleteCommand.Parameters.Add("@" + i.ToString() + "w_" + getFieldName(dgv.Columns[i]), getSqlDbType(dgv.Columns[i].ValueType)).SourceColumn = getFieldName(dgv.Columns[i]);
                            }
                        }
                        break;
                    }
                // HTML and XML outputs get no commands, and neither does any type not listed
                // above; for all of these dAdpt is left unchanged.
                case TFileType.html:
                case TFileType.xml:
                case TFileType.xmlNoSchma:
                    break;
                default:
                    break;
            }
        }

        /// <summary>テーブルの作成SQLを生成して、対象のOleDbConnectionにて実行</summary>
        /// <param name="ExecBeforeOpen">ADOX.Catalogを使用してデータベースの作成を、実行する場合:true</param>
        /// <param name="dTableordGrid">作成元テーブル</param>
        /// <param name="fileType">出力ファイル種別</param>
        /// <param name="dConn">対象OleDbConnection</param>
        /// <param name="tableName">append時のTableName</param>
        /// <param name="filePath">append時のFilePath</param>
        /// <param name="UnVisibleList">非表示の列名リスト</param>
        /// <returns></returns>
        public bool CreateOleDBTable(bool ExecBeforeOpen, object dTableordGrid, TFileType fileType, OleDbConnection dConn, string tableName, string filePath, List<string> UnVisibleList = null)
        {
            // 前処理
            // 1 Objectの確認と列の有無の確認
            //   空データの場合はエラー
            DataTable dtable = null;
            // Either creates the database file itself or runs a CREATE TABLE through dConn,
            // depending on ExecBeforeOpen. It returns false when the source is not a DataTable or
            // grid, when the source has no columns, or when the ADOX catalog class cannot be
            // found. In the ExecBeforeOpen branch only the Jet mdb and ACE accdb types do
            // anything; the other listed types do nothing and still return true. The other branch
            // runs the statement on dConn and never opens the connection, so dConn must already be
            // open.
            DataGridView dgv = null;
            if (dTableordGrid is DataTable)
            {
                dtable = (DataTable)dTableordGrid;
                if (dtable.Columns.Count == 0)
                {
                    return false;
                }
            }
            else if (dTableordGrid is DataGridView)
            {
                dgv = (DataGridView)dTableordGrid;
                if (dgv.Columns.Count == 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            // 2 コマンドの準備
            OleDbCommand dCmd = new OleDbCommand();
            // The command is bound to dConn before either branch, but only the CREATE TABLE branch
            // runs it.
            dCmd.Connection = dConn;

            // 3 作成の実行
            if (ExecBeforeOpen)
            {
                switch (fileType)
                {
                    case TFileType.direct_xml:
                    case TFileType.direct_xmlNoSchma:
                    case TFileType.olejet_csv:
                    case TFileType.oleace_csv:
                    case TFileType.olejet_txt:
                    case TFileType.oleace_txt:
                    case TFileType.olejet_xls:
                    case TFileType.oleace_xls:
                    case TFileType.oleace_xlsx:
                        break;
                    case TFileType.olejet_mdb:
                    case TFileType.oleace_accdb:
                        // ADOX.Catalog is created late-bound through its COM ProgID, so no interop
                        // reference is needed. Type.GetTypeFromProgID returns null when the class
                        // is not registered, and the method then returns false.
                        Type objClassType = Type.GetTypeFromProgID("ADOX.Catalog");
                        if (objClassType != null)
                        {
                            object catalog = Activator.CreateInstance(objClassType);

                            // getConnectionString builds a complete connection string for this
                            // file type and path, with CSVDelimited and empty extras, because the
                            // function requires those arguments.
                            string createString = getConnectionString(fileType, filePath, false, TCsvFormat.CSVDelimited, "", "");

                            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
                            // The string is parsed back with OleDbConnectionStringBuilder to
                            // extract Provider and Data Source. Catalog.Create is then invoked by
                            // reflection with the reduced string, which makes a new, empty
                            // database at the Data Source path; no table is created in this
                            // branch.
                            builder.ConnectionString = createString;

                            // カタログオブジェクトの作成には、ソース指定のキーワードが不要なためキーワードを削る
                            createString = new OleDbConnectionStringBuilder() { Provider = builder.Provider, DataSource = builder.DataSource }.ConnectionString;

                            // データベースの作成実行処理
                            catalog.GetType().InvokeMember("Create", BindingFlags.InvokeMethod, null, catalog, new object[] { createString });
                        }
                        else
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                // Column definitions pair each bracketed name with the type text getSqlType
                // returns for this file type, joined by BetweenAddStr with commas. DataTable
                // sources contribute every column.
                string sql = "";
                // 列定義を作成する
                if (dTableordGrid is DataTable)
                {
                    foreach (DataColumn dc in dtable.Columns)
                    {
                        sql = BetweenAddStr(",", sql, "[" + dc.ColumnName + "] " + getSqlType(fileType, dc.DataType));
                    }
                }
                else if (dTableordGrid is DataGridView)
                {
                    // A grid written to Jet or ACE xls declares every column with the string type
                    // and leaves out columns named in UnVisibleList. Other grid targets,
                    // oleace_xlsx included, keep each column's ValueType and include every column
                    // without consulting UnVisibleList.
                    if (TextExtensions.In(fileType, TFileType.olejet_xls, TFileType.oleace_xls))
                    {
                        foreach (DataGridViewColumn dc in dgv.Columns)
                        {
                            string fieldname = getFieldName(dc);
                            if (UnVisibleList == null || !UnVisibleList.Contains(fieldname))
                            {
                                // Passing typeof(String) makes getSqlType return the string type
                                // whatever values the grid column holds.
                                sql = BetweenAddStr(",", sql, "[" + fieldname + "] " + getSqlType(fileType, typeof(String)));
                            }
                        }
                    }
                    else
                    {
                        foreach (DataGridViewColumn dc in dgv.Columns)
                        {
                            string fieldname = getFieldName(dc);
                            sql = BetweenAddStr(",", sql, "[" + fieldname + "] " + getSqlType(fileType, dc.ValueType));
                        }
                    }
                }

                switch (fileType)
                {
                    // Text kinds name the table by the file name alone, without brackets, for
                    // example "CREATE TABLE orders.csv (...)". The directory part of filePath
                    // never appears in the SQL.
                    case TFileType.olejet_csv:
                    case TFileType.oleace_csv:
                    case TFileType.olejet_txt:
                    case TFileType.oleace_txt:
                        // csv形式ではファイル名をテーブル名とする
                        string filename = Path.GetFileName(filePath);

                        // 作成SQLの割り当て
                        dCmd.CommandText = "CREATE TABLE " + filename + " (" + sql + ")";
                        break;
                    case TFileType.olejet_xls:
                    case TFileType.oleace_xls:
                    case TFileType.oleace_xlsx:
                        // Excel and Access both create the table under tableName. For Excel, the
                        // new table appears as a new sheet whose first row holds the column names.
                        dCmd.CommandText = "CREATE TABLE [" + tableName + "] (" + sql + ")";
                        break;
                    case TFileType.olejet_mdb:
                    case TFileType.oleace_accdb:
                        dCmd.CommandText = "CREATE TABLE [" + tableName + "] (" + sql + ")";
                        break;
                    case TFileType.direct_xml:
                    case TFileType.direct_xmlNoSchma:
                        break;
                }
                // The statement runs on dConn in whatever state the caller left it, so an open
                // connection is a precondition here.
                dCmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>テーブル削除
        ///          タブ付きファイルに対しては、ファイル削除でなく,タブの削除に変わります。
        ///          他のタブが残る場合は、ファイルを作り直して残すタブのデータをコピーする</summary>
        /// <param name="fileType">テーブル・ファイル種別</param>
        /// <param name="dConn">Connection</param>
        /// <param name="tableName">テーブル名（ファイル名が内包される）</param>
        /// <param name="filePath">ファイルパス</param>
        public bool DropOleDBTable(TFileType fileType, OleDbConnection dConn, string tableName, string filePath)
        {
            // 1 OleDbCommand立ち上げ
            OleDbCommand dCmd = new OleDbCommand();
            // Removes a table. For text, XML and Access kinds this closes dConn and deletes the
            // whole file at filePath, and tableName is not used. For Excel, one sheet is removed
            // by rebuilding the workbook from copies of the other sheets, not by a DROP statement.
            // Every return statement gives true; failures show up only as exceptions from the
            // calls made along the way.
            dCmd.Connection = dConn;

            // 2 ファイル種別ごとの削除
            switch (fileType)
            {
                case TFileType.direct_xml:
                case TFileType.direct_xmlNoSchma:
                case TFileType.olejet_csv:
                case TFileType.oleace_csv:
                case TFileType.olejet_txt:
                case TFileType.oleace_txt:
                    // These kinds need no per-table step. Control goes on to the closing block
                    // below, which ends by deleting the file.
                    break;
                // When the workbook file does not exist, nothing happens on this path and the
                // method returns true.
                case TFileType.olejet_xls:
                case TFileType.oleace_xls:
                case TFileType.oleace_xlsx:
                    // tab付きファイルは、テーブルの削除でタブの削除に変わる。
                    if (File.Exists(filePath))
                    {
                        // GetSchema needs an open connection, so a closed one is opened here
                        // before the sheets are counted.
                        if (dConn.State == ConnectionState.Closed)
                        {
                            dConn.Open();
                        }
                        // シート数を数える
                        int sheetCount = 0;
                        // Each "Tables" schema entry whose TABLE_NAME has "$" at a position
                        // TextExtensions.Pos reports as above zero counts as a sheet. Entries
                        // without "$", such as named ranges, are not counted.
                        DataTable schema = dConn.GetSchema("Tables");
                        foreach (DataRow row in schema.Rows)
                        {
                            if (0 < TextExtensions.Pos(row["TABLE_NAME"].ToString(), "$", false))
                            {
                                sheetCount++;
                            }
                        }
                        // A workbook holding Orders$ and Items$ gives sheetCount 2 and goes to the
                        // rebuild branch. A workbook holding only Orders$ gives 1, and the whole
                        // file is deleted instead.
                        if (sheetCount == 1)
                        {
                            // 最後のシートの場合はファイルごと削除
                            dConn.Close();
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }
                        }
                        else if (0 < sheetCount)
                        {
                            // 残すシートのデータを退避
                            List<DataTable> keepTables = new List<DataTable>();
                            // Every other sheet is read fully into memory before the file is
                            // deleted, because the file is rebuilt only from these copies. Sheets
                            // are the entries that end in $ (quotes taken off), kept under their
                            // name without it. Names are compared case-insensitively with and
                            // without the $ suffix, so the sheet being dropped is not copied.
                            List<string> keepNames = new List<string>();
                            foreach (DataRow row in schema.Rows)
                            {
                                // Single quotes are trimmed because sheet names with spaces come
                                // back wrapped in them, as in 'Order List$'.
                                string sheetName = row["TABLE_NAME"].ToString().Trim('\'');
                                if (sheetName.ToUpper() != tableName.ToUpper() && sheetName.ToUpper() != (tableName + "$").ToUpper() && sheetName.EndsWith("$"))
                                {
                                    // Removing the trailing "$" gives the plain sheet name, so
                                    // "Items$" becomes "Items". CreateOleDBTable uses that plain
                                    // name, and PrepareCommand_OleDb adds the "$" back for its
                                    // Excel statements.
                                    sheetName = sheetName.Substring(0, sheetName.Length - 1);
                                    OleDbDataAdapter selAdpt = new OleDbDataAdapter("Select * From [" + sheetName + "$] ", dConn);
                                    DataTable sheetData = new DataTable();
                                    // Fill leaves the rows Unchanged, because
                                    // AcceptChangesDuringFill is true by default. Unchanged rows
                                    // are what SetAdded later needs to mark them for insertion.
                                    selAdpt.Fill(sheetData);
                                    selAdpt.SelectCommand.ExecuteReader().Close();
                                    // keepTables and keepNames grow together, so index i in one
                                    // matches index i in the other in the rebuild loop.
                                    keepTables.Add(sheetData);
                                    keepNames.Add(sheetName);
                                }
                            }
                            // The connection is closed before deleting, because the provider keeps
                            // the workbook open while connected.
                            dConn.Close();

                            // ファイルの削除（解放されるまで待つ）
                            int retryMax = 100;
                            // The delete is tried up to 100 times with a 100 ms sleep after each
                            // try, about 10 seconds in all, because the file may stay locked for a
                            // moment after Close. Delete errors are swallowed, and Refresh lets
                            // the next pass stop as soon as the file is gone. Even a first-try
                            // success costs one sleep. After the last try the code carries on
                            // whether or not the file is still there.
                            FileInfo fileInfo = new FileInfo(filePath);
                            for (int retry = 0; retry < retryMax; retry++)
                            {
                                if (!fileInfo.Exists)
                                {
                                    break;
                                }
                                try
                                {
                                    fileInfo.Delete();
                                }
                                catch (Exception)
                                {
                                }
                                Thread.Sleep(100);
                                fileInfo.Refresh();
                            }

                            // 残すシートを作り直す
                            if (dConn.State == ConnectionState.Closed)
                            {
                                dConn.Open();
                            }
                            // Each kept sheet is recreated through the reopened connection:
                            // CreateOleDBTable with ExecBeforeOpen false declares it from the
                            // columns Fill produced, and PrepareCommand_OleDb builds the INSERT
                            // into "[name$]".
                            for (int i = 0; i < keepTables.Count; i++)
                            {
                                DataTable sheetData = keepTables[i];
                                CreateOleDBTable(false, sheetData, fileType, dConn, keepNames[i], filePath, null);
                                OleDbDataAdapter dAdpt = new OleDbDataAdapter();
                                PrepareCommand_OleDb(sheetData, ref dAdpt, dConn, fileType, keepNames[i], filePath, null);
                                foreach (DataRow row in sheetData.Rows)
                                {
                                    // SetAdded turns every Unchanged row into an Added one. That
                                    // makes Update below run only the InsertCommand for each row,
                                    // copying the saved data into the new sheet.
                                    row.SetAdded();
                                }
                                // On success the adapter accepts the changes, so the rows go back
                                // to Unchanged after being written.
                                dAdpt.Update(sheetData);
                            }
                            dConn.Close();
                        }
                    }
                    // The Excel path returns here and skips the closing block below, which would
                    // otherwise delete the rebuilt workbook.
                    return true;
                // Access databases fall through to the shared block, so the whole .mdb or .accdb
                // file is removed, not just the table named by tableName.
                case TFileType.olejet_mdb:
                case TFileType.oleace_accdb:
                    break;
            }
            // 3 接続の状態を確認してcloseする
            switch (dConn.State)
            {
                // Every state except Closed, including the combined flag values listed, leads to
                // Close; only Closed is skipped.
                case ConnectionState.Closed:
                    break;
                case ConnectionState.Open:
                case ConnectionState.Connecting:
                case ConnectionState.Open | ConnectionState.Connecting:
                case ConnectionState.Executing:
                case ConnectionState.Open | ConnectionState.Executing:
                case ConnectionState.Connecting | ConnectionState.Executing:
                case ConnectionState.Open | ConnectionState.Connecting | ConnectionState.Executing:
                case ConnectionState.Fetching:
                default:
                    dConn.Close();
                    break;
            }
            // The file is deleted only after the connection is closed. For text kinds the file is
            // the table; for Access the database is removed with all of its tables.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            return true;
        }

        /// <summary>対象のテーブルの存在チェック</summary>
        /// <param name="fileType">対象ファイルの種別</param>
        /// <param name="dConn">対象OleDbConnection</param>
        /// <param name="tableName">テーブル名</param>
        /// <param name="filePath">ファイルのパス</param>
        /// <returns></returns>
        public bool ExistOleDBTable(TFileType fileType, OleDbConnection dConn, string tableName, string filePath)
        {
            // Returns true when the target exists. For text, direct_xml and Access kinds that
            // means only that the file at filePath exists, and tableName is ignored. For Excel
            // there must also be a schema entry named tableName plus "$". Any other fileType,
            // direct_xmlNoSchma included, gives false.
            bool ret = false;
            switch (fileType)
            {
                case TFileType.direct_xml:
                case TFileType.olejet_csv:
                case TFileType.oleace_csv:
                case TFileType.olejet_txt:
                case TFileType.oleace_txt:
                case TFileType.olejet_mdb:
                case TFileType.oleace_accdb:
                    // For these kinds, whether the file exists is the whole answer.
                    if (File.Exists(filePath))
                    {
                        ret = true;
                    }
                    break;
                case TFileType.olejet_xls:
                case TFileType.oleace_xls:
                case TFileType.oleace_xlsx:
                    if (File.Exists(filePath))
                    {
                        // タブの存在を確認する
                        bool needclose = false;
                        // The connection is opened only when it was closed, and needclose records
                        // this so that it is closed again afterwards. The caller gets dConn back
                        // in the state it had.
                        if (dConn.State == ConnectionState.Closed)
                        {
                            dConn.Open();
                            needclose = true;
                        }
                        DataTable dt = dConn.GetSchema("Tables");
                        // Reassigning the parameter changes only the local copy. Both sides are
                        // upper-cased before comparing, so tableName "Orders" matches "orders$" or
                        // "ORDERS$".
                        tableName = tableName + "$";
                        foreach (DataRow row in dt.Rows)
                        {
                            if (row["TABLE_NAME"].ToString().ToUpper() == tableName.ToUpper())
                            {
                                ret = true;
                            }
                        }

                        if (needclose)
                        {
                            dConn.Close();
                        }
                    }
                    break;
            }
            return ret;
        }

        /// <summary>拡張子つきファイルパスから各ファイルに出力</summary>
        /// <param name="dTableorGrid">DataTable，DataGridView</param>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="filePath">出力ファイルパス</param>
        /// <param name="sheet_tablename">Excel：sheet データテーブル：table名</param>
        /// <returns>成否</returns>
        public bool SaveTo(object dTableorGrid, TFileType fileType, string filePath, string sheet_tablename)
        {
            // Splits a full path into folder and file name and calls the general SaveTo with a
            // header row, the default CSV format, no delimiter or encoding override, no
            // hidden-column list and TFileExistMode.DeleteTable. When TextExtensions.isNotNull
            // rejects filePath, both parts stay empty strings. For example, "C:\out\orders.xlsx"
            // gives dir "C:\out" and name "orders.xlsx".
            string dir = "";
            string name = "";
            if (TextExtensions.isNotNull(filePath))
            {
                dir = Path.GetDirectoryName(filePath);
                name = Path.GetFileName(filePath);
            }

            return SaveTo(dTableorGrid, fileType, dir, name, sheet_tablename, true, null, "", "", TFileExistMode.DeleteTable, null);
        }

        /// <summary>データグリッドを各ファイルに出力</summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileDirctory">ファイルディレクトリ</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="sheet_tablename">Excel：シート名，テーブル名：データテーブル</param>
        /// <param name="fileExistMode">ファイル存在の振る舞い</param>
        /// <param name="UnVisibleList">非表示の列名リスト</param>
        /// <returns></returns>
        public bool SaveTo(object dTableorGrid, TFileType fileType, string fileDirctory, string fileName, string sheet_tablename, TFileExistMode fileExistMode = TFileExistMode.Stop, List<string> UnVisibleList = null)
        {
            // Calls the full overload with a header row, the default CSV format and no delimiter
            // or encoding. Here fileExistMode defaults to Stop, while the path-only overload
            // passes DeleteTable.
            return SaveTo(dTableorGrid, fileType, fileDirctory, fileName, sheet_tablename, true, null, "", "", fileExistMode, UnVisibleList);
        }

        /// <summary>データグリッドを各ファイルに出力</summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileDirctory">ファイルディレクトリ</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="sheet_tablename">Excel：シート名，テーブル名：データテーブル</param>
        /// <param name="writeHeader">ファイルの１行目にヘッダー（列名）を付ける</param>
        /// <param name="fmt">ファイルのフォーマット定義（csvのみで使用）</param>
        /// <param name="delmiChar">デリミタ文字列（指定時のみ）</param>
        /// <param name="encodingName">エンコード名（デフォルト無し）</param>
        /// <param name="fileExistMode">ファイル存在の振る舞い</param>
        /// <param name="UnVisibleList">非表示の列名リスト</param>
        /// <returns></returns>
        public bool SaveTo(object dTableorGrid, TFileType fileType, string fileDirctory, string fileName, string sheet_tablename, bool writeHeader, TCsvFormat? fmt, string delmiChar, string encodingName, TFileExistMode fileExistMode, List<string> UnVisibleList = null)
        {
            // Normalizes fileType through StringUtility.CheckChengeFileType, which takes it by ref
            // and may change it. When that check fails, a translated message is shown, 40343 when
            // Is64Bit() is true and 40344 otherwise, and false is returned. The remaining work is
            // delegated using fileType as it stands after the call: the nine Jet and ACE kinds go
            // to ExportToOleDb, and every other value goes to ExportToFile.
            if (!StringUtility.CheckChengeFileType(ref fileType))
            {
                if (Is64Bit())
                {
                    MsgS(MessageTranslator.TransMsg(40343), null, null);
                }
                else
                {
                    MsgS(MessageTranslator.TransMsg(40344), null, null);
                }
                return false;
            }

            TCsvFormat fmt_x;
            if (!fmt.HasValue)
            {
                // A null fmt becomes CSVDelimited, so callers can pass null for outputs that are
                // not CSV.
                fmt_x = TCsvFormat.CSVDelimited;
            }
            else
            {
                fmt_x = fmt.Value;
            }

            // olejet and oleace csv and txt, olejet and oleace xls, oleace_xlsx, olejet_mdb and
            // oleace_accdb go to ExportToOleDb. The direct kinds and any other value fall to
            // ExportToFile.
            if (!TextExtensions.In(fileType, TFileType.direct_csv, TFileType.direct_txt, TFileType.direct_xml, TFileType.direct_xmlNoSchma)
                && (TextExtensions.In(fileType, TFileType.olejet_csv, TFileType.oleace_csv, TFileType.olejet_txt, TFileType.oleace_txt)
                || TextExtensions.In(fileType, TFileType.olejet_xls, TFileType.oleace_xls, TFileType.oleace_xlsx)
                || TextExtensions.In(fileType, TFileType.olejet_mdb, TFileType.oleace_accdb)))
            {
                return ExportToOleDb(
                    dTableorGrid, fileType, fileDirctory, fileName, sheet_tablename, writeHeader, fmt_x, delmiChar, encodingName, fileExistMode, UnVisibleList);
            }
            else
            {
                // ExportToFile receives sheet_tablename, fileName and fileDirctory in that order,
                // which differs from the ExportToOleDb call. Its overwrite flag is true for any
                // fileExistMode other than Stop, and UnVisibleList is not passed to it.
                return ExportToFile(
                    dTableorGrid, fileType, sheet_tablename, fileName, fileDirctory, writeHeader, fmt_x, delmiChar, encodingName, fileExistMode != TFileExistMode.Stop);
            }
        }
    }
}
