using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using BRABERIO.CostForms;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Cost (menu family H): the cost inquiry (fcQCost, CostForm) costs an item's parts from the code
    // typed in its item bar; the cost-by-seiban inquiry (fcQGnkB, SeibanTotalForm) lists its view.
    [Collection("database")]
    public class CostInquiryTests
    {
        [Fact]
        public void The_cost_run_costs_each_part_of_the_item_typed_in_its_bar_at_standard_and_actual_price()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            Clean();
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO,OYAK) values ({0},{1},{2},0)", "QC01", "Pump", "RB01");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO,OYAK) values ({0},{1},{2},1)", "QC02", "Casing", "RV01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,LOTS,HIMOKU) values ({0},{1},{1},{1},1,1)", "QC01", "RB01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,LOTS,HIMOKU,SSUMPRICE) values ({0},{1},{1},{2},1,2,150)", "QC02", "RV01", "RB01");
            ReceiptResultsTests.Exe("insert into XPRTS (CODE,REV,KCODE,KEDA,BUMO,SIYOU,SIYOUW,SIYOUF,FURYOU) values ({0},'',{1},0,{2},2,1,0,0)", "QC01", "QC02", "RB01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,REV,HOKAN,ZAIK,ASUMPRICE,GENKA) values ({0},'',{1},50,160,{2})", "QC02", "RB01", "RV01");
            bool itemMaster = ItemMasterForm2.Instance != null;
            CostForm form = null;
            try
            {
                form = (CostForm)SharedState.Vocabulary.FormShow(CostForm.FormType, null, "", AppStartup.FileLib.fcQCost);
                Application.DoEvents();
                ToolStripTextBox code = Field<ToolStripTextBox>(form, "edtCode");
                // Under Mono the bar's code box gets the width the form gives it, so it can be typed in.
                Assert.Equal(120, code.Bounds.Width);
                code.Text = "QC01";
                Field<MacroButton>(form, "btnShuukei").PerformClick();
                // The part: 2 per pump at the standard price 150 and the stock's actual price 160.
                Assert.Equal(300m, AppStartup.LedgerDb.GetDcmParams("select SGAKU from XCOST where CODE={0} and USERID={1}", "QC02", AppGlobals.MyUserID));
                Assert.Equal(320m, AppStartup.LedgerDb.GetDcmParams("select AGAKU from XCOST where CODE={0} and USERID={1}", "QC02", AppGlobals.MyUserID));
                Assert.Equal(320m, AppStartup.LedgerDb.GetDcmParams("select AGAKU from XCOST where CODE={0} and USERID={1}", "GrandTotal", AppGlobals.MyUserID));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                if (!itemMaster && ItemMasterForm2.Instance != null) ItemMasterForm2.Instance.Dispose();
                Clean();
            }
        }

        // The product run's filter (CostSiboriForm) is built over the data holders that the screen
        // borrows from the item master; the item master opened from the menu and closed again
        // (which disposes them with it) leaves the filter on a code costing that product alone.
        [Fact]
        public void The_product_run_filtered_on_a_code_costs_that_product_alone_after_the_item_master_was_opened_and_closed()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            Clean();
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO,OYAK) values ({0},{1},{2},0),({3},{4},{2},0)", "QC01", "Pump", "RB01", "QC02", "Fan");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,LOTS,HIMOKU) values ({0},{1},{1},{1},1,1),({2},{1},{1},{1},1,1)", "QC01", "RB01", "QC02");
            bool itemMaster = ItemMasterForm2.Instance != null;
            CostForm form = null;
            try
            {
                form = (CostForm)SharedState.Vocabulary.FormShow(CostForm.FormType, null, "", AppStartup.FileLib.fcQCost);
                SharedState.Vocabulary.FormShow(ItemMasterForm2.formType, null, "", AppStartup.FileLib.fcMItem).Close();
                Application.DoEvents();
                SharedState.Vocabulary.FormCreate(CostSiboriForm.FormType, null, null);
                SearchFilterPanel filter = CostSiboriForm.CurrentForm.DblPanelSiboriRen;
                filter.Select1.EditVal.Text = "QC01";
                filter.Select1.ComboOpe.Text = AppGlobals.cEQStr;
                filter.BtnSibori.Checked = true;
                Field<ToolStripItem>(form, "btnSeihin").PerformClick();
                Assert.Equal(new[] { "QC01" }, new[] { "QC01", "QC02" }.Where(c => AppStartup.LedgerDb.GetIntParams("select count(*) from XCST2 where CODE={0}", c) > 0).ToArray());
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (CostSiboriForm.CurrentForm != null) CostSiboriForm.CurrentForm.Dispose();
                if (form != null) form.Dispose();
                if (!itemMaster && ItemMasterForm2.Instance != null) ItemMasterForm2.Instance.Dispose();
                Clean();
            }
        }

        // A view's literal column (VGNKB's "0 as HID", a withdrawal's id in its other part) is an int
        // as SQL Server types it, also when the screen first reads the view's columns with no rows,
        // so the table default it takes there fits the rows that show all brings.
        [Fact]
        public void The_cost_by_seiban_inquiry_shows_all_of_its_view_whose_literal_columns_are_numbers()
        {
            ReceiptResultsTests.PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VGNKB").IsCreated) AppStartup.Teigi.GetTable("VGNKB").Create();
            Clean();
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,KBAN,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,TJITU) values (9101,{0},1,0,{1},{2},{3},{3},10,10,8)", "QB01", "RM01", "QC01", "RB01");
            ReceiptResultsTests.Exe("insert into XHACT (AID,HID,PORDER,PEDA,KBAN,BUN,CODE,OYACODE,BUMO,HOKAN,AKUBU,JITU,JITU0) values (9101,9101,{0},1,0,1,{1},{2},{3},{3},'H',8,8)", "QB01", "RM01", "QC01", "RB01");
            SeibanTotalForm form = null;
            try
            {
                form = (SeibanTotalForm)SharedState.Vocabulary.FormShow(SeibanTotalForm.FormType, null, "", AppStartup.FileLib.fcQGnkB);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                // The rows reach the grid: the table defaults that the first read set fit them.
                Assert.Equal(1, form.MainDh.Grid.Rows.Count);
                Assert.Equal(9101, Convert.ToInt32(form.MainDh.Database.GetVal("HID", 0)));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                Clean();
            }
        }

        // The cost-by-section view (VGNKI), rebuilt as the DB tool rebuilds it (drop, create) with the
        // settings' default result kinds, holds a result that the results entry writes (kind J).
        [Fact]
        public void The_cost_by_section_inquiry_lists_a_result_after_its_view_is_rebuilt_with_the_default_kinds()
        {
            ReceiptResultsTests.PrepareDatabase();
            TxTable view = AppStartup.Teigi.GetTable("VGNKI");
            if (view.IsCreated) view.Drop();
            view.Create();
            Clean();
            ReceiptResultsTests.Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,APRICE,FDATE,HOKAN,RATE,CRATE) values ({0},0,0,1,{1},{2},{2},'J',5,5,100,{3},{2},1,1)",
                "QI01", "RM01", "RB01", AppGlobals.Today19S);
            SectionBreakdownForm form = null;
            try
            {
                form = (SectionBreakdownForm)SharedState.Vocabulary.FormShow(SectionBreakdownForm.FormType, null, "", AppStartup.FileLib.fcQGnkI);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                Assert.Equal(1, form.MainDh.Grid.Rows.Count);
                Assert.Equal("QI01", form.MainDh.Database.GetVal("PORDER", 0).ToString());
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                Clean();
            }
        }

        // The cost summary's view (VGNKS), rebuilt with the settings' default kinds, counts a shipment
        // (kind S, as the shipment entry writes it) as sold.
        [Fact]
        public void The_cost_summary_lists_a_shipment_as_sold_after_its_view_is_rebuilt_with_the_default_kinds()
        {
            ReceiptResultsTests.PrepareDatabase();
            TxTable view = AppStartup.Teigi.GetTable("VGNKS");
            if (view.IsCreated) view.Drop();
            view.Create();
            Clean();
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN,GENKA) values ({0},{1},{1})", "RM01", "RB01");
            ReceiptResultsTests.Exe("insert into XRACT (SORDER,SEDA,BUN,CODE,HOKAN,AKUBU,JITU,JITU0,FDATE) values ({0},0,1,{1},{2},'S',3,3,{3})",
                "QS01", "RM01", "RB01", AppGlobals.Today19S);
            CostSummaryForm form = null;
            try
            {
                form = (CostSummaryForm)SharedState.Vocabulary.FormShow(CostSummaryForm.FormType, null, "", AppStartup.FileLib.fcQGnkS);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                int row = Enumerable.Range(0, form.MainDh.Grid.Rows.Count).Single(i => form.MainDh.Database.GetVal("PORDER", i).ToString() == "QS01");
                Assert.Equal(9999, Convert.ToInt32(form.MainDh.Database.GetVal("HIMOKU", row)));
                Assert.Equal(3m, Convert.ToDecimal(form.MainDh.Database.GetVal("URI", row)));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                Clean();
            }
        }

        // The cost summary's view (VGNKS) values an issue of a picked instruction (PICKKU 0) at the
        // item's standard price times the issued stock quantity JITU0, as its sold quantity, here 6
        // entered as 2 (before: times JITU, 20).
        [Fact]
        public void The_cost_summary_values_a_picked_issue_at_standard_price_by_its_stock_quantity()
        {
            ReceiptResultsTests.PrepareDatabase();
            TxTable view = AppStartup.Teigi.GetTable("VGNKS");
            if (view.IsCreated) view.Drop();
            view.Create();
            Clean();
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "QC02", "Casing", "RB01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,STUMIPRICE) values ({0},{1},{1},{1},10)", "QC02", "RB01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN,GENKA) values ({0},{1},{1})", "QC02", "RB01");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,BUMO,HOKAN,KVOL,PICKKU,WCODE) values (9102,{0},1,{1},{2},{2},6,0,'NONE')", "QB01", "QC02", "RB01");
            ReceiptResultsTests.Exe("insert into XHACT (AID,HID,PORDER,PEDA,BUN,CODE,BUMO,HOKAN,AKUBU,JITU,JITU0,HPRICE,FDATE,WCODE) values (9102,9102,{0},1,1,{1},{2},{2},'J',2,6,10,{3},'NONE')",
                "QB01", "QC02", "RB01", AppGlobals.Today19S);
            CostSummaryForm form = null;
            try
            {
                form = (CostSummaryForm)SharedState.Vocabulary.FormShow(CostSummaryForm.FormType, null, "", AppStartup.FileLib.fcQGnkS);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                int row = Enumerable.Range(0, form.MainDh.Grid.Rows.Count).Single(i => form.MainDh.Database.GetVal("PORDER", i).ToString() == "QB01");
                Assert.Equal(6m, Convert.ToDecimal(form.MainDh.Database.GetVal("URI", row)));
                Assert.Equal(60m, Convert.ToDecimal(form.MainDh.Database.GetVal("STURIGAKU", row)));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                Clean();
            }
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Clean()
        {
            ReceiptResultsTests.Exe("delete from XPRTS where CODE={0}", "QC01");
            // with the stock row that PrepareDatabase makes (a department-less stock, which the stock chart would count)
            ReceiptResultsTests.Exe("delete from XZAIK where CODE in ({0},{1})", "QC02", "RM01");
            ReceiptResultsTests.Exe("delete from XITEM where CODE in ({0},{1})", "QC01", "QC02");
            ReceiptResultsTests.Exe("delete from XHEAD where CODE in ({0},{1})", "QC01", "QC02");
            ReceiptResultsTests.Exe("delete from XCOST where USERID={0}", AppGlobals.MyUserID);
            ReceiptResultsTests.Exe("delete from XCST2 where CODE in ({0},{1})", "QC01", "QC02");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "QB01");
            ReceiptResultsTests.Exe("delete from XHACT where PORDER={0}", "QB01");
            ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "QI01");
            ReceiptResultsTests.Exe("delete from XRACT where SORDER={0}", "QS01");
        }
    }
}
