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
    // Business jobs run as a user runs them, by the screens the menu opens after the login: the
    // MRP screen's slips from its plan, the delivery note's, the slip print's and the results
    // pallet print's files, a master's edits on two rows, and a master's saved row as the other
    // screens' checks then read it.
    [Collection("database")]
    public class BusinessJobsTests
    {
        private static string user;

        internal static void LogIn()
        {
            user = AppGlobals.MyUserID;
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
        }

        internal static void LogOut()
        {
            AppGlobals.AutoTask.On = false;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is DataEntryForm) form.Dispose();
            }
            LicenseManager.ClientManager.LogOut();
            LicenseManager.ClientManager.TimerClient.Stop();
            LicenseManager.ClientManager = null; // the next tests start with no licence client, as the others expect
            AppGlobals.MyUserID = user; // and with the user they started with
        }

        // The files of these names in the print folder, where the prints write them.
        internal static string[] PrintFiles(params string[] names)
        {
            return names.Select(f => Path.Combine(AppStartup.Network.ExcelPrintDirectory, f)).ToArray();
        }

        internal static EditDbControl Edit(Control owner, string field)
        {
            foreach (Control c in owner.Controls)
            {
                EditDbControl found = c is EditDbControl e && e._DataField == field ? e : Edit(c, field);
                if (found != null) return found;
            }
            return null;
        }

        // MRP (fcPSeik): the make-slips button (#29586, then #3988 on its question #30905) makes
        // the plan's rows into slips: a bought item's 5, planned for the tenth day, is ordered from
        // its vendor at its unit price.
        [Fact]
        public void The_MRP_screens_make_slips_button_makes_the_planned_rows_into_slips()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            LogIn();
            try
            {
                MrpForm mrp = (MrpForm)SharedState.Vocabulary.FormShow(MrpForm.FormType, null, "", AppStartup.FileLib.fcPSeik, null);
                Application.DoEvents();
                // Bracket MS01, bought from RV01 at 40, slips made up to 25 days ahead.
                ReceiptResultsTests.Exe("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2})", "MS01", "Bracket", "RB01");
                ReceiptResultsTests.Exe("insert into XITEM (CODE,BUMO,VENDOR,LEAD,LOTS,HOKAN,KAKU,DKAKU) values ({0},{1},{2},2,1,{1},200,200)", "MS01", "RB01", "RV01");
                ReceiptResultsTests.Exe("insert into XTANK (TID,CODE,VENDOR,PRICE) values ({0},{1},{2},{3})", 902, "MS01", "RV01", 40);
                ReceiptResultsTests.Exe("insert into XSEIK (CODE,BUMO,SKUBU,PV10) values ({0},{1},0,5)", "MS01", "RB01");

                mrp.BtnMakeMeisai.PerformClick();
                Assert.Equal(200m, AppStartup.LedgerDb.GetDcmParams("select sum(KVOL*PRICE) from XSLIP where CODE={0} and VENDOR={1}", "MS01", "RV01"));
            }
            finally
            {
                LogOut();
                if (MrpForm.Instance != null) MrpForm.Instance.Dispose();
                foreach (string table in new[] { "XSLIP", "XSEIK", "XHEAD", "XITEM", "XTANK" })
                {
                    ReceiptResultsTests.Exe("delete from " + table + " where CODE={0}", "MS01");
                }
            }
        }

        // Delivery-note print (fcJPrin, its print button #1936): with the print settings as they
        // come, the note's rows and its control file are written where the print folder names.
        [Fact]
        public void The_delivery_note_print_writes_its_files_with_the_settings_as_they_come()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            if (!AppStartup.Teigi.GetTable("VRECE").IsCreated) AppStartup.Teigi.GetTable("VRECE").Create();
            ReceiptResultsTests.Exe("delete from XCUST where CUST={0}", "SC01");
            ReceiptResultsTests.Exe("insert into XCUST (CUST,CNAME) values ({0},{1})", "SC01", "Customer");
            ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO04");
            ReceiptResultsTests.Exe("insert into XRECE (SORDER,SEDA,CODE,CUST,NOUBA,HOKAN,KVOL,PRICE,JDATE,CDATE,HDATE,NDATE,RSTATUS,INPUTDATE) values ({0},0,{1},{2},{2},{3},2,1200,{4},{4},{4},{4},0,{5})",
                "SO04", "RM01", "SC01", "RB01", AppGlobals.Today19S, AppStartup.LedgerDb.TodayInputDate());
            LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            string[] files = PrintFiles(AppStartup.Network.ExcelPrintFileNameRece, AppStartup.Network.ExcelPrintFileNameGenpJ, "TxPrintControl.csv");
            try
            {
                ReceivableSlipForm print = (ReceivableSlipForm)SharedState.Vocabulary.FormShow(ReceivableSlipForm.FormType, null, "", AppStartup.FileLib.fcJPrin, null);
                Application.DoEvents();
                print.MainDh.GetSiboriData("r.SORDER='SO04'");
                print.BtnTouroku00.PerformClick();
                Assert.All(files, f => Assert.True(File.Exists(f), f));
                Assert.Contains("SO04", File.ReadAllText(files[0]));
            }
            finally
            {
                LogOut();
                foreach (string f in files.Where(File.Exists)) File.Delete(f);
                ReceiptResultsTests.Exe("delete from XRECE where SORDER={0}", "SO04");
            }
        }

        // Work slip print (fcPrinSagy, its print button): the slips, their allocations and their
        // materials are each written under a name of its own beside the print control file.
        [Fact]
        public void The_slip_print_writes_each_of_its_files_under_its_own_name()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            foreach (TxTable view in new[] { "VDENP", "VHTMP" }.Select(AppStartup.Teigi.GetTable).Where(t => !t.IsCreated)) view.Create();
            ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "SP01");
            ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,HOKAN,INPUTDATE) values ({0},0,0,{1},{2},{2},10,10,100,{3},{3},{2},{4})",
                "SP01", "RM01", "RB01", AppGlobals.Today19S, AppStartup.LedgerDb.TodayInputDate());
            LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            string[] files = PrintFiles(AppStartup.Network.ExcelPrintFileNameDenp, AppStartup.Network.ExcelPrintFileNameHiki, AppStartup.Network.ExcelPrintFileNameGenpS, "TxPrintControl.csv");
            try
            {
                PrinSagyForm print = (PrinSagyForm)SharedState.Vocabulary.FormShow(PrinSagyForm.FormType, null, "", AppStartup.FileLib.fcPrinSagy, null);
                Application.DoEvents();
                print.BtnSagyou.Checked = true; // the work kind, as the user leaves it on
                print.MainDh.GetSiboriData("s.PORDER='SP01'");
                print.BtnPrint.PerformClick();
                Assert.All(files, f => Assert.True(File.Exists(f), f));
                Assert.Contains("SP01", File.ReadAllText(files[0]));
            }
            finally
            {
                LogOut();
                foreach (string f in files.Where(File.Exists)) File.Delete(f);
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "SP01");
            }
        }

        // Work results print (fcPrinSagyJitu), its pallet print: a result of 10 of an item packed
        // 4 to a pallet, for a section with a pallet design, is written as its three pallets.
        [Fact]
        public void The_work_results_pallet_print_writes_a_result_by_its_pallets()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("update XSECT set DESNAMEGENP={0} where BUMO={1}", "GENP", "RB01");
            ReceiptResultsTests.Exe("update XITEM set PCAPA=4 where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "SP02");
            ReceiptResultsTests.Exe("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,FDATE,INPUTDATE) values ({0},0,0,1,{1},{2},{2},{3},10,10,{4},{5})",
                "SP02", "RM01", "RB01", "I", AppGlobals.Today19S, AppStartup.LedgerDb.TodayInputDate());
            LogIn();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its image lists
            string[] files = PrintFiles(AppStartup.Network.ExcelPrintFileNameJituS, AppStartup.Network.ExcelPrintFileNameHAct, "TxPrintControl.csv");
            try
            {
                PrinSagyJituForm print = (PrinSagyJituForm)SharedState.Vocabulary.FormShow(PrinSagyJituForm.FormType, null, "", AppStartup.FileLib.fcPrinSagyJitu, null);
                Application.DoEvents();
                print.BtnSagyou.Checked = true; // the work kind, as the user leaves it on
                print.BtnPrintGenp.PerformClick();
                Assert.Equal(3, File.ReadAllLines(files[0]).Count(l => l.Contains("SP02")));
            }
            finally
            {
                LogOut();
                foreach (string f in files.Where(File.Exists)) File.Delete(f);
                ReceiptResultsTests.Exe("delete from XSACT where PORDER={0}", "SP02");
            }
        }

        // Delivery runs (fcHaiso): the ship button (#38404, answered yes) on a selection of a run
        // not yet departed and, after it, a run already departed ends the shipping's transaction
        // (before: the departed run began one that nothing ended, and it stayed open).
        [Fact]
        public void Shipping_runs_with_a_departed_one_among_them_leaves_no_transaction_open()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppStartup.LedgerDb.LateInit();
            ReceiptResultsTests.Exe("delete from XHAIS where VORDER in ({0},{1})", "RV051", "RV052");
            ReceiptResultsTests.Exe("insert into XHAIS (VORDER,VEHICLE,CAPACITY,PAYLOAD,HDATE,FDATE,INPUTDATE) values ({0},{2},10,1000,{3},{2},1),({1},{2},10,1000,{3},{3},1)", "RV051", "RV052", "", AppGlobals.Today19S);
            LogIn();
            try
            {
                DeliveryForm form = (DeliveryForm)SharedState.Vocabulary.FormShow(DeliveryForm.ThisType4, null, "", AppStartup.FileLib.fcHaiso, null);
                Application.DoEvents();
                form.MainDh.GetSiboriData("h.VORDER in ('RV051','RV052')");
                foreach (DataGridViewRow run in form.MainDh.Grid.Rows) run.Selected = true;
                ((ToolStripItem)typeof(DeliveryForm).GetField("BtnShuppatu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                Assert.False(AppStartup.LedgerDb.InTrans());
            }
            finally
            {
                if (AppStartup.LedgerDb.InTrans()) AppStartup.LedgerDb.RBTrans(MessageTranslator.TransMsg(38405));
                LogOut();
                ReceiptResultsTests.Exe("delete from XHAIS where VORDER in ({0},{1})", "RV051", "RV052");
            }
        }

        // Tank car transfer master (fcMBunk) with the bulk commit off: copying two selected rows
        // (answered yes) stores the copies and leaves no transaction open (before: the copy began
        // one that nothing ended, as only the bulk commit's panel ends it).
        [Fact]
        public void Copying_several_transfer_rows_with_bulk_commit_off_leaves_no_transaction_open()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XBUNK where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XBUNK (BKUBU,CODE,VENDOR,LOTS) values (0,{0},{1},1),(0,{0},{2},1)", "RM01", "RB01", "RV01");
            bool bulk = AppStartup.Network.DoCommitIkkatu;
            LogIn();
            try
            {
                AppStartup.Network.DoCommitIkkatu = false;
                BunkLovForm form = (BunkLovForm)SharedState.Vocabulary.FormShow(BunkLovForm.FormType, null, "", AppStartup.FileLib.fcMBunk);
                form.MainDh.GetSiboriData("b.CODE='RM01'");
                foreach (DataGridViewRow row in form.MainDh.Grid.Rows) row.Selected = true;
                form.On_BtnCopy_Click(null, EventArgs.Empty);
                Assert.False(AppStartup.LedgerDb.InTrans());
                Assert.Equal(4, AppStartup.LedgerDb.GetIntParams("select count(*) from XBUNK where CODE={0}", "RM01"));
            }
            finally
            {
                if (AppStartup.LedgerDb.InTrans()) AppStartup.LedgerDb.RBTrans("KyouseiRB");
                AppStartup.Network.DoCommitIkkatu = bulk;
                LogOut();
                ReceiptResultsTests.Exe("delete from XBUNK where CODE={0}", "RM01");
            }
        }

        // Section master (fcMSect): a name typed in the panel on one row, the grid moved to another
        // row (a click: the grid takes the focus, then the row), a name typed there and the grid
        // moved back: each row keeps its own name.
        [Fact]
        public void A_masters_edits_on_two_rows_are_each_stored_on_their_own_row()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XSECT where BUMO in ({0},{1})", "BJ01", "BJ02");
            ReceiptResultsTests.Exe("insert into XSECT (BUMO,BNAME,GKU) values ({0},{1},1),({2},{3},0)", "BJ01", "Plant", "BJ02", "Supplier");
            LogIn();
            try
            {
                SectionForm form = (SectionForm)SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect);
                DataHouseControl sect = form.MainDh;
                sect.GetSiboriData("s.BUMO in ('BJ01','BJ02')");
                Application.DoEvents();
                EditDbControl name = Edit(form, "BNAME");
                foreach (string[] step in new[] { new[] { "BJ01", "Plant A" }, new[] { "BJ02", "Supplier C" }, new[] { "BJ01", null } })
                {
                    sect.Grid.Focus();
                    sect.Grid.CurrentCell = sect.Grid["BNAME", sect.Grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["BUMO"].Value == step[0]).Index];
                    if (step[1] == null) break;
                    name.Focus();
                    name._StrVal = step[1];
                }
                form.Close();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XSECT where BUMO={0} and BNAME={1}", "BJ01", "Plant A"));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XSECT where BUMO={0} and BNAME={1}", "BJ02", "Supplier C"));
            }
            finally
            {
                LogOut();
                ReceiptResultsTests.Exe("delete from XSECT where BUMO in ({0},{1})", "BJ01", "BJ02");
            }
        }

        // A department's design name saved on the section master is what the results screens'
        // vendor check (ActivityValidator, #39104) then reads, without a restart.
        [Fact]
        public void A_departments_design_name_saved_on_its_master_is_read_by_the_vendor_check()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XSECT where BUMO={0}", "BJ03");
            ReceiptResultsTests.Exe("insert into XSECT (BUMO,BNAME,GKU) values ({0},{1},0)", "BJ03", "Subcontractor");
            LogIn();
            try
            {
                Assert.Equal("", AppStartup.LedgerDb.GetDesName("BJ03")); // read once, as a check before the edit does
                SectionForm form = (SectionForm)SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect);
                form.MainDh.GetSiboriData("s.BUMO='BJ03'");
                form.MainDh.Grid.CurrentCell = form.MainDh.Grid["DESNAME", 0];
                form.MainDh.Grid.CurrentCell.Value = "SLIP";
                form.MainDh.On_nvPut_Click(null, EventArgs.Empty);
                Assert.Equal("SLIP", AppStartup.LedgerDb.GetDesName("BJ03"));
            }
            finally
            {
                LogOut();
                ReceiptResultsTests.Exe("delete from XSECT where BUMO={0}", "BJ03");
            }
        }
    }
}
