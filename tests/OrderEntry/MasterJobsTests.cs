using System;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Suite.Tests.DbTool;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The masters (menu family I) as the menu opens them: rows entered on a master are stored,
    // one with its required code left empty is refused, and a master's field looks another
    // master up through its search window (family Q), which writes the picked code back.
    [Collection("database")]
    public class MasterJobsTests
    {
        private static int Count(string sql, params object[] values)
        {
            return AppStartup.LedgerDb.GetIntParams(sql, values);
        }

        // Adds a row on the screen's main panel, fills it, and stores it as the put button does.
        private static void Add(DataHouseControl dh, params string[] fieldsAndValues)
        {
            dh.On_nvAdd_Click(null, EventArgs.Empty);
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                dh.Grid.CurrentCell = dh.Grid[fieldsAndValues[i], dh.Grid.CurrentRow.Index];
                dh.Grid.CurrentCell.Value = fieldsAndValues[i + 1];
            }
            dh.On_nvPut_Click(null, EventArgs.Empty);
        }

        private static EditDbControl Edit(Control owner, string field)
        {
            foreach (Control c in owner.Controls)
            {
                EditDbControl found = c is EditDbControl e && e._DataField == field ? e : Edit(c, field);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void Departments_and_an_item_entered_on_the_masters_are_stored_and_found_by_the_search_windows()
        {
            ReceiptResultsTests.PrepareDatabase();
            try
            {
                ReceiptResultsTests.Exe("delete from XSECT where BUMO in ({0},{1})", "MS01", "MS02");
                ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "MI01");
                ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "MI01");
                SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect);
                DataHouseControl sect = SectionForm.Instance.MainDh;
                Add(sect, "BUMO", "MS01", "BNAME", "Assembly");
                Add(sect, "BUMO", "MS02", "BNAME", "Painting");
                Assert.Equal(2, Count("select count(*) from XSECT where BUMO in ({0},{1})", "MS01", "MS02"));
                int before = Count("select count(*) from XSECT");
                Add(sect, "BNAME", "No code");
                Assert.Equal(before, Count("select count(*) from XSECT"));
                sect.On_nvCancel_Click(null, EventArgs.Empty);

                SharedState.Vocabulary.FormShow(ItemMasterForm2.formType, null, "", AppStartup.FileLib.fcMItem);
                DataHouseControl item = ItemMasterForm2.Instance.MainDh;
                item.On_nvAdd_Click(null, EventArgs.Empty);
                item.Grid.CurrentCell = item.Grid["CODE", item.Grid.CurrentRow.Index];
                item.Grid.CurrentCell.Value = "MI01";
                item.Grid.CurrentCell = item.Grid["NAME", item.Grid.CurrentRow.Index];
                item.Grid.CurrentCell.Value = "Bolt";
                // The main department's search window lists the departments; the second is picked.
                Edit(ItemMasterForm2.Instance, "MAINBUMO").On_btn0_Click(null, EventArgs.Empty);
                SectionForm2 search = SectionForm2.Frm;
                search.MainDh.BtnAll.PerformClick();
                int row = search.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().ToList().FindIndex(r => (string)r["BUMO"] == "MS02");
                search.MainDh.Grid.CurrentCell = search.MainDh.Grid[0, row];
                search.BtnTekiyou01.PerformClick();
                item.On_nvPut_Click(null, EventArgs.Empty);
                Assert.Equal(1, Count("select count(*) from XHEAD where CODE={0} and NAME={1} and MAINBUMO={2}", "MI01", "Bolt", "MS02"));
                Assert.Equal(1, Count("select count(*) from XITEM where CODE={0} and BUMO={1}", "MI01", "MS02"));

                // The item search finds the item with its name.
                SharedState.Vocabulary.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                SItemForm.Instance.MainDh.BtnAll.PerformClick();
                Assert.Contains(SItemForm.Instance.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>(), r => (string)r["CODE"] == "MI01" && (string)r["NAME"] == "Bolt");
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is DataEntryForm) form.Dispose();
                }
            }
        }

        // A route (regular-order routes, TeikiTreeForm) added under the route code typed into its
        // navigator is stored with the item's vendor from the item look-up: the add sets the new
        // row's vendor name and kind (VENDORNAME, DESNAME), which the screen's definition joins
        // (before: #40822 "Column 'VENDORNAME' does not belong to table", the add cancelled).
        [Fact]
        public void A_route_added_on_the_regular_order_routes_master_is_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XTEIK where PCODE={0}", "RT01");
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its tree takes the main window's images
            BusinessJobsTests.LogIn(); // as the start does, so that the master's option is in force (else it is read only)
            TeikiTreeForm form = (TeikiTreeForm)SharedState.Vocabulary.FormShow(TeikiTreeForm.FormType, null, "", AppStartup.FileLib.fcMTeik);
            try
            {
                DataHouseControl route = form.MainDh;
                // the route code typed into the navigator's box, with no branch (Eval_KoumokuCode)
                form.TeikNaviData.PCode = "RT01";
                form.TeikNaviData.JobBranch = 0;
                route.nvAdd.PerformClick();
                route.Grid.CurrentCell = route.Grid["CODE", route.Grid.CurrentRow.Index];
                route.Grid.CurrentCell.Value = "RM01";
                string error = "";
                form.EachValidatingChk(route.Database, "CODE", "RM01", ref error); // the item look-up of a typed code
                route.Grid.CurrentCell = route.Grid["NAME", route.Grid.CurrentRow.Index];
                route.Grid.CurrentCell.Value = "Cutting";
                route.nvPut.PerformClick();
                Assert.Equal(1, Count("select count(*) from XTEIK where PCODE={0} and CODE={1} and NAME={2} and VENDOR={3}", "RT01", "RM01", "Cutting", "RV01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // Of two departments put on the section master, the one on top (the one put last) deleted by
        // the delete button (answered Yes) is gone from XSECT, and the detail shows the one that takes
        // its place with no error box (under Mono: #31630 "There is no row at position 1." from
        // MeisaiHyouji, journalled as ERR).
        [Fact]
        public void A_department_deleted_on_the_master_leaves_the_detail_on_the_row_that_takes_its_place()
        {
            ReceiptResultsTests.PrepareDatabase();
            try
            {
                ReceiptResultsTests.Exe("delete from XSECT where BUMO in ({0},{1})", "MD01", "MD02");
                SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect);
                DataHouseControl sect = SectionForm.Instance.MainDh;
                foreach (string code in new[] { "MD01", "MD02" })
                {
                    sect.nvAdd.PerformClick();
                    sect.Grid.CurrentCell = sect.Grid["BUMO", sect.Grid.CurrentRow.Index];
                    sect.Grid.CurrentCell.Value = code;
                    sect.Grid.CurrentCell = sect.Grid["BNAME", sect.Grid.CurrentRow.Index];
                    sect.Grid.CurrentCell.Value = "Section";
                    sect.nvPut.PerformClick();
                }
                int errors = Count("select count(*) from XJRNL where KUBU={0}", "ERR");
                sect.nvDel.PerformClick();
                Assert.Equal(0, Count("select count(*) from XSECT where BUMO={0}", "MD02"));
                Assert.Equal(errors, Count("select count(*) from XJRNL where KUBU={0}", "ERR"));
                Assert.Equal("MD01", Edit(SectionForm.Instance, "BUMO")._StrVal);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is DataEntryForm) form.Dispose();
                }
            }
        }

        // A template added on the item templates (ItemMasterForm, MTmpl) through the CODE box,
        // which the add focuses, is stored with the item's name that the box's check fills in
        // (before: no box, #38730, nothing to type the code into).
        [Fact]
        public void A_template_added_through_its_code_box_is_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XTMPL where CODE={0}", "RM01");
            BusinessJobsTests.LogIn();
            try
            {
                ItemMasterForm form = (ItemMasterForm)SharedState.Vocabulary.FormShow(ItemMasterForm.FormType, null, "", AppStartup.FileLib.fcMTmpl);
                form.MainDh.nvAdd.PerformClick();
                Type(BusinessJobsTests.Edit(form, "CODE"), "RM01");
                form.MainDh.nvPut.PerformClick();
                Assert.Equal(1, Count("select count(*) from XTMPL where CODE={0} and NAME={1} and TREE={2}", "RM01", "Steel plate", "━"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // A child template added under a template is numbered one past its level's highest number,
        // which the add reads as MAX(CAST(LVL02 as int)) over the tree's rows, the parent's LVL02
        // blank as the screen stores it, and is stored under its parent (before: the stand-in
        // refused CAST('' as int), #42934, the child got no number nor path).
        [Fact]
        public void A_child_template_added_under_a_template_is_numbered_and_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XTMPL where CODE in ({0},{1})", "RT05", "RM01");
            ReceiptResultsTests.Exe("insert into XTMPL (TREE,LVL01,LVL02,SAIKILVL,CODE,NAME,ENDITEM) values ({0},{1},{2},{3},{4},{5},{4})", "━", "90", "", "00090", "RT05", "Product");
            BusinessJobsTests.LogIn();
            try
            {
                ItemMasterForm form = (ItemMasterForm)SharedState.Vocabulary.FormShow(ItemMasterForm.FormType, null, "", AppStartup.FileLib.fcMTmpl);
                form.MainDh.GetSiboriData("t1.CODE='RT05'");
                form.MainDh.nvAdd.PerformClick();
                Type(BusinessJobsTests.Edit(form, "CODE"), "RM01");
                form.MainDh.nvPut.PerformClick();
                Assert.Equal(1, Count("select count(*) from XTMPL where CODE={0} and OYACODE={1} and LVL02={2} and SAIKILVL={3}", "RM01", "RT05", "1", "00090:001"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // A structure added on the structures screen (BomDetailForm, MTogo) through the CODE box,
        // which the add focuses, is stored as a top structure with the item's name: the screen's
        // panels are the structures XTOGO (before: no table, #42934 "Column 'Tree' does not belong
        // to table" at the add), and the store's own insert lists their columns with no trailing
        // comma (before: "a, , b", refused, the row rolled back).
        [Fact]
        public void A_structure_added_through_its_code_box_is_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XTOGO where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XTORG where CODE={0}", "RM01");
            BusinessJobsTests.LogIn();
            try
            {
                BomDetailForm form = (BomDetailForm)SharedState.Vocabulary.FormShow(BomDetailForm.PivotQueryType, null, "", AppStartup.FileLib.fcMTogo);
                form.MainDh.nvAdd.PerformClick();
                Type(BusinessJobsTests.Edit(form, "CODE"), "RM01");
                form.MainDh.nvPut.PerformClick();
                Assert.Equal(1, Count("select count(*) from XTOGO where CODE={0} and NAME={1} and ENDITEM={0} and TREE={2}", "RM01", "Steel plate", "━"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // A structure whose item has a fixed lot quantity of 2 (LOTH) and no lot type (LOTHT 0) is
        // stored: the periodic-lot check asks for a periodic unit (LOTS2) only for lot types 2 and
        // 12 (before: it tested the quantity, #33269, and the store was refused).
        [Fact]
        public void A_structure_whose_item_has_a_fixed_lot_of_two_is_stored()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XTOGO where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XTORG where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("update XITEM set LOTH=2,LOTHT=0,LOTS2=0 where CODE={0}", "RM01");
            BusinessJobsTests.LogIn();
            try
            {
                BomDetailForm form = (BomDetailForm)SharedState.Vocabulary.FormShow(BomDetailForm.PivotQueryType, null, "", AppStartup.FileLib.fcMTogo);
                form.MainDh.nvAdd.PerformClick();
                Type(BusinessJobsTests.Edit(form, "CODE"), "RM01");
                form.MainDh.nvPut.PerformClick();
                Assert.Equal(1, Count("select count(*) from XTOGO where CODE={0} and LOTH=2", "RM01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // The item master's four tabs (the item, its departments and two more pages of them) each
        // show a caption, their panels' tables' (before: none, each tab a few pixels high).
        [Fact]
        public void The_item_masters_tabs_each_show_a_caption()
        {
            ReceiptResultsTests.PrepareDatabase();
            BusinessJobsTests.LogIn();
            try
            {
                ItemMasterForm2 form = (ItemMasterForm2)SharedState.Vocabulary.FormShow(ItemMasterForm2.formType, null, "", AppStartup.FileLib.fcMItem);
                Assert.Equal(4, form.TabCntMain.TabPages.Count);
                Assert.All(form.TabCntMain.TabPages.Cast<TabPage>(), p => Assert.NotEmpty(p.Text));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // A structure and its child, added on the structures screen and applied (#7098) for its end
        // item with DefaultAllBumo given, keep their parts link in XPRTS and their rows in the
        // revision log XLTOG (before: the log's insert listed "SAIKILVL, ,INPUTDATE", and the
        // date stamp that follows it took "XLTOG(REVNUM,..." for its table: SQL error 102 each,
        // everything rolled back).
        [Fact]
        public void A_structure_applied_keeps_its_parts_link_and_its_revision_log()
        {
            ReceiptResultsTests.PrepareDatabase();
            foreach (string table in new[] { "XTOGO", "XTORG", "XLTOG", "XPRTS" })
                ReceiptResultsTests.Exe("delete from " + table + " where CODE in ({0},{1})", "RM01", "RC01");
            ReceiptResultsTests.Exe("delete from XHEAD where CODE={0}", "RC01");
            ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "RC01", "Bolt", "RB01");
            ReceiptResultsTests.Exe("delete from XITEM where CODE={0}", "RC01");
            ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,HOKAN) values ({0},{1},{2},{1})", "RC01", "RB01", "RV01");
            string allBumo = AppStartup.Network.DefaultAllBumo;
            AppStartup.Network.DefaultAllBumo = "ALL";
            BusinessJobsTests.LogIn();
            try
            {
                BomDetailForm form = (BomDetailForm)SharedState.Vocabulary.FormShow(BomDetailForm.PivotQueryType, null, "", AppStartup.FileLib.fcMTogo);
                foreach (string code in new[] { "RM01", "RC01" }) // the second under the first
                {
                    form.MainDh.nvAdd.PerformClick();
                    Type(BusinessJobsTests.Edit(form, "CODE"), code);
                    form.MainDh.nvPut.PerformClick();
                    form.MainDh.GetSiboriData("t1.CODE='RM01'"); // listed, as the store leaves it on screen
                }
                // #44292 opens the apply panel with the current row's end item in its box.
                FormWatch.Field<ToolStripItem>(form, "secondButton").PerformClick();
                FormWatch.Field<Button>(form, "detailComboBox").PerformClick();
                Assert.Equal(1, Count("select count(*) from XPRTS where CODE={0} and KCODE={1}", "RM01", "RC01"));
                Assert.Equal(2, Count("select count(*) from XLTOG where ENDITEM={0}", "RM01"));
            }
            finally
            {
                AppStartup.Network.DefaultAllBumo = allBumo;
                BusinessJobsTests.LogOut();
            }
        }

        // A letter released on a master leaves the up/down flag clear, and a released arrow key
        // clears it (before: releasing any key but an arrow set it).
        [Fact]
        public void Releasing_a_letter_on_a_master_leaves_the_up_down_flag_clear()
        {
            ReceiptResultsTests.PrepareDatabase();
            try
            {
                SectionForm form = (SectionForm)SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect);
                form.TX00_KeyUp(null, new KeyEventArgs(Keys.A));
                Assert.False(form.UpDownKeyPressed);
                form.TX00_KeyDown(null, new KeyEventArgs(Keys.Down));
                form.TX00_KeyUp(null, new KeyEventArgs(Keys.Down));
                Assert.False(form.UpDownKeyPressed);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is DataEntryForm) form.Dispose();
                }
            }
        }

        // The work centre table's accessor (XWORK): a work centre added with AddSumi is stored
        // with its vendor (VENDOR) as given.
        [Fact]
        public void A_work_centre_added_by_its_accessor_keeps_its_vendor()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XWORK where WCODE={0}", "MW01");
            try
            {
                TWorkRc rc = new TWorkRc();
                rc.Clear();
                rc.WCode = "MW01";
                rc.WName = "Outside plating";
                rc.Vendor = "MV01";
                Assert.True(new WorkTable().AddSumi(rc));
                Assert.Equal(1, Count("select count(*) from XWORK where WCODE={0} and VENDOR={1}", "MW01", "MV01"));
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XWORK where WCODE={0}", "MW01");
            }
        }

        // Types a value into a box and leaves it by the Tab key.
        private static void Type(EditDbControl box, string value)
        {
            box.SetStrVal(value);
            typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box.EditDbEdt0, new object[] { Keys.Tab });
        }
    }
}
