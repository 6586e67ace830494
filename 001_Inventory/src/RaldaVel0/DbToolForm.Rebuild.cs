/*
 * Runs the database tool's maintenance actions: dropping user-added columns, rebuilding check
 * constraints and indexes, listing the ones not yet created, and a few one-off column conversions.
 * LoadTables and LoadAllTables fill the on-screen lists and, alongside them, the shared
 * ConnectionHistory and ConnectionHistoryCopy lists. The handlers map each checked caption back to
 * its TxTable by comparing TableCaption against those shared lists, so a loader must run before
 * its handlers. The long DDL handlers save AppGlobals.CommandTimeout, replace it for the run and
 * restore it in finally. Failures are caught in each handler and shown with AppGlobals.Err.Show,
 * not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO; //ファイルがらみをやるときに必要。
using System.Security.Cryptography;
using AlneNix;
using Inventory;
using System.Linq;

namespace RaldaVel0
{
    /// <summary>
    /// TXAppメインフォーム
    /// </summary>
    public partial class DbToolForm : Form
    {

        /// <summary>
        /// カラム削除処理
        /// </summary>
        private void DropColumns(object sender, System.EventArgs e)
        {
            // The timeout is saved before the try so that the finally block can restore it on
            // every path, including the early returns after validation.
            int oldTimeout = AlneNix.AppGlobals.CommandTimeout;
            try
            {
                // Exactly one table must be checked. UncheckOtherTables keeps this true from the
                // UI side, but the count is still checked here.
                if (FieldDelKeyList.CheckedItems.Count != 1)
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(38967));
                    return;
                }
                if (FieldDelFieldList.CheckedItems.Count == 0)
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(38968));
                    return;
                }
                // Nothing is changed before the user confirms this dialog, so cancelling leaves
                // the database and the in-memory definitions untouched.
                if (!Dialogs.MsgDbl(MessageTranslator.TransMsg(38969) + "\r\n" + MessageTranslator.TransMsg(38962) + "\r\n" + MessageTranslator.TransMsg(38970)))
                {
                    return;
                }
                // Column drops on large tables can take long, so the command timeout is replaced
                // by Dialogs.Large(300, current) until the finally block restores it.
                AlneNix.AppGlobals.CommandTimeout = Dialogs.Large(300, AlneNix.AppGlobals.CommandTimeout);
                // Collects every table that must lose the columns: the checked table itself, its
                // created log tables, and the keep table paired with the stock or aggregate table.
                List<TxTable> tables = new List<TxTable>();
                DataRowEditor reader;
                int index;
                foreach (object item in FieldDelKeyList.CheckedItems)
                {
                    // Several entries in ConnectionHistory can share one caption. Every match is
                    // added, because the loop does not stop at the first one.
                    foreach (TxTable table in ConnectionHistory)
                    {
                        if (table.TableCaption != item.ToString())
                        {
                            continue;
                        }
                        tables.Add(table);
                        // LogTblDict maps a table's SchemaTable to its log table names. Only log
                        // tables that already exist in the database are added, because the others
                        // have no column to drop.
                        if (AlneNix.AppGlobals.LogTblDict.ContainsKey(table.SchemaTable))
                        {
                            foreach (string logTableName in AlneNix.AppGlobals.LogTblDict[table.SchemaTable])
                            {
                                // currentTable is a form field, not a local, so this loop
                                // overwrites whatever value it held before.
                                currentTable = AppGlobals.Teigi.GetTable(logTableName);
                                if (currentTable.IsCreated)
                                {
                                    tables.Add(currentTable);
                                }
                            }
                        }
                        // 在庫テーブルなら在庫計算前キープテーブルも更新する
                        if (table.SchemaTable == AppGlobals.ZaikTbl)
                        {
                            tables.Add(AppGlobals.Teigi.GetTable(AppGlobals.ZOldTbl));
                        }
                        if (table.SchemaTable == AppGlobals.TogoTbl)
                        {
                            tables.Add(AppGlobals.Teigi.GetTable(AppGlobals.TOrgTbl));
                        }
                    }
                }

                // One DataRowEditor is reused for the constraint lookup of every table and column
                // pair.
                reader = new DataRowEditor();
                foreach (TxTable tbl in tables)
                {
                    // Views cannot drop a column. For a view, the else branch drops it and creates
                    // it again instead.
                    if (tbl.TableType != TTableType.View)
                    {
                        foreach (object fieldItem in FieldDelFieldList.CheckedItems)
                        {
                            string fieldName = fieldItem.ToString();
                            // The quoted name is used in the DROP COLUMN statements. The unquoted
                            // name is used for the definition lookup and for the constraint query
                            // literal.
                            string quotedName = Dialogs.AddDoubleQuotation(fieldItem.ToString());

                            // A column is only dropped from tables whose definition still lists
                            // it. This skips log or keep tables that never had the field, and
                            // avoids a second drop if the table appears twice in the list.
                            if (AppGlobals.Teigi.GetTable(tbl.TableName).GetFieldNameList.Contains(fieldName))
                            {
                                // Only SQL Server and Oracle issue SQL here. The in-memory field
                                // removal after the switch runs for every DBType.
                                switch (AppGlobals.LL.DBType)
                                {
                                    case TDBType.MSSQLType:
                                        // SQL Server refuses to drop a column while constraints
                                        // such as defaults or checks reference it. The script
                                        // resolves schema, table and column ids through the sys
                                        // catalog views and returns the names of every constraint
                                        // bound to that column.
                                        if (reader.GetSQL(" DECLARE @TABLE_SCHEMA NVARCHAR(256)  DECLARE @TABLE_NAME NVARCHAR(256)  DECLARE @COLUMN_NAME NVARCHAR(256)  DECLARE @SCHEMA_ID SMALLINT  DECLARE @TABLE_ID INTEGER  DECLARE @COLUMN_ID INTEGER  DECLARE @CONSTRAINT_NAME NVARCHAR(256)  SET @TABLE_SCHEMA= " + Database.MojiIns(tbl.Schema) + "  SET @TABLE_NAME = " + Database.MojiIns(tbl.TableName) + "  SET @COLUMN_NAME = " + Database.MojiIns(fieldName) + "  SELECT @SCHEMA_ID=uid FROM sys.sysusers WHERE @TABLE_SCHEMA =name  SELECT @TABLE_ID = id FROM sys.sysobjects WHERE xtype = 'U' AND uid = @SCHEMA_ID AND name = @TABLE_NAME  SELECT @COLUMN_ID = column_id FROM sys.columns WHERE object_id = @TABLE_ID AND name = @COLUMN_NAME  SELECT name as NAME FROM sys.sysobjects WHERE id in (SELECT constid FROM sys.sysconstraints WHERE id = @TABLE_ID AND colid = @COLUMN_ID) "))
                                        {
                                            // GetSQL returning true is treated as at least one row
                                            // loaded, with the reader on the first row. The
                                            // do/while drops each constraint name in turn until
                                            // Next reports no more rows.
                                            do
                                            {
                                                Database.ExeSQL("ALTER TABLE " + tbl.SchemaTable + " DROP CONSTRAINT " + reader.Name);
                                            }
                                            while (reader.Next());
                                        }
                                        // This only runs after all the column's constraints are
                                        // gone. If no constraints were found, the column is
                                        // dropped directly.
                                        Database.ExeSQL("alter table " + tbl.SchemaTable + " drop column " + quotedName);
                                        break;

                                    // Oracle drops constraints that depend on a dropped column by
                                    // itself, so no lookup is needed first.
                                    case TDBType.OracleType:
                                        Database.ExeSQL("alter table " + tbl.SchemaTable + " drop column " + quotedName);
                                        break;
                                }

                                // The field is removed from the cached definition so that
                                // RefreshFieldList and later lookups stop listing it. Note that
                                // _fields is looked up again by TableName rather than through tbl.
                                AppGlobals.Teigi.GetTable(tbl.TableName)._fields.Remove(fieldName);
                            }
                        }
                    }
                    else
                    {
                        // The view is rebuilt from its current definition, so it no longer refers
                        // to the dropped columns.
                        tbl.Drop();
                        tbl.Create();
                    }
                }
                // Because exactly one item is checked, index ends as that item's position in
                // Items.
                index = 0;
                foreach (object checkedItem in FieldDelKeyList.CheckedItems)
                {
                    index = FieldDelKeyList.Items.IndexOf(checkedItem);
                }
                // Unchecking and then re-checking raises ItemCheck twice, so RefreshFieldList
                // rebuilds the field list. The first event sees a count of 1 and clears the list;
                // the second sees 0 and refills it from the selected table, now without the
                // dropped columns.
                FieldDelKeyList.SetItemChecked(index, false);
                FieldDelKeyList.SetItemChecked(index, true);
                Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg);
            }
            catch (Exception err)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(38971), err);
            }
            finally
            {
                // The timeout is restored here so that a failed drop does not leave the larger
                // timeout in place for later commands.
                AlneNix.AppGlobals.CommandTimeout = oldTimeout;
            }
        }


        /// <summary>
        /// テーブルを選択したとき発生するイベント(選択したテーブルの項目一覧作成)
        /// </summary>
        private void UncheckOtherTables(object sender, System.EventArgs e)
        {
            // Every item except the selected one is unchecked, so clicking a table makes it the
            // only checked one, which is what DropColumns requires.
            for (int i = 0; (i < FieldDelKeyList.Items.Count); i++)
            {
                if ((FieldDelKeyList.SelectedIndex != i))
                {
                    FieldDelKeyList.SetItemChecked(i, false);
                }
            }
        }


        /// <summary>
        /// テーブルにチェックをつけた時に発生するイベント(選択したテーブルの一番上に項目一覧作成)
        /// </summary>
        private void RefreshFieldList(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // The field list is always cleared first, so it is left empty when no table ends up
            // checked.
            FieldDelFieldList.Items.Clear();
            // ItemCheck is raised before the checked state changes, so this count reflects the
            // state before the click. With one item already checked, this event is an uncheck and
            // the list stays empty.
            if ((FieldDelKeyList.CheckedItems.Count == 1))
            {
                return;
            }
            // The fields come from SelectedItem, not from the item whose checkbox changed. This
            // relies on the click that toggles the check also selecting that item.
            object selected = FieldDelKeyList.SelectedItem;
            foreach (TxTable table in ConnectionHistory)
            {
                if ((table.TableCaption == selected.ToString()))
                {
                    // Only fields flagged isUserField are offered, so built-in columns can never
                    // be picked for deletion.
                    foreach (FieldDef field in AppGlobals.Teigi.GetTable(table.TableName).Fields)
                    {
                        if (field.isUserField)
                        {
                            FieldDelFieldList.Items.Add(field.Name, false);
                        }
                    }
                }
            }
        }


		/// <summary>
		/// データベース名表示
		/// </summary>
		private void LoadTables()
        {
            // Without OOPdce nothing is loaded, and the existing lists and ConnectionHistory are
            // left unchanged.
            if ((AppGlobals.LL.OOPdce == null))
            {
                return;
            }
            // Both tab lists are cleared, but only the list of the active tab is refilled below.
            FieldAddCheckList.Items.Clear();
            FieldDelKeyList.Items.Clear();
            // ConnectionHistory is rebuilt from scratch, so it only holds tables that pass the
            // filters of this run.
            ConnectionHistory.Clear();

            foreach (TxTable table in AppGlobals.Teigi.Tables)
            {
                if (table.IsCreated)
                {
                    // System and license tables are hidden, except the user table, which stays
                    // editable.
                    if (((table.TableKind == TTableKind.System) || (table.TableKind == TTableKind.LicenseKanri))
                                && (table.SchemaTable != AppGlobals.UserTbl))
                    {
                        continue;
                    }
                    // Keep tables, views and tables whose caption contains one of three translated
                    // words are skipped. The keep tables are still reached by DropColumns through
                    // their parent table.
                    if ((table.SchemaTable == AppGlobals.ZOldTbl) || (table.SchemaTable == AppGlobals.TOrgTbl) || table.TableType == TTableType.View
                        || table.TableCaption.Contains(MessageTranslator.TransMsg(36332)) || table.TableCaption.Contains(MessageTranslator.TransMsg(773))
                        || table.TableCaption.Contains(MessageTranslator.TransMsg(9268))) //キープテーブルシステムは更新しないように
                    {
                        continue;
                    }
                    // Outside develop and check mode, tables of the four Mikan kinds are hidden
                    // from both lists.
                    if (!AppState.DevelopMode && !AppState.CheckMode
                        && ((table.TableKind == TTableKind.MikanMst) || (table.TableKind == TTableKind.MikanTran)
                                    || (table.TableKind == TTableKind.MikanLog) || (table.TableKind == TTableKind.MikanView)))
                    {
                        continue;
                    }
                    if (TabContDB.SelectedTab == FieldAddTab)
                    {
                        FieldAddCheckList.Items.Add(table.TableCaption);
                    }
                    //カラム削除のテーブル一覧
                    if (TabContDB.SelectedTab == FieldDelTab)
                    {
                        FieldDelKeyList.Items.Add(table.TableCaption);
                    }
                    // The table is added whatever the active tab, so ConnectionHistory can hold
                    // tables that the visible list does not show.
                    ConnectionHistory.Add(table);
                }
            }
        }

		/// <summary>
		/// データベース名表示(フィルタ：ログ以外の全テーブル)
		/// </summary>
		private void LoadAllTables()
        {
            if ((AppGlobals.LL.OOPdce == null))
            {
                return;
            }
            // ReCreateTableList and ConnectionHistoryCopy are filled together, so the captions on
            // screen match the entries that the rebuild handlers search.
            ReCreateTableList.Items.Clear();
            ConnectionHistoryCopy.Clear();
            foreach (TxTable table in AppGlobals.Teigi.Tables)
            {
                // Tables of the Mikan kinds are excluded here in every mode, unlike LoadTables,
                // which only hides them outside develop and check mode.
                if ((((table.TableKind == TTableKind.MikanLog) || (table.TableKind == TTableKind.MikanMst))
                            || (table.TableKind == TTableKind.MikanTran)) || (table.TableKind == TTableKind.MikanView))
                {
                    continue;
                }
                
                if (table.IsCreated)
                {
                    // Only created, non-view tables are listed, because views carry no constraints
                    // or indexes to rebuild.
                    if ((table.TableType != TTableType.View))
                    {
                        ReCreateTableList.Items.Add(table.TableCaption);
                        ConnectionHistoryCopy.Add(table);
                    }
                }
            }
        }


		/// <summary>
		/// 全クリアボタンクリック
		/// </summary>
		private void UncheckAllAllTables(object sender, System.EventArgs e)
        {
            // Does nothing without OOPdce, the same guard the loaders use.
            if ((AppGlobals.LL.OOPdce == null))
            {
                return;
            }
            for (int i = 0; (i < ReCreateTableList.Items.Count); i++)
            {
                ReCreateTableList.SetItemChecked(i, false);
            }
        }


		/// <summary>
		/// 全チェックボタンクリック
		/// </summary>
		private void CheckAllAllTables(object sender, System.EventArgs e)
        {
            if ((AppGlobals.LL.OOPdce == null))
            {
                return;
            }
            for (int i = 0; (i < ReCreateTableList.Items.Count); i++)
            {
                ReCreateTableList.SetItemChecked(i, true);
            }
        }


        /// <summary>
        /// 再構築（制約）
        /// </summary>
        private void DropCheckConstraints(object sender, System.EventArgs e)
        {
            // The check for an empty selection comes before the confirmation dialog, so the user
            // is not asked to confirm nothing.
            if ((ReCreateTableList.CheckedItems.Count == 0))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(38960));
                return;
            }

            if ((!Dialogs.MsgDlg(MessageTranslator.TransMsg(40043))))
            {
                return;
            }

            // The timeout is only saved after confirmation, so a cancel returns before any state
            // is touched.
            int oldTimeout = AlneNix.AppGlobals.CommandTimeout;

            try
            {
                AlneNix.AppGlobals.CommandTimeout = Dialogs.Large(300, AlneNix.AppGlobals.CommandTimeout);

                // The progress counter is started only for more than 10 tables. The Visible checks
                // below skip Count when it was never started.
                if ((ReCreateTableList.CheckedItems.Count > 10))
                {
                    AppGlobals.Counter.Start(MessageTranslator.TransMsg(40044), ReCreateTableList.CheckedItems.Count, "", true);
                }

                foreach (object item in ReCreateTableList.CheckedItems)
                {
                    foreach (TxTable table in ConnectionHistoryCopy)
                    {
                        if ((table.TableCaption == item.ToString()))
                        {
                            // Each field with a CheckConstraint expression gets its constraint
                            // dropped if present and then added again from the definition. A field
                            // whose expression is empty is left alone.
                            foreach (FieldDef field in table.Fields)
                            {
                                if (!TextExtensions.isNull(field.CheckConstraint))
                                {
                                    if (table.Database.Ddl.Constraint.IsExist(TConstraintType.Check, table.SchemaTable, field.Name))
                                    {
                                        table.Database.Ddl.Constraint.Drop(TConstraintType.Check, table.SchemaTable, field.Name);
                                    }
                                    table.Database.Ddl.Constraint.Add(TConstraintType.Check, table.SchemaTable, field.Name, field.CheckConstraint);
                                }
                            }
                            // Only the first entry with a matching caption is rebuilt for each
                            // checked item.
                            break;
                        }
                    }
                    if (AppGlobals.Counter.Visible)
                    {
                        AppGlobals.Counter.Count();
                    }
                }
                // Stop runs here and again in finally, so the counter is closed both on success
                // and after an exception.
                AppGlobals.Counter.Stop();
                // The completion message is filled with ReCreateLogButton.Text as its argument.
                Dialogs.MsgS(AlneNix.AppGlobals.EndMsg + "\r\n\r\n" + MessageTranslator.TransMsg(40178), ReCreateLogButton.Text);
            }
            catch (Exception err)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(40045), err);
            }
            finally
            {
                AppGlobals.Counter.Stop();
                AlneNix.AppGlobals.CommandTimeout = oldTimeout;
            }
        }


        /// <summary>
        /// 再構築（インデックス）
        /// </summary>
        private void RecreateIndexes(object sender, System.EventArgs e)
        {
            if ((ReCreateTableList.CheckedItems.Count == 0))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(38960));
                return;
            }

            if ((!Dialogs.MsgDlg(MessageTranslator.TransMsg(40046))))
            {
                return;
            }

            int oldTimeout = AlneNix.AppGlobals.CommandTimeout;

            try
            {
                AlneNix.AppGlobals.CommandTimeout = Dialogs.Large(300, AlneNix.AppGlobals.CommandTimeout);

                if ((ReCreateTableList.CheckedItems.Count > 10))
                {
                    AppGlobals.Counter.Start(MessageTranslator.TransMsg(40047), ReCreateTableList.CheckedItems.Count, "", true);
                }

                foreach (object item in ReCreateTableList.CheckedItems)
                {
                    foreach (TxTable table in ConnectionHistoryCopy)
                    {
                        if ((table.TableCaption == item.ToString()))
                        {
                            // An empty Indexs collection is taken to mean the definition has not
                            // been loaded yet, so Init is called before the indexes are read.
                            if (table.Indexs.Count == 0)
                            {
                                table.Init();
                            }
                            // Every defined index that exists in the database is dropped before
                            // any is created. Passing IsPrimaryIndex lets the DDL layer drop a
                            // primary key differently from an ordinary index.
                            foreach (IndexDef dropIndex in table.Indexs)
                            {
                                // インデックス削除
                                if ((table.Database.ExistsSQL(table.SQL.Index.IsExist(table.SchemaTable, dropIndex.Name))))
                                {
                                    table.Database.Ddl.Index.Drop(dropIndex.IsPrimaryIndex, table.SchemaTable, dropIndex.Name);
                                }
                            }
                            // Every defined index is then created, including those that were
                            // missing before, so after a clean run the table has exactly its
                            // defined indexes.
                            foreach (IndexDef createIndex in table.Indexs)
                            {
                                // インデックス作成
                                table.Database.Ddl.Index.Create(createIndex.IsPrimaryIndex, createIndex.IsUnique, table.SchemaTable, createIndex.Name, createIndex.FieldStrs);
                            }
                            break;
                        }
                    }
                    if (AppGlobals.Counter.Visible)
                    {
                        AppGlobals.Counter.Count();
                    }
                }
                AppGlobals.Counter.Stop();
                Dialogs.MsgS(AlneNix.AppGlobals.EndMsg + "\r\n\r\n" + MessageTranslator.TransMsg(40178), ReCreateLogButton.Text);
            }
            catch (Exception err)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(40048), err);
            }
            finally
            {
                AppGlobals.Counter.Stop();
                AlneNix.AppGlobals.CommandTimeout = oldTimeout;
            }
        }


        /// <summary>
        /// 未定義表示
        /// </summary>
        private void ListMissingIndexes(object sender, System.EventArgs e)
        {
            // Both result lists are cleared before validation, so an earlier result never stays on
            // screen after an empty selection.
            ReCreateTargetList.Items.Clear();
            ReCreateSourceList.Items.Clear();

            if ((ReCreateTableList.CheckedItems.Count == 0))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(38960));
                return;
            }

            foreach (object item in ReCreateTableList.CheckedItems)
            {
                foreach (TxTable table in ConnectionHistoryCopy)
                {

                    if ((table.TableCaption == item.ToString()))
                    {
                        if (table.Indexs.Count == 0)
                        {
                            table.Init();
                        }
                        foreach (IndexDef index in table.Indexs)
                        {
                            // Indexes whose names are defined but not found in the database go to
                            // ReCreateTargetList.
                            if ((!table.Database.ExistsSQL(table.SQL.Index.IsExist(table.SchemaTable, index.Name))))
                            {
                                ReCreateTargetList.Items.Add(index.Name);
                            }
                        }
                        //チェック制約が定義されているのに、DBに存在しない制約を未作成として表示
                        foreach (FieldDef field in table.Fields)
                        {
                            // Check constraints go to the other list, under the name
                            // MakeConstraintName builds for them, but only when the field defines
                            // an expression and the database has no such constraint.
                            if (!TextExtensions.isNull(field.CheckConstraint) && !table.Database.Ddl.Constraint.IsExist(TConstraintType.Check, table.SchemaTable, field.Name))
                            {
                                ReCreateSourceList.Items.Add(table.SQL.Constraint.MakeConstraintName(TConstraintType.Check, table.SchemaTable, field.Name));
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
		/// お客様用の Admin ﾉ作成
		/// </summary>
		private void AddAdminUser()
        {
            // The management table is queried through CjmReadConnection, not through Database.
            MngeData2 record = new MngeData2(CjmReadConnection);
            // The insert below only runs when no ROLES/MYROLENAME row with a text containing Admin
            // is found, so running this again does not duplicate the admin entries.
            if ((!record.GetSQL("select * from " + AppGlobals.MngeTbl + " where SECTION=" + CjmReadConnection.MojiIns("ROLES") + " and ENTRY=" + CjmReadConnection.MojiIns("MYROLENAME") + " and TEXTVAL like " + CjmReadConnection.MojiIns("%Admin%"))))
            {
                // record works as a holder for the ADMIN values, which are copied into the three
                // TMngeRc rows inserted below.
                record.AddRow(true);
                record.UserID = "ALL";
                record.Entry = "ADMIN";
                record.StrVal = "ADMIN";
                record.TextVal = "ADMIN";
                // ユーザ
                TMngeRc userRec = default(TMngeRc);
                userRec.UserID = "ALL";
                userRec.Section = "USERS".ToUpper();
                userRec.Entry = record.Entry;
                userRec.CKey = "NONE";
                // The stored password is the encrypted form of TextVal, produced by
                // StringUtility.EncryptString with a fixed key string.
                userRec.TextVal = StringUtility.EncryptString(record.TextVal, "PASSWORD_KEY_PLACEHOLDER");
                userRec.StrVal = record.StrVal;
                userRec.IntVal = record.IntVal;
                // ロール
                TMngeRc roleRec = default(TMngeRc);
                roleRec.UserID = record.Entry;
                // The role and group rows both use group level 99.
                roleRec.GroupLevel = 99;
                roleRec.Section = "ROLES".ToUpper();
                roleRec.Entry = "MYROLENAME";
                roleRec.CKey = "NONE";
                roleRec.TextVal = "Admin";
                // グループ
                TMngeRc groupRec = default(TMngeRc);
                groupRec.UserID = "ADMIN";
                groupRec.GroupLevel = 99;
                groupRec.Section = "GROUPS";
                groupRec.Entry = "MYGROUPID";
                groupRec.CKey = "NONE";
                groupRec.TextVal = "ALL";
                // The user, role and group rows are inserted in that order, each through
                // record.Insert.
                record.Insert(userRec);
                record.Insert(roleRec);
                record.Insert(groupRec);
            }
        }

        private void AlterFieldColumns(object sender, System.EventArgs e)
        {
            // The confirmation message lists the three columns that will be altered.
            if ((!Dialogs.MsgDlg(MessageTranslator.TransMsg(45746) + "\r\nFIELD\r\nCAPTION\r\nDEFVAL"))) { return; }
            try
            {
                // The counter is started with a total of 3, one step for each column altered
                // below.
                AppGlobals.Counter.StartAbs(MessageTranslator.TransMsg(45747), 3, "", true);
                TxTable fldtble = AppGlobals.Teigi.GetTable((AppGlobals.EfldTbl));
                FieldDef fld_Field = fldtble.GetField(("FIELD")), fld_Caption = fldtble.GetField(("CAPTION"));
                FieldDef fld_Defval = fldtble.GetField(("DEFVAL"));
                // Each column is re-applied from its own definition through
                // AlterTableOnly_ByAlterColumn. If one fails, the catch stops the remaining
                // columns and StopAbs still closes the counter.
                fld_Field.AlterTableOnly_ByAlterColumn(fldtble, fld_Field); AppGlobals.Counter.Count();
                fld_Caption.AlterTableOnly_ByAlterColumn(fldtble, fld_Caption); AppGlobals.Counter.Count();
                fld_Defval.AlterTableOnly_ByAlterColumn(fldtble, fld_Defval); AppGlobals.Counter.Count();
            }
            catch (Exception err)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(45748), err);
            }
            finally { AppGlobals.Counter.StopAbs(); }
        }

        private void ConvertNtextColumns(object sender, System.EventArgs e)
        {
            if ((!Dialogs.MsgDlg(MessageTranslator.TransMsg(46283) + "\r\n" + MessageTranslator.TransMsg(46284) + "\r\n\r\n"
                + MessageTranslator.TransMsg(46285) + "\r\n" + MessageTranslator.TransMsg(46286) + "\r\n"
                + MessageTranslator.TransMsg(46287) + "\r\n\r\n" + MessageTranslator.TransMsg(46288) + "\r\n" + MessageTranslator.TransMsg(46286)))) { return; }
            try
            {
                // SQL Server converts the columns in place. Every other DBType takes the default
                // branch, which uses Oracle catalog views and calls.
                switch (Database.DBType)
                {
                    case TDBType.MSSQLType:
                        {
                            DataRowEditor con = new DataRowEditor();
                            // Finds the default constraints on DROPDOWN and USERSQL. SQL Server
                            // will not alter a column's type while a default constraint is bound
                            // to it.
                            if (con.GetSQL(("SELECT obj.name as NAME FROM sys.objects AS obj JOIN sys.columns AS clm ON obj.object_id = clm.default_object_id WHERE obj.type = 'D' AND obj.parent_object_id = OBJECT_ID('"
                                + AppGlobals.EfldTbl + "') AND clm.name IN('DROPDOWN', 'USERSQL')"), false))
                            {
                                // Every default constraint found is dropped. Both columns are then
                                // changed to ntext and given a new empty default. This whole block
                                // is skipped when no default was found.
                                do { Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " DROP CONSTRAINT " + con.Name)); } while (con.Next());
                                Database.ExeSQLNoCheck((("alter table " + AppGlobals.EfldTbl + " alter column DROPDOWN ntext")));
                                Database.ExeSQLNoCheck((("alter table " + AppGlobals.EfldTbl + " add default N'' for DROPDOWN")));
                                Database.ExeSQLNoCheck((("alter table " + AppGlobals.EfldTbl + " alter column USERSQL ntext")));
                                Database.ExeSQLNoCheck((("alter table " + AppGlobals.EfldTbl + " add default N'' for USERSQL")));
                            }
                            // The same sequence is applied to USERSQL of UfldTbl, but only the
                            // first default constraint returned is dropped.
                            if (con.GetSQL(("SELECT obj.name as NAME FROM sys.objects AS obj JOIN sys.columns AS clm ON obj.object_id = clm.default_object_id WHERE obj.type = 'D' AND obj.parent_object_id = OBJECT_ID('"
                                + AppGlobals.UfldTbl + "') AND clm.name=" + Database.MojiIns("USERSQL")), false))
                            {
                                Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.UfldTbl + " DROP CONSTRAINT " + con.Name));
                                Database.ExeSQLNoCheck((("alter table " + AppGlobals.UfldTbl + " alter column USERSQL ntext")));
                                Database.ExeSQLNoCheck((("alter table " + AppGlobals.UfldTbl + " add default N'' for USERSQL")));
                            }
                            break;
                        }
                    default:
                        {
                            DataRowEditor sta = new DataRowEditor();
                            // Extended statistics whose EXTENSION mentions DROPDOWN are dropped
                            // first, so the column can be renamed and later dropped. Note the
                            // query matches the literal table name XEFLD.
                            if (sta.GetSQL(("select * from dba_stat_extensions where OWNER=" + Database.MojiIns(Database.Info.Schema)
                            + "and TABLE_NAME=" + Database.MojiIns(("XEFLD")) + " and EXTENSION like " + Database.MojiIns("%DROPDOWN%")), false))
                            {
                                do { Database.ExeSQLNoCheck(("BEGIN\r\ndbms_stats.drop_extended_stats(" + Database.MojiIns(Database.Info.Schema) + "," + Database.MojiIns(("XEFLD"))
                                + "," + Database.MojiIns(sta.GetStr("EXTENSION")) + ");\r\nEND;")); }
                                while (sta.Next());
                            }
                            // Oracle cannot change a character column to CLOB in place. The column
                            // is renamed to DROPDOWN_OLD, a CLOB column is added under the old
                            // name, the data is copied and the old column is dropped.
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " RENAME COLUMN DROPDOWN TO DROPDOWN_OLD"));
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " ADD DROPDOWN CLOB"));
                            Database.ExeSQLNoCheck(("update " + AppGlobals.EfldTbl + " set DROPDOWN=DROPDOWN_OLD"));
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " DROP COLUMN DROPDOWN_OLD"));

                            // This check and the statistics drop are repeated for USERSQL before
                            // its own rename, add, copy and drop.
                            if (sta.GetSQL(("select * from dba_stat_extensions where OWNER=" + Database.MojiIns(Database.Info.Schema)
                            + "and TABLE_NAME=" + Database.MojiIns(("XEFLD")) + " and EXTENSION like " + Database.MojiIns("%USERSQL%")), false))
                            {
                                do { Database.ExeSQLNoCheck(("BEGIN\r\ndbms_stats.drop_extended_stats(" + Database.MojiIns(Database.Info.Schema) + "," + Database.MojiIns(("XEFLD"))
                                + "," + Database.MojiIns(sta.GetStr("EXTENSION")) + ");\r\nEND;")); }
                                while (sta.Next());
                            }
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " RENAME COLUMN USERSQL TO USERSQL_OLD"));
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " ADD USERSQL CLOB"));
                            Database.ExeSQLNoCheck(("update " + AppGlobals.EfldTbl + " set USERSQL=USERSQL_OLD"));
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.EfldTbl + " DROP COLUMN USERSQL_OLD"));

                            // The last block does the same for USERSQL of UfldTbl, with statistics
                            // looked up under the literal name XUFLD.
                            if (sta.GetSQL(("select * from dba_stat_extensions where OWNER=" + Database.MojiIns(Database.Info.Schema)
                            + "and TABLE_NAME=" + Database.MojiIns(("XUFLD")) + " and EXTENSION like " + Database.MojiIns("%USERSQL%")), false))
                            {
                                do { Database.ExeSQLNoCheck(("BEGIN\r\ndbms_stats.drop_extended_stats(" + Database.MojiIns(Database.Info.Schema) + "," + Database.MojiIns(("XUFLD"))
                                + "," + Database.MojiIns(sta.GetStr("EXTENSION")) + ");\r\nEND;")); }
                                while (sta.Next());
                            }
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.UfldTbl + " RENAME COLUMN USERSQL TO USERSQL_OLD"));
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.UfldTbl + " ADD USERSQL CLOB"));
                            Database.ExeSQLNoCheck(("update " + AppGlobals.UfldTbl + " set USERSQL=USERSQL_OLD"));
                            Database.ExeSQLNoCheck(("ALTER TABLE " + AppGlobals.UfldTbl + " DROP COLUMN USERSQL_OLD"));
                            break;
                        }
                }
                // Errors from ExeSQLNoCheck reach the catch below. If one step fails, the later
                // steps in the sequence are not run.
                Dialogs.MsgEnd();
            }
            catch (Exception err) { AppGlobals.Err.Show(MessageTranslator.TransMsg(46289), err); }
        }

        private void RunTimeAdjustment(object sender, System.EventArgs e)
        {
            if ((!Dialogs.MsgDlg(MessageTranslator.TransMsg(46419)))) { return; }
            // After confirmation, all the work is done by Database.MentSActADTimeOfMinusJitu, and
            // the end message only shows if it returns without throwing.
            try { Database.MentSActADTimeOfMinusJitu(); Dialogs.MsgEnd(); }
            catch (Exception err) { AppGlobals.Err.Show(MessageTranslator.TransMsg(46420), err); }
        }

        private void RecreateLogTables(object sender, System.EventArgs e)
        {
            if ((!Dialogs.MsgDlg(MessageTranslator.TransMsg(41926) + "\r\n" + MessageTranslator.TransMsg(41927)))) { return; }
            TxTable tble1 = new TxTable();
            TxTable tble2 = new TxTable();
            bool flg = false;
            // LogTblDict maps each base table to its log table names. Base tables not created in
            // the database are skipped.
            foreach (string m in AlneNix.AppGlobals.LogTblDict.Keys)
            {
                tble1 = AppGlobals.Teigi.GetTable(m);
                if (tble1.IsCreated)
                {
                    foreach (string n in AlneNix.AppGlobals.LogTblDict[m])
                    {
                        // Only the first name also present in LogTblSet is used. The break stops
                        // the search after it, whether or not that table exists.
                        if (AlneNix.AppGlobals.LogTblSet.Contains(n))
                        {
                            tble2 = AppGlobals.Teigi.GetTable(n);
                            if (!tble2.IsCreated)
                            {
                                // A log table that does not exist yet is reported by caption. flg
                                // then skips SyncColumns for this base table only, because flg is
                                // reset right after.
                                Dialogs.MsgS(MessageTranslator.TransMsg(41928), tble2.TableCaption); flg = true;
                            }
                            break;
                        }
                    }
                    if (flg) { flg = false; }
                    else { SyncColumns(tble1, tble2); }
                }
            }
            Dialogs.MsgEnd();
        }
        private void ListColumnDifferences(object sender, System.EventArgs e)
        {
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(42158))) { return; }
            // The stock table and its keep table are synced first, so the difference query below
            // reports what still differs after the sync.
            TxTable tble1 = AppGlobals.Teigi.GetTable(AppGlobals.ZaikTbl);
            TxTable tble2 = AppGlobals.Teigi.GetTable(AppGlobals.ZOldTbl);
            SyncColumns(tble1, tble2);

            List<string> nameList = new List<string>();
            DataRowEditor dt = new DataRowEditor();

            if (Database.Info.DBType == TDBType.MSSQLType)
            {
                // Lists the columns of the keep table (tble2) that have no column of the same name
                // in the stock table (tble1), using INFORMATION_SCHEMA within the current database
                // and schema.
                dt.GetSQL(("select COLUMN_NAME as name,DATA_TYPE as BName,CHARACTER_MAXIMUM_LENGTH as CName,NUMERIC_PRECISION as WName,NUMERIC_SCALE as MName,COLUMN_DEFAULT as GName,IS_NULLABLE as NName from INFORMATION_SCHEMA.COLUMNS a where TABLE_CATALOG = " + Database.MojiIns(Database.Info.Database) + " and TABLE_SCHEMA = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(tble2.TableName) + " and not exists (select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS b where TABLE_CATALOG = " + Database.MojiIns(Database.Info.Database) + " and TABLE_SCHEMA = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(tble1.TableName) + " and a.COLUMN_NAME = b.COLUMN_NAME)"));
            }
            else
            {
                // The same difference query for Oracle, read from ALL_TAB_COLUMNS by owner and
                // table name.
                dt.GetSQL(("select COLUMN_NAME as name,DATA_TYPE as BName,CHAR_COL_DECL_LENGTH as CName,DATA_PRECISION as WName,DATA_SCALE as MName,DATA_DEFAULT as GName,NULLABLE as NName from ALL_TAB_COLUMNS a where OWNER = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(tble2.TableName) + " and not exists (select COLUMN_NAME from ALL_TAB_COLUMNS b where OWNER = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(tble1.TableName) + " and a.COLUMN_NAME = b.COLUMN_NAME)"));
            }
            if (dt.RecordCount > 1)
            {
                do
                {
                    // Y4MMDD is excluded from the report. For example, extra keep-table columns
                    // Y4MMDD and X are reported as X alone.
                    if (dt.Name != "Y4MMDD")
                    {
                        nameList.Add(dt.Name);
                    }
                }
                while (dt.Next());
            }
            // The message with the comma-joined names is only shown when at least one column
            // remains. The end message is shown in both cases.
            if (nameList.Count != 0)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(42159) + "\r\n" + MessageTranslator.TransMsg(42144) + "\r\n\r\n" + MessageTranslator.TransMsg(42145) + "  " + TextExtensions.CommaText(nameList));
            }
            Dialogs.MsgEnd();
        }


    }
}
