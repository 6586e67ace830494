using System;
using System.Reflection;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Steps of the client's start (Launcher.Main in Launcher.cs) that run without a dialog.
    [Collection("database")]
    public class ClientStartTests
    {
        private static readonly Type Launcher = typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher");

        [Fact]
        public void After_login_on_a_new_database_the_admin_session_may_open_the_menu_screens()
        {
            // Main stops at once with a message when its build date is not the library's.
            Assert.Equal(AppGlobals.cReleaseDate, Launcher.GetField("BuildDate").GetValue(null));

            new Bootstrapper();
            Assert.NotNull(SharedState.Vocabulary);
            // After login: the function list and the session's rights from the database.
            Launcher.GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });

            Assert.Equal(TKengen.ReadWrite2, AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcQZaik));
            Assert.Equal(TKengen.ReadWrite2, AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcSItem));
        }
    }
}
