using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // System viewers and grids that showed nothing, or took no tick or typed value, under Mono,
    // each through its screen as the menu opens it.
    [Collection("database")]
    public class ViewerGridTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        // Table viewer (fcTableVw): a table picked and opened shows its rows in the grid.
        [Fact]
        public void The_table_viewer_shows_the_rows_of_the_table_it_opens()
        {
            MaintenanceJobsTests.Run(() =>
            {
                TableViewForm screen = (TableViewForm)SharedState.Vocabulary.FormShow(TableViewForm.FormType, null, "", AppStartup.FileLib.fcTableVw, null);
                screen.CBoxTestTbl.Text = "XCALE";
                screen.BtnOpenTbl.PerformClick();
                Assert.True(screen.MainDh.Grid.Visible);
                Assert.Equal(AppStartup.LedgerDb.GetIntParams("select count(*) from XCALE where 1={0}", 1), screen.MainDh.Grid.Rows.Count);
            });
        }

        // Log viewer (fcXLogVw): it opens on today's journal rows, in its grid.
        [Fact]
        public void The_log_viewer_lists_todays_journal_rows()
        {
            MaintenanceJobsTests.Run(() =>
            {
                LogViewForm screen = (LogViewForm)SharedState.Vocabulary.FormShow(LogViewForm.ViewType, null, "", AppStartup.FileLib.fcXLogVw, null);
                Assert.True(screen.MainDh.Grid.Visible);
                Assert.NotEqual(0, screen.MainDh.Grid.Rows.Count);
            });
        }
    }
}
