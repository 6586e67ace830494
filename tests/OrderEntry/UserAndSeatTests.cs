using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The main window's session: the forced stop that its menu sets and that the next start shows.
    [Collection("database")]
    public class UserAndSeatTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // Forced stop: the menu stores the message (ALL/ENVDOUSA/ABORTMSG/TNet); the main window of
        // the next start (its Shown) shows the forced-stop label, which dock style puts on the dock
        // host.
        [Fact]
        public void A_forced_stop_set_from_the_menu_shows_its_label_at_the_next_start()
        {
            MaintenanceJobsTests.Run(() =>
            {
                MainForm6 before = MainForm6.Instance;
                MainForm2.Instance = new MainForm2();
                try
                {
                    AppStartup.Pipeline.ViewStyle.Value = 0;
                    AppGlobals.AutoTask.InqStrs = "Inq=" + MessageTranslator.TransMsg(36682) + ";mem:Stop at noon;btn:OK";
                    Field<ToolStripItem>(before, "NoticeMenu").PerformClick();

                    // The next start reads its settings anew.
                    AppStartup.Network.ResetSetAll();
                    AppStartup.Pipeline.ViewStyle.Value = 0;
                    MainForm6 next = MainForm6.Instance = new MainForm6();
                    typeof(MainForm6).GetMethod("OnShownAutoTask", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(next, new object[] { next, EventArgs.Empty });
                    Assert.Same(MainForm2.Instance, Field<Label>(next, "LblKyousei").FindForm());
                }
                finally
                {
                    MainForm6.Instance = before;
                    before.MenuStopOtherStop_Click(null, EventArgs.Empty);
                    AppStartup.Network.ResetSetAll();
                    MainForm2.Instance.Dispose();
                    MainForm2.Instance = null;
                }
            });
        }

        // A role saved as a new one (WriteRoles) takes the number after the stored roles' highest,
        // while a user's own role row (MYROLENAME) stands in the same section (before: that row's
        // name went into the numeric MAX, the database refused it and the role was not saved).
        [Fact]
        public void A_new_role_is_saved_beside_a_users_own_role_row()
        {
            MaintenanceJobsTests.Run(() =>
            {
                const string roles = "select count(*) from XMNGE where USERID='ALL' and SECTION='ROLES'";
                AppStartup.LedgerDb.ExeSQL("delete from XMNGE where USERID='RT01'");
                AppStartup.LedgerDb.ExeSQL("insert into XMNGE (USERID,SECTION,ENTRY,CKEY,STRVAL,TEXTVAL) values ('RT01','ROLES','MYROLENAME','NONE','','Admin')");
                int before = AppStartup.LedgerDb.GetIntParams(roles);
                int last = AppStartup.LedgerDb.GetIntParams("select max(cast(ENTRY as int)) from XMNGE where SECTION='ROLES' and ENTRY not in ('DEFAULTTKENGEN','MYROLENAME')");
                try
                {
                    AppStartup.FileLib.WriteRoles(0);
                    Assert.Equal(before + 1, AppStartup.LedgerDb.GetIntParams(roles));
                    Assert.Equal(AppStartup.FileLib.AllRoleList[0].Name, AppStartup.LedgerDb.GetStr("select STRVAL from XMNGE where USERID='ALL' and SECTION='ROLES' and ENTRY='" + (last + 1) + "'"));
                }
                finally
                {
                    AppStartup.LedgerDb.ExeSQL("delete from XMNGE where USERID='RT01'");
                    AppStartup.LedgerDb.ExeSQL("delete from XMNGE where USERID='ALL' and SECTION='ROLES' and ENTRY='" + (last + 1) + "'");
                }
            });
        }
    }
}
