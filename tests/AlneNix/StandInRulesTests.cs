using System;
using AlneNix;
using Xunit;

namespace Suite.Tests.AlneNix
{
    // What the suite's jobs need of the SQL Server stand-in as SQL Server has it: two connections
    // of one program write side by side, literal columns keep their type, the DB tool's own
    // statements answer, and a pooled connection comes back clean.
    [Collection("database")]
    public class StandInRulesTests
    {
        private readonly NewDatabase database;

        public StandInRulesTests(NewDatabase database)
        {
            this.database = database;
        }

        private static void MakeTable(string name)
        {
            TxTable table = AppStartup.Teigi.GetTable(name);
            if (!table.IsCreated) table.Create();
        }

        private static int DictCount(SqlBuilder db, int did)
        {
            return db.GetIntParams("select count(*) from " + AppStartup.DictTbl + " where DID={0}", did);
        }

        // The calendar's case: one connection holds a transaction that wrote rows, the other
        // saves a setting meanwhile. The setting stays, the reader sees only committed rows,
        // and the rollback takes back the transaction's own rows alone.
        [Fact]
        public void A_transaction_on_one_connection_lets_the_other_write_another_table()
        {
            SqlBuilder ledger = AppStartup.LedgerDb;
            Assert.True(ledger.BeginTrans("CALE"));
            try
            {
                TDictRc rc = new TDictRc();
                rc.Lng = "ENG"; rc.DID = 7200; rc.TxtVal = "in transaction"; rc.Chng = "";
                Assert.True(new DictionaryDataAccess(ledger).Insert(rc));

                Assert.True(AppStartup.ClientDb.SetTxt("ALL", "MCALE", "DPNLMAKECALE", "12,34", AppGlobals.AttribType.pub));
                Assert.Equal(0, DictCount(AppStartup.ClientDb, 7200));
                Assert.Equal(1, DictCount(ledger, 7200));
            }
            finally
            {
                ledger.RBTrans("CALE");
            }
            Assert.Equal(0, DictCount(ledger, 7200));
            Assert.Equal("12,34", AppStartup.ClientDb.GetTxt("MCALE", "DPNLMAKECALE", "", AppGlobals.AttribType.pub));
        }

        // Row locks: another row of the same table can be written, the row the transaction
        // changed waits for LOCK_TIMEOUT and fails with 1222.
        [Fact]
        public void A_write_to_a_row_another_transaction_changed_waits_and_times_out()
        {
            ContStore client = AppStartup.ClientDb;
            Assert.True(client.SetTxt("ALL", "LOCKTEST", "ONE", "a", AppGlobals.AttribType.pub));
            Assert.True(client.SetTxt("ALL", "LOCKTEST", "TWO", "a", AppGlobals.AttribType.pub));
            SqlBuilder ledger = AppStartup.LedgerDb;
            string update = "update " + AppStartup.ContTbl + " set TEXTVAL=N'{0}' where USERID=N'ALL' and SECTION=N'LOCKTEST' and ENTRY=N'{1}'";
            Assert.True(ledger.BeginTrans("LOCK"));
            try
            {
                Assert.Equal(1, ledger.ExeSQL(string.Format(update, "ledger", "ONE")));
                Assert.True(client.BeginTrans("WAIT", false));
                try
                {
                    client.SetLockTimeOut(300, "ALL", "LOCKTEST", "ONE", "NONE", AppGlobals.AttribType.pub);
                    Assert.Equal(1, client.ExeSQL(string.Format(update, "client", "TWO")));
                    DateTime start = DateTime.Now;
                    DbOperationException e = Assert.Throws<DbOperationException>(() => client.ExeSQL(string.Format(update, "client", "ONE")));
                    Assert.Equal(1222, ((System.Data.SqlClient.SqlException)e.DbErr).Number);
                    Assert.True((DateTime.Now - start).TotalMilliseconds >= 250);
                }
                finally
                {
                    client.RBTrans("WAIT");
                    AppStartup.Err.Clear();
                }
            }
            finally
            {
                ledger.RBTrans("LOCK");
            }
            Assert.Equal("a", client.GetTxt("LOCKTEST", "ONE", "", AppGlobals.AttribType.pub));
        }

