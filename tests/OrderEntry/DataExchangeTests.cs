using System;
using System.IO;
using System.Linq;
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

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        // The transfer text export (fcETranTxtWrite) of today's sale to a customer closing on the
        // 31st (this month, #4608), with its sales file (VURIK) ticked.
        private static TextExportForm TransferExportOfASale()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            if (db.GetIntParams("select count(*) from XCUST where CUST={0}", "URIK-C") == 0) db.ExeSQL("insert into XCUST (CUST,CNAME,SIME) values ('URIK-C','C',31)");
            if (db.GetIntParams("select count(*) from XHEAD where CODE={0}", "URIK-A") == 0) db.ExeSQL("insert into XHEAD (CODE,NAME,MAINBUMO) values ('URIK-A','A','WH1')");
            db.ExeSQL("delete from XRACT where SORDER='URIK-S'");
            db.ExeSQL("insert into XRACT (SORDER,SEDA,BUN,CODE,CUST,FDATE,JITU,URIAGEGAKU,KEIRI) values ('URIK-S',0,0,'URIK-A','URIK-C'," + db.MojiIns(AppGlobals.Today19S) + ",1,100,0)");
            TextExportForm screen = (TextExportForm)SharedState.Vocabulary.FormShow(TextExportForm.FormType, null, "", AppStartup.FileLib.fcETranTxtWrite, null);
            Field<TextBoxWithLabel>(screen, "EdtSimebi")._StrVal = "31";
            Field<RadioButton>(screen, "RBtnTouget").Checked = true;
            screen.tableTxtList.Single(t => t.Name == "VURIK").Checked = true;
            return screen;
        }

        // Transfer text export with dates shown with their shift (DispDateShift): the sales file
        // holds the date as with no shift shown, 8 digits (the callers' NoShiftMode).
        [Fact]
        public void The_transfer_export_with_shifts_shown_writes_dates_with_no_shift()
        {
            AppSettings settings = AppStartup.Network;
            string dir = Path.Combine(Path.GetTempPath(), "tshift-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                settings.UseSameFolder = false;
                settings.UseSameFolderTextWrite = true; // the plain export's folder
                settings.WriteFolder = dir;
                settings.DispDateShift = true;
                try
                {
                    TransferExportOfASale().BtnDo.PerformClick();
                    Assert.Contains(AppGlobals.Today19S.Substring(0, 8), File.ReadAllLines(Path.Combine(dir, "TVURIK.csv")).Last().Split(',', '\t'));
                }
                finally
                {
                    settings.DispDateShift = false;
                    settings.UseSameFolderTextWrite = false;
                    Directory.Delete(dir, true);
                }
            });
        }

        // Transfer text export with its own folder (the default): a file ticked by hand is written
        // into the folder its box shows, which is not the plain export's.
        [Fact]
        public void The_transfer_export_with_its_own_folder_writes_a_ticked_file_there()
        {
            AppSettings settings = AppStartup.Network;
            string dir = Path.Combine(Path.GetTempPath(), "tfold-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                settings.UseSameFolder = false;
                settings.UseSameFolderTextWrite = false;
                settings.WriteFolder = Path.GetTempPath();
                settings.TranTextWriteFolder = dir;
                settings.WriteTransTextFiles = ""; // none ticked when the screen was last closed
                try
                {
                    TransferExportOfASale().BtnDo.PerformClick();
                    Assert.True(File.Exists(Path.Combine(dir, "TVURIK.csv")));
                }
                finally
                {
                    Directory.Delete(dir, true);
                }
            });
        }

        // Text import (fcETxtRead): a line deleted in the result grid (#29383) is not written
        // when the grid is written (#29694).
        [Fact]
        public void A_line_deleted_in_the_import_grid_is_not_written()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tdel-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "TXSECT.csv"), "BUMO,BNAME,CALEN,CALEPOWERN\r\nD51,One,1,1\r\nD52,Two,1,1\r\nD53,Three,1,1\r\n", new System.Text.UTF8Encoding(true));
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                read.EdtFolder._StrVal = dir;
                read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                read.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                Field<MacroButton>(read, "ShowGridButton").PerformClick();
                DataGridView grid = Field<DataGridView>(read, "resultGrid");
                grid.ClearSelection();
                grid.Rows[2].Selected = true;
                Field<MacroButton>(read, "DelGridButton").PerformClick();
                Field<MacroButton>(read, "FromGridButton").PerformClick();
                Directory.Delete(dir, true);
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(*) from XSECT where BUMO in ({0},{1})", "D51", "D52"));
                Assert.Equal(0, AppStartup.LedgerDb.GetIntParams("select count(*) from XSECT where BUMO={0}", "D53"));
            });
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

        // Terminal exchange (fcWTrml): a timer tick of the screen while a receive is still running
        // (showing a message, its guard NowReceiving set) starts no second receive and leaves the
        // running receive's guard set.
        [Fact]
        public void A_terminal_timer_tick_during_a_receive_leaves_its_guard_set()
        {
            AppSettings settings = AppStartup.Network;
            MaintenanceJobsTests.Run(() =>
            {
                string from = settings.MsgSendFromAdr_Trml;
                settings.MsgSendFromAdr_Trml = "trml@example.com";
                TerminalForm.NowReceiving = true;
                try
                {
                    TerminalForm screen = (TerminalForm)SharedState.Vocabulary.FormShow(TerminalForm.FormType, null, "", AppStartup.FileLib.fcWTrml, null);
                    screen.TimerStarted_Tick(null, EventArgs.Empty);
                    Assert.True(TerminalForm.NowReceiving);
                }
                finally
                {
                    TerminalForm.NowReceiving = false;
                    settings.MsgSendFromAdr_Trml = from;
                }
            });
        }

        // Transfer export and import: a completion entered on the results screen, while the results
        // are written to the outgoing transfer table (WriteSAct), is listed by the transfer write
        // screen (fcETranWrite), goes out to a text file, and that file comes back in as an
        // incoming transfer row; the transfer read (fcETranRead) applies incoming rows as results.
        [Fact]
        public void A_result_goes_out_to_the_transfer_file_and_comes_back_in_as_a_transfer_row()
        {
            AppSettings settings = AppStartup.Network;
            string dir = Path.Combine(Path.GetTempPath(), "tran-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                ReceiptResultsTests.PrepareDatabase();
                ReceiptResultsTests.Exe("delete from XSLIP where PORDER={0}", "RT01");
                ReceiptResultsTests.Exe("insert into XSLIP (PORDER,PEDA,KBAN,CODE,BUMO,VENDOR,KVOL,KVOL0,PRICE,PDATE,NDATE,PSUMI,HOKAN) values ({0},0,0,{1},{2},{2},10,10,0,{3},{3},{4},{2})",
                    "RT01", "RM01", "RB01", AppGlobals.Today19S, "P");
                ReceiptResultsTests.Exe("delete from XJIKA where CODE={0}", "RM01");
                ReceiptResultsTests.Exe("insert into XJIKA (CODE,VENDOR) values ({0},{1})", "RM01", "RB01");
                Directory.CreateDirectory(dir);
                string user = AppGlobals.MyUserID, readFiles = settings.ReadTextFiles, writeFiles = settings.WriteTextFiles;
                AppGlobals.MyUserID = "ADMIN"; // the logged-in user, whom the rows carry as their input user
                settings.WriteSAct = true;
                try
                {
                    InputForm form = (InputForm)SharedState.Vocabulary.FormShow(InputForm.formType, null, "", AppStartup.FileLib.fcAInpt);
                    Assert.True(form.BtnNew000.Checked);
                    form.BtnAKubu_J.PerformClick();
                    form.MainDh.GetSiboriData("s.PORDER='RT01'");
                    form.MainDh_g_Click(null, null);
                    form.MeiSubData.UnitPrice = 4m;
                    form.BtnTouroku00.PerformClick();
                    form.Dispose();

                    TranWriteForm outgoing = (TranWriteForm)SharedState.Vocabulary.FormShow(TranWriteForm.FormType, null, "", AppStartup.FileLib.fcETranWrite, null);
                    outgoing.MainDh.GetSiboriData("a.PORDER='RT01' and a.AKUBU='J' and a.JITU=4");
                    Assert.Equal(1, outgoing.MainDh.Database.RecordCount);

                    TextWriteForm write = (TextWriteForm)SharedState.Vocabulary.FormShow(TextWriteForm.FormType, null, "", AppStartup.FileLib.fcETxtWrite, null);
                    write.EdtFolder._StrVal = dir;
                    write.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                    write.tableTxtList.Single(t => t.Name == "XATRN").Checked = true;
                    write.BtnDo.PerformClick();

                    TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                    read.EdtFolder._StrVal = dir;
                    read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                    FileItem incoming = read.tableTxtList.Single(t => t.Name == "XAACT");
                    incoming.FileName = "TXATRN.csv";
                    incoming.Checked = true;
                    ((MacroButton)typeof(TextReadForm).GetField("DoButton", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(read)).PerformClick();
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XAACT where PORDER={0} and AKUBU={1} and ASTATUS=0", "RT01", "J"));

                    // The transfer read applies an incoming row as the interface writes it (dates as
                    // shown) as a result of the order; a row with no kind and no quantity is refused.
                    ReceiptResultsTests.Exe("delete from XAACT where PORDER={0}", "RT01");
                    foreach (string kind in new[] { "J", "" })
                    {
                        ReceiptResultsTests.Exe("insert into XAACT (DKUBU,ASTATUS,PORDER,PEDA,KBAN,BUN,CODE,AKUBU,JITU,KVOL,BUMO,VENDOR,HOKAN,FDATE,IDATE,INPUTUSER) values ('SA-N',0,{0},0,0,1,{1},{2},{3},0,{4},{4},{4},{5},{5},'ADMIN')",
                            "RT01", "RM01", kind, kind == "" ? 0 : 4, "RB01", AppGlobals.Today19S.Substring(0, 8));
                    }
                    settings.CanSagyInptFromTranWithoutPSumi = true; // the order is not issued
                    TranReadForm apply = (TranReadForm)SharedState.Vocabulary.FormShow(TranReadForm.FormType, null, "", AppStartup.FileLib.fcETranRead, null);
                    apply.BtnStart.PerformClick();
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XAACT where PORDER={0} and AKUBU={1} and ASTATUS=1", "RT01", "J"));
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XAACT where PORDER={0} and ASTATUS=9 and ERESULT={1}", "RT01", "#23455"));
                    Assert.Equal(8m, AppStartup.LedgerDb.GetDcmParams("select sum(JITU) from XSACT where PORDER={0} and AKUBU={1}", "RT01", "J"));
                }
                finally
                {
                    settings.WriteSAct = false;
                    settings.CanSagyInptFromTranWithoutPSumi = false;
                    settings.ReadTextFiles = readFiles;
                    settings.WriteTextFiles = writeFiles;
                    AppGlobals.MyUserID = user;
                    foreach (string table in new[] { "XSACT", "XATRN", "XAACT", "XSLIP" }) ReceiptResultsTests.Exe("delete from " + table + " where PORDER={0}", "RT01");
                    Directory.Delete(dir, true);
                }
            });
        }

        // Plain text export (fcETxtWrite) with dates shown with their shift (DispDateShift), read
        // back by the text import (fcETxtRead) into an empty table: the dates come back as they
        // were stored (a part's start date).
        [Fact]
        public void The_plain_export_with_shifts_shown_reads_back_to_the_stored_dates()
        {
            AppSettings settings = AppStartup.Network;
            SqlBuilder db = AppStartup.LedgerDb;
            string dir = Path.Combine(Path.GetTempPath(), "pshift-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                db.ExeSQL("insert into XHEAD (CODE,NAME) values ('PSH-A','A')");
                db.ExeSQL("insert into XHEAD (CODE,NAME) values ('PSH-B','B')");
                db.ExeSQL("insert into XPRTS (CODE,KCODE,KEDA,SDATE) values ('PSH-A','PSH-B',1,'202612201')");
                settings.DispDateShift = true;
                try
                {
                    TextWriteForm write = (TextWriteForm)SharedState.Vocabulary.FormShow(TextWriteForm.FormType, null, "", AppStartup.FileLib.fcETxtWrite, null);
                    write.EdtFolder._StrVal = dir;
                    write.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                    write.tableTxtList.Single(t => t.Name == "XPRTS").Checked = true;
                    write.BtnDo.PerformClick();
                    db.ExeSQL("delete from XPRTS");

                    TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                    read.EdtFolder._StrVal = dir;
                    read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                    read.tableTxtList.Single(t => t.Name == "XPRTS").Checked = true;
                    Field<MacroButton>(read, "DoButton").PerformClick();
                    Assert.Equal(1, db.GetIntParams("select count(*) from XPRTS where CODE={0} and SDATE={1}", "PSH-A", "202612201"));
                }
                finally
                {
                    settings.DispDateShift = false;
                    db.ExeSQL("delete from XPRTS where CODE='PSH-A'");
                    db.ExeSQL("delete from XHEAD where CODE in ('PSH-A','PSH-B')");
                    Directory.Delete(dir, true);
                }
            });
        }

        // Text import (fcETxtRead), overwrite (#32443) off: a line whose key is already stored
        // leaves the stored row as it was; a new line beside it is inserted.
        [Fact]
        public void An_import_line_for_a_stored_key_leaves_the_stored_row()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            string dir = Path.Combine(Path.GetTempPath(), "tkeep-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                db.ExeSQL("delete from XSECT where BUMO in ('D61','D62')");
                db.ExeSQL("insert into XSECT (BUMO,BNAME,CALEN,CALEPOWERN) values ('D61','Old',1,1)");
                File.WriteAllText(Path.Combine(dir, "TXSECT.csv"), "BUMO,BNAME,CALEN,CALEPOWERN\r\nD61,New,1,1\r\nD62,Two,1,1\r\n", new System.Text.UTF8Encoding(true));
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                read.EdtFolder._StrVal = dir;
                read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                read.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                Field<MacroButton>(read, "ShowGridButton").PerformClick();
                Field<MacroButton>(read, "FromGridButton").PerformClick();
                Directory.Delete(dir, true);
                Assert.Equal(1, db.GetIntParams("select count(*) from XSECT where BUMO={0} and BNAME={1}", "D61", "Old"));
                Assert.Equal(1, db.GetIntParams("select count(*) from XSECT where BUMO={0}", "D62"));
            });
        }

        // Text import (fcETxtRead) of unit prices (XTANK), one warehouse code per item and vendor:
        // a price with a warehouse code beside one with none (NONE) is stored (before, the NONE
        // line counted as a second warehouse code and the import stopped).
        [Fact]
        public void An_imported_price_with_a_warehouse_code_beside_one_with_none_is_stored()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            string dir = Path.Combine(Path.GetTempPath(), "ttank-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                db.ExeSQL("delete from XTANK where CODE='TK61'");
                File.WriteAllText(Path.Combine(dir, "TXTANK.csv"), "TID,CODE,VENDOR,WCODE,PRICE\r\n961,TK61,V61,W61,100\r\n962,TK61,V61,NONE,90\r\n", new System.Text.UTF8Encoding(true));
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                read.EdtFolder._StrVal = dir;
                read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                read.tableTxtList.Single(t => t.Name == "XTANK").Checked = true;
                Field<MacroButton>(read, "ShowGridButton").PerformClick();
                Field<MacroButton>(read, "FromGridButton").PerformClick();
                Directory.Delete(dir, true);
                Assert.Equal(2, db.GetIntParams("select count(*) from XTANK where CODE={0}", "TK61"));
            });
        }

        [Fact]
        public void A_delete_line_deletes_its_row_and_leaves_the_new_lines_inserted()
        {
            SqlBuilder db = AppStartup.LedgerDb;
            string dir = Path.Combine(Path.GetTempPath(), "tdel-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                db.ExeSQL("delete from XSECT where BUMO in ('D71','D72')");
                db.ExeSQL("insert into XSECT (BUMO,BNAME,CALEN,CALEPOWERN) values ('D71','Old',1,1)");
                File.WriteAllText(Path.Combine(dir, "TXSECT.csv"), "DKUBU,BUMO,BNAME,CALEN,CALEPOWERN\r\nD,D71,Old,1,1\r\n,D72,Two,1,1\r\n", new System.Text.UTF8Encoding(true));
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                read.EdtFolder._StrVal = dir;
                read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                read.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                Field<MacroButton>(read, "ShowGridButton").PerformClick();
                Field<MacroButton>(read, "FromGridButton").PerformClick();
                Directory.Delete(dir, true);
                Assert.Equal(0, db.GetIntParams("select count(*) from XSECT where BUMO={0}", "D71"));
                Assert.Equal(1, db.GetIntParams("select count(*) from XSECT where BUMO={0}", "D72"));
            });
        }

        // Plain text export (fcETxtWrite), preview (#35909) of a ticked table that has no
        // rows: the file of an earlier export in the folder is left where it is.
        [Fact]
        public void The_export_preview_of_an_empty_table_leaves_its_earlier_file()
        {
            AppSettings settings = AppStartup.Network;
            string dir = Path.Combine(Path.GetTempPath(), "tprev-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                string file = Path.Combine(dir, "TXCHNG.csv");
                File.WriteAllText(file, "CODE\r\n");
                AppStartup.LedgerDb.ExeSQL("delete from XCHNG");
                string writeFiles = settings.WriteTextFiles;
                settings.WriteTextFiles = "";
                try
                {
                    TextWriteForm write = (TextWriteForm)SharedState.Vocabulary.FormShow(TextWriteForm.FormType, null, "", AppStartup.FileLib.fcETxtWrite, null);
                    write.EdtFolder._StrVal = dir;
                    write.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                    write.tableTxtList.Single(t => t.Name == "XCHNG").Checked = true;
                    Field<MacroButton>(write, "BtnMemoryDisp").PerformClick();
                    Assert.True(File.Exists(file));
                }
                finally
                {
                    settings.WriteTextFiles = writeFiles;
                    Directory.Delete(dir, true);
                }
            });
        }

        // Plain text export (fcETxtWrite) with a folder typed in its box but not confirmed: the
        // export takes the folder, and the table ticked by hand is the one written there.
        [Fact]
        public void The_export_to_a_typed_folder_writes_the_table_ticked_by_hand()
        {
            AppSettings settings = AppStartup.Network;
            string dir = Path.Combine(Path.GetTempPath(), "ttick-" + Guid.NewGuid().ToString("N"));
            MaintenanceJobsTests.Run(() =>
            {
                Directory.CreateDirectory(dir);
                AppStartup.LedgerDb.ExeSQL("delete from XSECT where BUMO='D81'");
                AppStartup.LedgerDb.ExeSQL("insert into XSECT (BUMO,BNAME,CALEN,CALEPOWERN) values ('D81','One',1,1)");
                string writeFiles = settings.WriteTextFiles;
                settings.WriteTextFiles = ""; // none ticked when the screen was last closed
                try
                {
                    TextWriteForm write = (TextWriteForm)SharedState.Vocabulary.FormShow(TextWriteForm.FormType, null, "", AppStartup.FileLib.fcETxtWrite, null);
                    write.EdtFolder._StrVal = Path.GetTempPath();
                    write.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                    write.EdtFolder._StrVal = dir;
                    write.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                    write.BtnDo.PerformClick();
                    Assert.True(File.Exists(Path.Combine(dir, "TXSECT.csv")));
                }
                finally
                {
                    settings.WriteTextFiles = writeFiles;
                    AppStartup.LedgerDb.ExeSQL("delete from XSECT where BUMO='D81'");
                    Directory.Delete(dir, true);
                }
            });
        }

        // Transfer read (fcETranRead) of two waiting rows, one at base status 0 and one at base
        // 10, both input by a user who is not known: each is marked as an error from its own
        // base, 9 and 19.
        [Fact]
        public void Each_refused_transfer_row_takes_the_error_status_of_its_own_base()
        {
            MaintenanceJobsTests.Run(() =>
            {
                ReceiptResultsTests.PrepareDatabase();
                ReceiptResultsTests.Exe("delete from XAACT where PORDER={0}", "RT02");
                foreach (int status in new[] { 0, 10 })
                {
                    ReceiptResultsTests.Exe("insert into XAACT (DKUBU,ASTATUS,PORDER,PEDA,KBAN,BUN,CODE,AKUBU,JITU,KVOL,INPUTUSER) values ('SA-N',{0},{1},0,0,1,{2},'J',1,0,{3})",
                        status, "RT02", "RM01", "NOUSER");
                }
                try
                {
                    TranReadForm apply = (TranReadForm)SharedState.Vocabulary.FormShow(TranReadForm.FormType, null, "", AppStartup.FileLib.fcETranRead, null);
                    apply.BtnStart.PerformClick();
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XAACT where PORDER={0} and ASTATUS=9", "RT02"));
                    Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XAACT where PORDER={0} and ASTATUS=19", "RT02"));
                }
                finally
                {
                    ReceiptResultsTests.Exe("delete from XAACT where PORDER={0}", "RT02");
                }
            });
        }

        // The accounting export's line (ChgToKaikeiFormat, layout 5) of a purchase from a vendor
        // whose code starts with '#', with both sub-accounts empty (as the setting that clears
        // them leaves them): the line is written, with blank sub-account fields.
        [Fact]
        public void An_accounting_line_of_a_hash_vendor_with_no_sub_accounts_is_written()
        {
            JournalEntry entry = new JournalEntry();
            entry.POrder = "K001";
            entry.DDate = AppGlobals.Today19S;
            entry.FAmount = 1000m;
            entry.Bumo = "#V1";
            string line = new AccountingFormatter(AppStartup.Network).ChgToKaikeiFormat(0, 5, entry, 1, ",", new DataRowEditor());
            Assert.Equal("", line.Split(',')[6].Trim());
            Assert.Equal("", line.Split(',')[8].Trim());
        }

        // Layout 1 in sales mode (1) with a second credit sub-account: the credit sub-account is
        // replaced by it and the debit one is kept (before, the debit one was replaced instead).
        [Fact]
        public void A_sales_line_of_layout_1_takes_the_second_credit_sub_account()
        {
            JournalEntry entry = new JournalEntry();
            entry.POrder = "K001";
            entry.DDate = AppGlobals.Today19S;
            entry.FAmount = 1000m;
            entry.Bumo = "V1";
            entry.KariHojoKamoku = "1100";
            entry.KasiHojoKamoku = "1200";
            entry.KasiHojoKamoku2 = "1300";
            string[] f = new AccountingFormatter(AppStartup.Network).ChgToKaikeiFormat(1, 1, entry, 1, ",", new DataRowEditor()).Split(',');
            Assert.Equal("1100", f[6].Trim());
            Assert.Equal("1300", f[14].Trim());
        }
    }
}
