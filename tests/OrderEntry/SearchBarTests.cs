using System;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // A master's search bar as the menu opens the screen: its toggle unfolds the field, value and
    // operator boxes as shown boxes a user can type in, and a value run with the bar's button
    // lists only the matching rows.
    [Collection("database")]
    public class SearchBarTests
    {
        [Fact]
        public void The_department_masters_search_bar_shows_its_boxes_and_lists_only_the_matching_rows()
        {
            ReceiptResultsTests.PrepareDatabase();
            try
            {
                ReceiptResultsTests.Exe("delete from XSECT where BUMO in ({0},{1})", "SB01", "SB02");
                ReceiptResultsTests.Exe("insert into XSECT (BUMO,BNAME) values ({0},{1})", "SB01", "Sbar assembly");
                ReceiptResultsTests.Exe("insert into XSECT (BUMO,BNAME) values ({0},{1})", "SB02", "Sbar painting");
                SharedState.Vocabulary.FormShow(SectionForm.FormType, null, "", AppStartup.FileLib.fcMSect);
                DataHouseControl sect = SectionForm.Instance.MainDh;
                sect.SearchStrip.BtnV.PerformClick();
                Assert.True(sect.EditField.Control.Visible);
                Assert.True(sect.EditVal.Control.Visible);
                Assert.True(sect.ComboOpe.Control.Visible);

                sect.EditField.Text = sect.Grid.Columns["BNAME"].HeaderText;
                sect.EditVal.Text = "Sbar p";
                sect.BtnDo.PerformClick();
                Assert.Equal(new[] { "SB02" }, sect.Database.Table.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["BUMO"]));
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
    }
}
