/*
 * Drives the service order screen through its buttons and handlers against rows the tests insert,
 * which Clean removes before and after each test. The first test saves two orders. The first is
 * refused once for lacking a customer and contact, and the second carries a date that goes through
 * the screen's own cell parsing. It then lists both, clicks the reservation button and opens the
 * reservation screen. The second test checks the parent codes on reservations issued for a child
 * part's spare parts. Both tests log in and switch on new services and automatic answers, and undo
 * these in finally blocks.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Service (menu family G): with new services allowed, service orders are entered on the service
    // order screen (ServiceOrderForm) as the menu opens it: one without its customer and contact is
    // refused, and kept by a No to the refusal's question whether to drop it; its reservation
    // button issues the spare parts' reservations, whose arrangement date (HDATE) is a whole date,
    // and the reservation screen (ReservationForm) lists them with the service's customer, which
    // a provisional order takes.
    [Collection("database")]
    public class ServiceOrderTests
    {
        [Fact]
        public void Service_orders_entered_on_the_service_screen_are_stored_and_issue_their_reservations()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            // Cleaning first removes rows an earlier failed run may have left, which would skew
            // the counts below.
            Clean();
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "VC01", "Customer");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME) values ({0},{1})", "VI01", "Unit");
            // Spare part VP01 hangs under head VI01, the code each order is given, so each saved
            // service yields one reservation for it.
            ReceiptResultsTests.Exe("insert into XSPRT (CODE,NEWCODE,OYA,TAIYOU,TEHAILEAD,PRICE,HPRICE,TAXRATE) values ({0},{1},{2},1,1,100,120,10)", "VP01", "", "VI01");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            // JiDou is non-public and static, so it is looked up by name on the OrderEntry
            // assembly and invoked through reflection with true.
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Network.CanMakeNewSrvc = true; // the setting that shows the screen's add and save buttons
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            ServiceOrderForm screen = null;
            ReservationForm reservations = null;
            try
            {
                screen = (ServiceOrderForm)SharedState.Vocabulary.FormShow(ServiceOrderForm.FormType, null, "", AppStartup.FileLib.fcVSrvc, null);
                Application.DoEvents();
                // This is the count of refusal journal entries before the loop; the check after
                // the refusal expects exactly one more.
                int refusals = AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%");
                foreach (string order in new[] { "VS01", "VS02" })
                {
                    // Each pass adds a fresh row and fills its order key and head code before any
                    // save.
                    screen.BtnAdd00.PerformClick();
                    screen.MainDh.Grid.SetGrid("SORDER", order);
                    screen.MainDh.Grid.SetGrid("CODE", "VI01");
                    if (order == "VS01")
                    {
                        AppGlobals.AutoTask.Btn = "No"; // the refusal asks whether to drop the order (#28266): kept
                        screen.BtnTouroku00.PerformClick(); // no customer nor contact yet
                        Assert.Equal("", AppGlobals.AutoTask.Btn); // answered there, not left for a later dialog
                        // The refused order is not stored.
                        Assert.Equal(0, AppStartup.LedgerDb.GetIntParams("select count(*) from XSRVC where SORDER={0}", order));
                        Assert.Equal(refusals + 1, AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%"));
                    }
                    // VS01 now gets the customer, contact and NOUBA it lacked, so the save at the
                    // end of the pass stores it.
                    screen.MainDh.Grid.SetGrid("CUST", "VC01");
                    screen.MainDh.Grid.SetGrid("CNTCT", "VC01");
                    screen.MainDh.Grid.SetGrid("NOUBA", "VC01");
                    if (order == "VS02") // its date typed as the screen shows it, parsed as the grid hands it on
                    {
                        // The arguments carry the grid's current row, the FDATE column and today's
                        // date in display form as a string. Whatever On_CellParsing leaves in
                        // their Value is what SetGrid writes into the cell.
                        var typed = new DataGridViewCellParsingEventArgs(screen.MainDh.Grid.CurrentRow.Index, screen.MainDh.Grid.Columns["FDATE"].Index, AppStartup.Ui.ShowDateFormat(AppGlobals.Today19S), typeof(string), null);
                        screen.On_CellParsing(screen.MainDh.Grid, typed);
                        screen.MainDh.Grid.SetGrid("FDATE", typed.Value);
                    }
                    screen.BtnTouroku00.PerformClick();
                }
                // Counting distinct SID shows that the two orders were stored as separate
                // services, both under VC01.
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(distinct SID) from XSRVC where SORDER in ({0},{1}) and CUST={2}", "VS01", "VS02", "VC01"));
                // VS02's stored date equals Today19S, so the display form came back through the
                // parser as the stored form.
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XSRVC where SORDER={0} and FDATE={1}", "VS02", AppGlobals.Today19S));

                screen.MainDh.BtnAll.PerformClick(); // the list button, as the user lists them
                Assert.Equal(2, screen.MainData.Table.Rows.Count);
                ((ToolStripItem)typeof(ServiceOrderForm).GetField("BtnRsrv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen)).PerformClick();
                // BtnRsrv is a private field, read through reflection and clicked. One reservation
                // per listed service gives two rows for VP01 under VI01.
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(*) from XRSRV where CODE={0} and OYA={1}", "VP01", "VI01"));

                reservations = (ReservationForm)SharedState.Vocabulary.FormShow(ReservationForm.FormType, null, "", AppStartup.FileLib.fcVRsrv, null);
                // DoEvents lets the newly shown screen process its pending messages before its
                // list button is clicked.
                Application.DoEvents();
                reservations.MainDh.BtnAll.PerformClick();
                Assert.Equal(2, reservations.MainData.Table.Rows.Count);
                // The reservation data carries the customer entered on the services.
                Assert.Equal("VC01", reservations.MainData.Cust);
                // The arrangement date is checked both by length and by IsInCale, so a longer
                // value, such as one with a time appended, fails here.
                Assert.Equal(9, reservations.MainData.HDate.Length);
                Assert.True(AppStartup.Ui.IsInCale(reservations.MainData.HDate));
            }
            finally
            {
                // Settings, screens and login are undone even when an assertion fails. The
                // client's timer is stopped before the manager is dropped to null, so the next
                // test's MakeInstance starts without them.
                AppGlobals.AutoTask.On = false;
                AppGlobals.AutoTask.Btn = "";
                AppStartup.Network.CanMakeNewSrvc = false;
                if (reservations != null) reservations.Dispose();
                if (screen != null) screen.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
                Clean();
            }
        }

        // A part whose child part has two spare parts of its own: both reservations the button
        // issues for the child name the part it hangs under as their parent code (OYACODE).
        [Fact]
        public void The_reservations_of_a_childs_spare_parts_all_name_the_childs_parent()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            Clean();
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "VC01", "Customer");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME) values ({0},{1})", "VI01", "Unit");
            // The child head VI02 carries RB01 as its main section, and its item row uses the same
            // code.
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "VI02", "Child", "RB01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,HOKAN) values ({0},{1},{1})", "VI02", "RB01");
            // This parts structure row puts VI02 under VI01 as its child.
            ReceiptResultsTests.Exe("insert into XPRTS (CODE,BUMO,KCODE,KEDA,SIYOU) values ({0},{1},{2},1,1)", "VI01", "RB01", "VI02");
            // Both spare parts, VP02 and VP03, hang under the child VI02 and not under the ordered
            // head VI01.
            ReceiptResultsTests.Exe("insert into XSPRT (CODE,NEWCODE,OYA,TAIYOU,TEHAILEAD,PRICE,HPRICE,TAXRATE) values ({0},{2},{3},1,1,100,120,10),({1},{2},{3},1,1,100,120,10)", "VP02", "VP03", "", "VI02");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Network.CanMakeNewSrvc = true;
            AppGlobals.AutoTask.On = true;
            ServiceOrderForm screen = null;
            try
            {
                screen = (ServiceOrderForm)SharedState.Vocabulary.FormShow(ServiceOrderForm.FormType, null, "", AppStartup.FileLib.fcVSrvc, null);
                Application.DoEvents();
                screen.BtnAdd00.PerformClick();
                screen.MainDh.Grid.SetGrid("SORDER", "VS01");
                screen.MainDh.Grid.SetGrid("CODE", "VI01");
                screen.MainDh.Grid.SetGrid("CUST", "VC01");
                screen.MainDh.Grid.SetGrid("CNTCT", "VC01");
                screen.MainDh.Grid.SetGrid("NOUBA", "VC01");
                screen.BtnTouroku00.PerformClick();
                screen.MainDh.BtnAll.PerformClick();
                ((ToolStripItem)typeof(ServiceOrderForm).GetField("BtnRsrv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen)).PerformClick();
                // Both reservations keep the child VI02 as OYA, the head their spare parts hang
                // under.
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(*) from XRSRV where CODE in ({0},{1}) and OYA={2}", "VP02", "VP03", "VI02"));
                // OYACODE on both names VI01, the part the child hangs under.
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(*) from XRSRV where CODE in ({0},{1}) and OYACODE={2}", "VP02", "VP03", "VI01"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                AppGlobals.AutoTask.Btn = "";
                AppStartup.Network.CanMakeNewSrvc = false;
                if (screen != null) screen.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
                Clean();
            }
        }

        /// <summary>
        /// Deletes only by the fixed codes these tests insert. Reservations and services go first,
        /// then spare parts, parts structure, items, heads and finally the customer.
        /// </summary>
        private static void Clean()
        {
            ReceiptResultsTests.Exe("delete from XRSRV where CODE in ({0},{1},{2})", "VP01", "VP02", "VP03");
            ReceiptResultsTests.Exe("delete from XSRVC where SORDER in ({0},{1})", "VS01", "VS02");
            ReceiptResultsTests.Exe("delete from XSPRT where CODE in ({0},{1},{2})", "VP01", "VP02", "VP03");
            ReceiptResultsTests.Exe("delete from XPRTS where CODE={0}", "VI01");
            ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "VI02");
            ReceiptResultsTests.Exe("delete from XHEAD where CODE in ({0},{1})", "VI01", "VI02");
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "VC01");
        }
    }
}
