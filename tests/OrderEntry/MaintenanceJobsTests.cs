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
    // The maintenance menu's jobs (family K) and the user admin (family L), each through its
    // screen's own code as the menu opens it, on the database the DB tool made (every table and
    // view) with a calendar the calendar master made.
    [Collection("database")]
    public class MaintenanceJobsTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Run(Action job)
        {
            AppStartup.Teigi.InitTables(false);
            foreach (bool views in new[] { false, true })
            {
                foreach (TxTable table in AppStartup.Teigi.Tables.Where(t => !t.TableKind.ToString().StartsWith("Mikan")
                    && TextExtensions.In(t.TableType, TTableType.View, TTableType.TempView) == views && !t.IsCreated))
                {
                    table.Create();
                }
            }
            AppStartup.LedgerDb.LateInit(); // as the start does once the tables are there
            new Bootstrapper();
            typeof(MainForm6).Assembly.GetType("OrderEntry.Launcher").GetMethod("JiDou", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            AppStartup.Opt = new OptionFlags();
            AppStartup.ClientDb.SetDefTime();
            AppStartup.LedgerDb.TodaySet("");
            AppStartup.LedgerDb.InitializeFldDefVal();
            if (MainForm6.Instance == null) MainForm6.Instance = new MainForm6();
            AppGlobals.AutoTask.On = true; // messages close by themselves, questions answer yes
            try
            {
                if (!SharedState.Vocabulary.CaleCheck(false))
                {
                    CaleMakeForm.Instance.Show();
                    Application.DoEvents();
                    Field<TransactionPanel>(CaleMakeForm.Instance, "editPanel").BtnDo.PerformClick();
                    CaleMakeForm.Instance.Dispose();
                }
                job();
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is DataEntryForm || form is BaseDockForm || form is BaseDockForm2) form.Dispose();
                }
            }
        }

        // Two items in one store, with their stock rows (the item master's rows, written here).
        private static void TwoItemsInStock(string a, decimal stockA, string b, decimal stockB)
        {
            SqlBuilder db = AppStartup.LedgerDb;
            if (db.GetIntParams("select count(*) from XSECT where BUMO={0}", "WH1") == 0) db.ExeSQL("insert into XSECT (BUMO,BNAME) values ('WH1','WH1')");
            foreach (var item in new[] { Tuple.Create(a, stockA), Tuple.Create(b, stockB) })
            {
                db.ExeSQL("insert into XHEAD (CODE,NAME,MAINBUMO) values (" + db.MojiIns(item.Item1) + "," + db.MojiIns(item.Item1) + ",'WH1')");
                db.ExeSQL("insert into XITEM (CODE,BUMO,HOKAN) values (" + db.MojiIns(item.Item1) + ",'WH1','WH1')");
                db.ExeSQL("insert into XZAIK (CODE,HOKAN,GENKA,ZAIK) values (" + db.MojiIns(item.Item1) + ",'WH1','WH1'," + item.Item2 + ")");
            }
        }

        // Stock take: start copies the stock into the counted quantity, the count of one item is
        // entered in the item grid and saved, and the finish posts the difference to the stock.
        [Fact]
        public void A_stock_take_posts_the_counted_difference_to_the_stock()
        {
            Run(() =>
            {
                TwoItemsInStock("TANA-A", 10, "TANA-B", 5);
                StockTakeForm screen = (StockTakeForm)SharedState.Vocabulary.FormShow(StockTakeForm.FormType, null, "", AppStartup.FileLib.fcEnvTana, null);
                Assert.NotNull(screen);

                screen.BtnTanaStart_Click(null, EventArgs.Empty);
                Assert.NotEqual("", AppStartup.Network.TanaStartDate);
                Assert.Equal(10m, AppStartup.LedgerDb.GetDcmParams("select ZAIKTANA from XZAIK where CODE={0}", "TANA-A"));

                screen.MainDh.BtnAll.PerformClick();
                int row = screen.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>().ToList().FindIndex(r => (string)r["CODE"] == "TANA-A");
                screen.MainDh.Grid.CurrentCell = screen.MainDh.Grid["ZAIKTANA", row];
                screen.MainDh.Grid.CurrentCell.Value = 12m;
                screen.MainDh.On_nvPut_Click(null, EventArgs.Empty);
                Assert.Equal(12m, AppStartup.LedgerDb.GetDcmParams("select ZAIKTANA from XZAIK where CODE={0}", "TANA-A"));

                screen.BtnTanaEnd_Click(null, EventArgs.Empty);
                Assert.Equal("", AppStartup.Network.TanaStartDate);
                Assert.Equal(12m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "TANA-A"));
                Assert.Equal(5m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZAIK where CODE={0}", "TANA-B"));
                Assert.Equal(2m, AppStartup.LedgerDb.GetDcmParams("select sum(JITU) from XSACT where CODE={0}", "TANA-A"));
            });
        }

        // Month closing (ecUpdate): on a database that never closed a month, its panel proposes
        // this month as the new one; running it keeps the month before in the monthly stock and
        // moves the periods.
        [Fact]
        public void A_month_closing_keeps_the_stock_of_the_month_before_and_moves_the_periods()
        {
            Run(() =>
            {
                TwoItemsInStock("GETU-A", 7, "GETU-B", 3);
                SharedState.Vocabulary.FormCreate(DateRangeForm.SelfType, null, AppStartup.FileLib.ecUpdate, false);
                SharedState.Vocabulary.EnvPnlShow(DateRangeForm.Instance.ContentPanel, null, false);
                Field<Button>(DateRangeForm.Instance, "StartDateBoxA").PerformClick();
                DateRangeForm.Instance.dPnlTogetu.BtnDo.PerformClick();

                string month = AppGlobals.Today19S.Substring(0, 6);
                Assert.Equal(month + "011", AppStartup.Network.TogetuStartDate);
                string before = AppStartup.LedgerDb.GetY4MM99(AppStartup.Ui.CalcYYMMDD(month + "011", -1, ""));
                Assert.Equal(7m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZOLD where CODE={0} and Y4MMDD={1}", "GETU-A", before));
                Assert.Equal(3m, AppStartup.LedgerDb.GetDcmParams("select ZAIK from XZOLD where CODE={0} and Y4MMDD={1}", "GETU-B", before));
            });
        }

        // Text import (fcETxtRead) of a CSV into the section master, then the text export
        // (fcETxtWrite) of that master back to a CSV file.
        [Fact]
        public void A_text_import_stores_a_csv_in_a_master_and_the_export_writes_it_back()
        {
            Run(() =>
            {
                string dir = Path.Combine(Path.GetTempPath(), "txtio-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "TXSECT.csv"), "BUMO,BNAME,CALEN,CALEPOWERN\r\nS01,Assembly,1,1\r\nS02,Painting,1,1\r\n", new System.Text.UTF8Encoding(true));
                TextReadForm read = (TextReadForm)SharedState.Vocabulary.FormShow(TextReadForm.formType, null, "", AppStartup.FileLib.fcETxtRead, null);
                read.EdtFolder._StrVal = dir;
                read.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                read.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                Field<MacroButton>(read, "DoButton").PerformClick();
                Assert.Equal(2, AppStartup.LedgerDb.GetIntParams("select count(*) from XSECT where BUMO in ({0},{1}) and CALEN=1", "S01", "S02"));

                File.Delete(Path.Combine(dir, "TXSECT.csv"));
                TextWriteForm write = (TextWriteForm)SharedState.Vocabulary.FormShow(TextWriteForm.FormType, null, "", AppStartup.FileLib.fcETxtWrite, null);
                write.EdtFolder._StrVal = dir;
                write.EdtFolder_KeyDown(null, new KeyEventArgs(Keys.Return));
                write.tableTxtList.Single(t => t.Name == "XSECT").Checked = true;
                write.BtnDo.PerformClick();
                string[] lines = File.ReadAllLines(Path.Combine(dir, "TXSECT.csv"));
                Assert.StartsWith("DKUBU,BUMO,BNAME,", lines[0].TrimStart('\uFEFF'));
                Assert.Contains(lines, l => l.StartsWith(",S01,Assembly,"));
                Assert.Contains(lines, l => l.StartsWith(",S02,Painting,"));
            });
        }

        // The menu colouring that a reading (the text import) runs at its start and end tints the
        // menu's buttons with the reading colour, then gives them their normal colour back
        // (before: normal while reading, and the reading colour for any button not normal after).
        [Fact]
        public void A_reading_tints_the_menu_buttons_and_gives_them_their_colour_back()
        {
            Run(() =>
            {
                Panel menu = new Panel();
                FlatButton child = new FlatButton { ForeColor = AppGlobals.ChildFontColor };
                menu.Controls.Add(child);
                MainForm6.Instance.tabMain.Controls.Add(menu);
                try
                {
                    SharedState.Vocabulary.ChangeMenuBtnColor(true);
                    Assert.Equal(AppGlobals.ShuuchuuReadingBtnColor, child.ForeColor);
                    SharedState.Vocabulary.ChangeMenuBtnColor(false);
                    Assert.Equal(AppGlobals.ChildFontColor, child.ForeColor);
                }
                finally
                {
                    MainForm6.Instance.tabMain.Controls.Remove(menu);
                }
            });
        }

        // User admin (fcEUser): a user added in its grid with a role is refused with an empty
        // password, then stored with its role, which the rights of a start under that user read.
        [Fact]
        public void A_user_added_in_the_user_admin_is_stored_with_its_role_and_read_at_its_login()
        {
            Run(() =>
            {
                LicenseManager.MakeInstance(ApplicationRole.Tx, "");
                UserAdminForm screen = (UserAdminForm)SharedState.Vocabulary.FormShow(UserAdminForm.ThisType5, null, "", AppStartup.FileLib.fcEUser, null);
                RecordNavigator nav = Field<RecordNavigator>(screen, "bSrvWin");
                nav.nvAdd.PerformClick();
                DataGridViewRow row = screen.GridUser.CurrentRow;
                row.Cells["ENTRY"].Value = "CLERK1";
                row.Cells["STRVAL"].Value = "Clerk one";
                row.Cells["UserKanri"].Value = true;
                nav.nvPut.PerformClick();
                string user = "select count(*) from XMNGE where USERID='ALL' and SECTION='USERS' and ENTRY={0}";
                Assert.Equal(0, AppStartup.LedgerDb.GetIntParams(user, "CLERK1"));

                row.Cells["TEXTVAL"].Value = "pw1";
                nav.nvPut.PerformClick();
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams(user, "CLERK1"));
                Assert.Equal(1, AppStartup.LedgerDb.GetIntParams("select count(*) from XMNGE where USERID={0} and SECTION='ROLES' and ENTRY='MYROLENAME' and TEXTVAL like {1}", "CLERK1", "%UserKanri%"));

                string before = AppGlobals.MyUserID;
                try
                {
                    LicenseManager.ClientManager.LogIn("CLERK1", null, MessageTranslator.ReadLanguage);
                    Assert.Equal(",UserKanri", AppStartup.Network.MyRoleName);
                }
                finally
                {
                    LicenseManager.ClientManager.LogOut();
                    AppStartup.Network.ResetSetAll();
                    AppGlobals.MyUserID = before;
                    LicenseManager.ClientManager.TimerClient.Stop();
                    LicenseManager.ClientManager = null; // the next tests run with no licence client, as before
                }
            });
        }

        // Roles: the default user administrators' role (UserKanri) gives a user who holds it the
        // security functions read-write (before: they were also listed as no access, which wins).
        [Fact]
        public void The_default_user_administrator_role_gives_the_security_functions_read_write()
        {
            Run(() =>
            {
                FuncPermissionManager started = AppStartup.Sessions;
                Role[] roles = AppStartup.FileLib.AllRoleList.ToArray();
                try
                {
                    AppStartup.FileLib.MakeRoleListDef();
                    AppStartup.Sessions = new FuncPermissionManager(AppStartup.ReportDb, false);
                    AppStartup.Sessions.MyRoles.Clear();
                    AppStartup.Sessions.MyRoles.Add(AppStartup.Sessions.GetRoleByName("UserKanri"));
                    Assert.Equal(TKengen.ReadWrite2, AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcSecurity));
                }
                finally
                {
                    AppStartup.FileLib.AllRoleList.Clear();
                    AppStartup.FileLib.AllRoleList.AddRange(roles);
                    AppStartup.Sessions = started;
                }
            });
        }

        // User fields (envUserFields): the reset button with no table chosen in the tree yet does
        // nothing and leaves the screen open.
        [Fact]
        public void The_user_fields_reset_with_no_table_chosen_does_nothing()
        {
            Run(() =>
            {
                UserFieldsForm screen = (UserFieldsForm)SharedState.Vocabulary.FormShow(UserFieldsForm.FormType, null, "", AppStartup.FileLib.envUserFields, null);
                Field<TreeView>(screen, "TrVw").SelectedNode = null;
                Field<MacroButton>(screen, "BtnDefault").PerformClick();
                Assert.False(screen.IsDisposed);
            });
        }

        // User fields (envUserFields): choosing a table in the tree lists its fields in the grid,
        // whose hidden columns are laid out without an error.
        [Fact]
        public void The_user_fields_screen_lists_the_table_chosen_in_the_tree()
        {
            Run(() =>
            {
                UserFieldsForm screen = (UserFieldsForm)SharedState.Vocabulary.FormShow(UserFieldsForm.FormType, null, "", AppStartup.FileLib.envUserFields, null);
                TreeView tree = Field<TreeView>(screen, "TrVw");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => "XSECT".Equals(n.Tag));
                Assert.Equal("XSECT", Field<EnhancedGrid>(screen, "FldGrid").Tag);
            });
        }

        // Lot allocations (fcARire, AllocationForm): an issue result of today is listed with the lot
        // edit its code finds by name, and its allocation on the second tab. (Under the Demo
        // licence the screen is read-only: its option OptRireki is not bought.)
        [Fact]
        public void The_lot_allocations_list_an_issue_result_of_today_and_its_allocation()
        {
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                string today = db.MojiIns(AppGlobals.Today19S);
                db.ExeSQL("delete from XHIKI where HID=9901");
                db.ExeSQL("delete from XHACT where AID=9901");
                db.ExeSQL("insert into XHIKI (HID,PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,KVOL0,PDATE,NDATE,WCODE) values (9901,'RP01',1,'RIRE-A','RIRE-A','WH1','WH1',4,4," + today + "," + today + ",'NONE')");
                db.ExeSQL("insert into XHACT (AID,PORDER,PEDA,BUN,CODE,BUMO,HOKAN,AKUBU,JITU,JITU0,FDATE,HID,OYACODE,WCODE) values (9901,'RP01',1,1,'RIRE-A','WH1','WH1','J',4,4," + today + ",9901,'RIRE-A','NONE')");
                AllocationForm screen = (AllocationForm)SharedState.Vocabulary.FormShow(AllocationForm.FormType, null, "", AppStartup.FileLib.fcARire);
                Application.DoEvents();
                screen.MainDh.GetSiboriData("h.AID=9901");
                Assert.Equal(1, screen.MainDh.Database.RecordCount);
                Assert.Equal(4m, screen.MainDh.Database.OriginalUnitPrice);
                Assert.NotNull(screen.MainDh.FindEditDb("IPORDER"));
                screen.SubDh.GetSiboriData("h.HID=9901");
                Assert.Equal(4m, screen.SubDh.Database.KeyVolume);
            });
        }

        // Lot allocations (fcARire): selecting a row lists the lots of its code in its LOTNAME box,
        // one entry each, the first ten of the results (XSACT) and of the receipts (XPACT) each,
        // by their dates.
        [Fact]
        public void Selecting_a_lot_allocation_reads_the_lots_of_its_code()
        {
            Run(() =>
            {
                AllocationForm screen = (AllocationForm)SharedState.Vocabulary.FormShow(AllocationForm.FormType, null, "", AppStartup.FileLib.fcARire);
                Application.DoEvents();
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XHACT where AID=9902");
                db.ExeSQL("delete from XSACT where CODE='RIRE-B'");
                db.ExeSQL("delete from XPACT where CODE='RIRE-B'");
                db.ExeSQL("insert into XHACT (AID,PORDER,PEDA,BUN,CODE,BUMO,HOKAN,AKUBU,JITU,JITU0,FDATE,HID,OYACODE,WCODE) values (9902,'RP02',1,1,'RIRE-B','WH1','WH1','J',4,4," + db.MojiIns(AppGlobals.Today19S) + ",9902,'RIRE-B','NONE')");
                db.ExeSQL("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,FDATE,HOKAN,LOTNAME) values ('RS02',1,0,1,'RIRE-B','WH1','WH1','J',6,6,'202601011','WH1','LOT-A')");
                db.ExeSQL("insert into XPACT (PORDER,PEDA,CODE,BUN,HOKAN,JITU0,FDATE,LOTNAME) values ('RQ02',1,'RIRE-B',1,'WH1',3,'202601021','LOT-B')");
                screen.MainDh.GetSiboriData("h.AID=9902");
                screen.On_AfterScroll(screen.MainDh, null);
                Assert.Equal(new object[] { "LOT-A", "LOT-B" }, screen.MainDh.FindEditDb("LOTNAME").EditDbCmb0.Items.Cast<object>());
            });
        }

        // Lot trace tree (fcQRire, TraceTreeForm): the forward expansion of an order, with the
        // parent code box left empty, lists the order's trace row under the order.
        [Fact]
        public void The_lot_trace_forward_expansion_without_a_parent_code_lists_the_orders_row()
        {
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XTRCE where PORDER='TR01'");
                db.ExeSQL("insert into XTRCE (RID,PORDER,PEDA,BUN,OYACODE,CODE,IPORDER,IEDA,IBUN,AKUBU) values (9921,'TR01',1,1,'TR-P','TR-A','TI01',1,1,'J')");
                TraceTreeForm screen = (TraceTreeForm)SharedState.Vocabulary.FormShow(TraceTreeForm.FormType, null, "", AppStartup.FileLib.fcQRire);
                Application.DoEvents();
                screen.EditTree00.Text = "TR01";
                screen.EditEda.Text = "1";
                screen.EditBun.Text = "1";
                screen.BtnTenkai_Click(screen.BtnSeitenkai00, EventArgs.Empty);
                TreeView tree = Field<TreeView>(screen, "TrVw");
                Assert.Equal(1, tree.Nodes.Count);
                Assert.Equal("TR-A", ((TraceTreeForm.ttrce)tree.Nodes[0].Nodes[0].Tag).Code);
            });
        }

        // Team results (fcATAct, UDbub), with the setting that turns them on: the make button makes
        // the team of the day's results (their section, as worker) and lists it.
        [Fact]
        public void The_team_results_make_the_days_team_from_its_results_and_list_it()
        {
            bool setting = AppStartup.Network.UseATAct;
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XSECT where BUMO='TM1'");
                db.ExeSQL("insert into XSECT (BUMO,BNAME,GKU) values ('TM1','Team',1)");
                db.ExeSQL("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,AKUBU,JITU,JITU0,FDATE,HOKAN,WCODE,ADTIME,ATIME,VMTIME) values ('TA01',1,0,1,'TACT','TM1','TM1','T',5,5," + db.MojiIns(AppGlobals.Today19S) + ",'TM1','NONE',10,20,30)");
                AppStartup.Network.UseATAct = true;
                UDbub screen = (UDbub)SharedState.Vocabulary.FormShow(UDbub.FormType, null, "", AppStartup.FileLib.fcATAct);
                Application.DoEvents();
                screen.TBtnMakeMoto_Click(null, EventArgs.Empty);
                Assert.Equal(1, db.GetIntParams("select count(*) from XTACT where YMD={0} and WMAN={1} and VENDOR={1}", AppGlobals.Today19S, "TM1"));
                Assert.Contains(screen.MainDh.Database.Table.Rows.Cast<System.Data.DataRow>(), r => Equals(r["WMAN"], "TM1") && Equals(r["VENDOR"], "TM1"));
            });
            AppStartup.Network.UseATAct = setting;
        }

        // Team results (fcATAct): the hours calculation stores 0 hours on a row of the day whose
        // start time is cleared, in place of the hours stored before.
        [Fact]
        public void The_team_hours_calculation_stores_zero_hours_on_a_row_with_no_start_time()
        {
            bool setting = AppStartup.Network.UseATAct;
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XTACT where WMAN='TM2'");
                db.ExeSQL("insert into XTACT (YMD,WMAN,VENDOR,NUM,LASTTIME,RECESS,NOTIME,WORKTIME,INPUTDATE) values (" + db.MojiIns(AppGlobals.Today19S) + ",'TM2','TM2',1,'17:00',0,0,5,1)");
                AppStartup.Network.UseATAct = true;
                UDbub screen = (UDbub)SharedState.Vocabulary.FormShow(UDbub.FormType, null, "", AppStartup.FileLib.fcATAct);
                Application.DoEvents();
                Field<MacroButton>(screen, "BtnCalcWorkTime").PerformClick();
                Assert.Equal(0m, db.GetDcmParams("select WORKTIME from XTACT where YMD={0} and WMAN={1}", AppGlobals.Today19S, "TM2"));
            });
            AppStartup.Network.UseATAct = setting;
        }

        // Item information (fcMInfo, InfoForm): a drawing structure row is listed, and its fields
        // are the screen's boxes. (Under the Demo licence the screen is read-only: its option
        // OptMInfo is not bought.)
        [Fact]
        public void The_item_information_lists_a_drawing_structure_row_in_its_boxes()
        {
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XEPBM where ZUBAN='IZ-P1'");
                db.ExeSQL("insert into XEPBM (ESTATUS,ZUBAN,ZREV,KZUBAN,CODE,KCODE,KEDA,SIYOU,SIYOUW,SIYOUF,ITEMKUBU) values (0,'IZ-P1','0','IZ-K1','IZ-P1','IZ-K1',1,2,1,1,10)");
                InfoForm screen = (InfoForm)SharedState.Vocabulary.FormShow(InfoForm.FormType, null, "", AppStartup.FileLib.fcMInfo);
                Application.DoEvents();
                screen.MainDh.GetSiboriData("e.ZUBAN='IZ-P1'");
                Assert.Equal(1, screen.MainDh.Database.RecordCount);
                Assert.Equal("IZ-K1", screen.MainDh.FindEditDb("KZUBAN")._StrVal);
            });
        }

        // Data check (ecCheck), parent item delete with only the time table ticked: a time row of
        // a code with no parent item goes, the wildcard time row (CODE ALL) stays.
        [Fact]
        public void The_parent_item_delete_keeps_the_wildcard_time_row()
        {
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XJIKA where CODE in ('ALL','JIKA-X')");
                db.ExeSQL("insert into XJIKA (CODE,VENDOR) values ('ALL','WH1')");
                db.ExeSQL("insert into XJIKA (CODE,VENDOR) values ('JIKA-X','WH1')");
                SharedState.Vocabulary.FormCreate(EnvDataCheckForm.FormType, null, AppStartup.FileLib.ecCheck, false);
                SharedState.Vocabulary.EnvPnlShow(EnvDataCheckForm.Instance.dPnlChk, null, false);
                Field<Button>(EnvDataCheckForm.Instance, "BtnMasterCheck").PerformClick();
                Field<Button>(EnvDataCheckForm.Instance, "BtnAllCancelHead").PerformClick();
                Field<CheckBox>(EnvDataCheckForm.Instance, "cBxHeadChkJika").Checked = true;
                Field<Button>(EnvDataCheckForm.Instance, "BtnDoCheckDelHead").PerformClick();
                Assert.Equal(0, db.GetIntParams("select count(*) from XJIKA where CODE={0}", "JIKA-X"));
                Assert.Equal(1, db.GetIntParams("select count(*) from XJIKA where CODE={0}", "ALL"));
            });
        }

        // The team results' section box (UDbub's CmbSect, a BaseTableComboBox) filled with its
        // default arguments, no order given, lists the sections.
        [Fact]
        public void A_section_box_filled_with_no_order_given_lists_the_sections()
        {
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XSECT where BUMO='LST1'");
                db.ExeSQL("insert into XSECT (BUMO,BNAME) values ('LST1','List one')");
                BaseTableComboBox box = new BaseTableComboBox();
                box._BaseTbl = AppGlobals.TBaseTbl.Sect;
                box.SetList();
                Assert.Contains("List one", box.Items.Cast<object>());
            });
        }

        // Team results (fcATAct): the make button copies the worker master's team (HAN, a name up
        // to the name length) onto the day's row of that worker.
        [Fact]
        public void The_team_results_make_copies_a_long_team_name_from_the_worker_master()
        {
            bool setting = AppStartup.Network.UseATAct;
            Run(() =>
            {
                SqlBuilder db = AppStartup.LedgerDb;
                db.ExeSQL("delete from XSECT where BUMO='TM3'");
                db.ExeSQL("delete from XWMAN where WMAN='TM3'");
                db.ExeSQL("delete from XTACT where WMAN='TM3'");
                db.ExeSQL("insert into XSECT (BUMO,BNAME,GKU) values ('TM3','Team',1)");
                db.ExeSQL("insert into XWMAN (WMAN,VENDOR,HAN,NUM) values ('TM3','TM3','Assembly team east',2)");
                db.ExeSQL("insert into XSACT (PORDER,PEDA,KBAN,BUN,CODE,BUMO,VENDOR,WMAN,AKUBU,JITU,JITU0,FDATE,HOKAN,WCODE,ADTIME,ATIME,VMTIME) values ('TA03',1,0,1,'TACT','TM3','TM3','TM3','T',5,5," + db.MojiIns(AppGlobals.Today19S) + ",'TM3','NONE',10,20,30)");
                AppStartup.Network.UseATAct = true;
                try
                {
                    UDbub screen = (UDbub)SharedState.Vocabulary.FormShow(UDbub.FormType, null, "", AppStartup.FileLib.fcATAct);
                    Application.DoEvents();
                    screen.TBtnMakeMoto_Click(null, EventArgs.Empty);
                    Assert.Equal("Assembly team east", db.GetStr("select HAN from XTACT where WMAN='TM3' and YMD=" + db.MojiIns(AppGlobals.Today19S)));
                }
                finally
                {
                    db.ExeSQL("delete from XWMAN where WMAN='TM3'"); // the screen's worker box would pick it first
                }
            });
            AppStartup.Network.UseATAct = setting;
        }
    }
}
