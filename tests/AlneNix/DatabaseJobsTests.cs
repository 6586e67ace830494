using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AlneNix;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.AlneNix
{
    // What the programs do first on a new database, as they join it: the DB tool opens the stores
    // (quiet mode 4 of the service tool) and creates the system tables from the table classes,
    // then a program starts with mode 0 and finds the database ready.
    public sealed class NewDatabase : System.IDisposable
    {
        public readonly SqlServerStandIn Server = new SqlServerStandIn();
        public readonly string ConfigPath;

        public NewDatabase()
        {
            ConfigPath = Path.Combine(Server.Folder, "Tx41.cfg");
            AppStartup.Config.Load(ConfigPath, null);
            AppStartup.Config.DataConn.Server = "localhost," + Server.Port;
            AppStartup.Config.Save();
            new AppStartup(4, ConfigPath);
            foreach (string table in new[] { "XCONT", "XMNGE", "XDICT" })
            {
                if (AppStartup.Teigi.GetTable(table).IsCreated) AppStartup.Teigi.GetTable(table).Drop();
                AppStartup.Teigi.GetTable(table).Create();
            }
            new AppStartup(0, ConfigPath);
            AppGlobals.MaxLevel = AppStartup.Network.MaxLevel; // as the main window's start (TempTNetRead) sets it before any screen sizes its BOM levels
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<NewDatabase> { }

    [Collection("database")]
    public class DatabaseJobsTests
    {
        private readonly NewDatabase database;

        public DatabaseJobsTests(NewDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void A_program_starting_after_the_DB_tool_made_the_system_tables_finds_them_ready()
        {
            Assert.True(AppStartup.IsLoaded);
            Assert.True(AppStartup.Network.IsReady);
            Assert.True(AppStartup.Teigi.Cont.UserID.IsCreated);
        }

        [Fact]
        public void TransMsg_gives_the_XDICT_text_and_the_users_own_row_wins()
        {
            DictionaryDataAccess dict = new DictionaryDataAccess(AppStartup.LedgerDb);
            TDictRc rc = new TDictRc();
            rc.Lng = "JPN"; rc.DID = 7001; rc.TxtVal = "base"; rc.Chng = "";
            Assert.True(dict.Insert(rc));
            rc.Lng = "JPNU"; rc.TxtVal = "user";
            Assert.True(dict.Insert(rc));
            rc.Lng = "JPN"; rc.DID = 7002; rc.TxtVal = "two";
            Assert.True(dict.Insert(rc));

            MessageTranslator.SetLang("English");
            MessageTranslator.SetLang("Japanese");

            Assert.Equal("user", MessageTranslator.TransMsg(7001));
            Assert.Equal("two", MessageTranslator.TransMsg(7002));
            Assert.Equal("#7003", MessageTranslator.TransMsg(7003));
        }

        [Fact]
        public void A_setting_written_to_XCONT_reads_back()
        {
            Assert.True(AppStartup.ClientDb.SetTxt("ALL", "TESTSEC", "TESTENT", "hello", AppGlobals.AttribType.pub));
            Assert.Equal("hello", AppStartup.ClientDb.GetTxt("TESTSEC", "TESTENT", "", AppGlobals.AttribType.pub));
        }

        // The DB tool's rebuild (ExecuteTableChanges): every table of the definitions, then every
        // view over them, for the kinds a normal run lists.
        [Fact]
        public void The_DB_tools_rebuild_creates_every_table_and_then_every_view()
        {
            AppStartup.Teigi.InitTables(true);
            AppStartup.LedgerDb.InitializeFldDefVal(); // the plan horizon (Maxb) that views sum over, as the tool's Load sets it
            List<TxTable> tables = AppStartup.Teigi.Tables.Where(t => !t.TableKind.ToString().StartsWith("Mikan")).ToList();
            foreach (bool views in new[] { false, true })
            {
                foreach (TxTable table in tables.Where(t => TextExtensions.In(t.TableType, TTableType.View, TTableType.TempView) == views))
                {
                    if (!table.IsCreated) table.Create();
                }
            }
            Assert.Empty(tables.Where(t => !t.IsCreated).Select(t => t.SchemaTable));
        }

        // A data-entry screen's required fields (DataHouseControl): the definitions for ALL first,
        // then the user's own, which may take a field back out.
        [Fact]
        public void A_screens_required_fields_come_from_XEFLD_with_the_users_rows_last()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            if (!AppStartup.Teigi.GetTable(AppStartup.EfldTbl).IsCreated) AppStartup.Teigi.GetTable(AppStartup.EfldTbl).Create();
            string lang = MessageTranslator.ReadLanguage.ToUpper();
            string me = AppGlobals.MyUserID ?? "";
            foreach (string[] row in new[] { new[] { "ALL", "A", "1" }, new[] { "ALL", "B", "1" }, new[] { me, "B", "0" }, new[] { me, "C", "1" } })
            {
                db.ExeSQL("insert into " + AppStartup.EfldTbl + " (USERID,FORM,DATANUM,LANG,FIELD,REQUIRED) values ("
                    + db.MojiIns(row[0]) + ",'TESTFORM',1," + db.MojiIns(lang) + "," + db.MojiIns(row[1]) + "," + row[2] + ")");
            }
            List<string> required = new List<string> { "D" };
            AppStartup.Ui.GetFieldRequiredOfEfld(ref required, "TestForm");
            Assert.Equal(new[] { "D", "A", "C" }, required);
        }

        [Fact]
        public void A_row_written_inside_a_transaction_is_gone_after_rollback()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            Assert.True(db.BeginTrans("TEST"));
            TDictRc rc = new TDictRc();
            rc.Lng = "ENG"; rc.DID = 7100; rc.TxtVal = "rolled back"; rc.Chng = "";
            Assert.True(new DictionaryDataAccess(db).Insert(rc));
            Assert.Equal(1, db.GetIntParams("select count(*) from " + AppStartup.DictTbl + " where DID={0}", 7100));
            db.RBTrans("TEST");
            Assert.Equal(0, db.GetIntParams("select count(*) from " + AppStartup.DictTbl + " where DID={0}", 7100));
        }

        // A terminal receipt row as the terminal screen stores it (TrmlTable.Insert) keeps its
        // fractional quantity where the user's culture writes numbers with a decimal comma.
        [Fact]
        public void A_terminal_receipt_with_a_fractional_volume_is_stored_under_a_decimal_comma_culture()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            if (!AppStartup.Teigi.GetTable(AppStartup.TrmlTbl).IsCreated) AppStartup.Teigi.GetTable(AppStartup.TrmlTbl).Create();
            db.ExeSQL("delete from " + AppStartup.TrmlTbl + " where PORDER='TRML-C'");
            TerminalReceipt rc = new TerminalReceipt();
            rc.Clear();
            rc.POrder = "TRML-C"; rc.RCVol = 1.5m;
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(new TrmlTable(db).Insert(rc));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(1.5m, db.GetDcmParams("select RCVOL from " + AppStartup.TrmlTbl + " where PORDER={0}", "TRML-C"));
        }

        // A management row written straight by MngeData2.Insert keeps its fractional value under
        // a decimal comma culture; before, "1,5" made one value too many and the insert failed.
        [Fact]
        public void A_management_row_with_a_fractional_value_is_inserted_under_a_decimal_comma_culture()
        {
            TMngeRc rc = new TMngeRc();
            rc.Clear();
            rc.UserID = "ALL"; rc.Section = "TESTMNGE"; rc.Entry = "FRACTION"; rc.CKey = "NONE"; rc.FloatVal = 1.5m;
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(new MngeData2(AppStartup.ReportDb).Insert(rc));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(1.5m, AppStartup.ReportDb.GetDcmParams("select FLOATVAL from " + AppStartup.MngeTbl + " where SECTION={0}", "TESTMNGE"));
        }

        // A settings table made on a plain database object (ContData's SqlBuilder constructor)
        // inserts and deletes its row through that object; before, its store stayed null and
        // Insert threw.
        [Fact]
        public void A_settings_row_is_inserted_and_deleted_through_the_database_object_it_was_made_with()
        {
            TContRc rc = new TContRc();
            rc.Clear();
            rc.UserID = "ALL"; rc.Section = "TESTCONT"; rc.Entry = "PLAIN"; rc.CKey = "NONE"; rc.StrVal = "x";
            ContData data = new ContData(AppStartup.LedgerDb);
            Assert.True(data.Insert(rc));
            Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from " + AppStartup.ContTbl + " where SECTION={0}", "TESTCONT"));
            Assert.True(data.Delete(rc));
            Assert.Equal(0, AppStartup.LedgerDb.GetIntParams("select count(*) from " + AppStartup.ContTbl + " where SECTION={0}", "TESTCONT"));
        }

        // The query analysis that gives a table's default values (DataRowEditor.SetDefaultValue)
        // ties a field with no alias to a table only when the select reads that one table: over
        // two tables with no alias, the slip's field is tied to neither, as over two aliased ones.
        [Fact]
        public void A_field_with_no_alias_over_two_tables_with_no_alias_is_tied_to_neither()
        {
            DdlBuilder.QueryAnalyzer query = AppStartup.LedgerDb.SQL.Query;
            query.Analyze("select PSUMI from " + AppStartup.ItemTbl + ", " + AppStartup.SlipTbl);
            Assert.Null(query.Select.SqlFields[0].SqlTable);
        }

        // A column that a user added to a table comes back into the table's definition (the
        // temp table copy of an insert with user SQL) as SQL Server takes it: tinyint has no size.
        [Fact]
        public void A_user_added_tinyint_column_is_defined_without_a_size()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            TxTable table = AppStartup.Teigi.GetTable(AppStartup.ProjTbl);
            if (!table.IsCreated) table.Create();
            db.ExeSQL("alter table " + AppStartup.ProjTbl + " add USERTINY tinyint");
            table.CheckedUserFields = false;
            Assert.Contains("USERTINY tinyint", table.GetTeigiStrOnly(true).Split(new[] { "\r\n," }, System.StringSplitOptions.None));
        }

        // A check constraint added again under the name it already has (TDDLConstraint.Add) is
        // dropped and added anew: the field keeps its check.
        [Fact]
        public void A_check_constraint_added_again_is_still_there()
        {
            TxTable table = AppStartup.Teigi.GetTable(AppStartup.HikiTbl);
            if (!table.IsCreated) table.Create();
            FieldDef field = table.GetField("KEDA");
            Assert.True(table.Database.Ddl.Constraint.IsExist(TConstraintType.Check, table.SchemaTable, field.Name));
            Assert.True(table.Database.Ddl.Constraint.Add(TConstraintType.Check, table.SchemaTable, field.Name, field.CheckConstraint));
            Assert.True(table.Database.Ddl.Constraint.IsExist(TConstraintType.Check, table.SchemaTable, field.Name));
        }

        // A date field of a service table (XRSRV) made from a master date field whose name is of
        // another length inherits the master's check, as one of the same length does; before,
        // DDATE made from FSTDDATE compared the wrong letters of FSTDDATE and got no check.
        [Fact]
        public void A_date_field_inherits_the_check_of_a_master_date_field_of_another_name_length()
        {
            FieldDef master = AppStartup.Teigi.GetTable(AppStartup.SlipTbl).GetField("FSTDDATE");
            FieldDef field = new FieldDef();
            field.Table = AppStartup.Teigi.GetTable(AppStartup.RsrvTbl);
            field.SetFieldFromField(master, tp: TFieldTp.tpNon, name: "DDATE");
            Assert.NotEqual("", master.CheckConstraint);
            Assert.Equal(master.CheckConstraint, field.CheckConstraint);
        }
    }
}
