using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Suite.Tests.AlneNix;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // The data-exchange and copy jobs, each through its screen's own code as the menu opens it.
    [Collection("database")]
    public class DataExchangeTests
    {
        private readonly NewDatabase database;

        public DataExchangeTests(NewDatabase database)
        {
            this.database = database;
        }

        // Copy to the secondary DB (fcQFuku): two items selected on the main tab, with the part
        // structure between them, reach the secondary database (a copy of the new database's tables).
        [Fact]
        public void The_copy_to_the_secondary_DB_writes_the_selected_items_and_their_parts_there()
        {
            AppSettings settings = AppStartup.Network;
            MaintenanceJobsTests.Run(() =>
            {
                string data = Path.Combine(database.Server.Folder, "data");
                foreach (string ext in new[] { ".sqlite", ".sqlite-wal" })
                {
                    if (File.Exists(Path.Combine(data, "TxDemoData41" + ext))) File.Copy(Path.Combine(data, "TxDemoData41" + ext), Path.Combine(data, "TxFukuT" + ext), true);
                }
                SqlBuilder db = AppStartup.LedgerDb;
                using (var c = new System.Data.SqlClient.SqlConnection("Server=localhost," + database.Server.Port + ";Database=TxFukuT;User ID=sa;Password=x"))
                {
                    c.Open();
                    new System.Data.SqlClient.SqlCommand("ALTER DATABASE TxFukuT SET ALLOW_SNAPSHOT_ISOLATION ON", c).ExecuteNonQuery();
                }
                db.ExeSQL("insert into XHEAD (CODE,NAME) values ('FUKU-A','A')");
                db.ExeSQL("insert into XHEAD (CODE,NAME) values ('FUKU-B','B')");
                db.ExeSQL("insert into XPRTS (CODE,KCODE,KEDA) values ('FUKU-A','FUKU-B',1)");
                settings.ServerFuku = "localhost," + database.Server.Port;
                settings.DatabaseFuku = "TxFukuT";
                settings.SchemaFuku = "dbo";
                settings.UserFuku = "sa";
                string user = AppGlobals.MyUserID;
                AppGlobals.MyUserID = "ADMIN"; // the logged-in user, whose search rows the copy reads
                try
                {
                    QFukuForm screen = (QFukuForm)SharedState.Vocabulary.FormShow(QFukuForm.FormType, null, "", AppStartup.FileLib.fcQFuku, null);
                    screen.MainDh.BtnAll.PerformClick();
                    foreach (DataGridViewRow row in screen.MainDh.Grid.Rows) row.Selected = true;
                    typeof(QFukuForm).GetMethod("BtnCopy", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { null, EventArgs.Empty });

                    Assert.Equal(2, db.GetIntParams("select count(*) from TxFukuT.dbo.XHEAD where CODE in ({0},{1})", "FUKU-A", "FUKU-B"));
                    Assert.Equal(1, db.GetIntParams("select count(*) from TxFukuT.dbo.XPRTS where CODE={0} and KCODE={1}", "FUKU-A", "FUKU-B"));
                }
                finally
                {
                    AppGlobals.MyUserID = user;
                    settings.DatabaseFuku = "";
                    settings.ServerFuku = "";
                    db.ExeSQL("delete from XPRTS where CODE='FUKU-A'"); // the later tests' BOMs are their own
                    db.ExeSQL("delete from XHEAD where CODE in ('FUKU-A','FUKU-B')");
                }
            });
        }
    }
}
