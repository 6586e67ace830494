using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The month closing (ecUpdate), the start's date with shifts shown, and the cost screens' work
    // table (XCOST, one set of rows per user), each through the screen's own code.
    [Collection("database")]
    public class ClosingAndCostTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        // A start date the closing refuses (#39410) stops the whole closing: the stock's monthly
        // counters stay, and the period is not moved.
        [Fact]
        public void A_month_closing_with_a_bad_start_date_is_refused_and_changes_nothing()
        {
            MaintenanceJobsTests.Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XZAIK where CODE='GETU-X'");
                db.ExeSQL("insert into XZAIK (CODE,HOKAN,GENKA,ZAIK,TMIN) values ('GETU-X','WH1','WH1',7,5)");
                try
                {
                    string period = AppStartup.Network.TogetuStartDate;
                    SharedState.Vocabulary.FormCreate(DateRangeForm.SelfType, null, AppStartup.FileLib.ecUpdate, false);
                    SharedState.Vocabulary.EnvPnlShow(DateRangeForm.Instance.ContentPanel, null, false);
                    Field<Button>(DateRangeForm.Instance, "StartDateBoxA").PerformClick();
                    Field<TextBoxWithLabel>(DateRangeForm.Instance, "TogetuStartInput")._StrVal = "20261345";
                    DateRangeForm.Instance.dPnlTogetu.BtnDo.PerformClick();

                    Assert.Equal(period, AppStartup.Network.TogetuStartDate);
                    Assert.Equal(5m, db.GetDcmParams("select TMIN from XZAIK where CODE={0}", "GETU-X"));
                    Assert.Equal(0, db.GetIntParams("select count(*) from XZOLD where CODE={0}", "GETU-X"));
                }
                finally
                {
                    db.ExeSQL("delete from XZAIK where CODE='GETU-X'");
                }
            });
        }

        // With shifts shown (DispDateShift), the start's date (TodaySet) takes its shift from the
        // shift starts of the settings, which it parses from Shift2Start on.
        [Fact]
        public void With_shifts_shown_the_start_sets_the_date_with_its_shift()
        {
            ReceiptResultsTests.PrepareDatabase();
            AppSettings settings = AppStartup.Network;
            try
            {
                settings.DispDateShift = true;
                AppGlobals.Today19S = "";
                AppStartup.LedgerDb.TodaySet("");
                Assert.Equal(9, AppGlobals.Today19S.Length);
                Assert.Equal('1', AppGlobals.Today19S[8]);
            }
            finally
            {
                settings.DispDateShift = false;
                AppStartup.LedgerDb.TodaySet("");
                AppGlobals.AutoTask.On = false;
            }
        }

        // The cost inquiry lists its work table (XCOST) with the current user's rows only, not the
        // rows another user's cost run left there.
        [Fact]
        public void The_cost_inquiry_lists_only_the_users_own_cost_rows()
        {
            ReceiptResultsTests.PrepareDatabase();
            SqlBuilder db = AppStartup.LedgerDb;
            db.ExeSQL("delete from XCOST where CODE in ('QX01','QX02')");
            db.ExeSQL("insert into XCOST (USERID,RCNO,HIMOKU,CODE) values ('OTHER',1,1,'QX01')");
            db.ExeSQL("insert into XCOST (USERID,RCNO,HIMOKU,CODE) values (" + db.MojiIns(AppGlobals.MyUserID) + ",1,1,'QX02')");
            bool itemMaster = ItemMasterForm2.Instance != null;
            CostForm form = null;
            try
            {
                form = (CostForm)SharedState.Vocabulary.FormShow(CostForm.FormType, null, "", AppStartup.FileLib.fcQCost);
                Application.DoEvents();
                form.MainDh.BtnAll.PerformClick();
                string[] codes = Enumerable.Range(0, form.MainDh.Database.RecordCount).Select(i => form.MainDh.Database.GetVal("CODE", i).ToString()).ToArray();
                Assert.Contains("QX02", codes);
                Assert.DoesNotContain("QX01", codes);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                if (form != null) form.Dispose();
                if (!itemMaster && ItemMasterForm2.Instance != null) ItemMasterForm2.Instance.Dispose();
                db.ExeSQL("delete from XCOST where CODE in ('QX01','QX02')");
            }
        }
    }
}