        // The text import's row table: with no rows, '' is a string column and 0 an int one.
        [Fact]
        public void The_text_imports_empty_row_table_has_a_string_result_column()
        {
            DataRowEditor rows = new DataRowEditor();
            Assert.False(rows.GetSQL("select 0 as Line,'' as EResult,'' as DKUBU,a.* from " + AppStartup.DictTbl + " a where 1=2", false));
            Assert.Equal(typeof(string), rows.Table.Columns["EResult"].DataType);
            Assert.Equal(typeof(int), rows.Table.Columns["Line"].DataType);
            rows.Table.Rows.Add(rows.Table.NewRow());
            rows.Table.Rows[0]["EResult"] = "error text of the import";
        }

        // The DB tool's FIELD/CAPTION/DEFVAL conversion (Alter Column) keeps the rows.
        [Fact]
        public void The_DB_tools_alter_column_changes_the_column_and_keeps_its_rows()
        {
            MakeTable(AppStartup.EfldTbl);
            SqlBuilder db = AppStartup.LedgerDb;
            db.ExeSQL("insert into " + AppStartup.EfldTbl + " (USERID,FORM,DATANUM,LANG,FIELD,REQUIRED) values (N'ALL',N'ALTERFORM',1,N'JPN',N'KEEP',1)");
            TxTable table = AppStartup.Teigi.GetTable(AppStartup.EfldTbl);
            FieldDef field = table.GetField("FIELD");
            field.AlterTableOnly_ByAlterColumn(table, field);
            Assert.Equal("KEEP", db.GetStr("select FIELD from " + AppStartup.EfldTbl + " where FORM=N'ALTERFORM'"));
        }

        // The DB tool's drop-columns lookup finds a column's default through sys.sysusers,
        // sys.sysobjects and sys.sysconstraints; the ntext conversion finds it through
        // sys.objects and sys.columns; dropping it lets the column change or go.
        [Fact]
        public void The_DB_tools_constraint_lookups_find_a_columns_default()
        {
            MakeTable(AppStartup.UfldTbl);
            SqlBuilder db = AppStartup.LedgerDb;
            string table = AppStartup.UfldTbl, bare = AppStartup.Teigi.GetTable(table).TableName;
            DataRowEditor reader = new DataRowEditor();
            Assert.True(reader.GetSQLNoCheck("SELECT obj.name as NAME FROM sys.objects AS obj JOIN sys.columns AS clm ON obj.object_id = clm.default_object_id"
                + " WHERE obj.type = 'D' AND obj.parent_object_id = OBJECT_ID('" + table + "') AND clm.name=" + db.MojiIns("USERSQL")));
            string viaObjects = reader.Name;
            Assert.True(reader.GetSQLNoCheck(" DECLARE @TABLE_SCHEMA NVARCHAR(256)  DECLARE @TABLE_NAME NVARCHAR(256)  DECLARE @COLUMN_NAME NVARCHAR(256)"
                + "  DECLARE @SCHEMA_ID SMALLINT  DECLARE @TABLE_ID INTEGER  DECLARE @COLUMN_ID INTEGER"
                + "  SET @TABLE_SCHEMA= N'dbo'  SET @TABLE_NAME = " + db.MojiIns(bare) + "  SET @COLUMN_NAME = N'USERSQL'"
                + "  SELECT @SCHEMA_ID=uid FROM sys.sysusers WHERE @TABLE_SCHEMA =name"
                + "  SELECT @TABLE_ID = id FROM sys.sysobjects WHERE xtype = 'U' AND uid = @SCHEMA_ID AND name = @TABLE_NAME"
                + "  SELECT @COLUMN_ID = column_id FROM sys.columns WHERE object_id = @TABLE_ID AND name = @COLUMN_NAME"
                + "  SELECT name as NAME FROM sys.sysobjects WHERE id in (SELECT constid FROM sys.sysconstraints WHERE id = @TABLE_ID AND colid = @COLUMN_ID) "));
            Assert.Equal(viaObjects, reader.Name);

            db.ExeSQLNoCheck("ALTER TABLE " + table + " DROP CONSTRAINT " + viaObjects);
            db.ExeSQLNoCheck("alter table " + table + " alter column USERSQL ntext");
            db.ExeSQLNoCheck("alter table " + table + " add default N'' for USERSQL");
            Assert.True(reader.GetSQLNoCheck("SELECT DATA_TYPE as NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = " + db.MojiIns(bare) + " AND COLUMN_NAME = 'USERSQL' AND COLUMN_DEFAULT IS NOT NULL"));
            Assert.Equal("ntext", reader.Name);
        }

