using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The search windows (the fcS* items) as a code box's button opens them: the window lists its
    // rows, and the row picked fills the box.
    [Collection("database")]
    public class SearchWindowTests
    {
        // The search window lists every row, and the row whose field holds value is chosen.
        private static void Pick(SearchForm search, string field, string value)
        {
            search.MainDh.BtnAll.PerformClick();
            int row = search.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().ToList().FindIndex(r => (string)r[field] == value);
            search.MainDh.Grid.CurrentCell = search.MainDh.Grid[0, row];
            search.BtnTekiyou01.PerformClick();
        }

        // The stock-place box of a customer order line opens the stock search (SZaik) on the
        // line's item; the place picked is stored with the line (before: "Err in Load", an
        // IndexOutOfRange at SearchForm's Columns[0], as the window had no definition).
        [Fact]
        public void The_stock_place_picked_in_the_stock_search_is_stored_with_the_order_line()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01"); // a customer, a price and two stock places of the item
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU) values (901,{0},{1},{2},1200,10,1)", "RM01", "000000011", "999999991");
            ReceiptResultsTests.Exe("delete from XZAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN,ZAIK) values ({0},{1},5)", "RM01", "RB01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN,ZAIK) values ({0},{1},7)", "RM01", "RV01");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SZ01");
            BusinessJobsTests.LogIn();
            ReceOrderForm screen = (ReceOrderForm)SharedState.Vocabulary.FormShow(ReceOrderForm.FormType, null, "", AppStartup.FileLib.fcJRece, null);
            try
            {
                Application.DoEvents();
                screen.EditSOrder._StrVal = "SZ01";
                screen.BtnAdd00.PerformClick();
                screen.MainDh.Grid.SetGrid("CUST", "SC01");
                screen.MainDh.Grid.SetGrid("NOUBA", "SC01");
                screen.MainDh.Grid.SetGrid("CODE", "RM01");
                screen.MainDh.Grid.SetGrid("CDATE", AppGlobals.Today19S);
                screen.MainDh.Grid.SetGrid("HDATE", AppGlobals.Today19S);
                screen.MainDh.Grid.SetGrid("KVOL", 3m);
                BusinessJobsTests.Edit(screen, "HOKAN").On_btn0_Click(null, EventArgs.Empty);
                Pick(InventoryForm.Instance, "HOKAN", "RV01");
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XRECE where SORDER={0} and CODE={1} and HOKAN={2}", "SZ01", "RM01", "RV01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // The price search (SBaik) opened from a shipment line's item box: a price picked that
        // differs from the line's earlier price is asked about first (#42544), and a No keeps the
        // earlier price (before: the line already held the new price when compared, so it was
        // taken unasked).
        [Fact]
        public void A_price_picked_for_a_shipment_line_that_differs_from_its_price_is_asked_about()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU,INPUTDATE) values (901,{0},{1},{2},1500,10,1,1)", "RM01", "000000011", "999999991");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SB01");
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,CUST,NOUBA,HOKAN,KVOL,PRICE,JDATE,CDATE,HDATE,NDATE,RSTATUS) values ({0},0,{1},{2},{2},{3},5,1200,{4},{4},{4},{4},0)", "SB01", "RM01", "SC01", "RB01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            AppStartup.Network.DoMsgForReTakeBaik = true;
            try
            {
                ReceiptEntryForm shipping = (ReceiptEntryForm)SharedState.Vocabulary.FormShow(ReceiptEntryForm.FormType, null, "", AppStartup.FileLib.fcJInpt, null);
                Application.DoEvents();
                shipping.MainDh.GetSiboriData("r.SORDER='SB01'");
                shipping.MainDh_g_Click(shipping.MainDh.Grid, null); // the order fills the line at its price
                Assert.Equal(1200m, shipping.SubRActData.APrice);
                shipping.SubDh.Dict["CODE"].On_btn0_Click(null, EventArgs.Empty);
                AppGlobals.AutoTask.Btn = "No";
                Pick(BaikForm2.Instance, "CODE", "RM01");
                Assert.Equal("", AppGlobals.AutoTask.Btn); // asked
                Assert.Equal(1200m, shipping.SubRActData.APrice);
            }
            finally
            {
                AppStartup.Network.DoMsgForReTakeBaik = false;
                AppGlobals.AutoTask.Btn = "";
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SB01");
                ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            }
        }

        // With input checking on, an item code that is in no item master is refused in the order
        // line's item box, which checks codes on every screen but a few, not only the price screen.
        [Fact]
        public void With_input_checking_on_the_order_lines_item_box_refuses_a_code_with_no_item()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "NX01");
            BusinessJobsTests.LogIn();
            ReceOrderForm screen = (ReceOrderForm)SharedState.Vocabulary.FormShow(ReceOrderForm.FormType, null, "", AppStartup.FileLib.fcJRece, null);
            AppStartup.Network.InputCheck = true;
            try
            {
                Application.DoEvents();
                screen.EditSOrder._StrVal = "SZ02";
                screen.BtnAdd00.PerformClick();
                EditDbControl box = BusinessJobsTests.Edit(screen, "CODE");
                box._StrVal = "NX01";
                Assert.False(box.CheckVal(false));
            }
            finally
            {
                AppStartup.Network.InputCheck = false;
                BusinessJobsTests.LogOut();
            }
        }

        // The price search opened from the order screen's base navigation button makes an order
        // line of the price picked only when the header's ship date is a date: an incomplete one
        // ("202612__") makes no line (before: its error was pooled after the pooled errors were
        // returned, so a new line filled from the price row, with no ship date, was left on the
        // screen, and only the line's transaction stopped on the error).
        [Fact]
        public void An_incomplete_ship_date_makes_no_order_line_from_the_price_search()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,CUST,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU,INPUTDATE) values (901,{0},{1},{2},{3},1500,10,1,1)", "RM01", "SC01", "000000011", "999999991");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SN01");
            BusinessJobsTests.LogIn();
            ReceOrderForm screen = (ReceOrderForm)SharedState.Vocabulary.FormShow(ReceOrderForm.FormType, null, "", AppStartup.FileLib.fcJRece, null);
            try
            {
                Application.DoEvents();
                screen.EditSOrder._StrVal = "SN01";
                screen.EditCDate._StrVal = AppStartup.Ui.ShowDateFormat(AppGlobals.Today19S);
                screen.EditHDate._StrVal = AppGlobals.Today19S.Substring(0, 6) + "__";
                screen.BtnKoNavi.PerformClick();
                Pick(BaikForm2.Instance, "CODE", "RM01");
                Assert.Equal(0, screen.MainDh.Database.Table.Rows.Count);
                Assert.Equal(0, AppStartup.LedgerDb.GetIntParams("select count(*) from XRECE where SORDER={0}", "SN01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SN01");
                ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            }
        }

        // The customer order box of a manufacturing order opens the customer order search (SRece);
        // the order picked is stored with the manufacturing order (before: "Column 'NOUBANAME' does
        // not belong to table" on XMFCT at the pick, and the new order was dropped).
        [Fact]
        public void The_customer_order_picked_in_the_order_search_is_stored_with_the_manufacturing_order()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SR01");
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,CUST,NOUBA,KVOL,CDATE,HDATE,INPUTDATE) values ({0},1,{1},{2},{2},3,{3},{3},1)", "SR01", "RM01", "SC01", AppGlobals.Today19S);
            ReceiptResultsTests.Exe("delete from XMFCT where SORDER={0}", "SR01");
            BusinessJobsTests.LogIn();
            OrderEntryForm2 screen = (OrderEntryForm2)SharedState.Vocabulary.FormShow(OrderEntryForm2.FormType, null, "", AppStartup.FileLib.fcPMfct, null);
            try
            {
                Application.DoEvents();
                screen.BtnAdd00.PerformClick();
                BusinessJobsTests.Edit(screen, "SORDER").On_btn0_Click(null, EventArgs.Empty);
                Pick(ReceiptAllocationForm.Instance, "SORDER", "SR01");
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XMFCT where SORDER={0} and CUST={1} and NOUBA={1}", "SR01", "SC01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // The order box of the allocation tree's order header opens the production-number search
        // (SMfct); the order picked fills the header and lists its part rows (before: the header had
        // no boxes, so there was no box to open the search from).
        [Fact]
        public void The_order_picked_in_the_production_number_search_lists_its_part_rows_in_the_tree()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XMFCT where SEIBAN={0}", "SM01");
            ReceiptResultsTests.Exe("insert into XMFCT (SEIBAN,CUST,NOUBA,INPUTDATE) values ({0},{1},{1},1)", "SM01", "SC01");
            ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "SM01");
            ReceiptResultsTests.Exe("insert into XSEIB (SEIBAN,BEDA,CODE,KVOL,NDATE,INPUTDATE) values ({0},1,{1},1,{2},1)", "SM01", "RM01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            AllocationTreeForm screen = (AllocationTreeForm)SharedState.Vocabulary.FormShow(AllocationTreeForm.FormType, null, "", AppStartup.FileLib.fcPSeib, null);
            try
            {
                Application.DoEvents();
                BusinessJobsTests.Edit(screen, "SEIBAN").On_btn0_Click(null, EventArgs.Empty);
                Pick(BatchForm.Current, "SEIBAN", "SM01");
                Assert.Equal(new[] { "SM01" }, screen.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["SEIBAN"]));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // The order header's boxes (panel 4 of the allocation tree) stand in its navigator, which one
        // click of the navigator toggle (#31138) opens; the production-number search (SMfct) opened
        // from the header's SEIBAN box lists the order and fills the box (before, under Mono, the
        // navigator closed at load was high again behind the tabs, so the click closed it and the
        // boxes stayed hidden).
        [Fact]
        public void The_production_number_search_opens_from_the_order_headers_box_in_the_navigator()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XMFCT where SEIBAN={0}", "SM02");
            ReceiptResultsTests.Exe("insert into XMFCT (SEIBAN,CUST,NOUBA,INPUTDATE) values ({0},{1},{1},1)", "SM02", "SC01");
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            AllocationTreeForm screen = (AllocationTreeForm)SharedState.Vocabulary.FormShow(AllocationTreeForm.FormType, null, "", AppStartup.FileLib.fcPSeib, null);
            try
            {
                Application.DoEvents();
                screen.BarNaviPnl.BtnV.PerformClick();
                Application.DoEvents();
                EditDbControl box = BusinessJobsTests.Edit(screen, "SEIBAN");
                Assert.False(box.RectangleToScreen(box.ClientRectangle).IntersectsWith(screen.TabCntMain.RectangleToScreen(screen.TabCntMain.ClientRectangle)));
                box.EditDbBtn0.PerformClick();
                Pick(BatchForm.Current, "SEIBAN", "SM02");
                Assert.Equal("SM02", box._StrVal);
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }
    }
}
