using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // System viewers and grids that showed nothing, or took no tick or typed value, under Mono,
    // each through its screen as the menu opens it.
    [Collection("database")]
    public class ViewerGridTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        // Table viewer (fcTableVw): a table picked and opened shows its rows in the grid.
        [Fact]
        public void The_table_viewer_shows_the_rows_of_the_table_it_opens()
        {
            MaintenanceJobsTests.Run(() =>
            {
                TableViewForm screen = (TableViewForm)SharedState.Vocabulary.FormShow(TableViewForm.FormType, null, "", AppStartup.FileLib.fcTableVw, null);
                screen.CBoxTestTbl.Text = "XCALE";
                screen.BtnOpenTbl.PerformClick();
                Assert.True(screen.MainDh.Grid.Visible);
                Assert.Equal(AppStartup.LedgerDb.GetIntParams("select count(*) from XCALE where 1={0}", 1), screen.MainDh.Grid.Rows.Count);
            });
        }

        // Table viewer (fcTableVw): on a connection with no schema name it still lists the views
        // after the tables (before, stripping the empty schema prefix threw and the views were left out).
        [Fact]
        public void The_table_viewer_lists_the_views_on_a_connection_with_no_schema_name()
        {
            MaintenanceJobsTests.Run(() =>
            {
                string schema = AppStartup.LedgerDb.Info.Schema;
                Assert.Contains(AppStartup.Teigi.Tables.Cast<TxTable>(), t => t.TableName == "VMBSK" && t.IsCreated);
                AppStartup.LedgerDb.Info.Schema = "";
                try
                {
                    TableViewForm screen = (TableViewForm)SharedState.Vocabulary.FormShow(TableViewForm.FormType, null, "", AppStartup.FileLib.fcTableVw, null);
                    screen.Each_Shown(screen, EventArgs.Empty);
                    Assert.Contains("VMBSK", screen.CBoxTestTbl.Items.Cast<object>().Select(i => i.ToString()));
                }
                finally
                {
                    AppStartup.LedgerDb.Info.Schema = schema;
                }
            });
        }

        // Log viewer (fcXLogVw): it opens on today's journal rows, in its grid.
        [Fact]
        public void The_log_viewer_lists_todays_journal_rows()
        {
            MaintenanceJobsTests.Run(() =>
            {
                LogViewForm screen = (LogViewForm)SharedState.Vocabulary.FormShow(LogViewForm.ViewType, null, "", AppStartup.FileLib.fcXLogVw, null);
                Assert.True(screen.MainDh.Grid.Visible);
                Assert.NotEqual(0, screen.MainDh.Grid.Rows.Count);
            });
        }

        // Field definitions (envFields): the tree lists the MRP screen's panel, and picking it fills
        // the grid with the panel's fields.
        [Fact]
        public void Picking_a_screens_panel_in_the_field_definitions_lists_its_fields()
        {
            MaintenanceJobsTests.Run(() =>
            {
                FieldDefinitionForm screen = (FieldDefinitionForm)SharedState.Vocabulary.FormShow(FieldDefinitionForm.ClassType, null, "", AppStartup.FileLib.envFields, null);
                Func<TreeNodeCollection, IEnumerable<TreeNode>> all = null;
                all = nodes => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
                TreeView tree = Field<TreeView>(screen, "formTree");
                TreeNode panel = all(tree.Nodes).FirstOrDefault(n => n.Tag is FieldDefinitionForm.TTblGNum
                    && ((FieldDefinitionForm.TTblGNum)n.Tag).FieldConfig == AppStartup.FileLib.fcPSeik && ((FieldDefinitionForm.TTblGNum)n.Tag).gnum == 0);
                Assert.NotNull(panel);
                tree.SelectedNode = panel;
                DataGridView grid = Field<DataGridView>(screen, "fieldGrid");
                Assert.Contains("CODE", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Field"].Value));
            });
        }

        // Field definitions (envFields): a new user form takes a FORMID that no form has, also when
        // the form ID counter hands out one that a form already holds.
        [Fact]
        public void A_new_user_form_takes_a_form_id_that_no_form_has()
        {
            MaintenanceJobsTests.Run(() =>
            {
                FieldDefinitionForm screen = (FieldDefinitionForm)SharedState.Vocabulary.FormShow(FieldDefinitionForm.ClassType, null, "", AppStartup.FileLib.envFields, null);
                int taken = Math.Max(10000, AppStartup.LedgerDb.GetInt("select MAX(FORMID) from XEFRM") + 1);
                ReceiptResultsTests.Exe("insert into XEFRM (FORMNAME,FORMID) values ({0},{1})", "FIDTEST", taken);
                try
                {
                    AppStartup.ClientDb.SetDcm("ALL", "GENERAL", "XEFRM_LastID", "NONE", taken - 1, AppGlobals.AttribType.pub);
                    int id = (int)typeof(FieldDefinitionForm).GetMethod("NextFormId", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
                    Assert.Equal(0, AppStartup.LedgerDb.GetIntParams("select count(*) from XEFRM where FORMID={0}", id));
                }
                finally
                {
                    ReceiptResultsTests.Exe("delete from XEFRM where FORMNAME={0}", "FIDTEST");
                }
            });
        }

        // Text import (fcETxtRead) and export (fcETxtWrite): a space on a file's tick cell ticks it.
        [Fact]
        public void A_space_on_a_files_tick_cell_ticks_it_for_import_and_export()
        {
            MaintenanceJobsTests.Run(() =>
            {
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead);
                TextWriteForm write = (TextWriteForm)SharedState.Vocabulary.FormShow(TextWriteForm.FormType, null, "", AppStartup.FileLib.fcETxtWrite, null);
                foreach (Form screen in new Form[] { read, write })
                {
                    DataGridView grid = Field<DataGridView>(screen, "GridTxt");
                    grid.CurrentCell = grid[0, 1];
                    foreach (string key in new[] { "OnKeyDown", "OnKeyUp" })
                    {
                        typeof(Control).GetMethod(key, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Space) });
                    }
                    grid.EndEdit();
                }
                Assert.True(read.tableTxtList[1].Checked);
                Assert.True(write.tableTxtList[1].Checked);
            });
        }

        // Control-table view (fcXContVw): its ID button, turned on and then off again, lists the
        // whole control table again, not only the ID counter rows.
        [Fact]
        public void The_control_table_views_id_button_turned_off_lists_the_whole_table_again()
        {
            MaintenanceJobsTests.Run(() =>
            {
                ContentView view = (ContentView)SharedState.Vocabulary.FormShow(ContentView.ViewType, null, "", AppStartup.FileLib.fcXContVw, null);
                view.MainDh.BtnAll.PerformClick();
                Field<SingleButtonToolBar>(view, "BarStatus").BtnV.PerformClick();
                MacroButton idButton = Field<MacroButton>(view, "BtnIDHyouji");
                idButton.PerformClick();
                idButton.PerformClick();
                Assert.False(idButton.Checked);
                Assert.Equal(AppStartup.LedgerDb.GetInt("select count(*) from XCONT"), view.MainDh.Database.Table.Rows.Count);
            });
        }

        // Manufacturing orders (fcPMfct): a date typed in the order grid's cell is stored in its
        // stored form, so the order is stored.
        [Fact]
        public void A_date_typed_in_the_manufacturing_order_grid_is_stored_in_its_stored_form()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "MC09");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "MC09", "Customer");
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            OrderEntryForm2 screen = (OrderEntryForm2)SharedState.Vocabulary.FormShow(OrderEntryForm2.FormType, null, "", AppStartup.FileLib.fcPMfct, null);
            try
            {
                screen.BtnAdd00.PerformClick();
                screen.MainDh.Grid.SetGrid("SEIBAN", "MF09");
                screen.MainDh.Grid.SetGrid("CUST", "MC09");
                DataGridView grid = screen.MainDh.Grid;
                grid.CurrentCell = grid.CurrentRow.Cells["CDATE"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = AppGlobals.Today19S.Substring(0, 8); // typed as yyyymmdd
                grid.EndEdit();
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XMFCT where SEIBAN={0} and CDATE={1}", "MF09", AppGlobals.Today19S));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (screen != null) screen.Dispose();
                ReceiptResultsTests.Exe("delete from XMFCT where SEIBAN={0}", "MF09");
                ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "MC09");
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null; // the next tests start with no licence client, as the others expect
            }
        }

        // Field definitions (envFields): a new user form's panel reads its main table from the
        // form's tab row, so the grid lists the table's fields.
        [Fact]
        public void A_new_user_form_lists_the_fields_of_its_main_table()
        {
            MaintenanceJobsTests.Run(() =>
            {
                FieldDefinitionForm screen = (FieldDefinitionForm)SharedState.Vocabulary.FormShow(FieldDefinitionForm.ClassType, null, "", AppStartup.FileLib.envFields, null);
                try
                {
                    typeof(FieldDefinitionForm).GetMethod("CreateForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { 0, "UFTEST", "Form", "Tab", "XUSER" });
                    DataGridView grid = Field<DataGridView>(screen, "fieldGrid");
                    Assert.Contains("QID", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Field"].Value));
                }
                finally
                {
                    ReceiptResultsTests.Exe("delete from XEFRM where FORMNAME={0}", "UFTEST");
                    ReceiptResultsTests.Exe("delete from XETAB where FORMNAME={0}", "UFTEST");
                    ReceiptResultsTests.Exe("delete from XEFLD where FORM={0}", "UFTEST");
                }
            });
        }

        // Field definitions (envFields): overwriting an existing user form whose new title is too
        // long for its column keeps the old form (before, its rows were deleted outside the
        // transaction that the failed insert rolled back).
        [Fact]
        public void Overwriting_a_user_form_that_fails_to_save_keeps_the_old_form()
        {
            MaintenanceJobsTests.Run(() =>
            {
                FieldDefinitionForm screen = (FieldDefinitionForm)SharedState.Vocabulary.FormShow(FieldDefinitionForm.ClassType, null, "", AppStartup.FileLib.envFields, null);
                MethodInfo create = typeof(FieldDefinitionForm).GetMethod("CreateForm", BindingFlags.NonPublic | BindingFlags.Instance);
                try
                {
                    create.Invoke(screen, new object[] { 0, "UFTEST", "Form", "Tab", "XUSER" });
                    create.Invoke(screen, new object[] { 0, "UFTEST", new string('T', 2001), "Tab", "XUSER" });
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XEFRM where FORMNAME={0}", "UFTEST"));
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XETAB where FORMNAME={0}", "UFTEST"));
                }
                finally
                {
                    ReceiptResultsTests.Exe("delete from XEFRM where FORMNAME={0}", "UFTEST");
                    ReceiptResultsTests.Exe("delete from XETAB where FORMNAME={0}", "UFTEST");
                    ReceiptResultsTests.Exe("delete from XEFLD where FORM={0}", "UFTEST");
                }
            });
        }
    }
}
