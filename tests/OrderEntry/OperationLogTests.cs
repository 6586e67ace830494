/*
 * Edits a section's name through the section master screen while the section log setting is 1,
 * then checks that the history table holds the new name and that the log screen lists it. The
 * setting goes back to 0 even when an assertion fails.
 */
using System;
using System.Data;
using System.Linq;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // Operation-log summaries (fcMentLog): a master saved through its screen while its log
    // setting is 1 writes a history row, which the log screen of that master lists as the menu opens it.
    [Collection("database")]
    public class OperationLogTests
    {
        [Fact]
        public void A_section_edited_with_its_log_setting_on_is_listed_in_its_operation_log()
        {
            MaintenanceJobsTests.Run(() =>
            {
                AppStartup.LedgerDb.ExeSQL("insert into XSECT (BUMO,BNAME,CALEN,CALEPOWERN) values ('LOG1','Before',1,1)");
                // The setting is shared state, so the finally block clears it for later tests.
                AppStartup.Network.DoLogWriteSect = 1;
                try
                {
                    SectionForm master = (SectionForm)SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect, null);
                    master.MainDh.BtnAll.PerformClick();
                    // The row's index in the loaded table is used as its grid row. If LOG1 is
                    // missing, FindIndex gives -1 and the grid indexer throws.
                    int row = master.MainDh.Database.Table.Rows.Cast<DataRow>().ToList().FindIndex(r => (string)r["BUMO"] == "LOG1");
                    master.MainDh.Grid.CurrentCell = master.MainDh.Grid["BNAME", row];
                    master.MainDh.Grid.CurrentCell.Value = "After";
                    master.MainDh.On_nvPut_Click(null, EventArgs.Empty);
                    // The single save must have written exactly one history row carrying the new
                    // name.
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XLSCT where BUMO={0} and BNAME={1}", "LOG1", "After"));

                    SelectionForm log = (SelectionForm)SharedState.Vocabulary.FormShow(SelectionForm.FormType, null, "", AppStartup.FileLib.fcQLSct, null);
                    log.MainDh.BtnAll.PerformClick();
                    Assert.Contains(log.MainDh.Database.Table.Rows.Cast<DataRow>(), r => (string)r["BUMO"] == "LOG1" && (string)r["BNAME"] == "After");
                }
                finally
                {
                    AppStartup.Network.DoLogWriteSect = 0;
                }
            });
        }
    }
}
