/*
 * Builds and acts on the table list for a database maintenance form. TableItemCollector walks the
 * global table definitions of one kind and turns each into a TableCheckItem whose initial check
 * state comes from option flags and the form's kind checks, and CheckPredicates filters those
 * items. ColumnFixer compares each column size (or the INPUTDATE precision) in the live database
 * with its definition and alters mismatches, dropping and rebuilding indexes around the change.
 * ExportWorker drops and re-creates a SQL Server linked server. The collector and both workers
 * take their inputs through public fields that the caller must fill before calling them.
 */
namespace RaldaVel0
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using AlneNix;

    public partial class DbToolForm : Form
    {
        /// <summary>
        /// Looked up once, when the type is initialised.
        /// </summary>
        private static string formTitle = MessageTranslator.TransMsg(40769);
        /// <summary>
        /// Set to true by Program.Main when any command-line argument contains "/Trans".
        /// </summary>
        public static bool IamTranslator = false;

        /// <summary>
        /// One row of the table list: whether it is selected, its caption, SchemaTable name, kind
        /// as display text, whether the table already exists, and the SQL that CollectItems takes
        /// from SQLCreate().
        /// </summary>
        public class TableCheckItem
        {
            private bool isChecked;
            private string caption;
            private string name;
            private string kind;
            private bool exists;
            private string sqlText;

            /// <summary>
            /// The kind arrives as an enum but is stored only as the text from
            /// DbToolForm.GetTableKindText.
            /// </summary>
            public TableCheckItem(bool check, string caption, string name, AlneNix.TTableKind kind, bool isexist, string sql)
            {
                this.Check = check;
                this.Caption = caption;
                this.Name = name;
                this.IsExist = isexist;
                this.Kind = DbToolForm.GetTableKindText(kind);
                this.SQL = sql;
            }

            public bool Check
            {
                get
                {
                    return this.isChecked;
                }
                set
                {
                    this.isChecked = value;
                }
            }

            public string Caption
            {
                get
                {
                    return this.caption;
                }
                set
                {
                    this.caption = value;
                }
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            public string Kind
            {
                get
                {
                    return this.kind;
                }
                set
                {
                    this.kind = value;
                }
            }

            public bool IsExist
            {
                get
                {
                    return this.exists;
                }
                set
                {
                    this.exists = value;
                }
            }

            public string SQL
            {
                get
                {
                    return this.sqlText;
                }
                set
                {
                    this.sqlText = value;
                }
            }
        }

        /// <summary>
        /// The caller sets the three flags, mainForm and items, then calls CollectItems once per
        /// kind; includeTable is only scratch state for the table being examined.
        /// </summary>
        private sealed class TableItemCollector
        {
            public bool includeTable;
            public bool allowTables;
            public bool allowViews;
            public bool recreateMissing;
            public DbToolForm mainForm;
            public System.Collections.Generic.List<DbToolForm.TableCheckItem> items;

            public TableItemCollector() { }

            /// <summary>
            /// Appends one item for every table of the given kind, checked or not, so unchecked
            /// tables still appear in the list.
            /// </summary>
            internal void CollectItems(AlneNix.TTableKind tableKind)
            {
                foreach (AlneNix.TxTable table in AlneNix.AppGlobals.Teigi.Tables)
                {
                    if (table.TableKind != tableKind)
                    {
                        continue;
                    }

                    // Assigned afresh for each table, so nothing carries over from the previous
                    // one; tables and temp tables are selected when allowTables is set.
                    this.includeTable = AlneNix.TextExtensions.In<AlneNix.TTableType>(table.TableType, new AlneNix.TTableType[]
                    {
                        AlneNix.TTableType.Table,
                        AlneNix.TTableType.TempTable
                    }) && this.allowTables;
                    if (this.includeTable == false)
                    {
                        this.includeTable = (AlneNix.TextExtensions.In<AlneNix.TTableType>(table.TableType, new AlneNix.TTableType[]
                        {
                            AlneNix.TTableType.View,
                            AlneNix.TTableType.TempView
                        }) && this.allowViews);
                    }

                    // Failing that, a table not yet created is selected when recreateMissing is
                    // set, whatever its type.
                    if (this.includeTable == false)
                    {
                        this.includeTable = (this.recreateMissing && !table.IsCreated);
                    }

                    // When IsTableKindChecked is true for the table's kind, the table is selected
                    // regardless of the flags above; a checked HaisMst or SrvcMst also pulls in
                    // its log, transaction and view kinds. Example: with only HaisMst checked, a
                    // HaisTran table ends up checked here.
                    if (this.mainForm.IsTableKindChecked(table.TableKind) || (AlneNix.TextExtensions.In<AlneNix.TTableKind>(table.TableKind, new AlneNix.TTableKind[]
                    {
                        AlneNix.TTableKind.HaisLog,
                        AlneNix.TTableKind.HaisTran,
                        AlneNix.TTableKind.HaisView
                    }) && this.mainForm.IsTableKindChecked(AlneNix.TTableKind.HaisMst)) || (AlneNix.TextExtensions.In<AlneNix.TTableKind>(table.TableKind, new AlneNix.TTableKind[]
                    {
                        AlneNix.TTableKind.SrvcLog,
                        AlneNix.TTableKind.SrvcTran,
                        AlneNix.TTableKind.SrvcView
                    }) && this.mainForm.IsTableKindChecked(AlneNix.TTableKind.SrvcMst)))
                    {
                        this.includeTable = true;
                        // MasterView, KanriView and TransactionView tables are deselected again
                        // when ReCreateSwapButton is both visible and checked.
                        if (AlneNix.TextExtensions.In<AlneNix.TTableKind>(table.TableKind, new AlneNix.TTableKind[]
                        {
                            AlneNix.TTableKind.MasterView,
                            AlneNix.TTableKind.KanriView,
                            AlneNix.TTableKind.TransactionView
                        }) && this.mainForm.ReCreateSwapButton.Visible && this.mainForm.ReCreateSwapButton.Checked)
                        {
                            this.includeTable = false;
                        }
                    }

                    // IsExist records whether the table is already created, which
                    // IsCheckedAndExists later combines with the check state.
                    this.items.Add(new DbToolForm.TableCheckItem(this.includeTable, table.TableCaption, table.SchemaTable, table.TableKind, table.IsCreated, table.SQLCreate()));
                }
            }
        }

        /// <summary>
        /// Of these predicates, only IsCheckedAndExists also requires the table to exist in the
        /// database.
        /// </summary>
        [Serializable]
        private sealed class CheckPredicates
        {
            public static Func<DbToolForm.TableCheckItem, bool> CheckedFilter;
            public static Func<DbToolForm.TableCheckItem, bool> CheckedExistsFilter;
            public static Func<DbToolForm.TableCheckItem, bool> CheckedOnlyFilter;
            public static readonly CheckPredicates Instance = new CheckPredicates();

            public CheckPredicates() { }

            internal bool IsChecked(DbToolForm.TableCheckItem item)
            {
                return item.Check;
            }

            internal bool IsCheckedAndExists(DbToolForm.TableCheckItem item)
            {
                return item.Check && item.IsExist;
            }

            internal bool IsCheckedOnly(DbToolForm.TableCheckItem item)
            {
                return item.Check;
            }
        }

        /// <summary>
        /// The caller sets mainForm, usePrecision, columnReader and affectedTables before
        /// FixColumns; schemaTable and fieldName are overwritten as working values for each table
        /// and field.
        /// </summary>
        private sealed class ColumnFixer
        {
            public DbToolForm mainForm;
            public string schemaTable;
            public bool usePrecision;
            public string fieldName;
            public AlneNix.DataRowEditor columnReader;
            public System.Collections.Generic.List<string> affectedTables;

            public ColumnFixer() { }

            /// <summary>
            /// With useManageConnection, Database and CjmConnection are both switched to the manage
            /// connection first; if either fails a message is shown and the method returns, though
            /// the finally block still runs.
            /// </summary>
            internal void FixColumns(AlneNix.TxTable table, bool useManageConnection)
            {
                bool indexesDropped = false;
                try
                {
                    if (useManageConnection)
                    {
                        if (this.mainForm.Database.SetOpenConnection(this.mainForm.Dialogs.CfgDBConnToTDBInfo(this.mainForm.ConfigFile.MngeConn), "", false) == false)
                        {
                            string message = MessageTranslator.TransMsg(35324);
                            this.mainForm.Dialogs.MsgBox(message, null);
                            return;
                        }
                        if (this.mainForm.CjmConnection.SetOpenConnection(this.mainForm.Dialogs.CfgDBConnToTDBInfo(this.mainForm.ConfigFile.MngeConn), "", false) == false)
                        {
                            string message2 = MessageTranslator.TransMsg(35324);
                            this.mainForm.Dialogs.MsgBox(message2, null);
                            return;
                        }
                    }
                    this.schemaTable = table.SchemaTable;
                    // Progress is counted before the filters below, so every table passed in
                    // advances the counter, including those skipped.
                    AppGlobals.Counter.Count();
                    AppGlobals.Counter.CMsg(this.schemaTable);
                    // Only plain Table types that already exist in the database are examined.
                    if (table.TableType != AlneNix.TTableType.Table)
                    {
                        return;
                    }
                    if (table.IsCreated == false)
                    {
                        return;
                    }
                    // Tables of the Mikan kinds are never altered here.
                    if (TextExtensions.In<AlneNix.TTableKind>(table.TableKind, new AlneNix.TTableKind[]
                    {
                        AlneNix.TTableKind.MikanLog,
                        AlneNix.TTableKind.MikanMst,
                        AlneNix.TTableKind.MikanTran,
                        AlneNix.TTableKind.MikanView}))
                    {
                        return;
                    }
                    // When ManageConnCheck is checked, the manage table is handled only by a call
                    // with useManageConnection set.
                    if (this.mainForm.ManageConnCheck.Checked && table == AlneNix.AppGlobals.Teigi.Mnge && useManageConnection == false)
                    {
                        return;
                    }
                    foreach (AlneNix.FieldDef field in table.Fields)
                    {
                        // A field is skipped with a blank progress step unless, in length mode, it
                        // is a String or UniString field, or, in precision mode, its name is
                        // INPUTDATE compared case-insensitively. Example: in precision mode a
                        // String field NAME is skipped.
                        if ((field.Type != AlneNix.TFieldType.String && field.Type != AlneNix.TFieldType.UniString && this.usePrecision == false) || (this.usePrecision && string.Compare(field.Name, "INPUTDATE", true) != 0) == true)
                        {
                            AppGlobals.Counter.CMsg2("", false);
                        }
                        else
                        {
                            this.fieldName = field.Name.ToUpper();
                            int columnSize;
                            // Fields whose Tp is tpDate or tpWATrn are not measured at all.
                            if (TextExtensions.In<AlneNix.TFieldTp>(field.Tp, new AlneNix.TFieldTp[]
                            {
                                AlneNix.TFieldTp.tpDate,
                                AlneNix.TFieldTp.tpWATrn
                            }) == false)
                            {
                                // The measured size is the column length in length mode or the
                                // precision in precision mode; either is compared with
                                // field.Length.
                                if (this.usePrecision == false)
                                {
                                    columnSize = this.mainForm.Dialogs.GetColumnLength(this.schemaTable, this.fieldName, false);
                                }
                                else
                                {
                                    columnSize = this.mainForm.Dialogs.GetColumnPrecision(this.schemaTable, this.fieldName);
                                }
                                if (columnSize != field.Length)
                                {
                                    // The where 1=2 query returns no rows, loading only the column
                                    // list so FieldExist can test for the column.
                                    this.columnReader.GetSQL("select * from " + this.schemaTable + " where 1=2", false, default(bool?));
                                    bool fieldExists = this.columnReader.FieldExist(this.fieldName);
                                    if (fieldExists == false)
                                    {
                                        // A missing column is not created; the table caption is
                                        // recorded once in affectedTables instead.
                                        if (this.affectedTables.Contains(table.TableCaption) == false)
                                        {
                                            this.affectedTables.Add(table.TableCaption);
                                        }
                                    }
                                    else
                                    {
                                        // On SQL Server, all indexes are dropped once per table
                                        // before the first alter when the existing column is wider
                                        // than defined (e.g. 20 measured against 10), the column
                                        // is in the primary index, or precision mode is on;
                                        // indexesDropped stops a second drop and drives the
                                        // rebuild in finally.
                                        if (indexesDropped == false && this.mainForm.Database.DBType == TDBType.MSSQLType && (columnSize > field.Length || table.PrimaryIndex.FieldStrs.Contains(this.fieldName) | this.usePrecision))
                                        {
                                            // The ExistsSQL test means only indexes present in the
                                            // database are dropped.
                                            for (int i = 0; i < table.Indexs.Count; i++)
                                            {
                                                AlneNix.IndexDef index = table.Indexs[i];
                                                if (table.Database.ExistsSQL(table.SQL.Index.IsExist(table.SchemaTable, index.Name)))
                                                {
                                                    table.Database.Ddl.Index.Drop(index.IsPrimaryIndex, table.SchemaTable, index.Name);
                                                }
                                            }
                                            indexesDropped = true;
                                        }
                                        AppGlobals.Counter.CMsg2(this.fieldName, false);
                                        string logMessage = MessageTranslator.TransMsg(41925);
                                        AppGlobals.Log.Write(1, logMessage + this.schemaTable + "." + this.fieldName, true);
                                        // The log entry is written first, so it names the column
                                        // even if the alter throws.
                                        field.AlterTableOnly_ByAlterColumn(table, field);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs after an exception too, so a failed alter still reaches the rebuild;
                    // every index in the definition is created, not only those that were dropped.
                    if (indexesDropped)
                    {
                        for (int i2 = 0; i2 < table.Indexs.Count; i2++)
                        {
                            AlneNix.IndexDef index = table.Indexs[i2];
                            table.Database.Ddl.Index.Create(index.IsPrimaryIndex, index.IsUnique, table.SchemaTable, index.Name, index.FieldStrs);
                        }
                    }
                    // Both connections go back to the data connection; CjmConnection is tried only
                    // when Database reopened, and either failure shows the same message.
                    if (useManageConnection)
                    {
                        if (this.mainForm.Database.SetOpenConnection(this.mainForm.Dialogs.CfgDBConnToTDBInfo(this.mainForm.ConfigFile.DataConn), "", false) == false)
                        {
                            string message5 = MessageTranslator.TransMsg(35326);
                            this.mainForm.Dialogs.MsgBox(message5, null);
                        }
                        else if (this.mainForm.CjmConnection.SetOpenConnection(this.mainForm.Dialogs.CfgDBConnToTDBInfo(this.mainForm.ConfigFile.DataConn), "", false) == false)
                        {
                            string message6 = MessageTranslator.TransMsg(35326);
                            this.mainForm.Dialogs.MsgBox(message6, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each value set by the caller is passed through Database.MojiIns before being
        /// concatenated into the statement.
        /// </summary>
        private sealed class ExportWorker
        {
            public DbToolForm mainForm;
            public string serverName;
            public Action beforeCreate;
            public string providerName;
            public string dataSource;

            public ExportWorker() { }

            /// <summary>
            /// Removes the linked server with its logins; any exception, such as for a server name
            /// that does not exist, is swallowed and AppGlobals.Err is cleared.
            /// </summary>
            internal void DropServer()
            {
                try
                {
                    mainForm.Database.ExeSQLNoCheck("EXEC master.dbo.sp_dropserver @server=" + mainForm.Database.MojiIns(this.serverName) + ", @droplogins='droplogins'");
                }
                catch (Exception)
                {
                    AppGlobals.Err.Clear();
                }
            }

            /// <summary>
            /// beforeCreate is invoked without a null check, so it must be set. The server is then
            /// added with the given provider and data source, and sp_addlinkedsrvlogin sets useself
            /// to false for all local logins.
            /// </summary>
            internal void CreateServer()
            {
                this.beforeCreate.Invoke();
                mainForm.Database.ExeSQLNoCheck("EXEC master.dbo.sp_addlinkedserver @server = " + mainForm.Database.MojiIns(this.serverName) + ", @srvproduct=N'aaa', @provider=" + mainForm.Database.MojiIns(this.providerName) + ", @datasrc=" + mainForm.Database.MojiIns(this.dataSource));
                mainForm.Database.ExeSQLNoCheck("EXEC master.dbo.sp_addlinkedsrvlogin " + mainForm.Database.MojiIns(this.serverName) + ", false");
            }
        }
    }
}
