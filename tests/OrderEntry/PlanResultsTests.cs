using System;
using System.Linq;
using System.Reflection;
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

        // A substitute (ReplacementForm, fcPChng) chosen for the listed issue instruction of a slip
        // is stored on it: the substitute button reads the instruction's KEDA and KVOL, which the
        // screen's panel gives as the issue instructions (XHIKI) its code reads (before: #42934 at
        // DataRowEditor.get_KBranchNumber, "Column 'KEDA' does not belong to table", on the slips).
        [Fact]
        public void A_substitute_chosen_for_a_listed_slip_is_stored_on_its_issue_instruction()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RC01");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RC01");
            ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "RM02");
            ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "RM02");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "RM02", "Steel bar", "RB01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN) values ({0},{1},{2},{1})", "RM02", "RB01", "RV01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN,WCODE,INPUTDATE) values ({0},0,0,{1},{2},{2},5,5,0,{3},{3},{4},{2},{5},1)",
                "RC01", "RM01", "RB01", AppGlobals.Today19S, "P", "");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,PDATE,NDATE,WCODE,KEDA,KBAN,INPUTDATE) values (9903,{0},0,{1},{1},{2},{2},5,5,{3},{3},{4},1,0,1)",
                "RC01", "RM01", "RB01", AppGlobals.Today19S, "");
            // logged in as the start does, so that the screen's option is in force
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            ReplacementForm form = (ReplacementForm)SharedState.Vocabulary.FormShow(ReplacementForm.FormType, null, "", AppStartup.FileLib.fcPChng);
            try
            {
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                form.MainDh.Grid.CurrentCell = form.MainDh.Grid[0, form.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().ToList().FindIndex(r => r["PORDER"].ToString() == "RC01")];
                ((ToolStripItem)typeof(ReplacementForm).GetField("BtnDaitai", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                form.EditDaitaiCode._StrVal = "RM02";
                form.EditHokan._StrVal = "RB01";
                form.DPnlDaitai_BtnDo_Click(null, EventArgs.Empty);
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XHIKI where HID={0} and CODE={1}", 9903, "RM02"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // The signal board (ASingForm, fcASing) lists the slips with their start signal and starts
        // a slip's first process step: its redisplay writes each listed slip's signal (the marks set
        // for a startable and a blocked step) into the grid column SIGNAL (CalcCanStart), which the
        // screen's panel gives (before: ArgumentException "Index was out of range" at
        // EnhancedGrid.SetGrid), and the start stores the step's start and reserves its parts.
        [Fact]
        public void The_signal_board_lists_the_signals_of_the_process_steps_and_starts_the_first()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RG01");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RG01");
            foreach (int step in new[] { 1, 2 })
                ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN,WCODE,JCODE,INPUTDATE) values ({0},0,{1},{2},{3},{3},5,5,0,{4},{4},{5},{3},{6},{7},1)",
                    "RG01", step, "RM01", "RB01", AppGlobals.Today19S, "P", "W" + step, "J" + step);
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,PDATE,NDATE,WCODE,KEDA,KBAN,INPUTDATE) values (9902,{0},0,{1},{1},{2},{2},5,5,{3},{3},{4},1,1,1)",
                "RG01", "RM01", "RB01", AppGlobals.Today19S, "W1");
            ReceiptResultsTests.Exe("update XZAIK set ZAIK=10, CHAKUSHUZAIK=0 where CODE={0}", "RM01");
            // logged in as the start does, so that the board's option is in force
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags();
            AppStartup.Network.ChakushuMaru = "GO"; // the marks of the settings (empty as shipped)
            AppStartup.Network.ChakushuBatu = "NO";
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            ASingForm form = (ASingForm)SharedState.Vocabulary.FormShow(ASingForm.FormType, null, "", AppStartup.FileLib.fcASing);
            try
            {
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                form.MainDh.CallCalcFields(true); // as its shown grid does for the rows it displays
                var rows = form.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().ToList();
                int first = rows.FindIndex(r => r["PORDER"].ToString() == "RG01" && Convert.ToInt32(r["KBAN"]) == 1);
                int second = rows.FindIndex(r => r["PORDER"].ToString() == "RG01" && Convert.ToInt32(r["KBAN"]) == 2);
                Assert.Equal("GO", form.MainDh.Grid["SIGNAL", first].Value);
                Assert.Equal("NO", form.MainDh.Grid["SIGNAL", second].Value);
                form.MainDh.Grid.CurrentCell = form.MainDh.Grid[0, first];
                ((ToolStripItem)typeof(ASingForm).GetField("BtnChakushu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XSLIP where PORDER={0} and KBAN=1 and BDATE={1}", "RG01", AppGlobals.Today19S));
                Assert.Equal(5m, AppStartup.LedgerDb.GetDcmParams("select CHAKUSHUZAIK from XZAIK where CODE={0}", "RM01"));
            }
            finally
            {
                form.Dispose();
                AppStartup.Network.ChakushuMaru = "";
                AppStartup.Network.ChakushuBatu = "";
                AppGlobals.AutoTask.On = false;
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }
    }
}
