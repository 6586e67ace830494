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
    // Materials and purchasing (menu family C): a supplier's delivery of a purchase order is
    // entered on the receipt results screen (InputMainForm), which stores the result, books it
    // against the order and moves the stock.
    [Collection("database")]
    public class ReceiptResultsTests
    {
        internal static void Exe(string sql, params object[] values)
        {
            System.Data.Common.DbCommand command = AppStartup.LedgerDb.MakeParamCommand(sql, values);
            bool open = command.Connection.State == System.Data.ConnectionState.Open;
            if (!open) command.Connection.Open();
            command.ExecuteNonQuery();
            if (!open) command.Connection.Close();
        }

        // Every table and log table (no views), the calendar made by the calendar master's code,
        // and the masters the purchase order needs (another family's screens make them).
        internal static void PrepareDatabase()
        {
            foreach (TxTable table in AppStartup.Teigi.Tables.Where(t => t.TableType == TTableType.Table))
            {
                if (!table.IsCreated) table.Create();
            }
            new Bootstrapper();
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags();
            AppStartup.ClientDb.SetDefTime();
            AppStartup.LedgerDb.TodaySet("");
            AppStartup.LedgerDb.InitializeFldDefVal();
            AppGlobals.AutoTask.On = true;
            if (!SharedState.Vocabulary.CaleCheck(false))
            {
                CaleMakeForm.Instance.Show();
                Application.DoEvents();
                ((TransactionPanel)typeof(CaleMakeForm).GetField("editPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CaleMakeForm.Instance)).BtnDo.PerformClick();
                CaleMakeForm.Instance.Dispose();
            }
            Exe("delete from XSECT where BUMO in ({0},{1})", "RB01", "RV01");
            Exe("insert into XSECT (BUMO,BNAME,DESNAME,GKU,PAYEECODE) values ({0},{1},{2},{3},{4})", "RB01", "Plant", "WORK", 1, "");
            Exe("insert into XSECT (BUMO,BNAME,DESNAME,GKU,PAYEECODE) values ({0},{1},{2},{3},{4})", "RV01", "Supplier", "SLIP", 0, "RP01");
            Exe("delete from XHEAD where CODE={0}", "RM01");
            Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "RM01", "Steel plate", "RB01");
            Exe("delete from XITEM where CODE={0}", "RM01");
            Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN) values ({0},{1},{2},{3})", "RM01", "RB01", "RV01", "RB01");
            Exe("delete from XZAIK where CODE={0}", "RM01");
            Exe("insert into XZAIK (CODE,HOKAN) values ({0},{1})", "RM01", "RB01");
            Exe("delete from XTANK where CODE={0}", "RM01");
            Exe("insert into XTANK (TID,CODE,VENDOR,PRICE) values ({0},{1},{2},{3})", 901, "RM01", "RV01", 100);
        }

        [Fact]
        public void A_delivery_entered_on_the_receipt_results_screen_is_stored_and_moves_the_stock()
        {
            PrepareDatabase();
            string today = AppGlobals.Today19S;
            Exe("delete from XSLIP where PORDER={0}", "RH01");
            Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{3},10,10,100,{4},{4},{5},{2})",
                "RH01", "RM01", "RB01", "RV01", today, "P");
            try
            {
                // The carry-in (M) on the receipt results screen puts the delivery into inspection stock.
                Enter(InputMainForm.FormType, AppStartup.FileLib.fcAInptM, () => InputMainForm.Instance, f => f.BtnAKubu_M, 10m);
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select sum(JITU) from XSACT where PORDER={0} and AKUBU={1}", "RH01", "M"));
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select TJITUM from XSLIP where PORDER={0}", "RH01"));
                Assert.Equal(0m, AppStartup.LedgerDb.GetDcmParams("select TJITU from XSLIP where PORDER={0}", "RH01"));
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select ZAIKK from XZAIK where CODE={0}", "RM01"));
                // Its acceptance (K) on the inspection screen moves it into stock and fills the order.
                Enter(InputForm2.FormType, AppStartup.FileLib.fcAInptK, () => InputForm2.Instance, f => f.BtnAKubu_K, 10m);
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select TJITU from XSLIP where PORDER={0}", "RH01"));
                Assert.Equal(0m, AppStartup.LedgerDb.GetDcmParams("select ZAIKK from XZAIK where CODE={0}", "RM01"));
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "RM01"));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
            }
        }

        // A stock move (OrderEntryForm, ASoko): a line added, its order box entered, the item and
        // both places given, stored with the screen's own store button.
        [Fact]
        public void A_stock_move_entered_on_the_stock_move_screen_is_stored_and_moves_the_stock()
        {
            PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            Exe("delete from XSECT where BUMO={0}", "RB02");
            Exe("insert into XSECT (BUMO,BNAME,DESNAME,GKU,PAYEECODE) values ({0},{1},{2},{3},{4})", "RB02", "Store", "WORK", 1, "");
            Exe("delete from XPACT where CODE={0}", "RM01");
            Exe("update XZAIK set ZAIK=10 where CODE={0}", "RM01");
            Exe("delete from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB02");
            Exe("insert into XZAIK (CODE,HOKAN) values ({0},{1})", "RM01", "RB02");
            SharedState.Vocabulary.FormShow(OrderEntryForm.FormType, null, "", AppStartup.FileLib.fcASoko);
            OrderEntryForm form = OrderEntryForm.Instance;
            try
            {
                Application.DoEvents();
                form.BtnAdd00.PerformClick();
                form.MECOrderEnter(null, null); // the order box's Enter
                form.MainDh.Database.Code = "RM01";
                form.MECodeExit(null, null);
                form.MainDh.Database.Moto = "RB01";
                form.MainDh.Database.Hokan = "RB02";
                form.MainDh.Database.OriginalUnitPrice = 4m;
                form.BtnTouroku00.PerformClick();
                Assert.Equal(4m, AppStartup.LedgerDb.GetDcmParams("select JITU0 from XPACT where CODE={0} and MOTO={1} and HOKAN={2}", "RM01", "RB01", "RB02"));
                Assert.Equal(6m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB01"));
                Assert.Equal(4m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB02"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // An issue result (ActInputForm, AInptH): the issue instruction listed in new mode, taken
        // into the entry with Insert, its quantity given, stored with the screen's store button.
        [Fact]
        public void An_issue_result_entered_on_the_issue_results_screen_is_stored_and_books_the_instruction()
        {
            PrepareDatabase();
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            Exe("delete from XHEAD where CODE={0}", "RP01");
            Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "RP01", "Frame", "RB01");
            Exe("delete from XHACT where CODE={0}", "RM01");
            Exe("delete from XHIKI where HID={0}", 901);
            Exe("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,PDATE,NDATE,TJITU,PSUMI) values ({0},{1},0,{2},{3},{4},{4},3,3,{5},{5},0,{6})",
                901, "RK01", "RM01", "RP01", "RB01", AppGlobals.Today19S, "P");
            Exe("update XZAIK set ZAIK=10 where CODE={0}", "RM01");
            SharedState.Vocabulary.FormShow(ActInputForm.FormType, null, "", AppStartup.FileLib.fcAInptH);
            ActInputForm form = ActInputForm.Instance;
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("k.PORDER='RK01'");
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                form.TX00_KeyDown(null, new KeyEventArgs(Keys.Insert));
                Assert.Equal("RK01", form.MeiSubData.POrder);
                form.MeiSubData.UnitPrice = 2m;
                form.MeiSubData.OriginalUnitPrice = 2m;
                form.BtnTouroku00.PerformClick();
                Assert.Equal(2m, AppStartup.LedgerDb.GetDcmParams("select JITU from XHACT where HID={0} and AKUBU={1}", 901, "H"));
                Assert.Equal(2m, AppStartup.LedgerDb.GetDcmParams("select TJITU from XHIKI where HID={0}", 901));
                Assert.Equal(8m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB01"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The schedule list (ScheduleListForm, AOkur) lists the open slips its filters read.
        [Fact]
        public void The_schedule_list_lists_the_open_slips()
        {
            PrepareDatabase();
            Exe("delete from XSLIP where PORDER={0}", "RH01");
            Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{3},10,10,100,{4},{4},{5},{2})",
                "RH01", "RM01", "RB01", "RV01", AppGlobals.Today19S, "P");
            SharedState.Vocabulary.FormShow(ScheduleListForm.FormType, null, "", AppStartup.FileLib.fcAOkur);
            ScheduleListForm form = ScheduleListForm.Instance;
            try
            {
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                Assert.Contains(form.MainDh.Grid.Rows.Cast<DataGridViewRow>(), r => Equals(r.Cells["PORDER"].Value, "RH01"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The work documents print (PrinSagyForm, PrinSagy) lists the documents of the slips made
        // in a work section.
        [Fact]
        public void The_work_documents_print_lists_a_work_slip()
        {
            PrepareDatabase();
            if (!AppStartup.Teigi.GetTable("VDENP").IsCreated) AppStartup.Teigi.GetTable("VDENP").Create();
            Exe("delete from XSLIP where PORDER={0}", "RH01");
            Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{2},10,10,100,{3},{3},{4},{2})",
                "RH01", "RM01", "RB01", AppGlobals.Today19S, "P");
            SharedState.Vocabulary.FormShow(PrinSagyForm.FormType, null, "", AppStartup.FileLib.fcPrinSagy);
            PrinSagyForm form = PrinSagyForm.Instance;
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("s.PORDER='RH01'");
                Assert.Contains(form.MainDh.Grid.Rows.Cast<DataGridViewRow>(), r => Equals(r.Cells["PORDER"].Value, "RH01"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The work results print (PrinSagyJituForm) lists on its issue tab the issue results drawn
        // by a work slip's result.
        [Fact]
        public void The_work_results_print_lists_the_issues_of_a_work_result()
        {
            PrepareDatabase();
            Exe("delete from XSACT where PORDER={0}", "RJ01");
            Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,FDATE) values ({0},0,0,1,{1},{2},{2},{3},1,1,{4})", "RJ01", "RM01", "RB01", "I", AppGlobals.Today19S);
            Exe("delete from XHACT where AID={0}", 901);
            Exe("insert into XHACT (AID,PORDER,PEDA,BUN,CODE,BUMO,HOKAN,AKUBU,JITU,JITU0,FDATE) values ({0},{1},0,1,{2},{3},{3},{4},1,1,{5})", 901, "RJ01", "RM01", "RB01", "I", AppGlobals.Today19S);
            SharedState.Vocabulary.FormShow(PrinSagyJituForm.FormType, null, "", AppStartup.FileLib.fcPrinSagyJitu);
            PrinSagyJituForm form = PrinSagyJituForm.Current;
            try
            {
                Application.DoEvents();
                form.BtnSagyou.Checked = true; // the work kind, as the user leaves it on
                form.HActDh.GetSiboriData("a.PORDER='RJ01'");
                Assert.Contains(form.HActDh.Grid.Rows.Cast<DataGridViewRow>(), r => Convert.ToInt32(r.Cells["AID"].Value) == 901);
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The production number summary (SeibanSummaryForm, QSeib) lists the production numbers
        // with the order amount its code writes into each row.
        [Fact]
        public void The_production_number_summary_lists_a_production_number()
        {
            PrepareDatabase();
            Exe("delete from XSEIB where SEIBAN={0}", "RS01");
            Exe("insert into XSEIB (SEIBAN,BEDA,CODE,BUMO,KVOL,NDATE,CUST) values ({0},1,{1},{2},2,{3},{4})", "RS01", "RM01", "RB01", AppGlobals.Today19S, "");
            SharedState.Vocabulary.FormShow(SeibanSummaryForm.FormType, null, "", AppStartup.FileLib.fcQSeib);
            SeibanSummaryForm form = SeibanSummaryForm.Instance;
            try
            {
                Application.DoEvents();
                form.TabCntMain.SelectedTab = form.TabMain;
                form.MainDh.BtnAll.PerformClick();
                Assert.Contains(form.MainDh.Grid.Rows.Cast<DataGridViewRow>(), r => Equals(r.Cells["SEIBAN"].Value, "RS01"));
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // Its lot tab, reloaded once every lot is finished, lists no lot any more.
        [Fact]
        public void The_production_number_summary_reloaded_after_every_lot_is_finished_lists_none()
        {
            PrepareDatabase();
            Exe("delete from XSEIB where SEIBAN={0}", "RS02");
            Exe("insert into XSEIB (SEIBAN,BEDA,CODE,BUMO,KVOL,NDATE,CUST) values ({0},1,{1},{2},2,{3},{4})", "RS02", "RM01", "RB01", AppGlobals.Today19S, "");
            SharedState.Vocabulary.FormShow(SeibanSummaryForm.FormType, null, "", AppStartup.FileLib.fcQSeib);
            SeibanSummaryForm form = SeibanSummaryForm.Instance;
            DataGridView lots = (DataGridView)typeof(SeibanSummaryForm).GetField("SubGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            try
            {
                Application.DoEvents();
                AppGlobals.AutoTask.Btn = "No"; // no recalculation before the first load
                form.MainDh.BtnAll.PerformClick(); // the lot tab is the one shown first
                Assert.NotEqual(0, lots.RowCount);
                Exe("update XSEIB set FDATE={0} where FDATE is null", "209912319");
                Exe("update XSEIB set FDATE={0} where FDATE={1}", "209912318", "");
                form.BtnRedisplay.PerformClick();
                Assert.Equal(0, lots.RowCount);
            }
            finally
            {
                Exe("update XSEIB set FDATE=null where FDATE={0}", "209912319");
                Exe("update XSEIB set FDATE={0} where FDATE={1}", "", "209912318");
                Exe("delete from XSEIB where SEIBAN={0}", "RS02");
                form.Dispose();
                AppGlobals.AutoTask.On = false;
                AppGlobals.AutoTask.Btn = "";
            }
        }

        // The delivery runs (DeliveryForm, Haiso) list a run with its fill rate, and the
        // loads (LoadForm, HLoad) opened on it as the runs' load button opens them list its load
        // with the item's name.
        [Fact]
        public void The_delivery_runs_list_a_run_and_its_loads()
        {
            PrepareDatabase();
            Exe("delete from XHAIS where VORDER={0}", "RV001");
            Exe("insert into XHAIS (VORDER,VEHICLE,CAPACITY,PAYLOAD,HDATE) values ({0},{1},10,1000,{2})", "RV001", "", AppGlobals.Today19S);
            Exe("delete from XLOAD where VORDER={0}", "RV001");
            Exe("insert into XLOAD (VORDER,CODE,CUST,NOUBA,SORDER,SEDA,KVOL,LOTS,PVOL,BARA,VOLUME,WEIGHT) values ({0},{1},{2},{3},{4},0,24,12,2,0,0.5,10)", "RV001", "RM01", "", "N01", "RS01");
            SharedState.Vocabulary.FormShow(DeliveryForm.ThisType4, null, "", AppStartup.FileLib.fcHaiso);
            DeliveryForm form = DeliveryForm.Instance;
            try
            {
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                DataGridViewRow run = form.MainDh.Grid.Rows.Cast<DataGridViewRow>().Single(r => Equals(r.Cells["VORDER"].Value, "RV001"));
                form.On_CalcFields(form.MainDh.Grid, run.Index, run.Index + 1, form.MainData);
                Assert.Equal(10m, Convert.ToDecimal(run.Cells["CPCNT"].Value));
                SharedState.Vocabulary.FormShow(LoadForm.FormType, null, " d.VORDER='RV001'", AppStartup.FileLib.fcHLoad, form);
                Application.DoEvents();
                DataGridViewRow load = LoadForm.Current.MainDh.Grid.Rows.Cast<DataGridViewRow>().Single(r => Equals(r.Cells["VORDER"].Value, "RV001"));
                Assert.Equal("Steel plate", load.Cells["NAME"].Value);
            }
            finally
            {
                if (LoadForm.Current != null) LoadForm.Current.Dispose();
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The item templates (ItemMasterForm, MTmpl) list a template, and its sub panel, filtered
        // on t2.CID as the list's row moves, shows its process columns by their unnumbered names.
        [Fact]
        public void The_item_templates_list_a_template_and_its_process()
        {
            PrepareDatabase();
            Exe("delete from XTMPL where CID={0}", 901);
            Exe("insert into XTMPL (CID,TREE,CODE,NAME,ENDITEM,KOUTKBAN1,KOUTWCODE1) values ({0},{1},{1},{2},{1},10,{3})", 901, "RT01", "Template", "RB01");
            SharedState.Vocabulary.FormShow(ItemMasterForm.FormType, null, "", AppStartup.FileLib.fcMTmpl);
            ItemMasterForm form = ItemMasterForm.Current;
            try
            {
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                DataGridViewRow row = form.MainDh.Grid.Rows.Cast<DataGridViewRow>().Single(r => Equals(r.Cells["CODE"].Value, "RT01"));
                form.MainDh.Grid.CurrentCell = row.Cells["CODE"];
                form.On_AfterScroll(form.MainDh, null);
                Assert.Equal("RB01", form.SubDh.Database.Table.Rows[0]["KOUTWCODE"]);
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The order list redisplayed under a list cell in edit (under Mono a click on the current
        // cell begins one) ends that edit as nothing typed: no #31155 box refuses it.
        [Fact]
        public void The_order_list_redisplayed_under_a_cell_in_edit_refuses_nothing()
        {
            PrepareDatabase();
            Exe("delete from XSLIP where PORDER={0}", "RH01");
            Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{3},10,10,100,{4},{4},{5},{2})",
                "RH01", "RM01", "RB01", "RV01", AppGlobals.Today19S, "P");
            SharedState.Vocabulary.FormShow(InputMainForm.FormType, null, "", AppStartup.FileLib.fcAInptM);
            InputForm form = InputMainForm.Instance;
            try
            {
                Application.DoEvents();
                form.MainDh.GetSiboriData("s.PORDER='RH01'");
                bool refused = false;
                form.MainDh.Grid.CellValidating += (s, e) => refused |= e.Cancel;
                form.MainDh.Grid.BeginEdit(true);
                form.MainDh.GetSiboriData("s.PORDER='RH01'");
                Assert.False(refused);
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // The order list redisplayed with its second slip current finds that slip again; redisplayed once
        // more with a list cell typed in (still in edit), it lists the slips and finds it again, with no
        // #42334 "Index was out of range" box.
        [Fact]
        public void The_order_list_redisplayed_again_on_its_second_slip_under_a_typed_cell_shows_no_box()
        {
            PrepareDatabase();
            Exe("delete from XSLIP where PORDER in ({0},{1})", "RH01", "RH02");
            foreach (string porder in new[] { "RH01", "RH02" })
                Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{3},10,10,100,{4},{4},{5},{2})",
                    porder, "RM01", "RB01", "RV01", AppGlobals.Today19S, "P");
            SharedState.Vocabulary.FormShow(InputMainForm.FormType, null, "", AppStartup.FileLib.fcAInptM);
            InputForm form = InputMainForm.Instance;
            try
            {
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                DataGridView grid = form.MainDh.Grid;
                int errors = AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0}", "ERR");
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells["PORDER"].Value, "RH02")).Cells["KARIVOL"];
                form.BtnRedisplay.PerformClick();
                grid.CurrentCell = grid.CurrentRow.Cells["KARIVOL"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "3";
                form.BtnRedisplay.PerformClick();
                Assert.Equal(errors, AppStartup.LedgerDb.GetIntParams("select count(*) from XJRNL where KUBU={0}", "ERR"));
                Assert.Equal("RH02", grid.CurrentRow.Cells["PORDER"].Value);
            }
            finally
            {
                form.Dispose();
                AppGlobals.AutoTask.On = false;
            }
        }

        // Opens the screen from the menu, opens its collapsed mode and kind bars with their own
        // toggle (BtnV) as the user does, picks the order in new mode with the kind's button, and
        // registers the quantity as delivered.
        private static void Enter(Type screen, FuncItem func, Func<InputForm> opened, Func<InputForm, MacroButton> kind, decimal quantity)
        {
            SharedState.Vocabulary.FormShow(screen, null, "", func);
            InputForm form = opened();
            try
            {
                Application.DoEvents();
                Assert.True(form.BtnNew000.Checked); // a results screen opens in new mode (AppGlobals.ActFrm)
                ((SingleButtonToolBar)kind(form).Owner).BtnV.PerformClick();
                Assert.True(kind(form).Available);
                kind(form).PerformClick();
                form.MainDh.GetSiboriData("s.PORDER='RH01'");
                Assert.Equal(1, form.MainDh.Database.RecordCount);
                form.MainDh_g_Click(null, null);
                Assert.Equal("RH01", form.MeiSubData.POrder);
                form.MeiSubData.UnitPrice = quantity;
                form.BtnTouroku00.PerformClick();
            }
            finally
            {
                form.Dispose();
            }
        }

        // The receipt results print (ReceiptActPrintForm, PrinRAct): its search (#10521) lists a
        // shipment result, and its item tags print (#37026) on that row writes it, one row per
        // box of the item's pack capacity, into the results' print file beside the links' file
        // and the print control file.
        [Fact]
        public void The_receipt_results_print_lists_a_shipment_result_and_prints_its_item_tags()
        {
            PrepareDatabase();
            Exe("update XITEM set PCAPA=2 where CODE={0}", "RM01");
            Exe("delete from XCUST where CUST={0}", "RC01");
            Exe("insert into XCUST (CUST,CNAME,DESNAMEGENP) values ({0},{1},{2})", "RC01", "Customer", "TAG");
            Exe("delete from XRACT where SORDER={0}", "RR01");
            Exe("insert into XRACT (SORDER,SEDA,BUN,CODE,CUST,NOUBA,HOKAN,AKUBU,JITU,JITU0,FDATE,INPUTDATE) values ({0},0,1,{1},{2},{2},{3},{4},3,3,{5},{6})",
                "RR01", "RM01", "RC01", "RB01", "S", AppGlobals.Today19S, AppStartup.LedgerDb.TodayInputDate());
            BusinessJobsTests.LogIn();
            string[] files = BusinessJobsTests.PrintFiles(AppStartup.Network.ExcelPrintFileNameJituR, AppStartup.Network.ExcelPrintFileNameLnkA, "TxPrintControl.csv");
            try
            {
                ReceiptActPrintForm form = (ReceiptActPrintForm)SharedState.Vocabulary.FormShow(ReceiptActPrintForm.FormType, null, "", AppStartup.FileLib.fcPrinRAct, null);
                Application.DoEvents();
                form.TabCntMain.SelectedTab = form.TabCntMain.TabPages["TabGenp"];
                form.GenpDh.BtnAll.PerformClick();
                DataGridViewRow row = form.GenpDh.Grid.Rows.Cast<DataGridViewRow>().Single(r => Equals(r.Cells["SORDER"].Value, "RR01"));
                form.GenpDh.Grid.ClearSelection();
                row.Selected = true;
                form.BtnPrintGenp.PerformClick();
                Assert.All(files, f => Assert.True(File.Exists(f), f));
                Assert.Equal(2, File.ReadAllLines(files[0]).Count(l => l.Contains("RR01")));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                foreach (string f in files.Where(File.Exists)) File.Delete(f);
                Exe("delete from XRACT where SORDER={0}", "RR01");
                Exe("delete from XCUST where CUST={0}", "RC01");
            }
        }
    }
}
