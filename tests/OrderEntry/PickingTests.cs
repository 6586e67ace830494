using System;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Picking (menu family D): a picking line entered on the picking screen (PickForm, fcPPick)
    // moves a part from one location to another; its result entered on the picking results screen
    // (PickActForm, fcAPick) is stored, counted against the line and moves the stock. Both screens
    // need the picking option of the licence: the test begins behind that check, as a licensee.
    [Collection("database")]
    public class PickingTests
    {
        private static void Set(DataHouseControl dh, string field, object value)
        {
            dh.Grid.CurrentCell = dh.Grid[field, dh.Grid.CurrentRow.Index];
            dh.Grid.CurrentCell.Value = value;
        }

        private static decimal Dcm(string sql, params object[] values)
        {
            return AppStartup.LedgerDb.GetDcmParams(sql, values);
        }

        [Fact]
        public void A_picking_line_and_its_result_entered_on_the_picking_screens_are_stored_and_move_the_stock()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("update XZAIK set ZAIK=10 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RV01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN) values ({0},{1})", "RM01", "RV01");
            AppStartup.FileLib.OptHaraidasi.IsOptLicenseOK = true;
            string order = "";
            try
            {
                PickForm pick = (PickForm)SharedState.Vocabulary.FormShow(PickForm.FormType, null, "", AppStartup.FileLib.fcPPick);
                try
                {
                    Application.DoEvents();
                    pick.Dh_Add_Click(pick.MainDh.nvAdd, null);
                    order = pick.MainDh.Database.GetStr("PORDER");
                    Set(pick.MainDh, "CODE", "RM01");
                    Set(pick.MainDh, "MOTO", "RB01");
                    Set(pick.MainDh, "HOKAN", "RV01");
                    Set(pick.MainDh, "KVOL", 5m);
                    Set(pick.MainDh, "KARIVOL", 5m);
                    pick.MainDh.On_nvPut_Click(null, EventArgs.Empty);
                    Assert.Equal(5m, Dcm("select NEED from XPICK where PORDER={0}", order));
                }
                finally
                {
                    pick.Dispose();
                }

                PickActForm act = (PickActForm)SharedState.Vocabulary.FormShow(PickActForm.FormType, null, "", AppStartup.FileLib.fcAPick);
                try
                {
                    Application.DoEvents();
                    Assert.Equal(TDMode.New, act.SelectedDMode);
                    act.MainDh.GetSiboriData("p.PORDER='" + order + "'");
                    act.MainDh.Grid.Rows[0].Selected = true;
                    act.GridMainMeisaiSet_New();
                    Assert.Equal(5m, act.MeiSubData.OriginalUnitPrice); // the line's quantity to pick
                    act.MeiSubData.OriginalUnitPrice = 3m;
                    act.BtnTouroku00.PerformClick();
                }
                finally
                {
                    act.Dispose();
                }
                Assert.Equal(3m, Dcm("select sum(JITU0) from XPACT where PORDER={0}", order));
                Assert.Equal(3m, Dcm("select PACTVOL from XPICK where PORDER={0}", order));
                Assert.Equal(7m, Dcm("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB01"));
                Assert.Equal(3m, Dcm("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RV01"));
            }
            finally
            {
                AppStartup.FileLib.OptHaraidasi.IsOptLicenseOK = false;
                AppGlobals.AutoTask.On = false;
                ReceiptResultsTests.Exe("delete from XPACT where PORDER={0}", order);
                ReceiptResultsTests.Exe("delete from XPICK where PORDER={0}", order);
                ReceiptResultsTests.Exe("delete from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RV01");
                ReceiptResultsTests.Exe("update XZAIK set ZAIK=0 where CODE={0}", "RM01");
            }
        }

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
