using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Suite.Tests.AlneNix;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Shop-floor results (menu family D): the completion of a work order is entered on the
    // results entry screen (InputForm, fcAInpt), which stores the result, books it against the
    // order and puts the made quantity into stock.
    [Collection("database")]
    public class PlanResultsTests
    {
        private readonly NewDatabase database;

        public PlanResultsTests(NewDatabase database)
        {
            this.database = database;
        }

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

        // With the process source entered from the last process (AutoInputKouteiMoto, shown
        // with OpenKmoto), a completion entered on the order's last process (KBAN 1) opens the
        // process-source panel on the order's first process (KBAN 0) (before: its row was built
        // into a record the panel never read, so the panel stayed empty and did not open).
        [Fact]
        public void A_completion_on_the_last_process_shows_the_first_process_as_its_source()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "KS01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{2},10,10,0,{3},{3},{4},{2}),({0},0,1,{1},{2},{2},10,10,0,{3},{3},{4},{2})",
                "KS01", "RM01", "RB01", AppGlobals.Today19S, "P");
            ReceiptResultsTests.Exe("delete from XJIKA where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XJIKA (CODE,VENDOR) values ({0},{1})", "RM01", "RB01");
            AppStartup.Network.AutoInputKouteiMoto = true;
            AppStartup.Network.KouteiType = 1;
            AppStartup.Network.OpenKmoto = true;
            InputForm form = (InputForm)SharedState.Vocabulary.FormShow(InputForm.formType, null, "", AppStartup.FileLib.fcAInpt);
            try
            {
                Application.DoEvents();
                form.BtnAKubu_J.PerformClick();
                form.MainDh.GetSiboriData("s.PORDER='KS01' and s.KBAN=1");
                form.MainDh_g_Click(null, null);
                form.MeiSubData.UnitPrice = 10m;
                form.BtnTouroku00.PerformClick();
                Assert.Equal(1, form.KoutDh.Database.Table.Rows.Count);
                Assert.Equal("KS01", form.KoutDh.Database.POrder);
                Assert.Equal(0, form.KoutDh.Database.BatchNumber);
            }
            finally
            {
                form.Dispose();
                AppStartup.Network.AutoInputKouteiMoto = false;
                AppStartup.Network.KouteiType = 0;
                AppStartup.Network.OpenKmoto = false;
                ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "KS01");
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "KS01");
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

        // An internal issue (off-plan kind B) takes the quantity out of stock and sets the stock's
        // last-out date (FINALOUTDATE), as an internal return (U) does (before: left empty).
        [Fact]
        public void An_internal_issue_entered_in_exception_mode_sets_the_stocks_last_out_date()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("update XZAIK set ZAIK=10 where CODE={0}", "RM01");
            InputForm form = (InputForm)SharedState.Vocabulary.FormShow(InputForm.formType, null, "", AppStartup.FileLib.fcAInpt);
            try
            {
                Application.DoEvents();
                form.BtnAKubu_B.PerformClick();
                form.MeiSubData.Code = "RM01";
                form.MeiSubData.Vendor = "RB01";
                form.MeiSubData.Hokan = "RB01";
                form.MeiSubData.UnitPrice = 4m;
                string error = "";
                form.EachValidatingChk(form.MeiSubData, "JITU", 4m, ref error);
                form.BtnTouroku00.PerformClick();
                Assert.Equal(6m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "RM01"));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XZAIK where CODE={0} and FINALOUTDATE=(select max(FDATE) from XSACT where CODE={0} and AKUBU={1})", "RM01", "B"));
            }
            finally
            {
                form.Dispose();
                ReceiptResultsTests.Exe("delete from XSACT where CODE={0} and AKUBU={1}", "RM01", "B");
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
            Assert.Equal(1, StoreASubstitute(() => { }));
        }

        // The same after a text import of one section (TXSECT) with its screen closed, as a user
        // imports first: the substitute's transaction locks its items, then drops its #temp table,
        // while the client's other connection writes the journal (before: that write waited for the
        // transaction, 1222, box #42332 GetMaxID, and the substitute was rolled back).
        [Fact]
        public void A_substitute_is_stored_after_a_text_import()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tsub-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "TXSECT.csv"), "BUMO,BNAME,CALEN,CALEPOWERN\r\nD81,One,1,1\r\n", new System.Text.UTF8Encoding(true));
            Assert.Equal(1, StoreASubstitute(() =>
            {
                if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // the import colours its menu button
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                read.EdtFolder._StrVal = dir;
                read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                read.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                foreach (string button in new[] { "ShowGridButton", "FromGridButton" })
                    ((MacroButton)typeof(TextReadForm).GetField(button, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(read)).PerformClick();
                read.Close();
                Directory.Delete(dir, true);
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XSECT where BUMO={0}", "D81"));
            }));
        }

        // Item locking is on from the start: a substitute for an item that another user is changing
        // (an open transaction on its item row) stores nothing (before: locking was off until a
        // text import turned it on, and the substitute went through).
        [Fact]
        public void A_substitute_for_an_item_another_user_is_changing_stores_nothing()
        {
            using (var other = new System.Data.SqlClient.SqlConnection("Server=localhost," + database.Server.Port + ";Database=TxDemoData41;User ID=sa;Password=x"))
            {
                other.Open();
                using (var change = other.BeginTransaction())
                using (var item = new System.Data.SqlClient.SqlCommand("update XHEAD set NAME=NAME where CODE=@code", other, change))
                {
                    item.Parameters.AddWithValue("@code", "RM02");
                    Assert.Equal(0, StoreASubstitute(() => item.ExecuteNonQuery()));
                }
            }
        }

        // RM02 chosen on the substitute screen for slip RC01's issue instruction (HID 9903) and stored
        // by its button; then gives how many of that instruction's rows hold RM02. meanwhile runs
        // between choosing the substitute and storing it.
        private static int StoreASubstitute(Action meanwhile)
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
            BusinessJobsTests.LogIn(); // as the start does, so that the screen's option is in force
            try
            {
                ReplacementForm form = (ReplacementForm)SharedState.Vocabulary.FormShow(ReplacementForm.FormType, null, "", AppStartup.FileLib.fcPChng);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                form.MainDh.Grid.CurrentCell = form.MainDh.Grid[0, form.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().ToList().FindIndex(r => r["PORDER"].ToString() == "RC01")];
                ((ToolStripItem)typeof(ReplacementForm).GetField("BtnDaitai", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                form.EditDaitaiCode._StrVal = "RM02";
                form.EditHokan._StrVal = "RB01";
                meanwhile();
                form.DPnlDaitai_BtnDo_Click(null, EventArgs.Empty);
                return AppStartup.LedgerDb.GetIntParams("select count(*) from XHIKI where HID={0} and CODE={1}", 9903, "RM02");
            }
            finally
            {
                BusinessJobsTests.LogOut();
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
            BusinessJobsTests.LogIn(); // as the start does, so that the board's option is in force
            AppStartup.Opt = new OptionFlags();
            AppStartup.Network.ChakushuMaru = "GO"; // the marks of the settings (empty as shipped)
            AppStartup.Network.ChakushuBatu = "NO";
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
                AppStartup.Network.ChakushuMaru = "";
                AppStartup.Network.ChakushuBatu = "";
                BusinessJobsTests.LogOut();
            }
        }

        // The signal board's print (#3846, auto print off): a listed slip with an open issue
        // instruction of its step is written to its file (PList.csv) beside the print control
        // file, read with the section names of its department and store, c1 and c4 (before:
        // DbOperationException, "Invalid column name 'c1.BNAME'", and no file).
        [Fact]
        public void The_signal_board_print_writes_a_listed_slip_and_its_open_instruction_to_its_file()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RG02");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RG02");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN,WCODE,INPUTDATE) values ({0},0,1,{1},{2},{2},5,5,0,{3},{3},{4},{2},{5},1)",
                "RG02", "RM01", "RB01", AppGlobals.Today19S, "P", "W1");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,PDATE,NDATE,WCODE,KEDA,KBAN,INPUTDATE) values (9904,{0},0,{1},{1},{2},{2},5,5,{3},{3},{4},1,1,1)",
                "RG02", "RM01", "RB01", AppGlobals.Today19S, "W1");
            BusinessJobsTests.LogIn();
            string[] files = BusinessJobsTests.PrintFiles(AppStartup.Network.ExcelPrintFileNamePList, "TxPrintControl.csv");
            ASingForm form = (ASingForm)SharedState.Vocabulary.FormShow(ASingForm.FormType, null, "", AppStartup.FileLib.fcASing);
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("s.PORDER='RG02'");
                ((ToolStripItem)typeof(ASingForm).GetField("BtnOneSlip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.All(files, f => Assert.True(File.Exists(f), f));
                Assert.Contains("RG02", File.ReadAllText(files[0]));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                foreach (string f in files.Where(File.Exists)) File.Delete(f);
            }
        }

        // A result's deduction of an issue row with no store (an item kept out of stock) books
        // the row: it gets its deduction date and its issue instruction the issued quantity, so a
        // later deduction does not take it up again (before: no date, the row stayed pending).
        [Fact]
        public void A_deduction_books_an_issue_row_that_has_no_store()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RH01");
            ReceiptResultsTests.Exe("delete from XHACT where PORDER={0}", "RH01");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,TJITU,HIKIKU,DOSEIBAN,WCODE) values (9906,{0},0,{1},{1},{2},'',5,5,0,0,0,'NONE')", "RH01", "RM01", "RB01");
            ReceiptResultsTests.Exe("insert into XHACT (AID,HID,PORDER,PEDA,BUN,CODE,OYACODE,BUMO,HOKAN,AKUBU,JITU,JITU0,FDATE,WCODE) values (9906,9906,{0},0,1,{1},{1},{2},'','J',5,5,{3},'NONE')", "RH01", "RM01", "RB01", AppGlobals.Today19S);
            try
            {
                TSActRc parent = new TSActRc { POrder = "RH01", AKubu = "J", KBan = 0 };
                Assert.True(new StockAllocator(AppStartup.Network).DoHikiotosi(null, "RH01", 0, 1, "NONE", null, true, true, false, false, parent, parent, TDMode.New));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XHACT where AID={0} and IDATE={1}", 9906, AppGlobals.Today19S));
                Assert.Equal(5m, AppStartup.LedgerDb.GetDcmParams("select TJITU from XHIKI where HID={0}", 9906));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RH01");
                ReceiptResultsTests.Exe("delete from XHACT where PORDER={0}", "RH01");
            }
        }

        // The signal board's stock ratio of a cut step (a slip step with a JCODE) that has no earlier
        // step passes over an issue instruction whose work centre has no slip step, whose quantity
        // reads 0 (before: DivideByZeroException).
        [Fact]
        public void The_stock_ratio_of_a_cut_step_passes_over_an_instruction_whose_work_centre_has_no_step()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RG03");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RG03");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,TJITU,PRICE,PDATE,NDATE,PSUMI,HOKAN,WCODE,JCODE,INPUTDATE) values ({0},0,1,{1},{2},{2},5,5,0,0,{3},{3},{4},{2},{5},{6},1)",
                "RG03", "RM01", "RB01", AppGlobals.Today19S, "P", "W1", "J1");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,TJITU,DOSEIBAN,PDATE,NDATE,WCODE,KEDA,KBAN,INPUTDATE) values (9905,{0},0,{1},{1},{2},{2},5,5,0,0,{3},{3},{4},1,1,1)",
                "RG03", "RM01", "RB01", AppGlobals.Today19S, "W9");
            try
            {
                SlipTable slip = new SlipTable();
                Assert.True(slip.GetSQLParams("select * from XSLIP where PORDER={0}", "RG03"));
                Assert.Equal(1m, new StockAllocator(AppStartup.Network).SeibanZaikRitu(new DataRowEditor(), slip, false));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RG03");
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RG03");
            }
        }

        // The stock ratio of a cut step (JCODE, KOUTHIKI 0) takes each work-in-progress code as
        // (stock + issued) / needed, whether or not the code comes last: two codes with 5 of 10
        // issued and no stock give 0.5 (before: the first code gave 0 / 5 = 0).
        [Fact]
        public void The_stock_ratio_of_a_cut_step_takes_every_work_in_progress_code_alike()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RG04");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RG04");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,TJITU,PRICE,PDATE,NDATE,PSUMI,HOKAN,WCODE,JCODE,KOUTHIKI,INPUTDATE) values ({0},0,1,{1},{2},{2},10,10,0,0,{3},{3},{4},{2},{5},{6},0,1)",
                "RG04", "RM01", "RB01", AppGlobals.Today19S, "P", "W1", "J1");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,TJITU,PICKVOL,DOSEIBAN,PDATE,NDATE,WCODE,KEDA,KBAN,INPUTDATE) values (9907,{0},0,{1},{1},{2},{2},10,10,5,0,1,{3},{3},{4},1,1,1)",
                "RG04", "RC01", "RB01", AppGlobals.Today19S, "W1");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,TJITU,PICKVOL,DOSEIBAN,PDATE,NDATE,WCODE,KEDA,KBAN,INPUTDATE) values (9908,{0},0,{1},{1},{2},{2},10,10,5,0,1,{3},{3},{4},1,1,1)",
                "RG04", "RC02", "RB01", AppGlobals.Today19S, "W1");
            try
            {
                SlipTable slip = new SlipTable();
                Assert.True(slip.GetSQLParams("select * from XSLIP where PORDER={0}", "RG04"));
                Assert.Equal(0.5m, new StockAllocator(AppStartup.Network).SeibanZaikRitu(new DataRowEditor(), slip, false));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RG04");
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "RG04");
            }
        }
    }
}
