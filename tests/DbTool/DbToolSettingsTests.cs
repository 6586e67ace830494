using System.IO;
using System.Linq;
using Inventory;
using System.Windows.Forms;
using AlneNix;
using RaldaVel0;
using Suite.Tests.AlneNix;
using Xunit;

namespace Suite.Tests.DbTool
{
    // The DB tool's settings jobs, each through the window as Main opens it on a config file of
    // the test's own (Load reads "<folder of the current config>\Tx41.Cfg").
    [Collection("database")]
    public class DbToolSettingsTests : System.IDisposable
    {
        private readonly NewDatabase database;
        private readonly FormWatch watch = new FormWatch();
        private DbToolForm window;

        public DbToolSettingsTests(NewDatabase database)
        {
            this.database = database;
        }

        public void Dispose()
        {
            window?.Dispose();
            watch.Dispose();
            new AppStartup(0, database.ConfigPath);
        }

        // Writes the tool's Tx41.Cfg from the test database's config, changed by edit.
        private void WriteToolConfig(System.Action<ServiceConfig> edit)
        {
            string toolConfig = Path.Combine(database.Server.Folder, "Tx41.Cfg");
            AppStartup.Config.Load(database.ConfigPath, null);
            edit(AppStartup.Config);
            AppStartup.Config.ConfigFilePath = toolConfig;
            AppStartup.Config.Save();
        }

        private DbToolForm Open()
        {
            window = new DbToolForm();
            window.Show();
            Application.DoEvents();
            Assert.False(window.IsDisposed);
            Assert.Empty(watch.Shown);
            return window;
        }

        [Fact]
        public void The_tool_starts_with_a_saved_management_connection()
        {
            WriteToolConfig(c =>
            {
                c.UseManageConn = true;
                c.MngeConn.Server = c.DataConn.Server;
                c.MngeConn.Database = "TxMnge41";
                c.MngeConn.User = c.DataConn.User;
                c.MngeConn.Password = c.DataConn.Password;
                c.MngeConn.Schema = c.DataConn.Schema;
            });
            // The management database gets its system tables as the tool's management tab makes them.
            new AppStartup(4, AppStartup.Config.ConfigFilePath);
            foreach (string table in new[] { "XCONT", "XMNGE", "XDICT" })
            {
                if (!AppStartup.Teigi.GetTable(table).IsCreated) AppStartup.Teigi.GetTable(table).Create();
            }
            DbToolForm tool = Open();
            Assert.True(AppStartup.Config.UseManageConn && AppStartup.Network.IsReadyMnge);
            Assert.Equal("TxMnge41", AppStartup.Config.MngeConn.Database);
            Assert.True(FormWatch.Field<TabPage>(tool, "CreateTab").Enabled);
        }

        // The environment tab's digits list (#38486) shows the digit settings of the definitions;
        // a value entered in a row and saved with the tab's save button is what a restart reads.
        [Fact]
        public void A_settings_grid_fills_from_the_definitions_and_its_save_is_read_back()
        {
            WriteToolConfig(c => { });
            DbToolForm tool = Open();
            tool.TabContDB.SelectedTab = FormWatch.Field<TabPage>(tool, "TabPageOptions");
            Application.DoEvents();
            FormWatch.Field<ToolStripButton>(tool, "MojiKetaButton").PerformClick();
            SettingGrid grid = tool.Grid;
            Assert.Empty(watch.Shown);
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as ConfigItem)?.Name == "CodeLen");

            grid.CurrentCell = row.Cells[grid.ValCol];
            grid.BeginEdit(false);
            ((ComboBox)grid.EditingControl).Text = "25";
            grid.EndEdit();
            // Leaving the cell puts the typed value in its list; the grid counts a row as changed
            // when a value is chosen in that list.
            grid.BeginEdit(false);
            ComboBox list = (ComboBox)grid.EditingControl;
            list.SelectedIndex = list.Items.IndexOf(AppGlobals.cMiteigi);
            list.SelectedIndex = list.Items.IndexOf("25");
            grid.EndEdit();
            FormWatch.Field<ToolStripButton>(tool, "CheckOtherButton").PerformClick();
            Assert.Empty(watch.Shown);

