using System;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Sales (menu family E): a customer's order is entered on the customer order screen
    // (ReceOrderForm) as the menu opens it, by the user the client logs in as: a line without its
    // required delivery date is refused, and each new line takes the next branch when saved.
    [Collection("database")]
    public class SalesOrderTests
    {
        [Fact]
        public void A_customer_order_entered_on_the_order_screen_is_stored_line_by_line()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU) values (901,{0},{1},{2},1200,10,1)", "RM01", "000000011", "999999991");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO01");
            // The screen's option (orders) is bought under the licence the client logs in to.
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true; // messages close by themselves
            ReceOrderForm screen = (ReceOrderForm)SharedState.Vocabulary.FormShow(ReceOrderForm.FormType, null, "", AppStartup.FileLib.fcJRece, null);
            try
            {
                Assert.NotNull(screen);
                Application.DoEvents();
                int refusals = AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%");
                screen.EditSOrder._StrVal = "SO01"; // the order number in the header: each line added takes it
                foreach (decimal quantity in new[] { 5m, 7m })
                {
                    screen.BtnAdd00.PerformClick();
                    screen.MainDh.Grid.SetGrid("CUST", "SC01");
                    screen.MainDh.Grid.SetGrid("NOUBA", "SC01");
                    screen.MainDh.Grid.SetGrid("CODE", "RM01");
                    screen.MainDh.Grid.SetGrid("HOKAN", "RB01");
                    screen.MainDh.Grid.SetGrid("CDATE", AppGlobals.Today19S);
                    screen.MainDh.Grid.SetGrid("KVOL", quantity);
                    if (quantity == 5m)
                    {
                        screen.BtnTouroku00.PerformClick(); // no delivery date (HDATE) yet
                        Assert.Equal(0, AppStartup.LedgerDb.GetIntParams("select count(*) from XRECE where SORDER={0}", "SO01"));
                        Assert.Equal(refusals + 1, AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%"));
                    }
                    screen.MainDh.Grid.SetGrid("HDATE", AppGlobals.Today19S);
                    screen.BtnTouroku00.PerformClick();
                }
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(distinct SEDA) from XRECE where SORDER={0} and CUST={1} and CODE={2}", "SO01", "SC01", "RM01"));
                Assert.Equal(12m, AppStartup.LedgerDb.GetDcmParams("select sum(KVOL) from XRECE where SORDER={0}", "SO01"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null; // the next tests start with no licence client, as the others expect
            }
        }
    }
}
