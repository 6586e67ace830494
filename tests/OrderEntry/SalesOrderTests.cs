using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Sales (menu family E): a customer's order is entered on the customer order screen
    // (ReceOrderForm) as the menu opens it, by the user the client logs in as: a line without its
    // required delivery date is refused, and kept by a No to the refusal's question whether to drop
    // it, and each new line takes the next branch when saved.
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
                Assert.Equal(4, screen.EditSLevel.EditDbCmb0.Items.Count); // the four levels, which the order functions' rights lock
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
                        AppGlobals.AutoTask.Btn = "No"; // the refusal asks whether to drop the line (#28266): kept
                        screen.BtnTouroku00.PerformClick(); // no delivery date (HDATE) yet
                        Assert.Equal("", AppGlobals.AutoTask.Btn); // answered there, not left for a later dialog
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
                AppGlobals.AutoTask.Btn = "";
                if (screen != null) screen.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null; // the next tests start with no licence client, as the others expect
            }
        }

        // A quantity typed in the order screen's panel box is taken by one Tab (the box's ten-key
        // button is no tab stop, so the Tab leaves the box): the line gets the quantity and amount.
        [Fact]
        public void A_quantity_typed_in_the_order_panel_is_taken_by_one_Tab()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU) values (901,{0},{1},{2},1200,10,1)", "RM01", "000000011", "999999991");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true;
            ReceOrderForm screen = (ReceOrderForm)SharedState.Vocabulary.FormShow(ReceOrderForm.FormType, null, "", AppStartup.FileLib.fcJRece, null);
            try
            {
                Application.DoEvents();
                screen.BtnAdd00.PerformClick();
                screen.MainDh.Grid.SetGrid("CODE", "RM01");
                EditDbControl box = screen.MainDh.Dict["KVOL"];
                box.EditDbEdt0.Focus();
                Application.DoEvents();
                box.EditDbEdt0.Text = "5";
                typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box.EditDbEdt0, new object[] { Keys.Tab }); // the Tab key
                Assert.Equal(5m, screen.MainDh.Database.Table.Rows[screen.MainDh.Database.CurrentIndex]["KVOL"]);
                Assert.Equal(6000m, screen.MainDh.Database.Table.Rows[screen.MainDh.Database.CurrentIndex]["JYUCHUGAKU"]);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // Shipping (menu family F): an order line is shipped on the shipment entry screen
        // (ReceiptEntryForm) in new mode with the shipment class, picked from its order list; a
        // shipment of nothing is refused, a part shipment is stored, fills the order and takes the
        // stock, and the shipment confirmation screen (OkurForm) lists the order under today's
        // plan with its rest.
        [Fact]
        public void An_order_shipped_on_shipment_entry_is_stored_and_listed_for_confirmation()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO02");
            // line 0: the order screen numbers an order's first line 0 (GetMaxSEda1)
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,CUST,NOUBA,HOKAN,KVOL,PRICE,JDATE,CDATE,HDATE,NDATE,RSTATUS) values ({0},0,{1},{2},{2},{3},5,1200,{4},{4},{4},{4},0)", "SO02", "RM01", "SC01", "RB01", AppGlobals.Today19S);
            decimal stock = AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB01");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true;
            ReceiptEntryForm shipping = null;
            OkurForm confirmation = null;
            try
            {
                shipping = (ReceiptEntryForm)SharedState.Vocabulary.FormShow(ReceiptEntryForm.FormType, null, "", AppStartup.FileLib.fcJInpt, null);
                Application.DoEvents();
                Assert.True(shipping.BtnNew000.Checked && shipping.BtnAKubu_S.Checked);
                int refusals = AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%");
                foreach (decimal quantity in new[] { 0m, 3m })
                {
                    shipping.MainDh.GetSiboriData("r.SORDER='SO02'");
                    shipping.MainDh_g_Click(shipping.MainDh.Grid, null); // the order fills the shipment
                    Assert.Equal("RM01", shipping.SubRActData.Code);
                    shipping.SubDh.Grid.SetGrid("JITU", quantity);
                    string error = "";
                    shipping.On_ValidatingChk00(shipping.SubDh, "JITU", quantity, ref error, shipping.SubRActData);
                    shipping.BtnTouroku00.PerformClick();
                }
                Assert.Equal(refusals + 1, AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%"));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XRACT where SORDER={0} and AKUBU={1} and JITU=3 and URIAGEGAKU=3600", "SO02", "S"));
                Assert.Equal(3m, AppStartup.LedgerDb.GetDcmParams("select TJITU from XRECE where SORDER={0}", "SO02"));
                Assert.Equal(stock - 3m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB01"));

                confirmation = (OkurForm)SharedState.Vocabulary.FormShow(OkurForm.FormType, null, "", AppStartup.FileLib.fcJOkur, null);
                Application.DoEvents();
                confirmation.BtnYotei.PerformClick(); // today's plan: due orders not yet shipped in full
                Assert.Single(confirmation.MainDh.Database.Table.Select("SORDER='SO02' and KVOL=5 and TJITU=3"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (shipping != null) shipping.Dispose();
                if (confirmation != null) confirmation.Dispose();
                ReceiptResultsTests.Exe("delete from XRACT where SORDER={0}", "SO02");
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO02");
                ReceiptResultsTests.Exe("update XZAIK set ZAIK={0} where CODE={1} and HOKAN={2}", stock, "RM01", "RB01");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // Billing (menu family E): the closing-day run of the billing screen (SkyuForm) bills the
        // month's deliveries of the customers with that closing day, taking the tax per tax rate of
        // the sales view (VURIK: TAXRATE is TAX / URIAGEGAKU * 100, decimals), so a delivery of 4000
        // with tax 400 is billed 4000 with tax 400.
        [Fact]
        public void The_closing_day_run_bills_a_delivery_with_its_tax()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            if (!AppStartup.Teigi.GetTable("VURIK").IsCreated) AppStartup.Teigi.GetTable("VURIK").Create();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC03");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME,SIME) values ({0},{1},31)", "SC03", "Billed customer");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true; // the run's confirmation answers Yes
            SkyuForm billing = null;
            try
            {
                billing = (SkyuForm)SharedState.Vocabulary.FormShow(SkyuForm.FormType, null, "", AppStartup.FileLib.fcJSkyu, null);
                Application.DoEvents();
                object Field(string name) => typeof(SkyuForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(billing);
                ((ToolStripTextBox)Field("EtSimebi")).Text = "31";
                ((MacroButton)Field("BtnSimebi")).Checked = true;
                billing.BtnCalc_Click(null, null); // the dialog proposes the period up to the last closing date
                ReceiptResultsTests.Exe("insert into XRACT (SORDER,SEDA,BUN,CODE,CUST,NOUBA,HOKAN,AKUBU,JITU,URIAGEGAKU,TAX,FDATE) values ({0},0,0,{1},{2},{2},{3},{4},4,4000,400,{5})", "SO03", "RM01", "SC03", "RB01", "S", AppGlobals.Shime);
                ((TransactionPanel)Field("DPnlCalc")).BtnDo.PerformClick();
                Assert.Equal(4000m, AppStartup.LedgerDb.GetDcmParams("select URIAGEGAKU from XSKYU where CUST={0}", "SC03"));
                Assert.Equal(400m, AppStartup.LedgerDb.GetDcmParams("select TAX from XSKYU where CUST={0}", "SC03"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (billing != null) billing.Dispose();
                ReceiptResultsTests.Exe("delete from XSKYU where CUST in (select CUST from XCUST where SIME={0})", 31); // the run bills each customer of that closing day
                ReceiptResultsTests.Exe("delete from XRACT where SORDER={0}", "SO03");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // Estimates (EstimateForm): a seiban typed into its box and Return list that seiban's lines
        // as the estimate view (VMITU) gives them, with their item names and the subtotal rows on
        // branch 9999, with no box (AfterGetData reads NAME).
        [Fact]
        public void A_seiban_typed_on_the_estimates_screen_lists_its_lines_with_names_and_subtotals()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            if (!AppStartup.Teigi.GetTable("VMITU").IsCreated) AppStartup.Teigi.GetTable("VMITU").Create();
            ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S1");
            ReceiptResultsTests.Exe("insert into XPROJ (SEIBAN,BEDA,JEDA,NEXTEDA,RBAN,CODE,BUMO,VENDOR,KVOL,PSTATUS,ITEMKUBU,INPUTDATE) values ({0},1,1,0,0,{1},{2},{2},2,0,0,1)", "S1", "RM01", "RB01");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true;
            EstimateForm screen = (EstimateForm)SharedState.Vocabulary.FormShow(EstimateForm.FormType, null, "", AppStartup.FileLib.fcJMitu, null);
            try
            {
                Application.DoEvents();
                screen.CmbSeibanMitu.Text = "S1";
                typeof(EstimateForm).GetMethod("SeibanMitu_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { screen.CmbSeibanMitu, new KeyPressEventArgs('\r') }); // Return
                System.Data.DataTable lines = screen.MainDh.Database.Table;
                Assert.Single(lines.Select("SEIBAN='S1' and BEDA=1 and JEDA=1 and NAME='Steel plate' and KVOL=2"));
                Assert.NotEmpty(lines.Select("SEIBAN='S1' and BEDA=1 and JEDA=9999"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S1");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // A quantity refused in the order panel (not a number, #29056) is refused once for one Tab and
        // keeps the focus; the screen activated again (a window manager's focus) checks nothing more;
        // the next quantity typed is taken by one Tab with no box (#42934).
        [Fact]
        public void A_quantity_refused_in_the_order_panel_is_refused_once_keeps_the_focus_and_the_next_is_taken()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU) values (901,{0},{1},{2},1200,10,1)", "RM01", "000000011", "999999991");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true;
            ReceOrderForm screen = (ReceOrderForm)SharedState.Vocabulary.FormShow(ReceOrderForm.FormType, null, "", AppStartup.FileLib.fcJRece, null);
            try
            {
                Application.DoEvents();
                screen.BtnAdd00.PerformClick();
                screen.MainDh.Grid.SetGrid("CODE", "RM01");
                EditDbControl box = screen.MainDh.Dict["KVOL"];
                int refusals = 0;
                box.Validating += (s, e) =>
                {
                    if (!e.Cancel) return;
                    refusals++;
                    using (Form message = new Form()) { message.Show(); Application.DoEvents(); } // the refusal's box, answered by itself
                };
                box.EditDbEdt0.Focus();
                Application.DoEvents();
                MethodInfo key = typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);
                box.EditDbEdt0.Text = "abc";
                key.Invoke(box.EditDbEdt0, new object[] { Keys.Tab });
                Assert.Equal(1, refusals);
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { Message.Create(screen.Handle, 0x0006, (IntPtr)1, IntPtr.Zero) }); // WM_ACTIVATE
                Application.DoEvents();
                Assert.Equal(1, refusals);
                Assert.True(box.EditDbEdt0.Focused);
                Assert.True(screen.ActiveControlIsTEditDB()); // the put is put off while a box has the focus
                box.EditDbEdt0.Text = "4";
                key.Invoke(box.EditDbEdt0, new object[] { Keys.Tab });
                Application.DoEvents();
                Assert.Equal(4m, screen.MainDh.Database.Table.Rows[screen.MainDh.Database.CurrentIndex]["KVOL"]);
                Assert.Equal(4800m, screen.MainDh.Database.Table.Rows[screen.MainDh.Database.CurrentIndex]["JYUCHUGAKU"]);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // Shipment-allocation links (fcJLnkA, LinkForm): a shipment's links to the lots it took are
        // listed in shipment order, its follow-on link greyed.
        [Fact]
        public void The_shipment_allocation_links_list_a_shipments_links_with_the_follow_on_one_greyed()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XLNKA where SORDER={0}", "LK01");
            foreach (int raid in new[] { 9901, 9902 })
                ReceiptResultsTests.Exe("insert into XLNKA (SORDER,SEDA,BUN,JITU,JITU0,IPORDER,IEDA,IBUN,FROMPS,LOTNAME,HOKAN,REID,RAID) values ({0},1,1,2,2,{1},1,1,'S',{1},{2},{3},{3})",
                    "LK01", "PL" + raid, "RB01", raid);
            LinkForm form = (LinkForm)SharedState.Vocabulary.FormShow(LinkForm.FormType, null, "", AppStartup.FileLib.fcJLnkA);
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("a.SORDER='LK01'");
                Assert.Equal(2, form.MainDh.Database.RecordCount);
                Assert.Equal("PL9902", form.MainDh.Grid["LOTNAME", 1].Value);
                Assert.Equal(AppGlobals.ReadOnlyColor, form.MainDh.Grid.Rows[1].DefaultCellStyle.BackColor);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                form.Dispose();
                ReceiptResultsTests.Exe("delete from XLNKA where SORDER={0}", "LK01");
            }
        }

        // Lot links of shipments (fcJRire, AllocationForm2): the order line of a lot-tracked item
        // linked to a lot found by its lot search (#3299, CarryOverForm) and stored keeps the link
        // (before: "Column 'DORIREKIKO' does not belong to table" at the link, nothing stored). The
        // lot is a receipt (K), of the result kinds that the setting SikaJituKubu lets be linked as
        // it ships (before: "", so no lot qualified, #38732 and nothing stored).
        [Fact]
        public void A_lot_linked_to_a_shipment_line_on_the_lot_links_screen_is_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("update XHEAD set DORIREKIKO=1 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO06");
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,CUST,NOUBA,HOKAN,KVOL,CDATE,HDATE,INPUTDATE) values ({0},0,{1},{2},{2},{3},3,{4},{4},1)", "SO06", "RM01", "SC01", "RB01", AppGlobals.Today19S);
            ReceiptResultsTests.Exe("delete from XRHIK where SORDER={0}", "SO06");
            ReceiptResultsTests.Exe("insert into XRHIK (SORDER,SEDA,KVOL,MOTO,REID,INPUTDATE) values ({0},0,3,{1},9906,1)", "SO06", "RB01");
            ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "LT06");
            ReceiptResultsTests.Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,AKUBU,JITU,JITU0,TUVOL,KARIUVOL,FDATE,HOKAN,LOTNAME,DORIREKIKO,INPUTDATE) values ({0},0,0,1,{1},{2},{3},10,10,0,0,{4},{2},{0},1,1)", "LT06", "RM01", "RB01", "K", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            AllocationForm2 screen = (AllocationForm2)SharedState.Vocabulary.FormShow(AllocationForm2.FormType, null, "", AppStartup.FileLib.fcJRire, null);
            try
            {
                Application.DoEvents();
                screen.MainDh.GetSiboriData("h.SORDER='SO06'");
                BusinessJobsTests.Edit(screen, "IPORDER").On_btn0_Click(null, EventArgs.Empty);
                CarryOverForm.Instance.MainDh.BtnAll.PerformClick();
                CarryOverForm.Instance.BtnTekiyou01.PerformClick();
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XRHIK where SORDER={0} and IPORDER={1} and FROMPS={2}", "SO06", "LT06", "S"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XRHIK where SORDER={0}", "SO06");
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO06");
                ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "LT06");
                ReceiptResultsTests.Exe("update XHEAD set DORIREKIKO=0 where CODE={0}", "RM01");
            }
        }

        // Delivery runs print (fcHaiso, DeliveryForm, #38602) with a run that has a load: the runs,
        // their points and the loads are each written under their own name (before: "Index was
        // outside the bounds of the array" as the loads screen showed the print's own select, and
        // no load file).
        [Fact]
        public void The_delivery_runs_print_writes_the_runs_points_and_loads_files()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XHAIS where VORDER={0}", "RV049");
            ReceiptResultsTests.Exe("insert into XHAIS (VORDER,VEHICLE,CAPACITY,PAYLOAD,HDATE,DDATE,NOUBA0,ROUTE0,INPUTDATE) values ({0},{1},10,1000,{2},{1},{3},1,1)", "RV049", "", AppGlobals.Today19S, "SC01");
            ReceiptResultsTests.Exe("delete from XLOAD where VORDER={0}", "RV049");
            ReceiptResultsTests.Exe("insert into XLOAD (VORDER,CODE,CUST,NOUBA,SORDER,SEDA,KVOL,LOTS,PVOL,BARA,VOLUME,WEIGHT,INPUTDATE) values ({0},{1},{2},{2},{3},0,24,12,2,0,0.5,10,1)", "RV049", "RM01", "SC01", "SO49");
            BusinessJobsTests.LogIn();
            string[] files = BusinessJobsTests.PrintFiles(AppStartup.Network.ExcelPrintFileNameHais, AppStartup.Network.ExcelPrintFileNameRoute, AppStartup.Network.ExcelPrintFileNameLoad);
            try
            {
                DeliveryForm form = (DeliveryForm)SharedState.Vocabulary.FormShow(DeliveryForm.ThisType4, null, "", AppStartup.FileLib.fcHaiso, null);
                Application.DoEvents();
                form.MainDh.GetSiboriData("h.VORDER='RV049'");
                ((ToolStripItem)typeof(DeliveryForm).GetField("BtnDenp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.All(files, f => Assert.Contains("RV049", File.ReadAllText(f)));
                Assert.Contains("SO49", File.ReadAllText(files[2]));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                foreach (string f in files.Concat(BusinessJobsTests.PrintFiles("TxPrintControl.csv")).Where(File.Exists)) File.Delete(f);
                ReceiptResultsTests.Exe("delete from XLOAD where VORDER={0}", "RV049");
                ReceiptResultsTests.Exe("delete from XHAIS where VORDER={0}", "RV049");
            }
        }

        // The receipt table's accessor (XNYUK): a receipt added with AddSumi while it sits on an
        // existing receipt is stored with its bill (SKYORDER, SKYEDA), and the existing receipt
        // keeps its own (before: both went onto the existing receipt).
        [Fact]
        public void A_receipt_added_by_its_accessor_keeps_its_bill_and_leaves_the_current_receipt_as_it_was()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XNYUK where NNUM in ({0},{1})", "RN01", "RN02");
            ReceiptResultsTests.Exe("insert into XNYUK (NNUM,NEDA,SKYORDER,SKYEDA,CUST,NKUBU,AMOUNT) values ({0},0,{1},0,{2},'CSH',100)", "RN01", "SB01", "SC01");
            try
            {
                ReceiptAccess receipts = new ReceiptAccess();
                Assert.True(receipts.GetSQL("select * from XNYUK where NNUM='RN01'"));
                PaymentReceipt rc = new PaymentReceipt();
                rc.Clear();
                rc.NNum = "RN02";
                rc.SkyOrder = "SB02";
                rc.SkyEda = 1;
                rc.Cust = "SC01";
                rc.NKubu = "CSH";
                rc.Amount = 200;
                Assert.True(receipts.AddSumi(rc));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XNYUK where NNUM={0} and SKYORDER={1} and SKYEDA=1", "RN02", "SB02"));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XNYUK where NNUM={0} and SKYORDER={1} and SKYEDA=0", "RN01", "SB01"));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XNYUK where NNUM in ({0},{1})", "RN01", "RN02");
            }
        }

        // A duplicate order number whose branch is to be renumbered, on a screen with a branch
        // caption and no sub-branch one, is offered the order's next free branch (before: the
        // sub-branch caption decided, so the taken branch was offered back unchanged).
        [Fact]
        public void A_duplicate_order_with_a_branch_caption_only_is_offered_the_next_branch()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO09");
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,KVOL) values ({0},0,{1},1),({0},1,{1},1)", "SO09", "RM01");
            AppGlobals.AutoTask.On = true; // the offer of the new number is taken
            try
            {
                string order = "SO09";
                int branch = 1, part = 0;
                Assert.True(AppStartup.Ui.CheckDuplicatedOrderAndSet(10, ref order, ref branch, ref part, true, false, false, true, false, "Order", "Branch", "", "New number?", "No number"));
                Assert.Equal("SO09", order);
                Assert.Equal(2, branch);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO09");
            }
        }
    }
}