            new AppStartup(0, database.ConfigPath);
            Assert.Equal(25, AppStartup.Pipeline.CodeLen.IntVal);
            AppStartup.Pipeline.CodeLen.Delete("ALL");
        }

        // The UI language list on the first tab: a choice asks whether the language goes into the
        // config (#36126), saves the config and says so (#35290).
        [Fact]
        public void Choosing_a_UI_language_runs_its_save()
        {
            WriteToolConfig(c => { });
            DbToolForm tool = Open();
            FormWatch.Field<DbTypeComboBox>(tool, "FieldTypeCombo").ComboCbx0.SelectedItem = "English";
            Application.DoEvents();
            Assert.Equal(2, watch.Shown.Count);
            Assert.EndsWith("#35290", watch.Shown[1]);
        }

        // A whole-number combo with only a lower limit takes a value above that limit (before:
        // refused as more than 0).
        [Fact]
        public void A_whole_number_combo_with_only_a_lower_limit_takes_a_value_above_it()
        {
            DbTypeComboBox box = new DbTypeComboBox { _FieldType = AppGlobals.TFieldType.ftInteger, _Min = 5 };
            box._StrVal = "10";
            Assert.True(box.CheckVal());
            Assert.Empty(watch.Shown);
        }

        // The secondary connection's tab (#32225): what its boxes hold reaches the connect that
        // its test button (#4116) runs; a server that does not answer gets the connect's failure
        // message (#31744).
        [Fact]
        public void The_secondary_connection_test_connects_with_what_its_tab_stored()
        {
            WriteToolConfig(c => { });
            DbToolForm tool = Open();
            tool.TabContDB.SelectedTab = tool.TabPageFuku;
            Application.DoEvents();
            FormWatch.Field<LabeledEditControl>(tool, "FukuUserBox")._StrVal = "TxFuku41";
            FormWatch.Field<LabeledEditControl>(tool, "FukuPasswordBox")._StrVal = "dbo";
            FormWatch.Field<LabeledEditControl>(tool, "FukuSchemaBox")._StrVal = "sa";
            AppStartup.Network.ServerFuku = "localhost,1";
            FormWatch.Field<ToolStripItem>(tool, "FukuSaveButton").PerformClick();
            Application.DoEvents();
            Assert.Equal("TxFuku41", AppStartup.ClientDb.GetTxtPP("Database", "DatabaseFuku", "NONE", "", AppGlobals.AttribType.pub));
            Assert.StartsWith("#31744", Assert.Single(watch.Shown));
        }

        // The secondary and FMRP connections' type and authentication, as their tabs store them,
        // are what the connect that tests them opens with (here Oracle ODP, Windows authentication).
        [Fact]
        public void The_secondary_and_FMRP_connections_type_and_authentication_reach_their_connect()
        {
            AppSettings settings = AppStartup.Network;
            settings.ServerFuku = "localhost";
            settings.DatabaseFuku = "TxFuku41";
            settings.SchemaFuku = "dbo";
            settings.DBTypeFuku = TDBConnType.OracleODPType;
            settings.ServerFMRP = "localhost,1";
            settings.DatabaseFMRP = "TxFMRP41";
            settings.SchemaFMRP = "dbo";
            settings.DBAuthFMRP = TDBAuth.WindowsAuth;
            try
            {
                InventoryCalculator fuku = new InventoryCalculator("tmp");
                Assert.False(fuku.ConnectDB("Fuku", ""));
                Assert.IsType<Oracle.ManagedDataAccess.Client.OracleConnection>(fuku.OOPdce);
                InventoryCalculator fmrp = new InventoryCalculator("tmp");
                Assert.False(fmrp.ConnectDB("FMRP", ""));
                Assert.True(new System.Data.SqlClient.SqlConnectionStringBuilder(fmrp.OOPdce.ConnectionString).IntegratedSecurity);
            }
            finally
            {
                settings.DBTypeFuku = TDBConnType.MSSQLType;
                settings.DBAuthFMRP = TDBAuth.DBServerAuth;
            }
        }

        // The views list (#34558) shows the view settings of the definitions, among them the
        // work-in-process ones, stored where the client's version update keeps them.
        [Fact]
        public void The_views_list_shows_the_view_settings()
        {
            WriteToolConfig(c => { });
            DbToolForm tool = Open();
            tool.TabContDB.SelectedTab = FormWatch.Field<TabPage>(tool, "TabPageOptions");
            Application.DoEvents();
            FormWatch.Field<ToolStripButton>(tool, "MngeRefreshButton").PerformClick();
            Assert.Empty(watch.Shown);
            Assert.Contains(tool.Grid.Rows.Cast<DataGridViewRow>(), r => (r.Tag as ConfigItem)?.Name == "SikaJituKubu");
        }

        // At a first start (no settings made yet) with a Tx41.Cfg that can't be read, the tool
        // shows the missing-config message and goes on with its connection tab, where a server can
        // be entered and saved.
        [Fact]
        public void The_tool_goes_on_with_its_connection_tab_after_the_missing_config_message()
        {
            File.WriteAllText(Path.Combine(database.Server.Folder, "Tx41.Cfg"), "not a config");
            ConfigManager settings = AppStartup.Network.PP;
            AppStartup.Network.PP = null;
            AppStartup.Network.IsReady = AppStartup.Network.IsReadyMnge = false;
            try
            {
                window = new DbToolForm();
                window.Show();
                Application.DoEvents();
                Assert.False(window.IsDisposed);
                Assert.Contains("#31225", Assert.Single(watch.Shown));
                Assert.True(FormWatch.Field<TabPage>(window, "TabPageDbConn").Enabled);
                Assert.False(window.TabPageFuku.Enabled);
            }
            finally
            {
                AppStartup.Network.PP = settings;
                AppStartup.Err.Clear();
            }
        }

        // The tool's Load starts the library with mode 1; a config that can't be read (here not a
        // gzip file) gets the missing-config message at a program's start, before any settings
        // exist, instead of an exception from the message's own log check.
        [Fact]
        public void A_config_that_cannot_be_read_gets_the_missing_config_message()
        {
            string path = Path.Combine(database.Server.Folder, "Broken.cfg");
            File.WriteAllText(path, "not a config");
            ConfigManager settings = AppStartup.Network.PP;
            AppStartup.Network.PP = null;
            new AppStartup(1, path);
            // A program stops there; the next tests go on with the settings and no kept error.
            AppStartup.Network.PP = settings;
            AppStartup.Err.Clear();
            Assert.Contains("#31225", Assert.Single(watch.Shown));
        }
    }
}
