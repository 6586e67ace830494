using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using Suite.Tests.AlneNix;
using Suite.Tests.DbTool;
using TxServiceTool40;
using Xunit;

namespace Suite.Tests.Service
{
    // The settings tool's window as Main creates it.
    [Collection("database")]
    public class ServiceToolTests
    {
        private readonly NewDatabase database;

        public ServiceToolTests(NewDatabase database)
        {
            this.database = database;
        }

        // Load asks shell32 whether the user is an administrator (through the stand-in,
        // stubs/Shell32) and goes on: the service status, start mode and the hidden Mnge tab.
        [Fact]
        public void The_tools_Load_runs_through()
        {
            // The build puts libshell32.so beside the tool; xunit runs a shadow copy of the tool.
            string shadow = Path.GetDirectoryName(typeof(ServiceSettingForm).Assembly.Location);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libshell32.so"), Path.Combine(shadow, "libshell32.so"), true);
            string iam = AppGlobals.Iam;
            using (FormWatch watch = new FormWatch())
            using (ServiceSettingForm tool = new ServiceSettingForm())
            {
                try
                {
                    tool.Show();
                    Application.DoEvents();
                    Assert.Empty(watch.Shown);
                    Assert.DoesNotContain(FormWatch.Field<TabPage>(tool, "TabMnge"), FormWatch.Field<TabControl>(tool, "TabMain").TabPages.Cast<TabPage>());
                }
                finally
                {
                    AppGlobals.Iam = iam;
                }
            }
        }

        [Fact]
        public void Choosing_the_Cfg_tab_shows_the_connection_of_the_config_file()
        {
            string iam = AppGlobals.Iam;
            using (FormWatch watch = new FormWatch())
            using (ServiceSettingForm tool = new ServiceSettingForm())
            {
                try
                {
                    TabControl tabs = FormWatch.Field<TabControl>(tool, "TabMain");
                    // The tab control reports a change only once it has a window, as when shown.
                    _ = tabs.Handle;
                    tabs.SelectedTab = FormWatch.Field<TabPage>(tool, "TabCfg");

                    Assert.Empty(watch.Shown);
                    Assert.Equal("localhost," + database.Server.Port, FormWatch.Field<Control>(tool, "txtServer").Text);
                    Assert.Equal(AppGlobals.FF.DataConn.Database, FormWatch.Field<Control>(tool, "txtDatabase").Text);
                    Assert.True(FormWatch.Field<Control>(tool, "txtDatabase").Enabled);
                }
                finally
                {
                    AppGlobals.Iam = iam;
                }
            }
        }

        // Creating the system tables (BtnCreateTable, behind a confirmation) seeds an ADMIN user,
        // role and group where no admin role exists yet.
        [Fact]
        public void EnsureAdminUser_adds_the_admin_user_role_and_group_once()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            db.ExeSQL("delete from " + AppStartup.MngeTbl + " where USERID='ADMIN' or (SECTION='USERS' and ENTRY='ADMIN')");
            string iam = AppGlobals.Iam;
            using (ServiceSettingForm tool = new ServiceSettingForm())
            {
                MethodInfo ensure = typeof(ServiceSettingForm).GetMethod("EnsureAdminUser", BindingFlags.NonPublic | BindingFlags.Instance);
                ensure.Invoke(tool, null);
                ensure.Invoke(tool, null);
            }
            AppGlobals.Iam = iam;

            string count = "select count(*) from " + AppStartup.MngeTbl + " where USERID={0} and SECTION={1} and ENTRY={2}";
            Assert.Equal(1, db.GetIntParams(count, "ALL", "USERS", "ADMIN"));
            Assert.Equal(1, db.GetIntParams(count, "ADMIN", "ROLES", "MYROLENAME"));
            Assert.Equal(1, db.GetIntParams(count, "ADMIN", "GROUPS", "MYGROUPID"));
        }
    }
}
