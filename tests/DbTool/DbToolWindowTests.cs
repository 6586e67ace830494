using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using RaldaVel0;
using Suite.Tests.AlneNix;
using Xunit;

namespace Suite.Tests.DbTool
{
    // The DB tool's one window, joined from five class names, opened as Main runs it: the
    // constructor builds the designer's controls, Load connects through the config file and
    // Shown picks the default table list.
    [Collection("database")]
    public class DbToolWindowTests : System.IDisposable
    {
        private readonly NewDatabase database;
        private readonly FormWatch watch = new FormWatch();
        private DbToolForm window;

        public DbToolWindowTests(NewDatabase database)
        {
            this.database = database;
        }

        // Load reads "<folder of the current config>\Tx41.Cfg"; Windows finds the client's
        // Tx41.cfg under that name, Mono needs the name as written.
        private DbToolForm Open()
        {
            File.Copy(database.ConfigPath, Path.Combine(database.Server.Folder, "Tx41.Cfg"), true);
            window = new DbToolForm();
            window.Show();
            Application.DoEvents();
            Assert.Empty(watch.Shown);
            return window;
        }

        public void Dispose()
        {
            window?.Dispose();
            watch.Dispose();
            new AppStartup(0, database.ConfigPath);
        }

        // The designer wires most buttons; Load wires the rebuild button.
        [Fact]
        public void The_opened_window_has_the_designers_controls_and_its_buttons_wired_to_their_jobs()
        {
            DbToolForm tool = Open();
            Assert.NotEmpty(tool.TabContDB.TabPages);
            Assert.Contains("InitializeForm", FormWatch.Handlers(tool, "Load"));
            Assert.Equal(new[] { "OnRefreshTablesClick" }, FormWatch.Handlers(FormWatch.Field<ToolStripItem>(tool, "CreateSaveButton"), "Click"));
            Assert.Equal(new[] { "OnCreateTablesClick" }, FormWatch.Handlers(FormWatch.Field<ToolStripItem>(tool, "FieldToolButton2"), "Click"));
            Assert.Equal(new[] { "ApplyDataConnection" }, FormWatch.Handlers(FormWatch.Field<ToolStripItem>(tool, "DbConnSaveButton"), "Click"));
            Assert.Equal(new[] { "OnDropTablesClick" }, FormWatch.Handlers(FormWatch.Field<ToolStripItem>(tool, "FieldToolButton4"), "Click"));
        }

        // Rebuilding drops and recreates a table, so the list the window opens with must pick
        // the tables the database lacks and leave every existing one out.
        [Fact]
        public void The_table_list_opens_with_exactly_the_missing_tables_selected()
        {
            List<TxTable> masters = AppStartup.Teigi.Tables.Where(t => t.TableKind == TTableKind.Master && t.TableType == TTableType.Table).Take(2).ToList();
            TxTable missing = masters[0], existing = masters[1];
            if (missing.IsCreated) missing.Drop();
            if (!existing.IsCreated) existing.Create();

            DbToolForm tool = Open();
            List<DbToolForm.TableCheckItem> list = FormWatch.Field<List<DbToolForm.TableCheckItem>>(tool, "FieldItemList");

            Assert.Contains(list, i => i.Name == missing.SchemaTable && i.Check);
            Assert.Contains(list, i => i.Name == existing.SchemaTable && i.IsExist);
            Assert.All(list, i => Assert.NotEqual(i.IsExist, i.Check));
        }

        // Repair mode and a partial rebuild are chosen by ticking rows of the table list (#3909).
        [Fact]
        public void A_row_of_the_table_list_can_be_ticked()
        {
            DbToolForm tool = Open();
            DataGridView grid = FormWatch.Field<DataGridView>(tool, "CreateGrid");
            DbToolForm.TableCheckItem item = (DbToolForm.TableCheckItem)grid.Rows[0].DataBoundItem;
            bool was = item.Check;
            grid.CurrentCell = grid[0, 0];
            Assert.True(grid.BeginEdit(false));
            ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = !was;
            grid.EndEdit();
            Assert.Equal(!was, item.Check);
        }

        // Rebuilding the management table (XMNGE) drops the log counter row (LOGINFO/LOGKEY) that
        // each log write counts up; the rebuild leaves it again, as a program's start makes it.
        [Fact]
        public void A_rebuild_of_the_management_table_leaves_the_log_counter_row()
        {
            DbToolForm tool = Open();
            watch.Dispose();
            foreach (DbToolForm.TableCheckItem item in FormWatch.Field<List<DbToolForm.TableCheckItem>>(tool, "FieldItemList"))
            {
                item.Check = item.Name == AppStartup.MngeTbl;
            }
            FormWatch.AnsweringYes(() => FormWatch.Field<ToolStripItem>(tool, "CreateSaveButton").PerformClick());
            Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from " + AppStartup.MngeTbl + " where SECTION={0} and ENTRY={1}", "LOGINFO", "LOGKEY"));
        }

        [Fact]
        public void The_SQL_box_runs_its_script_and_shows_the_answer()
        {
            DbToolForm tool = Open();
            FormWatch.Field<Control>(tool, "MngScriptBox").Text = "select 6*7";
            FormWatch.Field<ToolStripItem>(tool, "CheckTablesButton").PerformClick();
            Assert.Equal("42", FormWatch.Field<Control>(tool, "MngOutputBox").Text);
            Assert.Empty(watch.Shown);
        }
    }
}
