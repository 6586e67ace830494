using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Stored panel layouts (XEFLD) of the picking screens: a user's layout gives a panel its fields.
    // Entering picking lines needs the licence's picking option, which stays in force here.
    [Collection("database")]
    public class PickingTests
    {
        // A user's stored layout of a screen's panel (XEFLD) marks its required fields in REQUIRED
        // and its pull-down fields in GRDPULLDOWN.
        [Fact]
        public void A_stored_panel_layout_gives_the_panel_its_required_and_pull_down_fields()
        {
            ReceiptResultsTests.PrepareDatabase();
            string lang = MessageTranslator.ReadLanguage.ToUpper();
            ReceiptResultsTests.Exe("delete from XEFLD where FORM={0}", "APICK");
            ReceiptResultsTests.Exe("insert into XEFLD (USERID,LANG,FORM,DATANUM,SEQ,FIELD,REQUIRED,GRDPULLDOWN,DODISP,TABORDER) values ({0},{1},{2},0,0,{3},1,0,-1,-1),({0},{1},{2},0,1,{4},0,1,-1,-1)",
                AppGlobals.MyUserID, lang, "APICK", "CODE", "MOTO");
            try
            {
                DataHouseControl dh = new DataHouseControl(null, false, null, null, null, false, -1, null, null);
                FormFieldConfig.EachDataHouse("APick", dh, 0, true, 0, AppStartup.LedgerDb, false);
                Assert.Equal("CODE", dh.RequiredFieldStr);
                Assert.Equal("MOTO", dh.GrdPullDownStr);
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XEFLD where FORM={0}", "APICK");
                AppGlobals.AutoTask.On = false;
            }
        }
    }
}
