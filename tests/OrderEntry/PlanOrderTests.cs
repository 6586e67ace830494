using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Suite.Tests.DbTool;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Planning (menu family B): manufacturing orders (production numbers) are entered on the
    // manufacturing-order screen (OrderEntryForm2, fcPMfct) as the menu opens it; its next-slip
    // button makes an order's part row, which is refused without its item and department and
    // stored once they are given.
    [Collection("database")]
    public class PlanOrderTests
    {
        private static int Count(string sql, params object[] values)
        {
            return AppStartup.LedgerDb.GetIntParams(sql, values);
        }

        [Fact]
        public void Manufacturing_orders_entered_on_their_screen_are_stored_with_a_part_row()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "MC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "MC01", "Customer");
            BusinessJobsTests.LogIn();
            OrderEntryForm2 screen = (OrderEntryForm2)SharedState.Vocabulary.FormShow(OrderEntryForm2.FormType, null, "", AppStartup.FileLib.fcPMfct, null);
            try
            {
                Assert.NotNull(screen);
                Application.DoEvents();
                foreach (string seiban in new[] { "MF01", "MF02" })
                {
                    screen.BtnAdd00.PerformClick();
                    screen.MainDh.Grid.SetGrid("SEIBAN", seiban);
                    screen.MainDh.Grid.SetGrid("CUST", "MC01");
                    screen.MainDh.Grid.SetGrid("CDATE", AppGlobals.Today19S);
                    screen.BtnTouroku00.PerformClick();
                }
                Assert.Equal(2, Count("select count(*) from XMFCT where SEIBAN in ({0},{1}) and CUST={2}", "MF01", "MF02", "MC01"));

                screen.BtnTuika00.PerformClick(); // one empty part row of MF02, on the part tab
                Assert.Same(screen.SubDh, screen.ActiveDh);
                int refusals = Count("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%");
                screen.SubDh.Grid.SetGrid("KVOL", 3m);
                screen.BtnTouroku00.PerformClick(); // no item and department yet
                Assert.Equal(refusals + 1, Count("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%"));
                screen.SubDh.Grid.SetGrid("KVOL", 3m);
                screen.SubDh.Grid.SetGrid("CODE", "RM01");
                screen.SubDh.Grid.SetGrid("BUMO", "RB01");
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, Count("select count(*) from XSEIB where SEIBAN={0} and CODE={1} and BUMO={2} and KVOL=3 and CUST={3}", "MF02", "RM01", "RB01", "MC01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN in ({0},{1})", "MF01", "MF02");
                ReceiptResultsTests.Exe("delete from XMFCT where SEIBAN in ({0},{1})", "MF01", "MF02");
                ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "MC01");
            }
        }

        // Arrangements (AllocationPanel, fcPInpt): a slip without its order number is refused, and
        // kept by a No to the refusal's question whether to drop it; two slips entered with it are
        // stored with their item, supplier and quantity, and a date typed in display form with its
        // stored form; with locking on, each takes its item lock.
        [Fact]
        public void Arrangements_entered_on_their_screen_are_stored_as_slips()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            AppGlobals.AutoTask.On = true;
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            AllocationPanel screen = (AllocationPanel)SharedState.Vocabulary.FormShow(AllocationPanel.PanelType, null, "", AppStartup.FileLib.fcPInpt, null);
            try
            {
                Assert.NotNull(screen);
                Application.DoEvents();
                int refusals = Count("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%");
                int errors = Count("select count(*) from XJRNL where KUBU={0}", "ERR");
                foreach (string porder in new[] { "", "PA01", "PA02" })
                {
                    if (porder != "PA01") screen.BtnAdd00.PerformClick(); // PA01 is the refused slip, given its number
                    screen.MainDh.Grid.SetGrid("PORDER", porder);
                    screen.MainDh.Grid.SetGrid("PDATE", AppGlobals.Today19S);
                    screen.MainDh.Grid.SetGrid("NDATE", AppGlobals.Today19S);
                    if (porder == "PA02") // its date typed as the screen shows it, parsed as the grid hands it on
                    {
                        var typed = new DataGridViewCellParsingEventArgs(screen.MainDh.Grid.CurrentRow.Index, screen.MainDh.Grid.Columns["PDATE"].Index, AppStartup.Ui.ShowDateFormat(AppGlobals.Today19S), typeof(string), null);
                        screen.On_CellParsing(screen.MainDh.Grid, typed);
                        screen.MainDh.Grid.SetGrid("PDATE", typed.Value);
                    }
                    screen.MainDh.Grid.SetGrid("CODE", "RM01");
                    screen.MainDh.Grid.SetGrid("BUMO", "RB01");
                    screen.MainDh.Grid.SetGrid("VENDOR", "RV01");
                    screen.MainDh.Grid.SetGrid("KVOL", porder == "PA02" ? 6m : 4m);
                    if (porder == "") AppGlobals.AutoTask.Btn = "No"; // the refusal asks whether to drop the slip (#28266): kept
                    screen.BtnTouroku00.PerformClick();
                    if (porder == "") Assert.Equal(refusals + 1, Count("select count(*) from XJRNL where KUBU={0} and NOTE like {1}", "ERR", "#33793%"));
                    Assert.Equal("", AppGlobals.AutoTask.Btn); // answered there, not left for a later dialog
                }
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select sum(KVOL) from XSLIP where PORDER in ({0},{1}) and CODE={2} and VENDOR={3}", "PA01", "PA02", "RM01", "RV01"));
                Assert.Equal(1, Count("select count(*) from XSLIP where PORDER={0} and PDATE={1}", "PA02", AppGlobals.Today19S));
                Assert.Equal(errors + 1, Count("select count(*) from XJRNL where KUBU={0}", "ERR")); // the refusal alone: each slip's item lock is taken
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                AppGlobals.AutoTask.Btn = "";
                if (screen != null) screen.Dispose();
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER in ({0},{1})", "PA01", "PA02");
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER in ({0},{1})", "PA01", "PA02");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // Arrangements (fcPInpt): a vendor typed in the slip grid is checked as its cell is left,
        // so one that no department holds is refused and the cell stays on it.
        [Fact]
        public void A_vendor_typed_in_the_arrangement_grid_is_checked_as_its_cell_is_left()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            AppGlobals.AutoTask.On = true;
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6();
            AllocationPanel screen = (AllocationPanel)SharedState.Vocabulary.FormShow(AllocationPanel.PanelType, null, "", AppStartup.FileLib.fcPInpt, null);
            try
            {
                Application.DoEvents();
                screen.BtnAdd00.PerformClick();
                DataGridView grid = screen.MainDh.Grid;
                grid.CurrentCell = grid.CurrentRow.Cells["VENDOR"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "ZZ99";
                grid.CurrentCell = grid.CurrentRow.Cells["KVOL"]; // as Tab leaves it
                Assert.Equal("VENDOR", grid.CurrentCell.OwningColumn.DataPropertyName);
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

        // Arrangements (fcPInpt): a vendor refused in the grid and dropped (#31155, Yes) leaves the
        // slip's row as it was when the screen closes: its old vendor, nothing changed.
        [Fact]
        public void A_refused_vendor_dropped_in_the_arrangement_grid_leaves_its_row_as_it_was()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            AppGlobals.AutoTask.On = true;
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6();
            AllocationPanel screen = (AllocationPanel)SharedState.Vocabulary.FormShow(AllocationPanel.PanelType, null, "", AppStartup.FileLib.fcPInpt, null);
            try
            {
                Application.DoEvents();
                DataGridView grid = screen.MainDh.Grid;
                screen.BtnAdd00.PerformClick(); // a slip entered and registered
                foreach (string[] f in new[] { new[] { "PORDER", "PA03" }, new[] { "PDATE", AppGlobals.Today19S }, new[] { "NDATE", AppGlobals.Today19S }, new[] { "CODE", "RM01" }, new[] { "BUMO", "RB01" }, new[] { "VENDOR", "RV01" } })
                    screen.MainDh.Grid.SetGrid(f[0], f[1]);
                screen.MainDh.Grid.SetGrid("KVOL", 4m);
                screen.BtnTouroku00.PerformClick();
                System.Data.DataRow row = ((System.Data.DataRowView)grid.CurrentRow.DataBoundItem).Row;
                grid.CurrentCell = grid.CurrentRow.Cells["VENDOR"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "ZZ99";
                grid.CurrentCell = grid.CurrentRow.Cells["KVOL"]; // refused, the edit dropped
                string closing = null;
                screen.FormClosing += (s, e) => closing = row["VENDOR"] + " " + row.RowState;
                screen.Close();
                Assert.Equal("RV01 Unchanged", closing);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "PA03");
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "PA03");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // The production-number allocation tree (AllocationTreeForm, fcPSeib) loads its eight
        // panels from the program's definitions; its Load fails on any panel without a table.
        [Fact]
        public void The_allocation_tree_loads_its_panels()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            AppGlobals.AutoTask.On = true;
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            int errors = Count("select count(*) from XJRNL where KUBU={0}", "ERR");
            AllocationTreeForm screen = (AllocationTreeForm)SharedState.Vocabulary.FormShow(AllocationTreeForm.FormType, null, "", AppStartup.FileLib.fcPSeib, null);
            try
            {
                Assert.NotNull(screen);
                Application.DoEvents();
                Assert.Equal(errors, Count("select count(*) from XJRNL where KUBU={0}", "ERR"));
                Assert.Equal("XMFCT", screen.ManufactureDataHandler.Database.tName.Split('.')[2]);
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

        // The allocation tree's totals run (AllocationTreeForm, fcPSeib, after the per-order
        // passes): each open manufacturing order gets the sum of its level-1 production numbers
        // (before: each order's reload dropped the one before it and only the last was posted).
        [Fact]
        public void The_allocation_totals_run_posts_every_manufacturing_orders_sum()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XMFCT where SEIBAN in ({0},{1})", "MT01", "MT02");
            ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN in ({0},{1})", "MT01", "MT02");
            ReceiptResultsTests.Exe("insert into XMFCT (SEIBAN,CUST,NOUBA,INPUTDATE) values ({0},'','',1),({1},'','',1)", "MT01", "MT02");
            ReceiptResultsTests.Exe("insert into XSEIB (SEIBAN,BEDA,CODE,KVOL,NDATE,HLEVEL,SGAKU,INPUTDATE) values ({0},1,{2},1,{3},1,100,1),({1},1,{2},1,{3},1,200,1)", "MT01", "MT02", "RM01", AppGlobals.Today19S);
            try
            {
                AppStartup.LedgerDb.BeginTrans("MfctYoJitu", false); // as the screen runs it
                new AllocationManager(AppStartup.Network).MfctYoJitu();
                AppStartup.LedgerDb.EndTrans("MfctYoJitu", false);
                Assert.Equal(1, Count("select count(*) from XMFCT where SEIBAN={0} and SGAKU=100", "MT01"));
                Assert.Equal(1, Count("select count(*) from XMFCT where SEIBAN={0} and SGAKU=200", "MT02"));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN in ({0},{1})", "MT01", "MT02");
                ReceiptResultsTests.Exe("delete from XMFCT where SEIBAN in ({0},{1})", "MT01", "MT02");
            }
        }

        // The allocation tree's split (runButton) cuts a part row of 25, 12 of them held, by 10 into
        // rows of 10, 10 and 5 whose held quantities add up to the 12 held (before: the first two
        // rows each copied all 12 held, and the third took 10).
        [Fact]
        public void A_split_part_row_shares_its_held_quantity_among_the_pieces()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "SP01");
            ReceiptResultsTests.Exe("insert into XSEIB (SEIBAN,BEDA,CODE,BUMO,KVOL,HVOL,HLEVEL,NDATE,INPUTDATE) values ({0},1,{1},{2},25,12,0,{3},1)", "SP01", "RM01", "RB01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            AllocationTreeForm screen = (AllocationTreeForm)SharedState.Vocabulary.FormShow(AllocationTreeForm.FormType, null, "", AppStartup.FileLib.fcPSeib, null);
            try
            {
                Application.DoEvents();
                screen.MainDh.GetSiboriData("f.SEIBAN='SP01'");
                typeof(AllocationTreeForm).GetMethod("LoadSeibanRows", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { null, EventArgs.Empty });
                FormWatch.Field<ToolStripItem>(screen, "splitVolumeBox").Text = "10";
                typeof(AllocationTreeForm).GetMethod("SplitOrderRows", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { null, EventArgs.Empty });
                System.Data.DataTable pieces = (System.Data.DataTable)FormWatch.Field<DataGridView>(screen, "detailGrid").DataSource;
                Assert.Equal(new[] { 10m, 10m, 5m }, pieces.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToDecimal(r["KVOL"])));
                Assert.Equal(12m, pieces.Rows.Cast<System.Data.DataRow>().Sum(r => Convert.ToDecimal(r["HVOL"])));
            }
            finally
            {
                if (screen != null) screen.Dispose();
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "SP01");
            }
        }

        // Arrangements (fcPInpt): an item refused in the slip panel (no routing row, #31507) is
        // refused once for one click into another box, as for one Tab, and keeps the focus.
        [Fact]
        public void An_item_refused_in_the_arrangement_panel_is_refused_once_for_a_click_into_another_box()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "RM03");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO,DOFUKUSUU) values ({0},{1},{2},3)", "RM03", "Bar", "RB01");
            ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "RM03");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN,NEXTBUMO) values ({0},{1},{2},{1},{2})", "RM03", "RB01", "RV01");
            ReceiptResultsTests.Exe("delete from XSEIK where CODE={0}", "RM03");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            AppGlobals.AutoTask.On = true;
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6();
            AllocationPanel screen = (AllocationPanel)SharedState.Vocabulary.FormShow(AllocationPanel.PanelType, null, "", AppStartup.FileLib.fcPInpt, null);
            try
            {
                Application.DoEvents();
                screen.BtnAdd00.PerformClick();
                screen.MainDh.Grid.SetGrid("PORDER", "PA01");
                screen.MainDh.Grid.SetGrid("BUMO", "RB01");
                EditDbControl box = screen.MainDh.Dict["CODE"];
                int refusals = 0;
                box.Validating += (s, e) =>
                {
                    if (!e.Cancel) return;
                    refusals++;
                    using (Form message = new Form()) { message.Show(); Application.DoEvents(); } // the refusal's box, answered by itself
                };
                box.EditDbEdt0.Focus();
                Application.DoEvents();
                box.EditDbEdt0.Text = "RM03";
                TextBox to = screen.MainDh.Dict["KVOL"].EditDbEdt0; // a click into the quantity box, as Mono delivers it
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(to, new object[] { Message.Create(to.Handle, 0x0201, (IntPtr)1, (IntPtr)((5 << 16) | 5)) });
                Application.DoEvents();
                Assert.Equal(1, refusals);
                Assert.True(box.EditDbEdt0.Focused);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "RM03");
                ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "RM03");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null;
            }
        }

        // Projects (ProjectEditForm, fcProje): a line entered under a production number is stored
        // with its item, as the program's definition joins the item's name that the screen reads.
        [Fact]
        public void A_project_line_entered_on_its_screen_is_stored_with_its_item()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "S1");
            ReceiptResultsTests.Exe("insert into XSEIB (SEIBAN,BEDA,CODE,BUMO,KVOL,NDATE,HLEVEL) values ({0},0,{1},{2},1,{3},3)", "S1", "RM01", "RB01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            ProjectEditForm screen = (ProjectEditForm)SharedState.Vocabulary.FormShow(ProjectEditForm.ImporterType, null, "", AppStartup.FileLib.fcProje, null);
            try
            {
                Application.DoEvents();
                screen.BtnAdd00.PerformClick(); // a new number's line comes as JEDA 1 under NEXTEDA 1: made JEDA 2
                screen.MainDh.Grid.SetGrid("SEIBAN", "S1");
                screen.MainDh.Grid.SetGrid("JEDA", 2);
                foreach (string[] f in new[] { new[] { "CODE", "RM01" }, new[] { "BUMO", "RB01" }, new[] { "VENDOR", "RB01" }, new[] { "HOKAN", "RB01" }, new[] { "PDATE", AppGlobals.Today19S }, new[] { "NDATE", AppGlobals.Today19S } })
                    screen.MainDh.Grid.SetGrid(f[0], f[1]);
                screen.MainDh.Grid.SetGrid("KVOL", 2m);
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, Count("select count(*) from XPROJ where SEIBAN={0} and JEDA=2 and NEXTEDA=1 and CODE={1} and BUMO={2} and KVOL=2", "S1", "RM01", "RB01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S1");
                ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "S1");
            }
        }

        // Projects (ProjectEditForm, fcProje): with no history generations kept, a process's stored
        // line and its history copies are deleted (before: "RBAN=>0", a statement the database
        // refused).
        [Fact]
        public void A_process_is_deleted_with_its_history_when_no_generations_are_kept()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S9");
            foreach (int rban in new[] { 0, 1 })
                ReceiptResultsTests.Exe("insert into XPROJ (SEIBAN,BEDA,JEDA,NEXTEDA,CODE,BUMO,VENDOR,HOKAN,KVOL,PDATE,NDATE,PSTATUS,RBAN) values ({0},0,2,1,{1},{2},{2},{2},2,{3},{3},0,{4})", "S9", "RM01", "RB01", AppGlobals.Today19S, rban);
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            ProjectEditForm screen = (ProjectEditForm)SharedState.Vocabulary.FormShow(ProjectEditForm.ImporterType, null, "", AppStartup.FileLib.fcProje, null);
            try
            {
                Application.DoEvents();
                Assert.Equal(0, screen.SystemSettings.RirekiSedaiSuu);
                typeof(ProjectEditForm).GetMethod("DeleteProjRecords", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { "S9", 0, 2 });
                Assert.Equal(0, Count("select count(*) from XPROJ where SEIBAN={0}", "S9"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S9");
            }
        }

        // Projects (ProjectEditForm, fcProje): the requests of a production number's decided lines
        // (#20690, its panel's #3988) are made, the line without an order number given one by its
        // item's use (before: "Column 'DOFUKUSUU' does not belong to table", all rolled back).
        [Fact]
        public void Requests_are_made_from_a_production_numbers_decided_lines()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XIRAI where SEIBAN={0}", "S7");
            ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S7");
            ReceiptResultsTests.Exe("insert into XPROJ (SEIBAN,BEDA,JEDA,NEXTEDA,CODE,BUMO,VENDOR,HOKAN,KVOL,PDATE,NDATE,PSTATUS,RBAN) values ({0},0,1,0,{1},{2},{3},{2},2,{4},{4},5,0)", "S7", "RM01", "RB01", "RV01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            ProjectEditForm screen = (ProjectEditForm)SharedState.Vocabulary.FormShow(ProjectEditForm.ImporterType, null, "", AppStartup.FileLib.fcProje, null);
            try
            {
                Application.DoEvents();
                FormWatch.Field<ToolStripItem>(screen, "btnIrai").PerformClick();
                FormWatch.Field<EditDbControl>(screen, "seibanInput")._StrVal = "S7";
                FormWatch.Field<Button>(screen, "btnIraiData").PerformClick();
                Assert.Equal(1, Count("select count(*) from XIRAI i join XPROJ p on p.PORDER=i.PORDER where i.SEIBAN={0} and p.SEIBAN={0}", "S7"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XIRAI where SEIBAN={0}", "S7");
                ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S7");
            }
        }

        // Projects (ProjectEditForm, fcProje): bringing stock forward over an ordered top line whose
        // item is not made to its production number, under an open line, ends that line's
        // transaction (before: it stayed open, with its number's lock, until the client's exit).
        [Fact]
        public void Bringing_stock_forward_over_a_line_of_a_stock_item_ends_its_transaction()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S6");
            foreach (int jeda in new[] { 1, 2 }) // top line ordered (1), its part line open (0)
                ReceiptResultsTests.Exe("insert into XPROJ (SEIBAN,BEDA,JEDA,NEXTEDA,CODE,BUMO,VENDOR,HOKAN,KVOL,PDATE,NDATE,PSTATUS,RBAN) values ({0},0,{1},{2},{3},{4},{5},{4},2,{6},{6},{7},0)", "S6", jeda, jeda - 1, "RM01", "RB01", "RV01", AppGlobals.Today19S, 2 - jeda);
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            ProjectEditForm screen = (ProjectEditForm)SharedState.Vocabulary.FormShow(ProjectEditForm.ImporterType, null, "", AppStartup.FileLib.fcProje, null);
            try
            {
                Application.DoEvents();
                Assert.True((bool)typeof(ProjectEditForm).GetMethod("ApplyPlanChanges", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { "p.SEIBAN='S6' and " }));
                Assert.False(AppStartup.LedgerDb.InTrans());
            }
            finally
            {
                if (AppStartup.LedgerDb.InTrans()) AppStartup.LedgerDb.RBTrans(MessageTranslator.TransMsg(34913));
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S6");
            }
        }

        // Projects (ProjectEditForm, fcProje): a route added from a template whose step names a
        // department that does not exist is rolled back and its entry kept (before: the template
        // call only returned, so the save committed the step's error mark and cleared the entry).
        [Fact]
        public void A_route_from_a_template_with_an_unknown_department_is_not_saved()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XTEIK where PCODE={0}", "TP5");
            ReceiptResultsTests.Exe("insert into XTEIK (PCODE,JEDA,NEXTEDA,NAME,CODE,ITEMKUBU,BUMO,VENDOR,HOKAN,DOSEIBAN,TEKIYOU) values ({0},1,0,{1},{2},0,{3},{4},{4},2,{5})", "TP5", "Step", "TK05", "NB05", "RB01", "Modify");
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            ProjectEditForm screen = (ProjectEditForm)SharedState.Vocabulary.FormShow(ProjectEditForm.ImporterType, null, "", AppStartup.FileLib.fcProje, null);
            try
            {
                Application.DoEvents();
                screen.EditTeikPCodeNew._StrVal = "TP5";
                screen.EditTeikJEdaNew._StrVal = "1";
                screen.EditTeikSeibanNew._StrVal = "S5";
                screen.EditTeikBEdaNew._StrVal = "0";
                screen.EditTeikProjJEdaNew._StrVal = "1";
                screen.EditTeikKVolNew._StrVal = "1";
                screen.EditTeikNDateNew._StrVal = AppGlobals.Today19S;
                typeof(ProjectEditForm).GetMethod("SaveTeikEntry", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { FormWatch.Field<Button>(screen, "btnNewFromTeik"), EventArgs.Empty });
                Assert.Equal("Modify", AppStartup.LedgerDb.GetStr("select TEKIYOU from XTEIK where PCODE='TP5'"));
                Assert.Equal("S5", screen.EditTeikSeibanNew._StrVal);
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XTEIK where PCODE={0}", "TP5");
                ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "S5");
                ReceiptResultsTests.Exe("delete from XPROJ where SEIBAN={0}", "S5");
            }
        }

        // Projects (ProjectEditForm, fcProje): the screen opened with nothing listed closes in one
        // go, with no box (before: the close's disposal of the grid moved the focus to the status
        // box, whose pull-down handler read the stored status of no line, "There is no row at
        // position 0", and the window stayed half closed).
        [Fact]
        public void The_projects_screen_opened_with_nothing_listed_closes_in_one_go()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            BusinessJobsTests.LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            ProjectEditForm screen = (ProjectEditForm)SharedState.Vocabulary.FormShow(ProjectEditForm.ImporterType, null, "", AppStartup.FileLib.fcProje, null);
            try
            {
                Application.DoEvents();
                using (Suite.Tests.DbTool.FormWatch boxes = new Suite.Tests.DbTool.FormWatch())
                {
                    screen.Close();
                    Assert.Empty(boxes.Shown);
                }
                Assert.True(screen.IsDisposed);
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // Delivery dates (DeliveryForm2, fcPDelv): a delivery of today that came from no customer
        // order makes a new order line (#43200); with provisional registration on
        // (MakeReceNaijiInDelv) the line is stored provisional, status 1 (before: the status was
        // set before the line was added, on no row, "There is no row at position 0", and no line
        // was stored).
        [Fact]
        public void A_delivery_made_into_a_new_order_line_is_stored_provisional_when_so_set()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBAIK (BID,CODE,TDATE,EDATE,PRICE,TAXRATE,TAXKUBU,INPUTDATE) values (901,{0},{1},{2},1200,10,1,1)", "RM01", "000000011", "999999991");
            ReceiptResultsTests.Exe("delete from XDELV where SORDER={0}", "DV01");
            ReceiptResultsTests.Exe("insert into XDELV (SORDER,IRAIEDA,CODE,CUST,NOUBA,NDATE,RSTATUS,INPUTDATE) values ({0},1,{1},{2},{2},{3},0,1)", "DV01", "RM01", "SC01", AppGlobals.Today19S);
            ReceiptResultsTests.Exe("delete from XDLVM where SORDER={0}", "DV01");
            ReceiptResultsTests.Exe("insert into XDLVM (SORDER,IRAIEDA,PROCDATE,PROCNUM,JEDA,CODE,BUMO,DANDATE,AHVOL,INPUTDATE) values ({0},1,{1},1,1,{2},{3},{1},4,1)", "DV01", AppGlobals.Today19S, "RM01", "RB01");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "DV01");
            BusinessJobsTests.LogIn();
            AppStartup.Network.MakeReceNaijiInDelv = true;
            DeliveryForm2 screen = (DeliveryForm2)SharedState.Vocabulary.FormShow(DeliveryForm2.SelfType, null, "", AppStartup.FileLib.fcPDelv, null);
            try
            {
                Application.DoEvents();
                screen.MainDh.GetSiboriData("d.SORDER='DV01'");
                screen.MainDh.Grid.Rows[0].Selected = true;
                FormWatch.Field<MacroButton>(screen, "BtnMakeRece").PerformClick();
                Assert.Equal(1, Count("select count(*) from XRECE where SORDER={0} and KVOL=4 and RSTATUS=1", "DV01"));
            }
            finally
            {
                AppStartup.Network.MakeReceNaijiInDelv = false;
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "DV01");
                ReceiptResultsTests.Exe("delete from XDLVM where SORDER={0}", "DV01");
                ReceiptResultsTests.Exe("delete from XDELV where SORDER={0}", "DV01");
                ReceiptResultsTests.Exe("delete from XBAIK where CODE={0}", "RM01");
            }
        }

        // Delivery dates (DeliveryForm2): the needs read for sending are grouped per item, and the
        // last group of an item planned by production number is applied even when an item that is
        // not comes after it in the list (before: the final apply looked at the last item read,
        // so the group was dropped and no result row (SKubu 90) was written for it).
        [Fact]
        public void The_last_needs_group_is_applied_when_an_item_not_planned_by_number_follows_it()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "RN01");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO,DOSEIBAN) values ({0},{1},{2},2)", "RN01", "Bolt", "RB01");
            ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "RN01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO) values ({0},{1})", "RN01", "RB01");
            DeliveryForm2 screen = (DeliveryForm2)SharedState.Vocabulary.FormShow(DeliveryForm2.SelfType, null, "", AppStartup.FileLib.fcPDelv, null);
            try
            {
                Application.DoEvents();
                SeikMemory2 pending = FormWatch.Field<SeikMemory2>(screen, "pendingList");
                foreach (string code in new[] { "RM01", "RN01" })
                {
                    TSeikRc needs = new TSeikRc(AppGlobals.Maxb) { Code = code, Bumo = "RB01" };
                    pending.AddSeikMemory(needs);
                }
                typeof(DeliveryForm2).GetMethod("LoadSeikMemoryGroups", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
                Assert.True(pending.GetSeikMemory0("RM01", "RB01", AppGlobals.NotNextBumo, 90, out TSeikRc result));
            }
            finally
            {
                screen.Dispose();
                ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "RN01");
                ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "RN01");
            }
        }

        // A child order's allocations are deleted by its number and branch (DelHiki): the row
        // supplied by branch 1 goes and the one supplied by branch 2 stays (before: the branch was
        // matched against the allocation's own branch, so the wrong row went).
        [Fact]
        public void Deleting_a_child_orders_allocations_matches_its_branch()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "DH01");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,IPORDER,IEDA,CODE,KVOL,WCODE) values (9931,{0},0,{1},1,{2},3,'NONE'),(9932,{0},1,{1},2,{2},4,'NONE')", "DH01", "DH02", "RM01");
            try
            {
                new AllocationManager(AppStartup.Network).DelHiki("DH02", 1);
                Assert.Equal(9932, AppStartup.LedgerDb.GetIntParams("select min(HID) from XHIKI where PORDER={0}", "DH01"));
                Assert.Equal(1, Count("select count(*) from XHIKI where PORDER={0}", "DH01"));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "DH01");
            }
        }

        // A shipment result raised by 5 (change -5) against a production number holding 3 of 20:
        // only the 5 needed is taken from its free quantity, so the link holds 8 and nothing is
        // left over (before: all 17 free were taken, the link held 20 and the change turned +12).
        [Fact]
        public void A_raised_result_takes_only_the_needed_free_quantity_of_a_production_number()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,KVOL,CVOL,HVOL,TJITU) values ({0},1,{1},10,10,10,10)", "HA01", "RM01");
            ReceiptResultsTests.Exe("insert into XLNKA (SORDER,SEDA,BUN,IPORDER,IEDA,RAID) values ({0},1,1,{1},1,9951)", "HA01", "HP01");
            ReceiptResultsTests.Exe("insert into XPACT (PORDER,PEDA,CODE,BUN,HOKAN,JITU0,DOSEIBAN) values ({0},1,{1},1,{2},20,1)", "HP01", "RM01", "RB01");
            ReceiptResultsTests.Exe("insert into XLNKP (PORDER,PEDA,SEIBAN,BEDA,HVOL) values ({0},1,{1},1,3)", "HP01", "HS01");
            ReceiptResultsTests.Exe("insert into XLNKS (SEIBAN,BEDA,SORDER,SEDA,HVOL) values ({0},1,{1},1,3)", "HS01", "HA01");
            ReceiptResultsTests.Exe("insert into XSEIB (SEIBAN,BEDA,CODE,KVOL,HVOL,HLEVEL) values ({0},1,{1},20,3,1)", "HS01", "RM01");
            try
            {
                decimal sa = -5;
                new AllocationManager(AppStartup.Network).MentHikiAteExceptRAct_New(new TRActRc { SOrder = "HA01", SEda = 1, Bun = 1, Code = "RM01", Hokan = "RB01" }, ref sa);
                Assert.Equal(0, sa);
                Assert.Equal(1, Count("select count(*) from XLNKS where SEIBAN={0} and HVOL=8", "HS01"));
            }
            finally
            {
                foreach (string t in new[] { "XRECE where SORDER", "XLNKA where SORDER", "XLNKS where SORDER", "XPACT where PORDER", "XLNKP where PORDER" })
                    ReceiptResultsTests.Exe("delete from " + t + " in ({0},{1})", "HA01", "HP01");
                ReceiptResultsTests.Exe("delete from XSEIB where SEIBAN={0}", "HS01");
            }
        }

        // An order cut from 10 to 5 with nothing allocated from it: its allocation of 4 without an
        // issue date leaves the production number, and its supplier's allocated 6 loses those 4
        // (before: the supplier's own 10 was taken off, leaving it 0 and its production number
        // cleared).
        [Fact]
        public void An_allocation_leaving_its_production_number_takes_its_quantity_off_its_supplier()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER in ({0},{1})", "MS01", "MS02");
            ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "MS01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,HOKAN,KVOL,KVOL0,HVOL,PDATE,NDATE,DOSEIBAN,SEIBAN) values ({0},0,0,{2},{3},{3},{3},10,10,0,{4},{4},1,{5}),({1},0,0,{2},{3},{3},{3},10,10,6,{4},{4},1,{5})", "MS01", "MS02", "RM01", "RB01", AppGlobals.Today19S, "SB01");
            ReceiptResultsTests.Exe("insert into XHIKI (HID,PORDER,PEDA,IPORDER,IEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,PDATE,NDATE,WCODE,DOSEIBAN,SEIBAN) values (9941,{0},0,{1},0,{2},{2},{3},{3},4,4,{4},{4},'NONE',1,{5})", "MS01", "MS02", "RM01", "RB01", AppGlobals.Today19S, "SB01");
            try
            {
                SlipTable slip = new SlipTable();
                Assert.True(slip.GetSQL("select * from XSLIP where PORDER='MS01'"));
                TSlipRc before = slip.All;
                TSlipRc after = before;
                after.KVol = 5;
                after.KVol0 = 5;
                DialogButton answer = DialogButton.OK;
                string message = "";
                AppStartup.LedgerDb.BeginTrans("MentSeibSons", false);
                new AllocationManager(AppStartup.Network).MentSeibSons(null, before, after, before.Seiban, before.BEda, false, AllocationManager.TSeibShoriMode.Kakunin, AllocationManager.TKaijyoMode.None2, new AllocationManager.MentSeibInLoop(false, true), ref answer, ref message);
                AppStartup.LedgerDb.EndTrans("MentSeibSons", false);
                Assert.Equal(2m, AppStartup.LedgerDb.GetDcmParams("select HVOL from XSLIP where PORDER={0}", "MS02"));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER in ({0},{1})", "MS01", "MS02");
                ReceiptResultsTests.Exe("delete from XHIKI where PORDER={0}", "MS01");
            }
        }

        // The department plan board (PlanEditorForm, fcPBumo) with the project option on and two
        // power calendars: a project-only item's slip, not written to the plan table, gets a
        // supplier row with its supplier's power calendar, 2 (before: that of the last plan row
        // read, here none, so 0).
        [Fact]
        public void A_project_only_slips_supplier_row_on_the_plan_board_takes_its_suppliers_calendar()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("update XSECT set CALEPOWERN=2 where BUMO={0}", "RV01");
            ReceiptResultsTests.Exe("update XHEAD set PROJONLY=1 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "PB01");
            ReceiptResultsTests.Exe("delete from XPROJ where PORDER={0}", "PB01");
            ReceiptResultsTests.Exe("insert into XPROJ (PORDER,PEDA,RBAN,JEDA,ITEMKUBU,CODE,BUMO,VENDOR) values ({0},0,0,1,1,{1},{2},{3})", "PB01", "RM01", "RB01", "RV01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,HOKAN,KVOL,KVOL0,PDATE,NDATE) values ({0},0,0,{1},{2},{3},{2},5,5,{4},{4})", "PB01", "RM01", "RB01", "RV01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            AppStartup.Opt.Proj = true;
            PlanEditorForm board = (PlanEditorForm)SharedState.Vocabulary.FormShow(PlanEditorForm.PanelType, null, "", AppStartup.FileLib.fcPBumo, null);
            try
            {
                Application.DoEvents();
                AppStartup.Network.CalePowerCnt = 2;
                typeof(PlanEditorForm).GetMethod("LoadAllRows", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(board, null);
                Assert.Equal(2, PlanItem.Plans.RowsListV.Values.Single(r => r.Bumo == "RV01").CalePowerN);
            }
            finally
            {
                AppStartup.Network.CalePowerCnt = 1;
                AppStartup.Opt.Proj = false;
                board.Dispose();
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "PB01");
                ReceiptResultsTests.Exe("delete from XPROJ where PORDER={0}", "PB01");
            }
        }
    }
}