        // The DB tool's switch to a case-sensitive collation: the database reports it, and the
        // tables made after it compare case-sensitively.
        [Fact]
        public void A_database_collation_set_by_ALTER_DATABASE_is_reported_and_followed()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            string name = AppStartup.Config.DataConn.Database;
            string before = db.GetStr("Select DATABASEPROPERTYEX(" + db.MojiIns(name) + ",'collation')");
            TxTable cale = AppStartup.Teigi.GetTable(AppStartup.CaleTbl);
            try
            {
                db.ExeSQL("ALTER DATABASE " + name + " collate " + before.Replace("_CI_", "_CS_"));
                Assert.Equal("Japanese_CS_AS", db.GetStr("Select DATABASEPROPERTYEX(" + db.MojiIns(name) + ",'collation')"));
                if (cale.IsCreated) cale.Drop();
                cale.Create();
                db.ExeSQL("insert into " + AppStartup.CaleTbl + " (CALENAME,CALENO,CALES) values (N'case',0,0)");
                Assert.Equal(0, db.GetInt("select count(*) from " + AppStartup.CaleTbl + " where CALENAME=N'CASE'"));
                Assert.Equal(1, db.GetInt("select count(*) from " + AppStartup.CaleTbl + " where CALENAME=N'case'"));
            }
            finally
            {
                db.ExeSQL("ALTER DATABASE " + name + " collate " + before);
                cale.Drop();
                cale.Create();
            }
        }

        // Each statement outside a transaction takes the connection anew (the stand-in keeps its
        // database open for the next one): it comes back without the last one's temp table.
        [Fact]
        public void A_connection_taken_anew_comes_back_without_the_last_users_temp_table()
        {
            ContStore client = AppStartup.ClientDb;
            Assert.Equal(1, client.ExeSQLNoCheck("select 1 as A into #LEFTOVER"));
            Assert.Equal(1, client.ExeSQLNoCheck("select 1 as A into #LEFTOVER"));
        }

        // The MRP run's stock totals: a sum of a decimal column, and arithmetic on it, come back
        // decimal as SQL Server has them (a whole-number sum came back as an integer, and the
        // planner's reading of it failed its cast: "Specified cast is not valid").
        [Fact]
        public void A_sum_of_a_decimal_column_comes_back_decimal()
        {
            MakeTable("XZAIK");
            SqlBuilder db = AppStartup.LedgerDb;
            db.ExeSQL("insert into " + AppStartup.ZaikTbl + " (CODE,HOKAN,ZAIK) values (N'SUMT',N'H1',5)");
            try
            {
                System.Data.DataTable t = new System.Data.DataTable();
                db.GetDataTableParams(out _, out _, false, ref t, "select z.CODE,sum(z.ZAIK) as ZAIKSUM,sum(z.ZAIK)*2 as TWICE from " + AppStartup.ZaikTbl + " z where z.CODE={0} group by z.CODE", "SUMT");
                Assert.Equal(typeof(decimal), t.Columns["ZAIKSUM"].DataType);
                Assert.Equal(typeof(decimal), t.Columns["TWICE"].DataType);
                Assert.Equal(10m, t.Rows[0]["TWICE"]);
            }
            finally
            {
                db.ExeSQL("delete from " + AppStartup.ZaikTbl + " where CODE=N'SUMT'");
            }
        }
    }
}
