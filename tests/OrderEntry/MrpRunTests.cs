using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The MRP screen (MrpForm, fcPSeik) as the menu opens it, after the client's start and login:
    // its run button plans a customer order's product and, through the bill of materials, the
    // parts, with their lead times and lot sizes, on the calendar the calendar master made.
    [Collection("database")]
    public class MrpRunTests
    {
        private static void Insert(string sql, params object[] values)
        {
            System.Data.Common.DbCommand command = AppStartup.LedgerDb.MakeParamCommand(sql, values);
            if (command.Connection.State != System.Data.ConnectionState.Open) command.Connection.Open();
            command.ExecuteNonQuery();
        }

        // The planned volume of a plan row on each day, by day number (PV1 is today).
        private static decimal[] Plan(string code, int sKubu)
        {
            System.Data.DataTable t = new System.Data.DataTable();
            AppStartup.LedgerDb.GetDataTableParams(out _, out _, false, ref t, "select * from " + AppStartup.SeikTbl + " where CODE={0} and SKUBU={1}", code, sKubu);
            return Enumerable.Range(1, AppGlobals.Maxb).Select(d => t.Rows.Count == 0 ? 0m : Convert.ToDecimal(t.Rows[0]["PV" + d])).ToArray();
        }

        [Fact]
        public void An_MRP_run_plans_a_customer_orders_product_and_its_parts_through_the_bill_of_materials()
        {
            foreach (string table in new[] { "XCALE", "XSEIK", "XSECT", "XEFLD", "XJRNL", "XHEAD", "XITEM", "XPRTS", "XZAIK", "XRECE", "XSLIP", "XSEIB",
                "XHIKI", "XDENP", "XHTMP", "XCHNG", "XTIME", "XTANK", "XCUST", "XKOUT", "XWORK", "XATRN", "XHACT", "XPICK", "XPACT", "XUFLD", "XAACT" })
            {
                if (!AppStartup.Teigi.GetTable(table).IsCreated) AppStartup.Teigi.GetTable(table).Create();
            }
            AppStartup.LedgerDb.LateInit(); // its second connection, now that XAACT stands
            new Bootstrapper();
            LicenseManager.MakeInstance(ApplicationRole.Tx, "");
            LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags();
            AppGlobals.MaxLevel = AppStartup.Network.MaxLevel; // as the main window's start (TempTNetRead): the BOM's depth
            AppStartup.ClientDb.SetDefTime();
            AppStartup.LedgerDb.TodaySet("");
            AppStartup.LedgerDb.InitializeFldDefVal();
            FormManager forms = SharedState.Vocabulary;
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            try
            {
                if (!forms.CaleCheck(false))
                {
                    CaleMakeForm master = CaleMakeForm.Instance;
                    master.Show();
                    Application.DoEvents();
                    ((TransactionPanel)typeof(CaleMakeForm).GetField("editPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(master)).BtnDo.PerformClick();
                    master.Dispose();
                }
                // Product A, made in D1 in 2 days, takes 2 of part B (bought from V1 in 3 days, in
                // lots of 10) and 1 of part C (made in D1 in a day); a customer orders 5 A for the
                // tenth day.
                Insert("insert into XSECT (BUMO,BNAME,CALEN) values ({0},{1},1),({2},{3},1)", "D1", "Assembly", "V1", "Vendor");
                Insert("insert into XHEAD (CODE,NAME,MAINBUMO) values ({0},{1},{2}),({3},{4},{5}),({6},{7},{8})", "MA", "Product A", "D1", "MB", "Part B", "V1", "MC", "Part C", "D1");
                Insert("insert into XITEM (CODE,BUMO,VENDOR,LEAD,LOTS,HOKAN) values ({0},{1},{1},2,1,{1}),({2},{3},{3},3,10,{1}),({4},{1},{1},1,1,{1})", "MA", "D1", "MB", "V1", "MC");
                Insert("insert into XPRTS (CODE,BUMO,KCODE,KEDA,SIYOU) values ({0},{1},{2},1,2),({0},{1},{3},2,1)", "MA", "D1", "MB", "MC");

                MrpForm mrp = (MrpForm)forms.FormShow(MrpForm.FormType, null, "", AppStartup.FileLib.fcPSeik, null);
                Assert.NotNull(mrp);
                Insert("insert into XRECE (SORDER,SEDA,CODE,CUST,CDATE,HDATE,NDATE,KVOL,HOKAN) values ({0},1,{1},'',{2},{3},{3},5,{4})",
                    "R1", "MA", AppGlobals.Today19S, AppStartup.Ui.GetDate(10), "D1");
                // The orders menu's rewrite puts the order into the product's order row.
                new AccountingFormatter(AppStartup.Network).ReWriteSeikByRece("");
                Assert.Equal(5m, Plan("MA", 3)[9]);

                mrp.BtnMrp.PerformClick();
                mrp.PnlMrp.BtnDo.PerformClick();

                decimal[] product = Plan("MA", 0), partB = Plan("MB", 0), partC = Plan("MC", 0);
                Assert.Equal(5m, product.Sum());
                Assert.Equal(10m, partB.Sum());  // the need of 10 B, one lot
                Assert.Equal(5m, partC.Sum());
                int made = Array.FindIndex(product, v => v > 0), bought = Array.FindIndex(partB, v => v > 0);
                Assert.True(made < 9 && bought < made, string.Join(",", product) + " / " + string.Join(",", partB));
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (MrpForm.Instance != null) MrpForm.Instance.Dispose();
                LicenseManager.ClientManager.LogOut();
                LicenseManager.ClientManager.TimerClient.Stop();
                LicenseManager.ClientManager = null; // the next tests start with no licence client, as the others expect
            }
        }
    }
}
