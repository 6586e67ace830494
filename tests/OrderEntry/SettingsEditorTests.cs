using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Suite.Tests.AlneNix;
using Suite.Tests.DbTool;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The client's settings editor and control-table view, each as its menu item opens it.
    [Collection("database")]
    public class SettingsEditorTests
    {
        private readonly NewDatabase database;

        public SettingsEditorTests(NewDatabase database)
        {
            this.database = database;
        }

        // The private-level settings (#45040 → #45122), display node (#26440): a row's title is
        // drawn, and a value typed into its cell and left (as Tab leaves it) is what the save (#27)
        // stores and a restart reads.
        [Fact]
        public void The_settings_editor_draws_its_rows_and_saves_a_typed_value()
        {
            MaintenanceJobsTests.Run(() =>
            {
                AppStartup.Pipeline.SetFuncHave(); // as the main window's start does
                // btn_Click's branch for a settings function, with the private-level menu's item as sender.
                typeof(MainForm6).GetMethod("OpenFunctionForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainForm6.Instance,
                    new object[] { AppStartup.FileLib.fcSettei, AppGlobals.AttribType.pub, new FlatButton { _Func = AppStartup.FileLib.fcSettei, Attribute = AppGlobals.AttribType.prv } });
                SettingsEditForm editor = SettingsEditForm.EditorInstances.First(f => f != null && f.Visible);
                editor.TrVw.SelectedNode = editor.TrVw.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == AppStartup.FileLib.envHyouji);
                Application.DoEvents();
                SettingsGridView grid = editor.Grid;
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as ConfigItem)?.Name == "HintTime");
                Rectangle cell = grid.GetCellDisplayRectangle(0, row.Index, false);
                using (Bitmap picture = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(picture, new Rectangle(0, 0, grid.Width, grid.Height));
                    Assert.Contains(Enumerable.Range(cell.Left, cell.Width).SelectMany(x => Enumerable.Range(cell.Top, cell.Height).Select(y => picture.GetPixel(x, y))), p => p.R + p.G + p.B < 200);
                }

                grid.CurrentCell = row.Cells[grid.ValCol];
                grid.BeginEdit(true);
                ((ComboBox)grid.EditingControl).Text = "5";
                grid.EndEdit();
                editor.BtnTouroku_Click(null, EventArgs.Empty);
            });
            new AppStartup(0, database.ConfigPath);
            Assert.Equal(5, AppStartup.Pipeline.HintTime.IntVal);
            AppStartup.Pipeline.HintTime.Delete(AppGlobals.MyUserID);
        }

        // The all-level settings (#45039 → #45122), drop-down lists node (#33574), the results
        // prints' design list (DDListSActPrintName) while it is empty: the kind's radio (text 46810,
        // its first kind NIPPO) proposes NIPPO0 and the add button stores it as the first entry.
        [Fact]
        public void The_drop_down_lists_editor_adds_the_first_design_of_an_empty_print_list()
        {
            MaintenanceJobsTests.Run(() =>
            {
                AppStartup.Pipeline.SetFuncHave(); // as the main window's start does
                typeof(MainForm6).GetMethod("OpenFunctionForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainForm6.Instance,
                    new object[] { AppStartup.FileLib.fcSettei, AppGlobals.AttribType.pub, new FlatButton { _Func = AppStartup.FileLib.fcSettei, Attribute = AppGlobals.AttribType.pub } });
                SettingsEditForm editor = SettingsEditForm.EditorInstances.First(f => f != null && f.Visible);
                editor.TrVw.SelectedNode = editor.TrVw.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == AppStartup.FileLib.envDropDownList);
                Application.DoEvents();
                SettingsGridView grid = editor.Grid;
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as ConfigItem)?.Name == "DDListSActPrintName").Cells[grid.ValCol];
                Application.DoEvents();
                Func<string, Control> part = name => FormWatch.Field<Control>(ButtonBarPanel.Instance, name);
                ((RadioButton)part("UserBtnHost").Controls[0]).PerformClick();
                Assert.Equal("NIPPO0:#29760", part("UserBtnNameBox").Text);
                ((Button)part("BtnUserBtnAdd")).PerformClick();
            });
            Assert.Equal("=NIPPO0:#29760", AppStartup.Network.DDListSActPrintName);
            AppStartup.Network.DDListSActPrintName = "";
        }

        // The control-table view (fcXContVw): its list button (#10521) lists the control table.
        [Fact]
        public void The_control_table_view_lists_the_control_table()
        {
            MaintenanceJobsTests.Run(() =>
            {
                ContentView view = (ContentView)SharedState.Vocabulary.FormShow(ContentView.ViewType, null, "", AppStartup.FileLib.fcXContVw, null);
                view.MainDh.BtnAll.PerformClick();
                Assert.Equal(AppStartup.LedgerDb.GetInt("select count(*) from XCONT"), view.MainDh.Database.Table.Rows.Count);
            });
        }
    }
}
