using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlneNix;
using Suite.Tests.AlneNix;
using Suite.Tests.DbTool;
using TxServiceTool40;
using Xunit;

namespace Suite.Tests.Service
{
    // The settings tool's tabs on the test database. The Service tab goes through the service
    // manager stand-in (stubs/ServiceManager): the service is installed from the tool's folder,
    // runs under mono-service as its own process, and its status is read from that process.
    [Collection("database")]
    public class ServiceTabTests
    {
        private readonly NewDatabase database;

        public ServiceTabTests(NewDatabase database)
        {
            this.database = database;
        }

        private static void Click(ServiceSettingForm tool, string item)
        {
            FormWatch.Field<ToolStripItem>(tool, item).PerformClick();
        }

        private static string Status(ServiceSettingForm tool)
        {
            return FormWatch.Field<Control>(tool, "EditStatus").Text.Trim();
        }

        private static string Footer(ServiceSettingForm tool)
        {
            return FormWatch.Field<ToolStripItem>(tool, "flText").Text;
        }

        [Fact]
        public void The_Service_tab_installs_the_service_shows_its_status_starts_and_stops_it()
        {
            string iam = AppGlobals.Iam;
            string started = "select count(*) from " + AppStartup.MngeTbl + " where SECTION={0} and TEXTVAL like {1}";
            using (FormWatch watch = new FormWatch())
            using (ServiceSettingForm tool = new ServiceSettingForm())
            {
                // The tool looks for the service beside its own exe, here the test runner.
                typeof(ServiceSettingForm).GetField("serviceExePath", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(tool, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TxService41.exe"));
                // The tool's first connect opens its own store too; here the start already ran, so
                // EnsureConnection skips it (else Start's read leaves a kept error in AppStartup.Err).
                FormWatch.Field<SettingStore>(tool, "manageLib").SetOpenConnection(AppGlobals.FF.DataConn);
                try
                {
                    Click(tool, "MenuInstall");
                    Assert.Equal("#32282", Status(tool));
                    Click(tool, "MenuStatus");
                    Assert.Equal("#32269", Status(tool));

                    Click(tool, "MenuStart");
                    Assert.Equal("#32252", Status(tool));
                    Assert.Equal("#32266", Footer(tool));
                    // The service process started on the tool's config: it logs its start there.
                    for (int i = 0; i < 120 && AppStartup.LedgerDb.GetIntParams(started, "LOG", "%mono-service.exe%") == 0; i++)
                    {
                        Thread.Sleep(500);
                    }
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams(started, "LOG", "%mono-service.exe%"));

                    Click(tool, "MenuStop");
                    Assert.Equal("#32257", Status(tool));
                    Assert.Equal("#32269", Footer(tool));
                    Assert.Empty(watch.Shown);
                }
                finally
                {
                    Click(tool, "MenuUninstall");
                    AppGlobals.Iam = iam;
                }
                Assert.Equal("#32285", Status(tool));
            }
        }

        [Fact]
        public void A_seat_the_client_took_is_listed_on_the_User_tab_and_cleared_when_ticked()
        {
            string iam = AppGlobals.Iam, user = AppGlobals.MyUserID;
            string seat = "select count(*) from " + AppStartup.MngeTbl + " where SECTION={0} and " + AppStartup.LedgerDb.SQL.Cast("TEXTVAL", true) + "={1}";
            try
            {
                // The client's start: this process serves the licence, which lays out the seats
                // (on its first pass in a process, so here again), and the login takes one.
                LicenseManager.MakeInstance(ApplicationRole.Tx, "");
                LicenseManager.ServerManager.SetClientByKey();
                LicenseManager.ClientManager.LogIn("ADMIN", "ADMIN");
                LicenseManager.ClientManager.StopTimer();
                LicenseManager.ServerManager.StopTimer();
                // Seats are kept encrypted with the session key that the start read.
                string client = LicenseManager.ToEncrypt("CLIENT", true, true), admin = LicenseManager.ToEncrypt("ADMIN", true, true);
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams(seat, client, admin));

                using (FormWatch watch = new FormWatch())
                using (ServiceSettingForm tool = new ServiceSettingForm())
                {
                    TabControl tabs = FormWatch.Field<TabControl>(tool, "TabMain");
                    _ = tabs.Handle;
                    tabs.SelectedTab = FormWatch.Field<TabPage>(tool, "TabUser");
                    FormWatch.Field<ToolStripItem>(tool, "BtnUser").PerformClick();
                    DataGridView grid = FormWatch.Field<DataGridView>(tool, "GridUser");
                    ProgressCounterForm counter = AppStartup.Counter;
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => "ADMIN".Equals(r.Cells[2].FormattedValue));
                    Assert.Equal("Client", row.Cells[1].Value);
                    // Painting the rows reads through the connection the start made: no new start.
                    Assert.Same(counter, AppStartup.Counter);

                    row.Cells[5].Value = true;
                    // The confirmation, answered Yes by the tool's own auto mode.
                    AppGlobals.AutoTask.Start();
                    try
                    {
                        FormWatch.Field<ToolStripItem>(tool, "BtnClear").PerformClick();
                    }
                    finally
                    {
                        AppGlobals.AutoTask.End();
                    }
                    Assert.Empty(watch.Shown);
                }
                Assert.Equal(0, AppStartup.LedgerDb.GetIntParams(seat, client, admin));
            }
            finally
            {
                AppGlobals.Iam = iam;
                AppGlobals.MyUserID = user;
            }
        }

