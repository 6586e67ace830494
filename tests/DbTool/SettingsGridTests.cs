/*
 * Opens the DB tool on a config file of its own, works its grids and buttons, and checks the
 * result by reading the stored values back. Open loads the shared config from the database's path,
 * applies the test's edit, repoints the path to toolConfig and saves, so the tool starts from that
 * file. Dispose rebuilds AppStartup from the database's own path so that later tests in the
 * collection get the shared state back. FormWatch records any form shown, and an empty Shown list
 * means no message came up.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using Inventory;
using RaldaVel0;
using Suite.Tests.AlneNix;
using Xunit;

namespace Suite.Tests.DbTool
{
    // The DB tool's settings and dictionary grids and its management tab, through the window as
    // Main opens it on a config file of the test's own.
    [Collection("database")]
    public class SettingsGridTests : System.IDisposable
    {
        private readonly NewDatabase database;
        private readonly FormWatch watch = new FormWatch();
        private readonly string toolConfig;
        private DbToolForm tool;

        public SettingsGridTests(NewDatabase database)
        {
            this.database = database;
            // toolConfig sits in the test server's folder, so the tool's config saves stay apart
            // from database.ConfigPath.
            toolConfig = Path.Combine(database.Server.Folder, "Tx41.Cfg");
        }

        public void Dispose()
        {
            tool?.Dispose();
            watch.Dispose();
            new AppStartup(0, database.ConfigPath);
        }

        private DbToolForm Open(System.Action<ServiceConfig> edit)
        {
            AppStartup.Config.Load(database.ConfigPath, null);
            edit(AppStartup.Config);
            AppStartup.Config.ConfigFilePath = toolConfig;
            AppStartup.Config.Save();
            tool = new DbToolForm();
            tool.Show();
            // Pumps the message loop once so the shown form finishes loading before the check.
            Application.DoEvents();
            Assert.Empty(watch.Shown);
            return tool;
        }

        // The dark (text) pixels the grid draws in one of its cells.
        private static int TextPixels(DataGridView grid, int column, int row)
        {
            // Draws the whole grid to a bitmap and counts the pixels in the cell whose R+G+B is
            // under 200: black text at 0 counts, and a white background at 765 does not.
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            using (Bitmap picture = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(picture, new Rectangle(0, 0, grid.Width, grid.Height));
                return Enumerable.Range(cell.Left, cell.Width).SelectMany(x => Enumerable.Range(cell.Top, cell.Height).Select(y => picture.GetPixel(x, y)))
                    .Count(p => p.R + p.G + p.B < 200);
            }
        }

        // The digits list (#38486): a row's title is drawn, and a value typed into its cell and
        // left (as Tab leaves it) counts as a change that the save (#27) stores.
        [Fact]
        public void A_settings_grid_draws_its_titles_and_saves_a_typed_value()
        {
            Open(c => { });
            tool.TabContDB.SelectedTab = FormWatch.Field<TabPage>(tool, "TabPageOptions");
            Application.DoEvents();
            FormWatch.Field<ToolStripButton>(tool, "MojiKetaButton").PerformClick();
            SettingGrid grid = tool.Grid;
            // Single fails unless exactly one row carries the CodeLen item in its Tag.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as ConfigItem)?.Name == "CodeLen");
            Assert.True(TextPixels(grid, 0, row.Index) > 0);

            grid.CurrentCell = row.Cells[grid.ValCol];
            grid.BeginEdit(true);
            ((ComboBox)grid.EditingControl).Text = "26";
            grid.EndEdit();
            FormWatch.Field<ToolStripButton>(tool, "CheckOtherButton").PerformClick();
            Assert.Empty(watch.Shown);

            // Rebuilding AppStartup from the database's config rereads the setting from its store,
            // so 26 here shows the save reached it. The stored value is then deleted so later
            // tests do not start from it.
            new AppStartup(0, database.ConfigPath);
            Assert.Equal(26, AppStartup.Pipeline.CodeLen.IntVal);
            AppStartup.Pipeline.CodeLen.Delete("ALL");
        }

        // The dictionary tab's load (#35350) shows the rows of XDICT, and a second load the same rows.
        [Fact]
        public void The_dictionary_grid_shows_the_rows_its_load_reads()
        {
            TDictRc rc = new TDictRc { Lng = "TEST", DID = 7101, TxtVal = "", Chng = "" };
            Assert.True(new DictionaryDataAccess(AppStartup.LedgerDb).Insert(rc));
            try
            {
                Open(c => { });
                ToolStripButton load = FormWatch.Field<ToolStripButton>(tool, "DictDeleteButton");
                load.PerformClick();
                // The second click, with the bound count matching the table afterwards, shows that
                // a reload replaces the rows rather than adding to them.
                load.PerformClick();
                DataGridView grid = FormWatch.Field<DataGridView>(tool, "DictDetailGrid");
                int rows = AppStartup.LedgerDb.GetInt("select count(*) from XDICT");
                Assert.Equal(rows, FormWatch.Field<BindingSource>(tool, "DictBindingSource").Count);
                // The grid's blank new row is skipped, as it holds no value.
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow && "TEST".Equals(r.Cells["LNG"].Value));
            }
            finally
            {
                AppStartup.LedgerDb.ExeSQL("delete from XDICT where LNG='TEST'");
            }
        }

        // The management tab's clear (#32219), answered yes, saves the config with the box unticked.
        [Fact]
        public void Clearing_the_management_connection_saves_it_unused()
        {
            Open(c =>
            {
                c.UseManageConn = true;
                c.MngeConn.Server = c.DataConn.Server;
                c.MngeConn.Database = c.DataConn.Database;
                c.MngeConn.User = c.DataConn.User;
                c.MngeConn.Password = c.DataConn.Password;
                c.MngeConn.Schema = c.DataConn.Schema;
            });
            tool.TabContDB.SelectedTab = FormWatch.Field<TabPage>(tool, "TabPageMngConn");
            Application.DoEvents();
            // The watch is stopped before the click, whose question AnsweringYes answers.
            watch.Dispose();
            FormWatch.AnsweringYes(() => FormWatch.Field<ToolStripItem>(tool, "MngeRunButton").PerformClick());

            // A fresh ServiceConfig loaded from toolConfig checks what was written to the file,
            // not the tool's object in memory.
            ServiceConfig saved = new ServiceConfig();
            saved.Load(toolConfig, null);
            Assert.False(saved.UseManageConn);
        }
    }
}
