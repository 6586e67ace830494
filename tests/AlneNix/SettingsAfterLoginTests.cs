using AlneNix;
using Xunit;

namespace Suite.Tests.AlneNix
{
    // The client reads its settings before login (as ALL) and again after LicenseClient.LogIn,
    // which resets the cached values (ResetSetAll, SetTSetVal_to_def): a value stored for the user
    // then wins over the default.
    [Collection("database")]
    public class SettingsAfterLoginTests
    {
        [Fact]
        public void A_setting_stored_for_the_user_is_read_back_after_LogIn()
        {
            string before = AppGlobals.MyUserID;
            ConfigItem item = AppStartup.Pipeline.ViewStyle; // a user's own (prv) setting
            Assert.Equal(1, AppStartup.Network.ViewStyle);   // cached at its default (float) before login
            // Stored by another session, behind this one's cache.
            Assert.True(AppStartup.ClientDb.SetInt("ADMIN", item.Section, item.Entry, "", 0, AppGlobals.AttribType.prv));
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            try
            {
                LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
                Assert.Equal(0, AppStartup.Network.ViewStyle);
            }
            finally
            {
                LicenseManager.ClientManager.LogOut();
                AppStartup.ClientDb.DelCnt("ADMIN", item.Section, item.Entry, "", AppGlobals.AttribType.prv);
                AppStartup.Network.ResetSetAll();
                AppGlobals.MyUserID = before;
            }
        }
    }
}