        // Creating the system tables drops XMNGE, and with it the log counter row that each log
        // write counts up (LogWrite_Static); the tool writes it again, so the logs of a service
        // that goes on running keep their numbers.
        [Fact]
        public void After_the_tools_create_tables_each_log_gets_the_next_number()
        {
            string iam = AppGlobals.Iam;
            string log = "select count(*) from " + AppStartup.MngeTbl + " where SECTION={0}";
            try
            {
                using (ServiceSettingForm tool = new ServiceSettingForm())
                {
                    // The licence manager that logs, as the tool's Log tab or the service makes it.
                    LicenseManager.MakeInstance(ApplicationRole.SettingTool, "");
                    FormWatch.AnsweringYes(() => FormWatch.Field<ToolStripItem>(tool, "BtnCreateTable").PerformClick());
                }
                AppGlobals.Iam = AppGlobals.cService;
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, "one");
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, "two");

                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams(log, "LOG"));
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select INTVAL from " + AppStartup.MngeTbl + " where SECTION={0} and ENTRY={1}", "LOGINFO", "LOGKEY"));
            }
            finally
            {
                AppGlobals.Iam = iam;
            }
        }

        // The Log tab: the retention is stored in the log counter row, which keeps the log level,
        // and two selected log rows are deleted.
        [Fact]
        public void The_Log_tab_keeps_the_level_with_the_retention_and_deletes_the_selected_rows()
        {
            string iam = AppGlobals.Iam;
            string row = "select count(*) from " + AppStartup.MngeTbl + " where SECTION={0} and " + AppStartup.LedgerDb.SQL.Cast("TEXTVAL", true) + "={1}";
            try
            {
                using (FormWatch watch = new FormWatch())
                using (ServiceSettingForm tool = new ServiceSettingForm())
                {
                    TabControl tabs = FormWatch.Field<TabControl>(tool, "TabMain");
                    _ = tabs.Handle;
                    tabs.SelectedTab = FormWatch.Field<TabPage>(tool, "TabLog");
                    LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, "first");
                    LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, "second");
                    FormWatch.Field<ToolStripItem>(tool, "EditLogLevel").Text = "1";
                    FormWatch.Field<ToolStripItem>(tool, "BtnLogLevel").PerformClick();

                    // The retention asked, answered with its default by the tool's auto mode.
                    AppGlobals.AutoTask.Start();
                    try
                    {
                        FormWatch.Field<ToolStripItem>(tool, "BtnLogKikan").PerformClick();
                    }
                    finally
                    {
                        AppGlobals.AutoTask.End();
                    }
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams(row, "LOGINFO", "1"));

                    DataGridView grid = FormWatch.Field<DataGridView>(tool, "GridLog");
                    foreach (DataGridViewRow logRow in grid.Rows)
                    {
                        logRow.Selected = "first".Equals(logRow.Cells[3].Value) || "second".Equals(logRow.Cells[3].Value);
                    }
                    FormWatch.Field<ToolStripItem>(tool, "DDBtnDelSelected").PerformClick();
                    Assert.Empty(watch.Shown);
                }
                Assert.Equal(0, AppStartup.LedgerDb.GetIntParams(row, "LOG", "first"));
                Assert.Equal(0, AppStartup.LedgerDb.GetIntParams(row, "LOG", "second"));
            }
            finally
            {
                AppGlobals.Iam = iam;
            }
        }
    }
}
