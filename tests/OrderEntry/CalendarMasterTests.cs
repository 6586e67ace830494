using System;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Every data-entry screen first checks the calendar (FormManager.CaleCheck); on a new database
    // the calendar master makes it: opened as CaleCheck opens it, it finds no calendar and shows
    // its make panel, and its make button builds the months around today.
    [Collection("database")]
    public class CalendarMasterTests
    {
        [Fact]
        public void The_calendar_the_calendar_master_makes_on_a_new_database_passes_CaleCheck()
        {
            // What the calendar, the schedule calendar and the screen read (the DB tool creates them).
            foreach (string table in new[] { "XCALE", "XSEIK", "XSECT", "XEFLD", "XJRNL", "XHEAD", "XSLIP", "XSEIB" })
            {
                if (!AppStartup.Teigi.GetTable(table).IsCreated) AppStartup.Teigi.GetTable(table).Create();
            }
            AppStartup.LedgerDb.ExeSQL("delete from " + AppStartup.CaleTbl);
            new Bootstrapper();
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags(); // as Launcher.Main does after login
            AppStartup.ClientDb.SetDefTime();   // and the main window's Load: today's date
            AppStartup.LedgerDb.TodaySet("");
            AppStartup.LedgerDb.InitializeFldDefVal(); // the plan horizon (Maxb)
            FormManager forms = SharedState.Vocabulary;
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            try
            {
                Assert.False(forms.CaleCheck(false));
                CaleMakeForm master = CaleMakeForm.Instance;
                Assert.NotNull(master);
                master.Show();
                Application.DoEvents();
                TransactionPanel makePanel = (TransactionPanel)typeof(CaleMakeForm).GetField("editPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(master);
                Assert.True(makePanel.Visible); // no calendar yet: Shown opened the make panel
                makePanel.BtnDo.PerformClick();

                string month = AppGlobals.Today19S.Substring(0, 6);
                Assert.Equal(AppStartup.Network.CaleCnt, AppStartup.LedgerDb.GetIntParams(
                    "select count(*) from " + AppStartup.CaleTbl + " where CALENAME={0} and CALETYPE=2 and DAYN>=28 and WDAYNUM1+WDAYNUM2+WDAYNUM3>0", month));
                Assert.True(forms.CaleCheck(false));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (CaleMakeForm.Instance != null) CaleMakeForm.Instance.Dispose();
            }
        }
    }
}
