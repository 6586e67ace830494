using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The client's main window (MainForm6, with the dock host MainForm2 in dock style): its view
    // styles, the screens it opens in them, and the licence timer that runs beside it.
    [Collection("database")]
    public class MainWindowTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Run(Action job)
        {
            new Bootstrapper();
            // After login: the function list and the session's rights (Launcher.JiDou).
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            foreach (string table in new[] { AppStartup.EfldTbl, AppStartup.JrnlTbl })
            {
                if (!AppStartup.Teigi.GetTable(table).IsCreated) AppStartup.Teigi.GetTable(table).Create();
            }
            AppStartup.Opt = new OptionFlags(); // as the start makes them, after the licence check
            AppStartup.ClientDb.SetDefTime();
            AppStartup.LedgerDb.TodaySet("");
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6();
            AppGlobals.AutoTask.On = true; // a message closes by itself instead of waiting
            try { job(); }
            finally
            {
                AppGlobals.AutoTask.On = false;
                AppGlobals.ViewStyle = AppGlobals.TViewStyle.FloatStyle;
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is DataEntryForm || form is BaseDockForm2 || form is MainForm2) form.Dispose();
                }
                MainForm2.Instance = null;
            }
        }

        // The Windows menu stores 0 for the MDI (dock) item and 1 for the SDI item; the start reads
        // the number into the style its switch builds, and float style keeps to its own window.
        [Fact]
        public void The_stored_view_style_selects_the_branch_and_float_style_works_without_the_dock_host()
        {
            Run(() =>
            {
                AppStartup.Pipeline.ViewStyle.Value = 0;
                Assert.Equal(0, AppStartup.Network.ViewStyle);
                Assert.Equal(AppGlobals.TViewStyle.DockStyle, AppGlobals.ViewStyle);
                AppStartup.Pipeline.ViewStyle.Value = 1;
                Assert.Equal(1, AppStartup.Network.ViewStyle);
                Assert.Equal(AppGlobals.TViewStyle.FloatStyle, AppGlobals.ViewStyle);

                // A forced stop in float style: the label stays on the main window.
                MainForm6 main = MainForm6.Instance;
                main.LblKyouseiSet(AppStartup.Network.ViewStyle, true);
                Assert.Same(main, Field<Label>(main, "LblKyousei").FindForm());

                // Cascade in float style moves the open screens in 30-pixel steps.
                Form screen = SharedState.Vocabulary.FormShow(UserAdminForm.ThisType5, null, "", AppStartup.FileLib.fcEUser, null);
                Assert.NotNull(screen);
                typeof(MainForm6).GetMethod("ArrangeWindowsAsStyled", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { Field<object>(main, "ThemeMenu"), EventArgs.Empty });
                Assert.Equal(30, screen.Left);
                Assert.Equal(30, screen.Top);
            });
        }

        // In dock style a screen opened from the menu shows as a document of the dock host.
        [Fact]
        public void In_dock_style_a_screen_opens_docked_in_the_dock_host()
        {
            Run(() =>
            {
                AppGlobals.ViewStyle = AppGlobals.TViewStyle.DockStyle;
                MainForm2.Instance = new MainForm2();
                MainForm2.Instance.Show();

                Form screen = SharedState.Vocabulary.FormShow(UserAdminForm.ThisType5, null, "", AppStartup.FileLib.fcEUser, MainForm2.Instance);

                DockContent content = Assert.IsAssignableFrom<DockContent>(screen);
                Assert.Same(MainForm2.Instance.dockPanel1, content.DockPanel);
                Assert.Equal(DockState.Document, content.DockState);
                Assert.True(content.Visible);
            });
        }

        // The user admin screen loads its own user grid: the columns it adds, the group list of
        // the group column and the ADMIN user.
        [Fact]
        public void The_user_admin_screen_loads_its_user_grid_with_the_admin_user()
        {
            Run(() =>
            {
                UserAdminForm screen = (UserAdminForm)SharedState.Vocabulary.FormShow(UserAdminForm.ThisType5, null, "", AppStartup.FileLib.fcEUser, null);

                Assert.True(screen.isLoaded);
                DataGridViewComboBoxColumn group = Assert.IsType<DataGridViewComboBoxColumn>(screen.GridUser.Columns["GROUPMEI"]);
                Assert.NotNull(group.DataSource);
                Assert.Contains(screen.bSrcUser.List.Cast<System.Data.DataRowView>(), row => (string)row["ENTRY"] == "ADMIN");
            });
        }

        // The licence timer's ticks come on the thread that started the client, through its
        // message loop, as the screens' own events do.
        [Fact]
        public void The_licence_timers_tick_runs_on_the_thread_of_the_client_windows()
        {
            Run(() =>
            {
                LicenseManager.MakeInstance(ApplicationRole.Tx, "");
                System.Timers.Timer timer = LicenseManager.ClientManager.TimerClient;
                int tickThread = 0;
                timer.Elapsed += (s, e) => tickThread = Thread.CurrentThread.ManagedThreadId;
                // The client's own tick returns at once, as it does once the client is leaving:
                // its seat checks don't wait here on rows that the other tests' screens hold.
                AppGlobals.ApplicationExitFromLicense = "test";
                try
                {
                    timer.Interval = 50;
                    timer.Enabled = true;
                    Stopwatch wait = Stopwatch.StartNew();
                    while (tickThread == 0 && wait.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
                finally
                {
                    AppGlobals.ApplicationExitFromLicense = "";
                    timer.Enabled = false;
                    LicenseManager.ServerManager.TimerServer.Enabled = false;
                }
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, tickThread);
            });
        }

        // The field definitions screen builds its field grid: the IME column, bound to the
        // definitions' IMEMode, becomes a drop-down while its list text is missing from XDICT.
        [Fact]
        public void The_field_definitions_screen_loads_its_field_grid()
        {
            Run(() =>
            {
                if (!AppStartup.Teigi.GetTable(AppStartup.EFrmTbl).IsCreated) AppStartup.Teigi.GetTable(AppStartup.EFrmTbl).Create();
                Form screen = SharedState.Vocabulary.FormShow(FieldDefinitionForm.ClassType, null, "", AppStartup.FileLib.envFields, null);

                DataGridViewComboBoxColumn ime = Assert.IsType<DataGridViewComboBoxColumn>(Field<EnhancedGrid>(screen, "fieldGrid").Columns["IMEMode"]);
                Assert.Equal("IMEMode", ime.DataPropertyName);
            });
        }

        // A macro's GRID step writes the text after "=" into the cell as it stands in the script.
        [Fact]
        public void A_macro_grid_step_writes_its_text_into_the_cell_as_written()
        {
            Run(() =>
            {
                using (Form form = new Form())
                {
                    EnhancedGrid grid = new EnhancedGrid();
                    grid.Columns.Add("NAME", "NAME");
                    grid.Rows.Add();
                    form.Controls.Add(grid);
                    form.Show();
                    typeof(MainForm6).GetMethod("ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(MainForm6.Instance, new object[] { form, grid, "GRID", "ROW:0;COL:0;=Pump a" });
                    Assert.Equal("Pump a", grid[0, 0].Value);
                }
            });
        }

        // A macro line as the recorder writes it (path_WEdt=value) keeps an underscore of its value.
        [Fact]
        public void A_macro_step_keeps_an_underscore_in_its_value()
        {
            Run(() =>
            {
                object[] parts = { "PnlHead.EditName_WEdt=A_1", null, null, null, null };
                typeof(MainForm6).GetMethod("ParseCommand", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainForm6.Instance, parts);
                Assert.Equal(new object[] { "PNLHEAD", "EDITNAME", "WEDT", "A_1" }, parts.Skip(1).ToArray());
            });
        }
    }
}
