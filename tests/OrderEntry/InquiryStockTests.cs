using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Inquiries (menu family J): the stock inquiry (fcQZaik, QZaikForm) as the menu opens it lists
    // the stock of each item and location; its shipments panel reads the empty WIP view.
    [Collection("database")]
    public class InquiryStockTests
    {
        [Fact]
        public void The_stock_inquiry_lists_each_items_stock_and_loads_its_panels_over_an_empty_view()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VSIKA").IsCreated) AppStartup.Teigi.GetTable("VSIKA").Create();
            ReceiptResultsTests.Exe("delete from XZAIK where CODE in ({0},{1})", "ZQ01", "ZQ02");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,REV,HOKAN,ZAIK,ATUMIPRICE,GENKA) values ({0},'',{1},12,100,{1})", "ZQ01", "RB01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,REV,HOKAN,ZAIK,ATUMIPRICE,GENKA) values ({0},'',{1},7,250,{1})", "ZQ02", "RB01");
            QZaikForm form = null;
            try
            {
                form = (QZaikForm)SharedState.Vocabulary.FormShow(QZaikForm.FormType, null, "", AppStartup.FileLib.fcQZaik);
                Application.DoEvents();
                // The Load ran to its end: the WIP grid (an empty view's columns) sits in its panel.
                Assert.Same(form.PurchasePanel, form.SikaDh.Grid.Parent);
                Assert.Equal(0, form.SikaDh.Database.RecordCount);

                form.MainDh.GetSiboriData("z.CODE in ('ZQ01','ZQ02')");
                Assert.Equal(new[] { "ZQ01", "ZQ02" }, Enumerable.Range(0, form.MainDh.Database.RecordCount).Select(i => Convert.ToString(form.MainDh.Database.GetVal("CODE", i))));
                Assert.Equal(new[] { 12m, 7m }, Enumerable.Range(0, form.MainDh.Database.RecordCount).Select(i => Convert.ToDecimal(form.MainDh.Database.GetVal("ZAIK", i))));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
            }
        }

        // The stock inquiry's stock import (#4812, answered yes) from a special-order stock table
        // set with its code and quantity columns and no storage column: an item's stock takes the
        // table's total for the item (before: the menu item had no handler and nothing ran; and,
        // with no storage column, the update's Group By ended in a comma).
        [Fact]
        public void The_stock_import_sets_an_items_stock_from_the_special_order_table()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XZAIK where CODE={0}", "ZQ03");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,REV,HOKAN,ZAIK,GENKA) values ({0},'',{1},0,{1})", "ZQ03", "RB01");
            ReceiptResultsTests.Exe("create table ZQIMP (ZCODE varchar(20), ZVOL decimal(12,2))");
            ReceiptResultsTests.Exe("insert into ZQIMP (ZCODE,ZVOL) values ({0},4),({0},5)", "ZQ03");
            string[] kept = { AppStartup.Network.ZaikTableName, AppStartup.Network.ZCode, AppStartup.Network.ZVol, AppStartup.Network.ZHokan };
            AppStartup.Network.ZaikTableName = "ZQIMP";
            AppStartup.Network.ZCode = "ZCODE";
            AppStartup.Network.ZVol = "ZVOL";
            AppStartup.Network.ZHokan = "";
            QZaikForm form = null;
            try
            {
                form = (QZaikForm)SharedState.Vocabulary.FormShow(QZaikForm.FormType, null, "", AppStartup.FileLib.fcQZaik);
                Application.DoEvents();
                form.MenuReadZaik.PerformClick();
                Assert.Equal(9m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "ZQ03", "RB01"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                AppStartup.Network.ZaikTableName = kept[0];
                AppStartup.Network.ZCode = kept[1];
                AppStartup.Network.ZVol = kept[2];
                AppStartup.Network.ZHokan = kept[3];
                ReceiptResultsTests.Exe("drop table ZQIMP");
                ReceiptResultsTests.Exe("delete from XZAIK where CODE={0}", "ZQ03");
            }
        }

        [Fact]
        public void The_movement_list_loads_over_the_slip_history_view_and_lists_a_slip()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VSLHI").IsCreated) AppStartup.Teigi.GetTable("VSLHI").Create();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "SH01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE) values ({0},3,0,{1},{2},{2},10,10,100)", "SH01", "SHM1", "RB01");
            BatchListForm form = null;
            try
            {
                form = (BatchListForm)SharedState.Vocabulary.FormShow(BatchListForm.FormType, null, "", AppStartup.FileLib.fcQListSH);
                Application.DoEvents();
                // The Load ran to its end: the view's columns take their types from both parts of its UNION
                // (FROMPS is text), so the list's defaults fit them, and a slip lists with its numbers.
                form.MainDh.GetSiboriData("s.PORDER='SH01'");
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                Assert.Equal(3, Convert.ToInt32(form.MainDh.Database.GetVal("PEDA", 0)));
                Assert.Equal(10m, Convert.ToDecimal(form.MainDh.Database.GetVal("KVOL", 0)));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "SH01");
            }
        }

        // Seiban results (fcQSeib, SeibanSummaryForm): the recalculation (its question #33548,
        // answered yes) totals an open seiban's slips down its allocations (the recursive saiki
        // query): its slip QP01 (2 at 100) and, through an allocation of 3, the child slip QP02 (3 at 50);
        // the seiban grid, on the page on show, lists it.
        [Fact]
        public void The_seiban_results_recalculation_totals_a_seibans_slips_down_its_allocations()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VGNKB").IsCreated) AppStartup.Teigi.GetTable("VGNKB").Create();
            ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "QS01");
            ReceiptResultsTests.Exe("delete from XLNKP where SEIBAN={0}", "QS01");
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER in ({0},{1})", "QP01", "QP02");
            ReceiptResultsTests.Exe("delete from XHIKI where HID={0}", 9911);
            ReceiptResultsTests.Exe("insert into XSEIB (SEIBAN,BEDA,CODE,NDATE,KVOL) values ({0},0,{1},{2},1)", "QS01", "RM01", AppGlobals.Today19S);
            ReceiptResultsTests.Exe("insert into XLNKP (PORDER,PEDA,SEIBAN,BEDA,HVOL) values ({0},1,{1},0,2)", "QP01", "QS01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,CRATE,SEIBAN,DOSEIBAN) values ({0},1,0,{2},{3},{3},2,2,100,1,{1},1),({4},1,0,{2},{3},{3},3,3,50,1,{1},1)",
                "QP01", "QS01", "RM01", "RB01", "QP02");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,IPORDER,IEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,WCODE) values ({0},{1},1,{2},1,{3},{3},{4},{4},3,3,'NONE')", 9911, "QP01", "QP02", "RM01", "RB01");
            SeibanSummaryForm form = (SeibanSummaryForm)SharedState.Vocabulary.FormShow(SeibanSummaryForm.FormType, null, "", AppStartup.FileLib.fcQSeib);
            try
            {
                Application.DoEvents();
                form.BtnAll_Click(null, EventArgs.Empty);
                Assert.Equal(350m, AppStartup.LedgerDb.GetDcmParams("select SGAKU from XSEIB where SEIBAN={0}", "QS01"));
                DataGridView grid = (DataGridView)typeof(SeibanSummaryForm).GetField("SubGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => Equals(r.Cells[0].Value, "QS01"));
                Assert.True(grid.Visible);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                form.Dispose();
            }
        }

        // Stock adjustment (fcQZaikAct, InventoryAdjustmentForm): a stock row lists beside what its
        // results leave in that store, and the make button (#34539) books the difference as an
        // adjustment result with its slip, which the second panel lists.
        [Fact]
        public void The_stock_adjustment_lists_the_difference_to_the_results_and_books_it()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XZAIK where CODE={0}", "ZA01");
            ReceiptResultsTests.Exe("delete from XSACT where CODE={0}", "ZA01");
            ReceiptResultsTests.Exe("delete from XSLIP where CODE={0}", "ZA01");
            ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "ZA01");
            ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "ZA01");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{0},{1})", "ZA01", "RB01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN) values ({0},{1},{1},{1})", "ZA01", "RB01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,REV,HOKAN,ZAIK,ATUMIPRICE,GENKA,INPUTDATE) values ({0},'',{1},12,100,{1},{2})", "ZA01", "RB01", AppStartup.LedgerDb.TodayInputDate(false, false));
            ReceiptResultsTests.Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,FDATE,HOKAN,WCODE) values ({0},1,0,1,{1},{2},{2},'I',10,10,{3},{2},'NONE')", "ZL01", "ZA01", "RB01", AppGlobals.Today19S);
            string period = AppStartup.Network.TogetuStartDate;
            AppStartup.Network.TogetuStartDate = AppGlobals.Today19S.Substring(0, 6) + "011"; // a month closed, as the month closing leaves it
            InventoryAdjustmentForm form = (InventoryAdjustmentForm)SharedState.Vocabulary.FormShow(InventoryAdjustmentForm.FormType, null, "", AppStartup.FileLib.fcQZaikAct);
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("z.CODE='ZA01'");
                Assert.Equal(2m, form.MainDh.Database.Sa);
                ((ToolStripItem)typeof(InventoryAdjustmentForm).GetField("BtnMakeSlip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.Equal(2m, AppStartup.LedgerDb.GetDcmParams("select sum(JITU) from XSACT where CODE={0} and AKUBU={1}", "ZA01", "Q"));
                form.SubDh.GetSiboriData("s.CODE='ZA01'");
                Assert.Equal(1, form.SubDh.Database.RecordCount);
                Assert.Equal(2m, form.SubDh.Database.KeyVolume);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                form.Dispose();
                AppStartup.Network.TogetuStartDate = period;
            }
        }

        // Order links (fcQAtok, JituPlanForm): with both toggles on (as it opens), the lines whose
        // results have not passed their quantity (a.TJITU<=a.KVOL) list with the parent order each
        // is allocated to (before: no query; then "Invalid column name 'a.KVOL'", the view's column
        // being QUANTITY).
        [Fact]
        public void The_order_links_list_a_line_under_its_parent_order_by_the_toggles_filter()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VATOK").IsCreated) AppStartup.Teigi.GetTable("VATOK").Create();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER in ({0},{1})", "AK01", "AK02");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "AK01");
            foreach (object[] slip in new[] { new object[] { "AK01", 0 }, new object[] { "AK02", 4 } })
                ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,TJITU,DOSEIBAN) values ({0},0,0,{1},{2},{2},10,{3},1)", slip[0], "RM01", "RB01", slip[1]);
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,KVOL,IPORDER,IEDA,DOSEIBAN) values (9801,{0},0,{1},10,{2},0,1)", "AK01", "RM01", "AK02");
            JituPlanForm form = (JituPlanForm)SharedState.Vocabulary.FormShow(JituPlanForm.FormType, null, "", AppStartup.FileLib.fcQAtok);
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("a.PORDER='AK02'");
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                Assert.Equal("AK01", Convert.ToString(form.MainDh.Database.GetVal("OYAORDER", 0)));
                Assert.Equal(10m, Convert.ToDecimal(form.MainDh.Database.GetVal("NHVOL", 0)));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                form.Dispose();
            }
        }

        // Copy (#376, answered yes) on the MRP plan (fcPSeik), the stock inquiry (fcQZaik) and the
        // history vs stock (fcEnvRirekiZaikoDiff): a listed row is copied with the columns CopyRow
        // takes (XSEIK: CODE, NAME, BUMO, BUMONAME, BUNR, NEXTBUMO; XZAIK: CODE, NAME, GENKA,
        // GENKANAME) and the copy, given a key of its own, is stored (before: "Column 'BUMONAME',
        // 'NAME', 'GENKA' does not belong to table", no copy).
        [Fact]
        public void A_row_copied_on_the_plan_and_stock_screens_is_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VSIKA").IsCreated) AppStartup.Teigi.GetTable("VSIKA").Create();
            ReceiptResultsTests.Exe("delete from XSEIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XSEIK (CODE,BUMO,SKUBU,HOKAN) values ({0},{1},1,{1})", "RM01", "RB01");
            ReceiptResultsTests.Exe("update XZAIK set GENKA={1} where CODE={0}", "RM01", "RB01");
            ReceiptResultsTests.Exe("delete from XSECT where BUMO={0}", "RB02");
            ReceiptResultsTests.Exe("insert into XSECT (BUMO,BNAME,DESNAME,GKU,PAYEECODE) values ({0},{1},{2},{3},{4})", "RB02", "Store", "WORK", 1, "");
            AppStartup.LedgerDb.LateInit();
            BusinessJobsTests.LogIn();
            try
            {
                foreach (var screen in new[] {
                    new { Type = MrpForm.FormType, Job = AppStartup.FileLib.fcPSeik, Filter = "s.CODE='RM01'", Key = "SKUBU", Value = (object)2, Count = "select count(*) from XSEIK where CODE={0} and SKUBU=2" },
                    new { Type = QZaikForm.FormType, Job = AppStartup.FileLib.fcQZaik, Filter = "z.CODE='RM01'", Key = "HOKAN", Value = (object)"RV01", Count = "select count(*) from XZAIK where CODE={0} and HOKAN='RV01' and GENKA='RB01'" },
                    new { Type = StockHistoryDiffForm.FormType, Job = AppStartup.FileLib.fcEnvRirekiZaikoDiff, Filter = "z.CODE='RM01'", Key = "HOKAN", Value = (object)"RB02", Count = "select count(*) from XZAIK where CODE={0} and HOKAN='RB02' and GENKA='RB01'" } })
                {
                    DataEntryForm form = (DataEntryForm)SharedState.Vocabulary.FormShow(screen.Type, null, "", screen.Job, null);
                    try
                    {
                        Application.DoEvents();
                        DataHouseControl dh = form.MainDh;
                        dh.GetSiboriData(screen.Filter);
                        dh.nvCopy.PerformClick();
                        dh.Grid.CurrentCell = dh.Grid[screen.Key, dh.NewRowNum]; // the copy's row
                        dh.Grid.CurrentCell.Value = screen.Value;
                        dh.nvPut.PerformClick();
                        Assert.Equal(1, AppStartup.LedgerDb.GetIntParams(screen.Count, "RM01"));
                    }
                    finally
                    {
                        form.Dispose();
                    }
                }
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XSEIK where CODE={0}", "RM01");
                ReceiptResultsTests.Exe("delete from XZAIK where CODE={0} and HOKAN<>{1}", "RM01", "RB01");
            }
        }

        // Expired-stock disposal (fcQSika, SikaForm) of a production request's row with a
        // provisional receipt and an open allocation of its source: the allocation is logged and the
        // row's transaction ended (before: the test ran the wrong way round, so it got the "none
        // found" message and nothing logged; and the skipped row's transaction stayed open).
        [Fact]
        public void Disposing_a_request_row_whose_provisional_receipt_is_allocated_logs_it_and_ends_its_transaction()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VSIKA").IsCreated) AppStartup.Teigi.GetTable("VSIKA").Create();
            ReceiptResultsTests.Exe("update XHEAD set DORIREKIKO=1 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XPACT where PORDER={0}", "SK01");
            ReceiptResultsTests.Exe("insert into XPACT (PORDER,PEDA,BUN,CODE,HOKAN,JITU0,TUVOL,KARIUVOL,FDATE,GDATE,DORIREKIKO,IPORDER,IEDA,IBUN) values ({0},0,1,{1},{2},10,0,2,{3},{3},1,{4},0,1)", "SK01", "RM01", "RB01", AppGlobals.Today19S, "SK02");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "SK01");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,IPORDER,IEDA,IBUN,KVOL,TJITU) values (9957,{0},0,{1},{2},0,1,5,0)", "SK01", "RM01", "SK02");
            BusinessJobsTests.LogIn();
            SikaForm form = (SikaForm)SharedState.Vocabulary.FormShow(SikaForm.FormType, null, "", AppStartup.FileLib.fcQSika, null);
            Func<string, object> control = name => typeof(SikaForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            int logged = AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "LOG", "#35428%");
            int level = AppStartup.Network.LogLevel;
            AppStartup.Network.LogLevel = 1; // the log keeps level 1 entries
            try
            {
                Application.DoEvents();
                ((CheckBox)control("cBxSelectHaikiAll")).Checked = false; // narrowed by the request's number
                ((CheckBox)control("cBxSelectHaikiPOrder")).Checked = true;
                ((Control)control("tBxHaikiPOrder")).Text = "SK01";
                ((CheckBox)control("BtnHaikiSibori")).Checked = true; // lists the request's row to dispose
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                typeof(SikaForm).GetMethod("BtnDoHaiki_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }); // its confirm answered yes
                Assert.Equal(logged + 1, AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "LOG", "#35428%"));
                Assert.False(AppStartup.LedgerDb.InTrans()); // the skipped row's transaction is ended
            }
            finally
            {
                AppStartup.Network.LogLevel = level;
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "SK01");
                ReceiptResultsTests.Exe("delete from XPACT where PORDER={0}", "SK01");
                ReceiptResultsTests.Exe("update XHEAD set DORIREKIKO=0 where CODE={0}", "RM01");
            }
        }
    }
}
