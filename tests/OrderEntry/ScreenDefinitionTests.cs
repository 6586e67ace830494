using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using BRABERIO.CostForms;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The program's own screen definitions (FormFieldConfig) and setting defaults as the screens
    // load them: the cost run's product filter over the item master's panel, the Gantt chart's
    // range and the location master's code boxes.
    [Collection("database")]
    public class ScreenDefinitionTests
    {
        // The cost run's product filter (CostSiboriForm) builds its condition over the item master's
        // item panel, under the alias and key its main-table string gives (DataHouseControl).
        [Fact]
        public void The_cost_runs_product_filter_costs_only_the_product_whose_code_it_names()
        {
            Assert.Equal(new[] { "SD01" }, CostRun(0, "SD01"));
        }

        // Its fourth condition (#3121) is the item head's OYAK, which the item panel shows.
        [Fact]
        public void The_cost_runs_product_filter_picks_the_products_by_their_head_level()
        {
            Assert.Equal(new[] { "SD02" }, CostRun(3, "1"));
        }

        // The chart's default range lies inside the calendar that the calendar master makes and the
        // client loads with the default range.
        [Fact]
        public void The_gantt_chart_opens_with_a_column_for_each_day_of_its_default_range()
        {
            ReceiptResultsTests.PrepareDatabase();
            DispForm form = null;
            try
            {
                form = (DispForm)SharedState.Vocabulary.FormShow(typeof(DispForm), null, "", AppStartup.FileLib.fcPGntCrt);
                Application.DoEvents();
                DataGridView days = (DataGridView)typeof(DispForm).GetField("dgv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(form.FixColsV + form.SystemSettings.PGntCrtRangePastDays + AppGlobals.CaleAddCount + form.SystemSettings.PGntCrtRangeFutureDays, days.Columns.Count);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
            }
        }

        // The location master's code box, left empty, lets the focus go (and the screen close).
        [Fact]
        public void The_location_masters_code_box_may_be_left_empty()
        {
            ReceiptResultsTests.PrepareDatabase();
            DiviForm form = null;
            try
            {
                form = (DiviForm)SharedState.Vocabulary.FormShow(DiviForm.SelfType, null, "", AppStartup.FileLib.fcMDivi);
                Application.DoEvents();
                CancelEventArgs leave = new CancelEventArgs();
                typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.EditCode, new object[] { leave });
                Assert.False(leave.Cancel);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
            }
        }

        // Two products (SD01, SD03) of one part (SD02, OYAK 1) costed by the cost inquiry's product
        // run with the filter window's condition row set to equal value; the products it costed.
        private static string[] CostRun(int row, string value)
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            Clean();
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO,OYAK) values ({0},{1},{2},0),({3},{4},{2},1),({5},{6},{2},0)", "SD01", "Pump", "RB01", "SD02", "Casing", "SD03", "Fan");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,LOTS,HIMOKU,SSUMPRICE) values ({0},{3},{3},{3},1,1,0),({1},{3},{3},{3},1,2,150),({2},{3},{3},{3},1,1,0)", "SD01", "SD02", "SD03", "RB01");
            ReceiptResultsTests.Exe("insert into XPRTS (CODE,REV,KCODE,KEDA,BUMO,SIYOU,SIYOUW,SIYOUF,FURYOU) values ({0},'',{1},0,{3},1,1,0,0),({2},'',{1},0,{3},1,1,0,0)", "SD01", "SD02", "SD03", "RB01");
            bool itemMaster = ItemMasterForm2.Instance != null;
            CostForm form = null;
            try
            {
                form = (CostForm)SharedState.Vocabulary.FormShow(CostForm.FormType, null, "", AppStartup.FileLib.fcQCost);
                Application.DoEvents();
                SharedState.Vocabulary.FormCreate(CostSiboriForm.FormType, null, null);
                SearchFilterPanel filter = CostSiboriForm.CurrentForm.DblPanelSiboriRen;
                ConditionRow condition = new[] { filter.Select1, filter.Select2, filter.Select3, filter.Select4 }[row];
                condition.EditVal.Text = value;
                condition.ComboOpe.Text = AppGlobals.cEQStr;
                filter.BtnSibori.Checked = true;
                ((ToolStripItem)typeof(CostForm).GetField("btnSeihin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                return new[] { "SD01", "SD02", "SD03" }.Where(code => AppStartup.LedgerDb.GetIntParams("select count(*) from XCST2 where CODE={0}", code) > 0).ToArray();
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

        private static void Clean()
        {
            ReceiptResultsTests.Exe("delete from XPRTS where CODE in ({0},{1})", "SD01", "SD03");
            ReceiptResultsTests.Exe("delete from XITEM where CODE in ({0},{1},{2})", "SD01", "SD02", "SD03");
            ReceiptResultsTests.Exe("delete from XHEAD where CODE in ({0},{1},{2})", "SD01", "SD02", "SD03");
            ReceiptResultsTests.Exe("delete from XCST2 where CODE in ({0},{1},{2})", "SD01", "SD02", "SD03");
            ReceiptResultsTests.Exe("delete from XCOST where USERID={0}", AppGlobals.MyUserID);
        }
    }
}
