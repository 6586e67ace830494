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
    }
}
