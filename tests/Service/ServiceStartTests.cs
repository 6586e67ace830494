/*
 * Starts the Windows service class in process through a subclass with public start and stop. It
 * checks that a cfg start argument sets the configuration path, selects the service role and runs
 * the licence server timer, and that stopping turns the timer off. A second test checks how
 * GetArgs reads its arguments.
 */
using AlneNix;
using Suite.Tests.AlneNix;
using Suite.Tests.DbTool;
using TxService40;
using Xunit;

namespace Suite.Tests.Service
{
    // The service as its host runs it: OnStart with the start parameters, later OnStop.
    [Collection("database")]
    public class ServiceStartTests
    {
        /// <summary>
        /// These wrappers give the test direct calls to OnStart and OnStop.
        /// </summary>
        private sealed class HostedService : TxWindowsService
        {
            public void Start(params string[] args) { OnStart(args); }
            public void Stop() { OnStop(); }
        }

        private readonly NewDatabase database;

        public ServiceStartTests(NewDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void OnStart_connects_through_the_cfg_path_and_runs_the_licence_timer_until_OnStop()
        {
            // The identity globals are saved so the finally block can restore them after the
            // start.
            string iam = AppGlobals.Iam, user = AppGlobals.MyUserID;
            // With backslashes, as the README's start command gives it.
            string cfg = database.ConfigPath.Replace('/', '\\');
            using (FormWatch watch = new FormWatch())
            {
                try
                {
                    HostedService service = new HostedService();
                    service.Start("cfg=" + cfg);
                    // No form may open while the service starts.
                    Assert.Empty(watch.Shown);
                    Assert.Equal(cfg, AppGlobals.FF.ConfigFilePath);
                    Assert.Equal(ApplicationRole.Service, LicenseManager.CurrentRole);
                    Assert.True(LicenseManager.ServerManager.TimerServer.Enabled);

                    service.Stop();
                    Assert.False(LicenseManager.ServerManager.TimerServer.Enabled);
                }
                finally
                {
                    AppGlobals.Iam = iam;
                    AppGlobals.MyUserID = user;
                    // Rerunning the startup with the database's config path, slashes unchanged,
                    // rebuilds the shared state for later tests.
                    new AppStartup(0, database.ConfigPath);
                }
            }
        }

        [Fact]
        public void GetArgs_takes_cfg_in_any_case_and_drops_a_bare_file_name()
        {
            // The key matches in upper case too, and the unrelated argument is skipped.
            Assert.Equal(@"C:\Cfg\TxService41.cfg", ServiceConfig.GetArgs(new[] { "-x", @"CFG=C:\Cfg\TxService41.cfg" }));
            // A cfg value that is a bare file name yields an empty path.
            Assert.Equal("", ServiceConfig.GetArgs(new[] { "cfg=TxService41.cfg" }));
        }
    }
}
