using System;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Shop-floor results (menu family D): the completion of a work order is entered on the
    // results entry screen (InputForm, fcAInpt), which stores the result, books it against the
    // order and puts the made quantity into stock.
    [Collection("database")]
    public class PlanResultsTests
    {
        [Fact]
        public void A_completion_entered_on_the_results_entry_screen_is_stored_and_moves_the_stock()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RW01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{2},10,10,0,{3},{3},{4},{2})",
                "RW01", "RM01", "RB01", AppGlobals.Today19S, "P");
            // In-house work needs the item's time master at the making department.
            ReceiptResultsTests.Exe("delete from XJIKA where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XJIKA (CODE,VENDOR) values ({0},{1})", "RM01", "RB01");
            InputForm form = (InputForm)SharedState.Vocabulary.FormShow(InputForm.formType, null, "", AppStartup.FileLib.fcAInpt);
            try
            {
                Application.DoEvents();
                Assert.True(form.BtnNew000.Checked); // a results screen opens in new mode (AppGlobals.ActFrm)
                form.BtnAKubu_J.PerformClick();
                form.MainDh.GetSiboriData("s.PORDER='RW01'");
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                form.MainDh_g_Click(null, null);
                Assert.Equal("RW01", form.MeiSubData.POrder);
                form.MeiSubData.UnitPrice = 10m;
                form.BtnTouroku00.PerformClick();
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select sum(JITU) from XSACT where PORDER={0} and AKUBU={1}", "RW01", "J"));
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select TJITU from XSLIP where PORDER={0}", "RW01"));
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "RM01"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        [Fact]
        public void An_off_plan_receipt_entered_in_exception_mode_is_stored_and_moves_the_stock()
        {
            ReceiptResultsTests.PrepareDatabase();
            InputForm form = (InputForm)SharedState.Vocabulary.FormShow(InputForm.formType, null, "", AppStartup.FileLib.fcAInpt);
            try
            {
                Application.DoEvents();
                // An off-plan kind (T, a receipt) puts the screen in exception mode: no order, the item is typed in.
                form.BtnAKubu_T.PerformClick();
                decimal stock = AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "RM01");
                form.MeiSubData.Code = "RM01";
                form.MeiSubData.Vendor = "RB01";
                form.MeiSubData.Hokan = "RB01";
                form.MeiSubData.UnitPrice = 4m;
                string error = "";
                form.EachValidatingChk(form.MeiSubData, "JITU", 4m, ref error);
                form.BtnTouroku00.PerformClick();
                Assert.Equal(4m, AppStartup.LedgerDb.GetDcmParams("select sum(JITU) from XSACT where CODE={0} and AKUBU={1}", "RM01", "T"));
                Assert.Equal(stock + 4m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "RM01"));
            }
            finally
            {
                form.Dispose();
                ReceiptResultsTests.Exe("delete from XSACT where CODE={0} and AKUBU={1}", "RM01", "T");
                AppGlobals.AutoTask.On = false;
            }
        }
    }
}
