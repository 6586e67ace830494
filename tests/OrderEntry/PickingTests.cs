using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The picking screens: a user's stored panel layout (XEFLD) gives a panel its fields, and the
    // make buttons make the picks. Entering picking lines needs the licence's picking option, which
    // stays in force here.
    [Collection("database")]
    public class PickingTests
    {
        // A user's stored layout of a screen's panel (XEFLD) marks its required fields in REQUIRED
        // and its pull-down fields in GRDPULLDOWN.
        [Fact]
        public void A_stored_panel_layout_gives_the_panel_its_required_and_pull_down_fields()
        {
            ReceiptResultsTests.PrepareDatabase();
            string lang = MessageTranslator.ReadLanguage.ToUpper();
            ReceiptResultsTests.Exe("delete from XEFLD where FORM={0}", "APICK");
            ReceiptResultsTests.Exe("insert into XEFLD (USERID,LANG,FORM,DATANUM,SEQ,FIELD,REQUIRED,GRDPULLDOWN,DODISP,TABORDER) values ({0},{1},{2},0,0,{3},1,0,-1,-1),({0},{1},{2},0,1,{4},0,1,-1,-1)",
                AppGlobals.MyUserID, lang, "APICK", "CODE", "MOTO");
            try
            {
                DataHouseControl dh = new DataHouseControl(null, false, null, null, null, false, -1, null, null);
                FormFieldConfig.EachDataHouse("APick", dh, 0, true, 0, AppStartup.LedgerDb, false);
                Assert.Equal("CODE", dh.RequiredFieldStr);
                Assert.Equal("MOTO", dh.GrdPullDownStr);
            }
            finally
            {
                ReceiptResultsTests.Exe("delete from XEFLD where FORM={0}", "APICK");
                AppGlobals.AutoTask.On = false;
            }
        }

        // Picking results (fcAPick, PickActForm): a pick listed and chosen fills the result panel;
        // a quantity and a place typed into its boxes are what is stored and moved (before: the
        // panel had no boxes, so only the pick's provisional quantity could be taken).
        [Fact]
        public void A_picking_result_typed_into_its_panel_is_stored_with_its_quantity_and_place()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XSECT where BUMO={0}", "RB02");
            ReceiptResultsTests.Exe("insert into XSECT (BUMO,BNAME,DESNAME,GKU,PAYEECODE) values ({0},{1},{2},{3},{4})", "RB02", "Store", "WORK", 1, "");
            ReceiptResultsTests.Exe("update XZAIK set ZAIK=10 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN) values ({0},{1})", "RM01", "RB02");
            ReceiptResultsTests.Exe("delete from XPICK where PORDER={0}", "PK01");
            ReceiptResultsTests.Exe("insert into XPICK (PORDER,PEDA,CODE,MOTO,HOKAN,NEED,KVOL,KARIVOL,PACTVOL,PICKDATE,HID,INPUTDATE) values ({0},0,{1},{2},{3},5,5,5,0,{4},0,1)", "PK01", "RM01", "RB01", "RB02", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            PickActForm screen = (PickActForm)SharedState.Vocabulary.FormShow(PickActForm.FormType, null, "", AppStartup.FileLib.fcAPick, null);
            try
            {
                System.Windows.Forms.Application.DoEvents();
                screen.MainDh.GetSiboriData("p.PORDER='PK01'");
                screen.MainDh.Grid.Rows[0].Selected = true; // the pick chosen
                screen.GridMainMeisaiSet();
                System.Reflection.MethodInfo key = typeof(System.Windows.Forms.Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                foreach (string[] typed in new[] { new[] { "JITU0", "3" }, new[] { "HOKAN", "RB02" } })
                {
                    EditDbControl box = screen.SubDh.Dict[typed[0]];
                    System.Windows.Forms.Control input = box.EditDbCmb0.Visible ? (System.Windows.Forms.Control)box.EditDbCmb0 : box.EditDbEdt0;
                    input.Focus();
                    box._StrVal = typed[1];
                    key.Invoke(input, new object[] { System.Windows.Forms.Keys.Tab }); // the box left by Tab
                }
                screen.BtnTouroku00.PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XPACT where PORDER={0} and JITU0=3 and MOTO={1} and HOKAN={2}", "PK01", "RB01", "RB02"));
                Assert.Equal(3m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB02"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XPACT where PORDER={0}", "PK01");
                ReceiptResultsTests.Exe("delete from XPICK where PORDER={0}", "PK01");
                ReceiptResultsTests.Exe("delete from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RB02");
            }
        }

        // Shipment picking results (fcJPAct, ActEntryForm): Enter in the navigator's order box and
        // in its item box lists the pick of that order, of that item (before: the navigator had no
        // boxes, and the list, XPICK r, had no p. that the search names).
        [Fact]
        public void The_shipment_picking_results_navigator_finds_a_pick_by_order_and_by_item()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XPICK where PORDER in ({0},{1})", "PN01", "PN02");
            foreach (string[] pick in new[] { new[] { "PN01", "RM01" }, new[] { "PN02", "RM02" } })
                ReceiptResultsTests.Exe("insert into XPICK (PORDER,PEDA,CODE,MOTO,HOKAN,NEED,KVOL,KARIVOL,PACTVOL,PICKDATE,HID,INPUTDATE) values ({0},0,{1},{2},{3},5,5,5,0,{4},0,1)", pick[0], pick[1], "RB01", "RV01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            try
            {
                ActEntryForm screen = (ActEntryForm)SharedState.Vocabulary.FormShow(ActEntryForm.FormType, null, "", AppStartup.FileLib.fcJPAct, null);
                Application.DoEvents();
                MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var typed in new[] { new { Box = screen.EditNvPorder, Value = "PN02", Found = "PN02", Other = "PN01" }, new { Box = screen.EditNvCode, Value = "RM01", Found = "PN01", Other = "PN02" } })
                {
                    typed.Box._StrVal = typed.Value;
                    keyDown.Invoke(typed.Box.EditDbEdt0, new object[] { new KeyEventArgs(Keys.Return) });
                    string[] listed = screen.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().Select(r => r["PORDER"].ToString()).ToArray();
                    Assert.Contains(typed.Found, listed);
                    Assert.DoesNotContain(typed.Other, listed);
                }
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XPICK where PORDER in ({0},{1})", "PN01", "PN02");
            }
        }

        // Shipment picking results' modify mode (#3773) lists the stored results (PActDh, panel 2)
        // and opens the one chosen in the result panel, which it reads as p. (before: the results
        // list had no definition and listed nothing, and the result panel was a.).
        [Fact]
        public void The_shipment_picking_results_modify_mode_lists_a_stored_result_and_opens_it()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XPACT where PORDER={0}", "PN03");
            ReceiptResultsTests.Exe("insert into XPACT (PORDER,PEDA,CODE,BUN,MOTO,HOKAN,JITU0,HID,FROMHR) values ({0},0,{1},1,{2},{3},3,3,{4})", "PN03", "RM01", "RB01", "RV01", "R");
            BusinessJobsTests.LogIn();
            try
            {
                ActEntryForm screen = (ActEntryForm)SharedState.Vocabulary.FormShow(ActEntryForm.FormType, null, "", AppStartup.FileLib.fcJPAct, null);
                Application.DoEvents();
                screen.BarMode.BtnV.PerformClick(); // the mode bar unfolded, and its modify clicked:
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen.BarMode, new object[] { new ToolStripItemClickedEventArgs(screen.BtnModi000) });
                screen.BtnModi000.PerformClick();
                screen.PActDh.BtnAll.PerformClick(); // the list button, as the user lists them
                Assert.Contains("PN03", screen.PActDh.Database.Table.Rows.Cast<System.Data.DataRow>().Select(r => r["PORDER"].ToString()));
                screen.PActDh.Grid.CurrentCell = screen.PActDh.Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["PORDER"].Value.ToString() == "PN03").Cells["PORDER"];
                screen.GridPActMeisaiSet();
                Assert.Equal(3m, screen.SubDh.Database.Table.Rows.Cast<System.Data.DataRow>().Single()["JITU0"]);
            }
            finally
            {
                BusinessJobsTests.LogOut();
                ReceiptResultsTests.Exe("delete from XPACT where PORDER={0}", "PN03");
            }
        }

        // Shipment picking (fcJPick, JPickForm): the make button (#44543) and its panel's start
        // (#4127) make a customer order's pick from its allocation's store to the order's store.
        [Fact]
        public void The_shipment_picking_makes_a_customer_orders_pick()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "PS01");
            ReceiptResultsTests.Exe("delete from XRHIK where SORDER={0}", "PS01");
            ReceiptResultsTests.Exe("delete from XZAIK where CODE={0} and HOKAN={1}", "RM01", "RV01");
            ReceiptResultsTests.Exe("insert into XZAIK (CODE,HOKAN,GENKA) values ({0},{1},{1})", "RM01", "RV01");
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,CUST,NOUBA,HOKAN,KVOL,CDATE,HDATE,NDATE,SPICKKU) values ({0},0,{1},'','',{2},5,{3},{3},{3},1)", "PS01", "RM01", "RV01", AppGlobals.Today19S);
            ReceiptResultsTests.Exe("insert into XRHIK (SORDER,SEDA,KVOL,MOTO,REID) values ({0},0,5,{1},{2})", "PS01", "RB01", 9921);
            BusinessJobsTests.LogIn();
            try
            {
                JPickForm form = (JPickForm)SharedState.Vocabulary.FormShow(JPickForm.FormType, null, "", AppStartup.FileLib.fcJPick, null);
                Application.DoEvents();
                form.TBtnMake.PerformClick();
                ((Button)typeof(JPickForm).GetField("SBtnPickSakusei", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.Equal(5m, AppStartup.LedgerDb.GetDcmParams("select NEED from XPICK where PORDER={0} and MOTO={1} and HOKAN={2}", "PS01", "RB01", "RV01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // Shipment picking's print (#1936, auto print off): a listed pick is written to the pick
        // list's file and its split file beside the print control file, read with the contact of
        // the store picked to (s2) and the item's pack capacity (before: DbOperationException
        // "Invalid column name 's2.BUSHO'" and no files; then a null split table and no split file).
        [Fact]
        public void The_shipment_pick_list_print_writes_a_listed_pick_to_its_files()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XPICK where PORDER={0}", "PS02");
            ReceiptResultsTests.Exe("insert into XPICK (PORDER,PEDA,CODE,MOTO,HOKAN,NEED,KVOL,KARIVOL,PACTVOL,PICKDATE,HID,INPUTDATE) values ({0},0,{1},{2},{3},5,5,5,0,{4},0,1)", "PS02", "RM01", "RB01", "RV01", AppGlobals.Today19S);
            BusinessJobsTests.LogIn();
            AppGlobals.AutoTask.InqStrs = "Inq=" + MessageTranslator.TransMsg(45287) + ";rdo:0;btn:Jikkou"; // the print's layout choice
            string[] files = BusinessJobsTests.PrintFiles(AppStartup.Network.ExcelPrintFileNamePick, AppStartup.Network.ExcelPrintFileNameGenpP, "TxPrintControl.csv");
            try
            {
                JPickForm form = (JPickForm)SharedState.Vocabulary.FormShow(JPickForm.FormType, null, "", AppStartup.FileLib.fcJPick, null);
                Application.DoEvents();
                form.MainDh.GetSiboriData("p.PORDER='PS02'");
                form.TBtnPrintPick.PerformClick();
                Assert.All(files, f => Assert.True(File.Exists(f), f));
                Assert.Contains("PS02", File.ReadAllText(files[0]));
            }
            finally
            {
                AppGlobals.AutoTask.InqStrs = "";
                BusinessJobsTests.LogOut();
                foreach (string f in files.Where(File.Exists)) File.Delete(f);
                ReceiptResultsTests.Exe("delete from XPICK where PORDER={0}", "PS02");
            }
        }
    }
}
