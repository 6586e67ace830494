/*
 * Checks and applies project (job) record saves on this form, and moves a vendor across the tables
 * defined in AppStartup.Teigi. EachCheckUpdateRecord has two paths. A new record on
 * mainProjectHandler seeds MainDh with a first project row built from seibanRecord plus item and
 * slip lookups, then rebuilds the navigation data. A save from MainDh, Proj2Dh, Proj3Dh or Proj4Dh
 * runs status, branch and loop checks, then either registers a new row or reconciles slips,
 * request rows and seiban quantities for an edited one. Both paths compare against the shared
 * OrgRc field and reuse the lazily created closer and projCalculator objects. MentVendor rewrites
 * VENDOR for one CODE in every eligible table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public partial class ProjectEditForm: DataEntryForm
	{
        /// <summary>
        /// Dh is the handler whose record is being saved, and NewRecord selects the insert path
        /// over the edit path. koushinMode is passed by ref but is not assigned here. Messages go
        /// either to Err.Pool or to Err.Exit/CancelProc, and SharedState.ErrF.Return is called
        /// after the first-branch duplicate check and again at the very end.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
        {
            // An edit saved through mainProjectHandler does not take this branch; it falls through
            // to the handler-list test below.
            if ((Dh == mainProjectHandler) && NewRecord)
            {
                // The duplicate-seiban test runs only when the settings forbid entering the same
                // seiban twice. Any existing row pools a message that ends with the seiban value.
                if (SystemSettings.CanInputSameSeiban == false)
                {
                    if (SqlHelper.GetInt("Select count(*) From " + AppStartup.SeibTbl + " Where SEIBAN=" + SqlHelper.MojiIns(seibanRecord.Seiban)) > 0)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(35149) + "\r\n" + MessageTranslator.TransMsg(34906) + "\r\n" + MessageTranslator.TransMsg(2312) + seibanRecord.Seiban);
                    }
                }
                // This runs after the duplicate check has pooled its message and before anything
                // below writes to MainDh or the navigation data.
                SharedState.ErrF.Return(null);
                SqlHelper.SetNoLockCheck();
                // Passes false here, while the edit branch calls the same method with true.
                projCalculator.CheckNewSeib(Dh.Database, false);
                // A first project row is seeded only when no project row exists yet for this
                // seiban and BEda, with 0, 0 passed as the remaining key parts. Otherwise this
                // branch ends after the checks above.
                if (SqlHelper.GetInt("select count(*) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(seibanRecord.Seiban, seibanRecord.BEda, 0, 0, "")) == 0)
                {
                    // GetNoRecord and the simulated Add click open an empty row in MainDh. The
                    // copy that follows must come after them so the seiban fields land in that new
                    // row.
                    MainDh.GetNoRecord();
                    MainDh.On_nvAdd_Click(BtnAdd00, null);
                    SqlHelper.CopyDt2Dt(seibanRecord, MainDh.Database, null, false, null, true, true);
                    // The seeded row is always job branch 1, and the navigation copy below uses
                    // the same value.
                    MainDh.Database.JobBranch = 1;
                    MainDh.Database.ProvisionalFlag = GetKahi();
                    AlneNix.TItemMemoryRc ItemRc = new TItemMemoryRc();
                    // When the item lookup for code and bumo succeeds, vendor, vendor name,
                    // storage, item class, JCode and category all come from the item. Example:
                    // ProjOnly 1 or 3 gives ItemKubu 1, and any other value gives 0.
                    if (SqlHelper.GetItemRc(MainDh.Database.Code, MainDh.Database.Bumo, ref ItemRc, "", true))
                    {
                        MainDh.Database.Vendor = ItemRc.Vendor;
                        MainDh.Database.VendorName = SqlHelper.GetBumoName(ItemRc.Vendor);
                        MainDh.Database.Hokan = ItemRc.Hokan;
                        if (TextExtensions.In(ItemRc.ProjOnly, new int[] { 1, 3 }))
                        {
                            MainDh.Database.ItemKubu = 1;
                        }
                        else
                        {
                            MainDh.Database.ItemKubu = 0;
                        }
                        MainDh.Database.JCode = ItemRc.JCode;
                        MainDh.Database.BunrM = ItemRc.Bunr;
                    }
                    else
                    {
                        // Without an item record, the seiban's own bumo becomes the vendor, and
                        // storage takes the system default for projects.
                        MainDh.Database.Vendor = seibanRecord.Bumo;
                        MainDh.Database.VendorName = seibanRecord.BumoName;
                        MainDh.Database.Hokan = SystemSettings.DefProjHokan;
                    }
                    MainDh.Database.DoSeiban = 2;
                    var caleNo = SqlHelper.GetCaleNo(MainDh.Database.Bumo);
                    // The code comparison ties the DRate-based date to an item record that matches
                    // this code. A missing match or a negative DRate leaves YDate as today. caleNo
                    // comes from the bumo and is reused for DisplayRounding below.
                    if ((MainDh.Database.Code == ItemRc.Code) && (ItemRc.DRate >= 0))
                    {
                        MainDh.Database.YDate = UiMessages.CalcYDate(MainDh.Database.PDate, MainDh.Database.NDate, SqlHelper.GetDenpPattern(MainDh.Database.Vendor), ItemRc.DRate, caleNo);
                    }
                    else
                    {
                        MainDh.Database.YDate = AppGlobals.Today19S;
                    }
                    // The new value comes from UiMessages.Large applied to the current value and
                    // to a calendar count between NDate and today, using the same caleNo.
                    MainDh.Database.DisplayRounding = UiMessages.Large(MainDh.Database.DisplayRounding, UiMessages.IdouNissuu(MainDh.Database.NDate, AppGlobals.Today19S, caleNo));
                    // The slip record carries only the keys ReadJikaTank needs: code, bumo,
                    // vendor, key volume and due date.
                    AlneNix.TSlipRc SlipRc = new TSlipRc();
                    SlipRc.Code = MainDh.Database.Code;
                    SlipRc.Bumo = MainDh.Database.Bumo;
                    SlipRc.Vendor = MainDh.Database.Vendor;
                    SlipRc.KVol = MainDh.Database.KeyVolume;
                    SlipRc.NDate = MainDh.Database.NDate;
                    var gku = SqlHelper.GetGku(MainDh.Database.Vendor, true);
                    // closer is created on first use and kept in a field, so later saves reuse it,
                    // including the JCode path further down.
                    if (closer == null)
                    {
                        closer = new AlneNix.SlipProcessor(SystemSettings);
                    }
                    // Price and times are copied only when the read succeeds. Storage from the
                    // slip replaces the item or default storage only when it is not null.
                    if (closer.ReadJikaTank(gku, ref SlipRc, false))
                    {
                        MainDh.Database.Price = SlipRc.Price;
                        MainDh.Database.DTime = SlipRc.DTime;
                        MainDh.Database.STime = SlipRc.STime;
                        if (TextExtensions.isNotNull(SlipRc.Hokan))
                        {
                            MainDh.Database.Hokan = SlipRc.Hokan;
                        }
                    }
                    // This snapshot becomes the baseline OrgRc for later comparisons. The edit
                    // branch replaces it only when the record has an original row.
                    OrgRc = ((AlneNix.ProjectTable)(object)MainData).All;
                    MainDh.MeisaiFocus("HOKAN");
                    // BtnV is clicked only when it is checked.
                    if (subPanelBar.BtnV.Checked)
                    {
                        ClickInvoker.Click(subPanelBar.BtnV, true);
                    }
                    // The navigation record is cleared before the copy so it holds only the
                    // seiban's values, again with job branch 1. AcceptChanges then makes those
                    // values its unchanged state.
                    if (ProjNaviData.ExistRecord)
                    {
                        ProjNaviDh.Database.Clear(null);
                    }
                    SqlHelper.CopyDt2Dt(seibanRecord, ProjNaviData, null, false, null, true, true);
                    ProjNaviData.JobBranch = 1;
                    ProjNaviData.AcceptChanges();
                    // An empty TSeibRc is passed as the old value and the seiban record as the new
                    // one.
                    projCalculator.MentSeibSeik(new AlneNix.TSeibRc(), seibanRecord.All);
                    ProjNaviDh.MeisaiHyouji();
                }
            }
            else if (TextExtensions.In(Dh, new DataHouseControl[] { MainDh, Proj2Dh, Proj3Dh, Proj4Dh }))
            {
                // This blocks a move into a status listed in pStatusFilter unless the stored
                // status is one of 9, 92, 6, 62, 7, 72, 8 or 82. Example: a stored status of 4
                // with a new status in the filter exits.
                if (Dh.Database.FieldExist("PSTATUS") && TextExtensions.In(Dh.Database.PStatus, pStatusFilter))
                {
                    if (TextExtensions.NotIn(UiMessages.ConvI(Dh.Database.OrgVal("PSTATUS", null)), new int[] { 9, 92, 6, 62, 7, 72, 8, 82 }))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(43196) + "\r\n" + MessageTranslator.TransMsg(43275));
                    }
                }
                AlneNix.TProjRc ProjRc = ((AlneNix.ProjectTable)(object)Dh.Database).All;
                if (Dh.Database.HaveOrgRow)
                {
                    OrgRc = ((AlneNix.ProjectTable)(object)Dh.Database).AllOrg;
                }
                // A job branch of 0 pools a message, and processing continues.
                if (ProjRc.JEda == 0)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(42516));
                }
                // Any change to NextEda that starts from 0 or ends at 0 exits. Example: 0→2 takes
                // the first exit and 3→0 takes the second. The extra explanatory lines are added
                // only when TextReadWrite is off, and both messages list the original seiban,
                // BEda, JEda and NextEda.
                if (Dh.Database.FieldExist("NEXTEDA") && (OrgRc.NextEda != Dh.Database.NextEda))
                {
                    var ttt = "";
                    if (OrgRc.NextEda == 0)
                    {
                        if (!AppGlobals.TextReadWrite)
                        {
                            ttt = "\r\n" + MessageTranslator.TransMsg(46433);
                        }
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(46432) + ttt + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + OrgRc.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + OrgRc.BEda.ToString() + ", " + MessageTranslator.TransMsg(2278) + "=" + OrgRc.JEda.ToString() + ", " + MessageTranslator.TransMsg(18208) + "=" + OrgRc.NextEda.ToString());
                    }
                    if (Dh.Database.NextEda == 0)
                    {
                        if (!AppGlobals.TextReadWrite)
                        {
                            ttt = "\r\n" + MessageTranslator.TransMsg(46435) + "\r\n" + MessageTranslator.TransMsg(46436);
                        }
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(46434) + ttt + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + OrgRc.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + OrgRc.BEda.ToString() + ", " + MessageTranslator.TransMsg(2278) + "=" + OrgRc.JEda.ToString() + ", " + MessageTranslator.TransMsg(18208) + "=" + OrgRc.NextEda.ToString());
                    }
                }
                // Checks the JEda/NextEda chain within this seiban and BEda.
                SqlHelper.CheckKouseiLoop(AppStartup.ProjTbl, ProjRc.JEda, ProjRc.NextEda, ProjRc.Seiban, ProjRc.BEda, 0);
                // A non-null FDATE on the seiban row pools a message rather than exiting.
                if (TextExtensions.isNotNull(SqlHelper.GetStr("select FDATE from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(ProjRc.Seiban, ProjRc.BEda, ""))))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(35158));
                }
                fromSItem = false;
                // The calculator is created here if the first branch has never run.
                if (projCalculator == null)
                {
                    projCalculator = new AlneNix.AllocationManager(SystemSettings);
                }
                projCalculator.CheckNewSeib(Dh.Database, true);
                projCalculator.CheckOyaProjJissekiAri(Dh.Database, ProjRc, NewRecord, false, false, -999, null);
                // A new row must pass the item check first, which exits on failure. Its state is
                // then saved by CopyToOldProjRc before item, stock, section and price records are
                // added. AddJika runs only when AddTank returns false.
                if (NewRecord)
                {
                    SqlHelper.CheckItemErrExit(Dh.Database.Code, Dh.Database.Bumo, AppStartup.Teigi.Proj.TableCaption);
                    CopyToOldProjRc(Dh.Database);
                    projCalculator.AddItem(Dh.Database, Dh.Database.YDate, Dh.Database.PDate, Dh.Database.NDate);
                    projCalculator.AddZaik(Dh.Database);
                    projCalculator.AddSect(Dh.Database, true);
                    if (!projCalculator.AddTank(Dh.Database))
                    {
                        projCalculator.AddJika(Dh.Database);
                    }
                    // When TextReadWrite is on and the row ends its chain (NextEda 0), a missing
                    // seiban row is created from the project row. A list holding PDATE is passed
                    // to the copy, and HLevel is set to 3.
                    if (AppGlobals.TextReadWrite && (Dh.Database.NextEda == 0))
                    {
                        AlneNix.SeibanTable SeibData = new SeibanTable();
                        if (TextExtensions.isNull(SqlHelper.GetStr("select SEIBAN from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, ""))))
                        {
                            SeibData.AddRow(true);
                            SqlHelper.CopyDt2Dt(Dh.Database, SeibData, new List<string>() { "PDATE" }, false, null, true, true);
                            SeibData.HLevel = 3;
                            SeibData.Post(true, false, true);
                        }
                    }
                }
                else
                {
                    // Lowering the quantity on a listed status is checked against the seiban's
                    // HVOL. A null HVOL exits, and a new volume below HVOL exits unless it is 0,
                    // which needs confirmation and then releases the reception. Example: HVOL 5
                    // gives 0 → confirm, 3 → exit, 6 → no action.
                    if ((OrgRc.KVol > ProjRc.KVol) && TextExtensions.In(Dh.Database.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                    {
                        decimal? HVol = SqlHelper.GetDcmEx("select HVOL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, ""));
                        if (TextExtensions.isNotNull(HVol))
                        {
                            if ((Dh.Database.KeyVolume < HVol))
                            {
                                if (Dh.Database.KeyVolume == 0)
                                {
                                    if (!UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(46440) + "\r\n" + MessageTranslator.TransMsg(46441) + "\r\n" + SqlHelper.MakeSeibEMsg(Dh.Database.Seiban, Dh.Database.BEda)))
                                    {
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                    }
                                    projCalculator.KaijoReceFromSeib(Dh.Database.Seiban, Dh.Database.BEda, true);
                                }
                                else
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(39156) + "\r\n" + MessageTranslator.TransMsg(39157) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + Dh.Database.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + Dh.Database.BEda.ToString());
                                }
                            }
                        }
                        else
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(35173) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + Dh.Database.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + Dh.Database.BEda.ToString());
                        }
                    }
                    // After MentProj, price and time records follow the same AddTank/AddJika rule
                    // as a new row.
                    MentProj(Dh.Database, NewRecord);
                    if (!projCalculator.AddTank(Dh.Database))
                    {
                        projCalculator.AddJika(Dh.Database);
                    }
                    // The stored status is captured before SetPStatus runs, so the transition test
                    // compares the old and new values.
                    var oldPStatus = UiMessages.ConvI(Dh.Database.OrgVal("PSTATUS", null));
                    projCalculator.SetPStatus(Dh.Database, OrgRc);
                    // Example: a stored status of 5 that becomes 50 sets ISTATUS 9 on request rows
                    // for the original PORDER and PEDA. A stored 50 that becomes 59 does the same.
                    if (TextExtensions.In(oldPStatus, new int[] { 5, 52, 50, 502, 59, 592 }) && TextExtensions.In(Dh.Database.PStatus, new int[] { 50, 502, 59, 592 }))
                    {
                        SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(UiMessages.ConvS(Dh.Database.OrgVal("PORDER", null), false), UiMessages.ConvI(Dh.Database.OrgVal("PEDA", null)), ""));
                    }
                    projCalculator.MentRBan(Dh.Database);
                    // Time records are added only when both times were 0 and either is now
                    // positive, and price records only when price goes from 0 to positive.
                    // Example: DTime 0→3 calls AddJika.
                    if (OrgRc.DTime == 0 && OrgRc.STime == 0)
                    {
                        if (ProjRc.DTime > 0 || ProjRc.STime > 0)
                        {
                            projCalculator.AddJika(Dh.Database);
                        }
                    }
                    if (OrgRc.Price == 0 && ProjRc.Price > 0)
                    {
                        projCalculator.AddTank(Dh.Database);
                    }
                    // A JCode change is allowed with these statuses only if the process order
                    // exists and has no actuals, meaning the TJITU+TJITUM sum is not above 0.
                    // Statuses 0 and 2 pass without slip changes. Every other status exits.
                    if (OrgRc.JCode != ProjRc.JCode)
                    {
                        if (TextExtensions.In(Dh.Database.PStatus, new int[] { 1, 12, 11, 112, 55, 552, 6, 62, 77, 772 }))
                        {
                            if (TextExtensions.isNull(Dh.Database.POrder))
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35159) + "\r\n" + MessageTranslator.TransMsg(35387));
                            }
                            if (SqlHelper.GetDcm("select sum(TJITU+TJITUM) from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(Dh.Database.POrder, Dh.Database.ProcessBranch, "")) > 0)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35161));
                            }
                            AlneNix.SlipTable SlipData = new SlipTable();
                            // The loaded slip is queried with 0 passed to MakePOrderEKStr, while
                            // the delete removes rows with KBAN>0. MakeKoutFromXKOUT then rebuilds
                            // from the loaded slip with the new JCode before it is posted.
                            if (SlipData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(Dh.Database.POrder, Dh.Database.ProcessBranch, 0, ""), false))
                            {
                                SqlHelper.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(Dh.Database.POrder, Dh.Database.ProcessBranch, "") + " and KBAN>0");
                                SlipData.JCode = ProjRc.JCode;
                                AlneNix.TSlipRc SlipRc = SlipData.All;
                                string msg = "";
                                if (closer == null)
                                {
                                    closer = new AlneNix.SlipProcessor(SystemSettings);
                                }
                                closer.MakeKoutFromXKOUT(ref SlipRc, ref msg, AlneNix.TMentHost.Yes, false, false);
                                // KoutHiki is taken from the rebuilt record only for KouteiType 3
                                // or 4.
                                if (TextExtensions.In(SystemSettings.KouteiType, new int[] { 3, 4 }))
                                {
                                    SlipData.KoutHiki = SlipRc.KoutHiki;
                                }
                                SlipData.Post(true, false, true);
                            }
                        }
                        else if (TextExtensions.NotIn(Dh.Database.PStatus, new int[] { 0, 2 }))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(35162));
                        }
                    }
                    // When Kahi changes on a provisional row, every slip row of the order gets the
                    // project's YDate. The do/while updates the first loaded row before calling
                    // Next, and one Post follows.
                    if ((OrgRc.Kahi != ProjRc.Kahi) && (Dh.Database.ProvisionalFlag == 1))
                    {
                        AlneNix.SlipTable SlipData = new SlipTable();
                        if (SlipData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(Dh.Database.POrder, Dh.Database.ProcessBranch, ""), false))
                        {
                            do
                            {
                                SlipData.YDate = Dh.Database.YDate;
                            } while (SlipData.Next());
                            SlipData.Post(true, false, true);
                        }
                    }
                    // Clearing NextEda exits if the seiban and BEda already have an active
                    // terminal row (NEXTEDA 0, RBAN 0).
                    if (OrgRc.NextEda != 0 && Dh.Database.NextEda == 0)
                    {
                        if (SqlHelper.ExistsSQL("select * from " + AppStartup.ProjTbl + " where SEIBAN=" + SqlHelper.MojiIns(Dh.Database.Seiban) + " and BEDA=" + Dh.Database.BEda + " and NEXTEDA=0 and RBAN=0"))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36087));
                        }
                    }
                    // The seiban's KVOL is recomputed as this row's KVol plus the active terminal
                    // rows of other job branches. Example: 4 + (3 + 2) = 9 against a stored 8
                    // updates the seiban to 9 and calls MentSeibSeik with the old and new records.
                    // Equal totals write nothing.
                    if (Dh.Database.NextEda == 0 && OrgRc.KVol != ProjRc.KVol && TextExtensions.In(Dh.Database.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                    {
                        decimal sHVol = SqlHelper.GetDcm("select KVOL from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, ""));
                        decimal pKVol = ProjRc.KVol + SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, "") + " and " + AppStartup.LedgerDb.NotEqOrNull("JEDA", Dh.Database.JobBranch.ToString()) + " and RBAN=0 and NEXTEDA=0");
                        if (pKVol != sHVol)
                        {
                            AlneNix.SeibanTable SeibData = new SeibanTable();
                            if (SeibData.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, ""), false))
                            {
                                AlneNix.TSeibRc OrgSeibRc = SeibData.All;
                                AlneNix.TSeibRc SeibRc = SeibData.All;
                                SeibRc.KVol = pKVol;
                                projCalculator.MentSeibSeik(OrgSeibRc, SeibRc);
                            }
                            SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set KVOL=" + SqlHelper.KakkoF(pKVol) + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeSeibEStr(Dh.Database.Seiban, Dh.Database.BEda, ""));
                        }
                    }
                }
                // Calculated fields are refreshed on every save that reaches this branch, new or
                // edited.
                Dh.CallCalcFields(false);
            }
            // Runs for both branches, and also when Dh matches neither.
            SharedState.ErrF.Return(null);
        }

        /// <summary>
        /// Walks every table from GetTablesbyKind and replaces OldVendor with NewVendor on rows for
        /// dCode. A non-empty dPOrder narrows the change to that order and branch. Returns false
        /// only when the progress counter is canceled, and the finally block stops the counter on
        /// that return too.
        /// </summary>
        public bool MentVendor(string dCode, string OldVendor, string NewVendor, string dPOrder = "", int dPEda = 0, AlneNix.DataRowEditor ProjData = null)
        {
            var Exec = true;
            bool DelFlag = false;
            string sInputDate;
            string sSql1 = "";
            string sSql2 = "";
            try
            {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(35388), AppStartup.Teigi.Tables.Count, "", true);
                foreach (var TW in AppStartup.Teigi.GetTablesbyKind(null, true, true))
                {
                    AppStartup.Counter.Count();
                    AppStartup.Counter.CMsg(TW.TableName);
                    if (AppStartup.Counter.Canceled)
                    {
                        return false;
                    }
                    // Tables whose name starts with CharV, tables not yet created, and the trace,
                    // AAct, ATrn and request tables are skipped.
                    if (TextExtensions.Substr(TW.TableName, 0, 1) != AppGlobals.CharV)
                    {
                        if (TW.IsCreated)
                        {
                            if (TextExtensions.NotIn(TW.SchemaTable, new string[] { AppStartup.TrceTbl, AppStartup.AActTbl, AppStartup.ATrnTbl, AppStartup.IraiTbl }))
                            {
                                // In the project table only rows with RBAN 0 change. When ProjData
                                // is given, the row with its seiban, BEda and job branch is also
                                // excluded.
                                if (TW.SchemaTable == AppStartup.ProjTbl)
                                {
                                    if (TextExtensions.isNotNull(ProjData))
                                    {
                                        sSql2 = " and (SEIBAN<>" + AppStartup.LedgerDb.MojiIns(ProjData.Seiban) + " or BEDA<>" + ProjData.BEda + " or JEDA<>" + ProjData.JobBranch + ") and RBAN=0";
                                    }
                                    else
                                    {
                                        sSql2 = " and RBAN=0";
                                    }
                                }
                                else
                                {
                                    sSql2 = "";
                                }
                                // Without an order, any table with VENDOR and CODE is updated, and
                                // the update must not be restricted by PORDER.
                                if (TextExtensions.isNull(dPOrder))
                                {
                                    DelFlag = false;
                                    sSql1 = "";
                                    if (TW.GetFieldNameList.Contains("VENDOR") && TW.GetFieldNameList.Contains("CODE"))
                                    {
                                        // When the old vendor is cProjBumo and VENDOR is in the
                                        // primary index, the update skips the table if a row for
                                        // the new vendor already exists. The old-vendor rows left
                                        // behind are then deleted. Example: with rows for
                                        // cProjBumo and X, moving to X deletes the cProjBumo row.
                                        // The delete is not limited by the project-table filter.
                                        if (OldVendor == AppGlobals.cProjBumo)
                                        {
                                            DelFlag = AppStartup.Teigi.GetTable(TW.TableName).PrimaryIndex.FieldsStr.Contains("VENDOR");
                                            if (DelFlag)
                                            {
                                                sSql1 = " and not exists(select CODE from " + TW.SchemaTable + " where CODE=" + AppStartup.LedgerDb.MojiIns(dCode) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(NewVendor) + ")";
                                            }
                                        }
                                        // The input-date assignment is appended only for tables
                                        // that have an INPUTDATE column.
                                        if (TW.GetFieldNameList.Contains("INPUTDATE"))
                                        {
                                            sInputDate = AppStartup.LedgerDb.SetInputDate(false);
                                        }
                                        else
                                        {
                                            sInputDate = "";
                                        }
                                        AppStartup.LedgerDb.ExeSQL("update " + TW.SchemaTable + " set VENDOR=" + AppStartup.LedgerDb.MojiIns(NewVendor) + sInputDate + " where CODE=" + AppStartup.LedgerDb.MojiIns(dCode) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(OldVendor) + sSql1 + sSql2);
                                        if (DelFlag)
                                        {
                                            SqlHelper.ExeSQL("delete from " + TW.SchemaTable + " where CODE=" + AppStartup.LedgerDb.MojiIns(dCode) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(OldVendor));
                                        }
                                    }
                                }
                                else
                                {
                                    // With an order, only tables having VENDOR, CODE, PORDER and
                                    // PEDA are updated, filtered by dPOrder and dPEda, and no
                                    // delete follows.
                                    if (TW.GetFieldNameList.Contains("VENDOR") && TW.GetFieldNameList.Contains("CODE") && TW.GetFieldNameList.Contains("PORDER") && TW.GetFieldNameList.Contains("PEDA"))
                                    {
                                        if (TW.GetFieldNameList.Contains("INPUTDATE"))
                                        {
                                            sInputDate = AppStartup.LedgerDb.SetInputDate(false);
                                        }
                                        else
                                        {
                                            sInputDate = "";
                                        }
                                        AppStartup.LedgerDb.ExeSQL("update " + TW.SchemaTable + " set VENDOR=" + AppStartup.LedgerDb.MojiIns(NewVendor) + sInputDate + " where CODE=" + AppStartup.LedgerDb.MojiIns(dCode) + " and VENDOR=" + AppStartup.LedgerDb.MojiIns(OldVendor) + " and PORDER=" + AppStartup.LedgerDb.MojiIns(dPOrder) + " and PEDA=" + UiMessages.ConvS(dPEda, false) + sSql2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                AppStartup.Counter.Stop();
            }
            return Exec;
        }
	}
}
