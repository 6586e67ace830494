using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Every data-entry screen first checks the calendar (FormManager.CaleCheck); on a new database
    // the calendar master makes it: opened as CaleCheck opens it, it finds no calendar and shows
    // its make panel, and its make button builds the months around today.
    [Collection("database")]
    public class CalendarMasterTests
    {
        [Fact]
        public void The_calendar_the_calendar_master_makes_on_a_new_database_passes_CaleCheck()
        {
            // What the calendar, the schedule calendar and the screen read (the DB tool creates them).
            foreach (string table in new[] { "XCALE", "XSEIK", "XSECT", "XEFLD", "XJRNL", "XHEAD", "XSLIP", "XSEIB" })
            {
                if (!AppStartup.Teigi.GetTable(table).IsCreated) AppStartup.Teigi.GetTable(table).Create();
            }
            AppStartup.LedgerDb.ExeSQL("delete from " + AppStartup.CaleTbl);
            new Bootstrapper();
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags(); // as Launcher.Main does after login
            AppStartup.ClientDb.SetDefTime();   // and the main window's Load: today's date
            AppStartup.LedgerDb.TodaySet("");
            AppStartup.LedgerDb.InitializeFldDefVal(); // the plan horizon (Maxb)
            FormManager forms = SharedState.Vocabulary;
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            try
            {
                Assert.False(forms.CaleCheck(false));
                CaleMakeForm master = CaleMakeForm.Instance;
                Assert.NotNull(master);
                master.Show();
                Application.DoEvents();
                TransactionPanel makePanel = (TransactionPanel)typeof(CaleMakeForm).GetField("editPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(master);
                Assert.True(makePanel.Visible); // no calendar yet: Shown opened the make panel
                makePanel.BtnDo.PerformClick();

                string month = AppGlobals.Today19S.Substring(0, 6);
                Assert.Equal(AppStartup.Network.CaleCnt, AppStartup.LedgerDb.GetIntParams(
                    "select count(*) from " + AppStartup.CaleTbl + " where CALENAME={0} and CALETYPE=2 and DAYN>=28 and WDAYNUM1+WDAYNUM2+WDAYNUM3>0", month));
                Assert.True(forms.CaleCheck(false));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (CaleMakeForm.Instance != null) CaleMakeForm.Instance.Dispose();
            }
        }

        // The standard times (fcMJika, JikaForm): a stored row copied by the navigator's copy (#376,
        // answered Yes) and the copy given its own vendor is stored with the row's times (before:
        // #42934 "Column 'NAME' does not belong to table", no copy).
        [Fact]
        public void A_standard_time_copied_on_its_master_is_stored_under_another_vendor()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XJIKA where CODE={0}", "RM01");
            ReceiptResultsTests.Exe("insert into XJIKA (CODE,VENDOR,WCODE,KBAN,DTIME) values ({0},{1},'NONE',0,5)", "RM01", "RV01");
            BusinessJobsTests.LogIn();
            try
            {
                DataHouseControl dh = ((JikaForm)SharedState.Vocabulary.FormShow(JikaForm.ThisType2, null, "", AppStartup.FileLib.fcMJika)).MainDh;
                dh.GetSiboriData("j.CODE='RM01'");
                dh.nvCopy.PerformClick();
                dh.Grid.CurrentCell = dh.Grid["VENDOR", dh.NewRowNum]; // the copy's row
                dh.Grid.CurrentCell.Value = "RB01";
                dh.nvPut.PerformClick();
                Assert.Equal(5m, AppStartup.LedgerDb.GetDcmParams("select DTIME from XJIKA where CODE={0} and VENDOR={1}", "RM01", "RB01"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }

        // The regular-order routes (fcMTeik, TeikiTreeForm): a route lists with the names of its
        // vendor, department and store in their own columns and boxes (before: joined, not shown).
        [Fact]
        public void A_route_shows_the_names_of_its_vendor_department_and_store()
        {
            ReceiptResultsTests.PrepareDatabase();
            ReceiptResultsTests.Exe("delete from XTEIK where PCODE={0}", "RT02");
            ReceiptResultsTests.Exe("insert into XTEIK (PCODE,JEDA,CODE,NAME,BUMO,VENDOR,HOKAN) values ({0},1,{1},'Cutting',{2},{3},{2})", "RT02", "RM01", "RB01", "RV01");
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6(); // its tree takes the main window's images
            BusinessJobsTests.LogIn();
            try
            {
                TeikiTreeForm form = (TeikiTreeForm)SharedState.Vocabulary.FormShow(TeikiTreeForm.FormType, null, "", AppStartup.FileLib.fcMTeik);
                form.MainDh.GetSiboriData("t.PCODE='RT02'");
                DataGridView grid = form.MainDh.Grid;
                Assert.Equal(new object[] { "Supplier", "Plant", "Plant" }, new[] { "VENDORNAME", "BUMONAME", "HOKANNAME" }.Select(c => grid[c, 0].Value));
                Assert.NotNull(BusinessJobsTests.Edit(form, "VENDORNAME"));
            }
            finally
            {
                BusinessJobsTests.LogOut();
            }
        }
    }
}
