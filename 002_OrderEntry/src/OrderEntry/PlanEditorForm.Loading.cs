/*
 * Builds the planning view's in-memory model from the database and handles the editor grids' edit
 * state, drag overlay and mouse selection. LoadAllRows drives loading: it clears the shared
 * PlanItem.Plans registries and both grids, then fills them in a fixed order. First come plan
 * records per day through AddRowsForSlip, then, when projects are enabled, project slips and
 * project records. Last come section rows with capacity, and ChainAll runs once everything is
 * registered. Every query splices ExtraWhere straight in front of its first condition, so it must
 * be empty or end with a connector. TimeFlag is passed by ref into each item's SetTime, and
 * IsLoadingAll, set during loading, changes what CanEditSlip allows.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry
{
    partial class PlanEditorForm
    {
        /// <summary>
        /// Turns one plan record's quantity for one day into grid items. On a confirmed day it
        /// first adds one row per matching slip, adding each slip's quantity to allocated. Only
        /// what is still unallocated becomes a single free plan item. Example: planned 100 with
        /// slips totalling 70 gives slip rows plus one item of 30. Slips totalling 120 log a
        /// warning and add no remainder. An unconfirmed day never reads slips, so the whole 100
        /// becomes one item.
        /// </summary>
        private void AddRowsForSlip(TSeikRc seik, int day, string name, bool confirmed, int doSeiban, int doFukusuu, int oyak , decimal lead, decimal kouki, decimal kouki2, decimal taniKouki, decimal dTime, decimal sTime, string setGrp, int caleN, string desName, Color color, int pket)
        {
            // The date string serves as the slip NDATE filter, the warning text and the remainder
            // item's end date.
            string date = day.GetDate();
            decimal planned = seik.PV[day];
            decimal allocated = 0;
            // Created on first use and then reused by every later call, here and across loads.
            if (ProjOnlyWriter == null) {
                ProjOnlyWriter = new AlneNix.SlipProcessor(AppConfig);
            }
            WhoType who;
            int jEda, nextEda;
            // Starts as the caller's colour; it is replaced per slip only when the caller passed
            // Color.Empty.
            Color rowColor = color;
            if (confirmed) {
                SlipTable slips = new SlipTable();
                // Joins each slip to its seiban level, head flags, the project branch with RBAN 0
                // and the vendor's section. It keeps only slips for this code, bumo, next bumo and
                // date with KBAN 0. The loop body reads the current row before calling Next, so a
                // true result is taken to mean a row is ready.
                if (slips.GetSQL("select s.PORDER,s.PEDA,s.KBAN,s.VENDOR,s.JCODE,s.WCODE,s.DDATE,s.PDATE,s.ODATE,s.KVOL,s.TJITU,s.TJITUM,s.DTIME,s.STIME,s.LINKSLIP,s.SEIBAN,s.BEDA,s.HVOL,cv.DESNAME,cv.POWER,cv.BNAME,cv.CALEN,cv.CALEPOWERN,cv.SORTORDER,cv.GKU,e.HLEVEL,h.PROJONLY,p.JEDA,p.NEXTEDA from " + AppStartup.SlipTbl + " s left join " + AppStartup.SeibTbl + " e on e.SEIBAN=s.SEIBAN and e.BEDA=s.BEDA left join " + AppStartup.HeadTbl + " h on h.CODE=s.CODE left join " + AppStartup.ProjTbl + " p on p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.RBAN=0," + AppStartup.SectTbl + " cv where s.CODE=" + seik.Code.MojiIns() + " and s.BUMO=" + seik.Bumo.MojiIns() + " and s.NEXTBUMO=" + seik.NextBumo.MojiIns() + " and s.NDATE=" + date.MojiIns() + " and s.KBAN=0 and s.VENDOR=cv.BUMO")) {
                    do {
                        // The key is the padded section sort order followed by the vendor code. A
                        // key already present is skipped, so each vendor row is registered once
                        // however many slips name it.
                        string sortKey = PadSortOrder(slips.SortOrder);
                        if (!PlanItem.Plans.RowsListV.ContainsKey(sortKey + slips.Vendor)) {
                            PlanItem.Plans.RowsListV.Add(sortKey + slips.Vendor, new PlanRegistry.MakeRowInf
                            {
                                Bumo = slips.Vendor,
                                NextBumo = "",
                                BName = slips.BName,
                                Level = slips.GakuCode,
                                DesName = slips.DesName,
                                Power = slips.Power,
                                CaleN = CheckCaleN(slips.Vendor, slips.CaleN),
                                CalePowerN = CheckCalePowerN(slips.Vendor, slips.CalePowerN),
                                SortOrder = slips.SortOrder
                            });
                        }
                        // These three are shared across iterations, so they are reset for every
                        // slip before the level check can change them.
                        who = WhoType.Slip;
                        jEda = 0;
                        nextEda = 0;
                        // Level 3 slips carry project branch numbers from the project join.
                        // FuncWriteSeikProjOnly decides between SlipProj and SlipProjOnly.
                        if (slips.HLevel == 3) {
                            if (ProjOnlyWriter.FuncWriteSeikProjOnly(slips.ProjOnly)) {
                                who = WhoType.SlipProj;
                            } else {
                                who = WhoType.SlipProjOnly;
                            }
                            jEda = slips.JobBranch;
                            nextEda = slips.NextEda;
                        }
                        // With no caller colour, a slip with a seiban takes that seiban's colour
                        // and any other slip takes the item code's colour.
                        if (color == Color.Empty) {
                            if (slips.Seiban.isNotNull()) {
                                rowColor = AppGlobals.GetColor(slips.Seiban, false);
                            } else {
                                rowColor = AppGlobals.GetColor(seik.Code, false);
                            }
                        }
                        // allocated is passed by ref, and its value after the loop is what the
                        // overrun check and the remainder step use.
                        AddSlipRow(who, slips, false, ref allocated, seik.Code, name, seik.Bumo, seik.NextBumo, date, doSeiban, doFukusuu, oyak,lead, dTime, sTime, setGrp, caleN, desName, rowColor, jEda, nextEda, pket);
                    } while (slips.Next());
                    // Allocation above the plan is only logged. The remainder step below then adds
                    // nothing for this day.
                    if (allocated > planned) {
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(30713), MessageTranslator.TransMsg(1612) + seik.Code + MessageTranslator.TransMsg(291) + date, true);
                    }
                }
            }
            // Example: planned 100, allocated 70 leaves 30, and the item's start date is worked
            // out for those 30, not for 100.
            if (planned > allocated) {
                planned -= allocated;
                // The period comes from CalcKouki using the three period values and the remaining
                // quantity. CaleOiage applies it to day on calendar caleN to give the start date.
                string startDate = day.CaleOiage(AppStartup.Ui.CalcKouki(kouki, kouki2, taniKouki, planned), caleN, true).GetDate();
                PlanItem item = new PlanItem(seik.Code, name, seik.Bumo, Database.GetBumoName(seik.Bumo), seik.NextBumo, Database.GetBumoName(seik.NextBumo), startDate, day, planned, pket);
                item.SetKubu(doSeiban, doFukusuu);
                item.SetTime(lead, dTime, sTime, caleN, ref TimeFlag, false);
                // Reassigning the parameter only affects this remainder item; slip rows above
                // already got their colour.
                if (color == Color.Empty) {
                    color = AppGlobals.GetColor(seik.Code, false);
                }
                item.BkColor = color;
                // A free plan item has no batch number or job code, so zero and an empty string
                // are passed.
                item.DesName = ClassifyDesName(0, "", desName, oyak, doFukusuu);
                item.SetGrp = setGrp;
                PlanItem.Plans.AddCN(item);
            }
        }

        /// <summary>
        /// Rebuilds everything the editor shows. It loads plan quantities per day, then project
        /// slips and project records when projects are enabled, then sections with capacity that
        /// have no rows yet. It marks the form loaded and unchanged at the end.
        /// </summary>
        private void LoadAllRows()
        {
            // Both row registries and the item list are emptied first, because every step below
            // only adds keys that are not present yet.
            PlanItem.Plans.CNList.Clear();
            PlanItem.Plans.RowsListB.Clear();
            PlanItem.Plans.RowsListV.Clear();
            VendorGrid.Rows.Clear();
            BumoGrid.Rows.Clear();
            // Set here and not cleared in this method; CanEditSlip rejects job-coded items only
            // while it is false.
            IsLoadingAll = true;
            // The colour order is reset before the first GetColor call, so colours are handed out
            // afresh on each load.
            AppGlobals.ResetColorOrder(-1);
            // Runs before the first query is built, so whatever it prepares is in place for every
            // query that splices in ExtraWhere.
            BuildSearchFilter();
            // The number of day columns scanned per plan record is capped via Small on the shift
            // column limit plus PBumoKikan and on Maxb.
            int dayLimit = AppStartup.Ui.Small(ShiftColumnLimit + AppConfig.PBumoKikan, AppGlobals.Maxb);
            SeikTable seiks = new SeikTable();
            TSeikRc seik = new TSeikRc(0);
            // Plan records with SKUBU 0, joined to head, item and section. A time row is matched
            // on code, on the record's bumo or a null vendor, and on work code NONE. The item
            // normally matches the next bumo. For DOFUKUSUU 0 to 3 an item with NotNextBumo or a
            // null next bumo also matches.
            if (seiks.GetSQL("select s.*,h.NAME,h.DOSEIBAN,h.DOFUKUSUU,h.OYAK,i.LEAD,i.KOUKI,i.KOUKI2,i.TANIKOUKI,j.DTIME,j.STIME,i.BUNR,i.SETGRP,i.PKET,cb.CALEN,cb.CALEPOWERN,cb.DESNAME,cb.SORTORDER,cb.BNAME,cb.GKU,cb.POWER \r\nfrom " + AppStartup.SeikTbl + " s left join " + AppStartup.JikaTbl + " j on j.CODE=s.CODE and (j.VENDOR=s.BUMO or " + Database.IsNull("j.VENDOR", false) + ") and j.WCODE=" + "NONE".MojiIns() + "," + AppStartup.SectTbl + " cb," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i where " + ExtraWhere + "s.BUMO=cb.BUMO and s.SKUBU=0 and h.CODE=s.CODE and i.CODE=s.CODE and i.BUMO=s.BUMO and (i.NEXTBUMO=s.NEXTBUMO or (h.DOFUKUSUU in (0,1,2,3) and (i.NEXTBUMO=" + AppGlobals.NotNextBumo.MojiIns() + " or " + Database.IsNull("i.NEXTBUMO", false) + "))) order by s.BUMO,s.NEXTBUMO,s.CODE")) {
                AppStartup.Counter.ResetMax(seiks.RecordCount);
                AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(41298));
                do {
                    AppStartup.Counter.Count();
                    // The full record is taken so AddRowsForSlip can read its per-day quantities
                    // PV and its confirmed horizon SKaku.
                    seik = seiks.All;
                    string sortKey = PadSortOrder(seiks.SortOrder);
                    Color rowColor = Color.Empty;
                    // Colour precedence: a classification colour when ColorByBunr is on. Failing
                    // that, the code's colour unless the item is seiban-managed and ColorBySeiban
                    // is on. In that case Empty is passed on and each slip is coloured by its own
                    // seiban.
                    if (PlanItem.ColorByBunr) {
                        rowColor = AppStartup.Ui.BunrColor(AppConfig.ColorStart, AppConfig.ColorChar, seiks.Bunr, Color.Empty, AppGlobals.BunrColorDict);
                    }
                    if (rowColor == Color.Empty) {
                        if (seiks.DoSeiban == 0 || !PlanItem.ColorBySeiban) {
                            rowColor = AppGlobals.GetColor(seiks.Code, false);
                        }
                    }
                    // Days run from 1 through dayLimit inclusive. A day with zero or negative
                    // quantity adds nothing, not even the bumo row.
                    for (int day = 1; day <= dayLimit; day++) {
                        if (seik.PV[day] > decimal.Zero) {
                            if (!PlanItem.Plans.RowsListB.ContainsKey(sortKey + seiks.Bumo)) {
                                PlanItem.Plans.RowsListB.Add(sortKey + seiks.Bumo, new PlanRegistry.MakeRowInf
                                {
                                    Bumo = seiks.Bumo,
                                    NextBumo = seiks.NextBumo,
                                    BName = seiks.BName,
                                    Level = seiks.GakuCode,
                                    DesName = seiks.DesName,
                                    Power = seiks.Power,
                                    CaleN = CheckCaleN(seiks.Bumo, seiks.CaleN),
                                    CalePowerN = CheckCalePowerN(seiks.Bumo, seiks.CalePowerN),
                                    SortOrder = seiks.SortOrder
                                });
                            }
                            // A day counts as confirmed when it is not after SKaku. Example: SKaku
                            // 3 makes days 1 to 3 look up slips, while day 4 onward yields only a
                            // remainder item.
                            AddRowsForSlip(seik, day, seiks.Name, (day <= seik.SKaku), seiks.DoSeiban, seiks.DoMultiplicity, seiks.ParentFlag, seiks.Lead, seiks.PeriodCode, seiks.Kouki2, seiks.TaniKouki, seiks.DTime, seiks.STime, seiks.SetGrp, seiks.CaleN, seiks.DesName, rowColor, seiks.PieceDigits);
                        }
                    }
                } while (seiks.Next());
                ProgressReporter.Lap(MessageTranslator.TransMsg(41354));
            }
            // Both project passes run only when the project option is on. Their rows feed the same
            // registries as the plan pass.
            if (AppStartup.Opt.Proj) {
                // Project slips are limited to delivery dates between day 1 and the last day Maxb.
                string fromDate = 1.GetDate();
                string toDate = AppGlobals.Maxb.GetDate();
                Color itemColor = Color.Empty;
                string lastCode = "";
                // Project-only slips are loaded here only when WriteSeikProjOnly is off.
                if (!AppConfig.WriteSeikProjOnly) {
                    string zanFilter = "";
                    // With DispNoZan set, fully reported slips whose actual quantity has reached
                    // the order quantity are left out.
                    if (AppConfig.DispNoZan) {
                        zanFilter = " and s.KVOL>s.TJITU";
                    }
                    DataRowEditor slips = new DataRowEditor();
                    // The section table is joined twice: cv for the vendor and cb for the bumo.
                    // Bumo-side columns are aliased with a B suffix and read by name below. Only
                    // slips whose project line has ITEMKUBU 1 or 2 are taken.
                    if (slips.GetSQL("select s.CODE,h.NAME,s.BUMO,s.NEXTBUMO,h.DOSEIBAN,h.DOFUKUSUU,h.OYAK,s.PORDER,s.PEDA,s.KBAN,s.VENDOR,s.JCODE,s.WCODE,s.DDATE,s.PDATE,s.NDATE,s.ODATE,s.KVOL,s.TJITU,s.TJITUM,s.DTIME,s.STIME,s.LINKSLIP,s.SEIBAN,s.BEDA,s.HVOL,p.JEDA,p.NEXTEDA,p.BUNRM,i.LEAD,i.SETGRP,i.BUNR,i.PKET,cv.DESNAME,cv.POWER,cv.CALEN,cv.CALEPOWERN,cv.SORTORDER,cv.BNAME,cv.GKU,cb.DESNAME as DESNAMEB,cb.POWER as POWERB,cb.CALEN as CALENB,cb.CALEPOWERN as CALEPOWERNB,cb.SORTORDER as SORTORDERB,cb.BNAME as BNAMEB,cb.GKU as GKUB,w.WNAME \r\nfrom " + AppStartup.SlipTbl + " s left join " + AppStartup.WorkTbl + " w on w.WCODE=s.WCODE left join " + AppStartup.ProjTbl + " p on p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.RBAN=0," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SectTbl + " cv," + AppStartup.SectTbl + " cb\r\nwhere " + ExtraWhere + "p.ITEMKUBU in(1,2) and s.NDATE>=" + fromDate.MojiIns() + " and s.NDATE<=" + toDate.MojiIns() + " and h.CODE=s.CODE " + zanFilter + " and s.VENDOR=cv.BUMO and s.BUMO=cb.BUMO and i.CODE=s.CODE and i.BUMO=s.BUMO order by s.CODE,s.BUMO")) {
                        AppStartup.Counter.ResetMax(slips.RecordCount);
                        AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(41299));
                        do {
                            itemColor = Color.Empty;
                            AppStartup.Counter.Count();
                            string slipKey = PadSortOrder(slips.SortOrder);
                            // Each slip registers both a vendor-side row and a bumo-side row. Both
                            // keys use the vendor section's sort order.
                            if (!PlanItem.Plans.RowsListV.ContainsKey(slipKey + slips.Vendor)) {
                                PlanItem.Plans.RowsListV.Add(slipKey + slips.Vendor, new PlanRegistry.MakeRowInf
                                {
                                    Bumo = slips.Vendor,
                                    NextBumo = "",
                                    BName = slips.BName,
                                    Level = slips.GakuCode,
                                    DesName = slips.DesName,
                                    Power = slips.Power,
                                    CaleN = CheckCaleN(slips.Vendor, slips.CaleN),
                                    CalePowerN = CheckCalePowerN(slips.Vendor, slips.CalePowerN),
                                    SortOrder = slips.SortOrder
                                });
                            }
                            if (!PlanItem.Plans.RowsListB.ContainsKey(slipKey + slips.Bumo)) {
                                PlanItem.Plans.RowsListB.Add(slipKey + slips.Bumo, new PlanRegistry.MakeRowInf
                                {
                                    Bumo = slips.Bumo,
                                    NextBumo = slips.NextBumo,
                                    BName = slips.GetStr("BNAMEB"),
                                    Level = slips.GetInt("GKUB"),
                                    DesName = slips.GetStr("DESNAMEB"),
                                    Power = slips.GetDcm("POWERB"),
                                    CaleN = CheckCaleN(slips.Bumo, slips.GetInt("CALENB")),
                                    CalePowerN = CheckCalePowerN(slips.Bumo, slips.GetInt("CALEPOWERNB")),
                                    SortOrder = slips.GetInt("SORTORDERB")
                                });
                            }
                            // These slips are added as SlipProjOnly items, with their own
                            // delivery, start and due dates and quantity.
                            PlanItem slipItem = new PlanItem(WhoType.SlipProjOnly, slips.Code, slips.Name, slips.Bumo, Database.GetBumoName(slips.Bumo), slips.NextBumo, Database.GetBumoName(slips.NextBumo), slips.Vendor, Database.GetBumoName(slips.Vendor), slips.DDate, slips.PDate, slips.NDate, slips.KeyVolume, slips.PieceDigits);
                            slipItem.SetKubu(slips.DoSeiban, slips.DoMultiplicity);
                            // Seiban details are attached only for seiban-managed items; DoSeiban
                            // 0 items keep none.
                            if (slips.DoSeiban != 0) {
                                slipItem.SetSeiban(slips.Seiban, slips.BEda, slips.HVolume);
                            }
                            slipItem.SetSlipInfo(slips.POrder, slips.ProcessBranch, slips.BatchNumber, slips.JCode, slips.WCode, slips.WName, slips.ODate, slips.ActualQuantity, slips.ActualQuantityM, slips.LinkSlip);
                            // SetTime uses the item master lead time and the vendor section's
                            // calendar.
                            slipItem.SetTime(slips.Lead, slips.DTime, slips.STime, slips.CaleN, ref TimeFlag, false);
                            if (lastCode != slips.Code) {
                                if (PlanItem.ColorByBunr) {
                                    itemColor = AppStartup.Ui.BunrColor(AppConfig.ColorStart, AppConfig.ColorChar, slips.BunrM, Color.Empty, AppGlobals.BunrColorDict);
                                }
                                if (itemColor == Color.Empty) {
                                    itemColor = AppGlobals.GetColor(slipItem, false);
                                }
                            }
                            slipItem.BkColor = itemColor;
                            // Unlike free plan items, the batch number and job code take part in
                            // the display name here.
                            slipItem.DesName = ClassifyDesName(slips.BatchNumber, slips.JCode, slips.DesName, slips.ParentFlag, slips.DoMultiplicity);
                            slipItem.SetGrp = slips.SetGrp;
                            slipItem.BranchEnd = slips.JobBranch;
                            slipItem.NextEda = slips.NextEda;
                            PlanItem.Plans.AddCN(slipItem);
                            // An item with a job code also loads its child items through
                            // LoadPlanChildren.
                            if (slipItem.JCode.isNotNull()) {
                                LoadPlanChildren(slipItem, false);
                            }
                        } while (slips.Next());
                        ProgressReporter.Lap(MessageTranslator.TransMsg(41355));
                    }
                }
                ProjectTable projects = new ProjectTable();
                // Project lines in status 0, 4 or 5 with RBAN 0 and DOSEIBAN 2 or 4, excluding
                // ITEMKUBU 5 but keeping a null ITEMKUBU. Every join is a left join, so a line
                // missing its head, section or item still loads, with empty values for those
                // columns.
                if (projects.GetSQL("select s.CODE,h.NAME,s.BUMO,h.DOSEIBAN,s.PORDER,s.PEDA,s.VENDOR,s.JCODE,s.PDATE,s.NDATE,s.KVOL,s.DTIME,s.STIME,s.SEIBAN,s.BEDA,s.JEDA,s.NEXTEDA,s.BUNRM,cv.DESNAME,cv.POWER,cv.CALEN,cv.CALEPOWERN,cv.SORTORDER,cv.BNAME,cv.GKU,cb.DESNAME as DESNAMEB,cb.POWER as POWERB,cb.CALEN as CALENB,cb.CALEPOWERN as CALEPOWERNB,cb.SORTORDER as SORTORDERB,cb.BNAME as BNAMEB,cb.GKU as GKUB,i.LEAD,i.PKET \r\nfrom " + AppStartup.ProjTbl + " s left join " + AppStartup.HeadTbl + " h on s.CODE=h.CODE left join " + AppStartup.SectTbl + " cv on s.VENDOR=cv.BUMO left join " + AppStartup.SectTbl + " cb on s.BUMO=cb.BUMO  left join " + AppStartup.ItemTbl + " i on i.CODE=s.CODE and i.BUMO=s.BUMO \r\nwhere " + ExtraWhere + "s.PSTATUS in(0,4,5) and s.RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("s.ITEMKUBU", 5.ToString()) + " and s.DOSEIBAN in(2,4) ")) {
                    AppStartup.Counter.ResetMax(projects.RecordCount);
                    AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(46780));
                    do {
                        itemColor = Color.Empty;
                        AppStartup.Counter.Count();
                        string projKey = PadSortOrder(projects.SortOrder);
                        if (!PlanItem.Plans.RowsListV.ContainsKey(projKey + projects.Vendor)) {
                            PlanItem.Plans.RowsListV.Add(projKey + projects.Vendor, new PlanRegistry.MakeRowInf
                            {
                                Bumo = projects.Vendor,
                                NextBumo = "",
                                BName = projects.BName,
                                Level = projects.GakuCode,
                                DesName = projects.DesName,
                                Power = projects.Power,
                                CaleN = CheckCaleN(projects.Vendor, projects.CaleN),
                                CalePowerN = CheckCalePowerN(projects.Vendor, projects.CalePowerN),
                                SortOrder = projects.SortOrder
                            });
                        }
                        if (!PlanItem.Plans.RowsListB.ContainsKey(projKey + projects.Bumo)) {
                            // A project's bumo row has no next bumo, so NotNextBumo is stored.
                            PlanItem.Plans.RowsListB.Add(projKey + projects.Bumo, new PlanRegistry.MakeRowInf
                            {
                                Bumo = projects.Bumo,
                                NextBumo = AppGlobals.NotNextBumo,
                                BName = projects.GetStr("BNAMEB"),
                                Level = projects.GetInt("GKUB"),
                                DesName = projects.GetStr("DESNAMEB"),
                                Power = projects.GetDcm("POWERB"),
                                CaleN = CheckCaleN(projects.Bumo, projects.GetInt("CALENB")),
                                CalePowerN = CheckCalePowerN(projects.Bumo, projects.GetInt("CALEPOWERNB")),
                                SortOrder = projects.GetInt("SORTORDERB")
                            });
                        }
                        // Project items have no next bumo, an empty next-bumo name and no delivery
                        // date.
                        PlanItem projItem = new PlanItem(WhoType.Proj, projects.Code, projects.Name, projects.Bumo, Database.GetBumoName(projects.Bumo), AppGlobals.NotNextBumo, "", projects.Vendor, Database.GetBumoName(projects.Vendor), "", projects.PDate, projects.NDate, projects.KeyVolume, projects.PieceDigits);
                        projItem.SetKubu(projects.DoSeiban, 0);
                        if (projects.DoSeiban != 0) {
                            projItem.SetSeiban(projects.Seiban, projects.BEda, 0);
                        }
                        // The due date doubles as the order date, and actual quantities and link
                        // slip start at zero.
                        projItem.SetSlipInfo(projects.POrder, projects.ProcessBranch, 0, projects.JCode, "", "", projects.NDate, 0, 0, 0);
                        // A zero item lead falls back to the configured default. Example: item
                        // lead 0 with DefProjLead 5 uses 5, while item lead 3 stays 3.
                        decimal projLead = projects.Lead;
                        if (projLead == decimal.Zero) {
                            projLead = AppConfig.DefProjLead;
                        }
                        projItem.SetTime(projLead, projects.DTime, projects.STime, projects.CaleN, ref TimeFlag, false);
                        if (lastCode != projects.Code) {
                            if (PlanItem.ColorByBunr) {
                                itemColor = AppStartup.Ui.BunrColor(AppConfig.ColorStart, AppConfig.ColorChar, projects.BunrM, Color.Empty, AppGlobals.BunrColorDict);
                            }
                            if (itemColor == Color.Empty) {
                                itemColor = AppGlobals.GetColor(projItem, false);
                            }
                        }
                        projItem.BkColor = itemColor;
                        projItem.DesName = ClassifyDesName(0, projects.JCode, projects.DesName, 0, 0);
                        projItem.SetGrp = "";
                        projItem.BranchEnd = projects.JobBranch;
                        projItem.NextEda = projects.NextEda;
                        PlanItem.Plans.AddCN(projItem);
                        if (projItem.JCode.isNotNull()) {
                            LoadPlanChildren(projItem, false);
                        }
                    } while (projects.Next());
                    ProgressReporter.Lap(MessageTranslator.TransMsg(47101));
                }
            }
            // Adds vendor rows for sections with positive POWER that are named as an item vendor,
            // an item bumo or a work vendor. Capacity rows appear even on days with no plans, and
            // existing keys are left untouched.
            DataRowEditor sections = new DataRowEditor();
            if (sections.GetSQL("select s.* from " + AppStartup.SectTbl + " s where " + ExtraWhere + " s.POWER > 0 and (exists( select i.CODE from " + AppStartup.ItemTbl + " i where s.BUMO = i.VENDOR) or exists( select i2.CODE from " + AppStartup.ItemTbl + " i2 where s.BUMO = i2.BUMO) or exists( select w.WCODE from " + AppStartup.WorkTbl + " w where s.BUMO = w.VENDOR))")) {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(41301), sections.RecordCount, "", true);
                do {
                    AppStartup.Counter.Count();
                    string vendorKey = PadSortOrder(sections.SortOrder);
                    if (!PlanItem.Plans.RowsListV.ContainsKey(vendorKey + sections.Bumo)) {
                        PlanItem.Plans.RowsListV.Add(vendorKey + sections.Bumo, new PlanRegistry.MakeRowInf
                        {
                            Bumo = sections.Bumo,
                            NextBumo = AppGlobals.NotNextBumo,
                            BName = sections.BName,
                            Level = sections.GakuCode,
                            DesName = sections.DesName,
                            Power = sections.Power,
                            CaleN = CheckCaleN(sections.Bumo, sections.CaleN),
                            CalePowerN = CheckCalePowerN(sections.Bumo, sections.CalePowerN),
                            SortOrder = sections.SortOrder
                        });
                    }
                } while (sections.Next());
            }
            // The same reader is reused for the bumo side: sections with positive POWER that have
            // at least one plan record.
            if (sections.GetSQL("select s.* from " + AppStartup.SectTbl + " s where " + ExtraWhere + " s.POWER > 0 and exists( select i.CODE from " + AppStartup.SeikTbl + " i where s.BUMO = i.BUMO)")) {
                AppStartup.Counter.ResetMax(sections.RecordCount);
                do {
                    AppStartup.Counter.Count();
                    string bumoKey = PadSortOrder(sections.SortOrder);
                    if (!PlanItem.Plans.RowsListB.ContainsKey(bumoKey + sections.Bumo)) {
                        PlanItem.Plans.RowsListB.Add(bumoKey + sections.Bumo, new PlanRegistry.MakeRowInf {
                            Bumo = sections.Bumo,
                            NextBumo = AppGlobals.NotNextBumo,
                            BName = sections.BName,
                            Level = sections.GakuCode,
                            DesName = sections.DesName,
                            Power = sections.Power,
                            CaleN = CheckCaleN(sections.Bumo, sections.CaleN),
                            CalePowerN = CheckCalePowerN(sections.Bumo, sections.CalePowerN),
                            SortOrder = sections.SortOrder
                        });
                    }
                } while (sections.Next());
            }
            // Runs only after every row and item of all passes is registered.
            PlanItem.Plans.ChainAll(AppStartup.Counter);
            // A fresh load counts as unchanged and fully loaded, so later edits start from a clean
            // state.
            PlanChanged = false;
            IsLoaded = true;
            IsReady = true;
        }

        /// <summary>
        /// Rebuilds the overdue totals. These are slips due before day 1 that still have quantity
        /// left, summed by vendor and by bumo with next bumo. Each slip adds DTIME plus remaining
        /// quantity times STIME. Example: DTIME 30, KVOL 10, TJITU 4, STIME 5 gives 30 + 6 × 5 =
        /// 60.
        /// </summary>
        public void MakeOkureList()
        {
            PlanItem.Plans.OkureListB.Clear();
            PlanItem.Plans.OkureListV.Clear();
            // With SkipOkure set, the lists are only cleared and stay empty.
            if (!SkipOkure) {
                SlipTable vendors = new SlipTable();
                vendors.GetSQL("select s.VENDOR,sum(s.DTIME+(s.KVOL-s.TJITU)*s.STIME) as STIME from " + AppStartup.SlipTbl + " s where  " + ExtraWhere + " s.NDATE<" + 1.GetDate().MojiIns() + " and s.KVOL>s.TJITU group by s.VENDOR");
                SlipTable bumos = new SlipTable();
                bumos.GetSQL("select s.BUMO,s.NEXTBUMO,sum(s.DTIME+(s.KVOL-s.TJITU)*s.STIME) as STIME from " + AppStartup.SlipTbl + " s where  " + ExtraWhere + " s.NDATE<" + 1.GetDate().MojiIns() + " and s.KVOL>s.TJITU group by s.BUMO,s.NEXTBUMO");
                int vendorCount = vendors.RecordCount;
                int bumoCount = bumos.RecordCount;
                // The progress counter is started only when there are overdue groups to count.
                if (vendorCount + bumoCount > 0) {
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(41302), (vendorCount + bumoCount), "", true);
                }
                // Each loop is guarded by its row count because the do/while reads the current row
                // before checking for more.
                if (bumoCount > 0) {
                    do {
                        AppStartup.Counter.Count();
                        // Bumo totals are divided by TimeUnit before use; the vendor totals below
                        // are passed as summed.
                        new BumoLink(bumos.Bumo, bumos.NextBumo, bumos.STime / TimeUnit);
                    } while (bumos.Next());
                }
                if (vendorCount > 0) {
                    do {
                        AppStartup.Counter.Count();
                        new VendorLink(vendors.Vendor, vendors.STime);
                    } while (vendors.Next());
                }
            }
        }

        /// <summary>
        /// The grid background colour doubles as the edit-mode flag. IsEditable treats anything
        /// other than Gray1 as editable, so the two colours must stay in step.
        /// </summary>
        private void SetEditable(bool editable)
        {
            // The write button and PlanItem.dCanModify are switched together with the grid
            // colours, so all four agree.
            Color grayColor = AppGlobals.Gray1;
            if (editable) {
                VendorGrid.DefaultCellStyle.BackColor = Color.White;
                BumoGrid.DefaultCellStyle.BackColor = Color.White;
                BtnWrite.Enabled = true;
                PlanItem.dCanModify = true;
                return;
            }
            VendorGrid.DefaultCellStyle.BackColor = grayColor;
            BumoGrid.DefaultCellStyle.BackColor = grayColor;
            BtnWrite.Enabled = false;
            PlanItem.dCanModify = false;
        }

        private bool IsEditable
        {
            // Only VendorGrid's colour is read, so SetEditable must keep it Gray1 whenever editing
            // is off.
            get { return VendorGrid.DefaultCellStyle.BackColor != AppGlobals.Gray1; }
        }

        /// <summary>
        /// Puts the drag label over a cell on that cell's own grid, with the cell's size and text
        /// in highlight colour. It then places it at the pointer.
        /// </summary>
        private void ShowEditorOver(int x, int y, DataGridViewCell cell)
        {
            DragImage.Parent = cell.DataGridView;
            DragImage.Size = cell.Size;
            DragImage.BackColor = SystemColors.Highlight;
            DragImage.Text = cell.Value.ConvS();
            DragImage.Visible = true;
            PositionOverlay(x, y);
        }

        /// <summary>
        /// Does nothing while the label is hidden. It centres the label vertically on y, and
        /// horizontally on x unless the period display is on.
        /// </summary>
        private void PositionOverlay(int x, int y)
        {
            if (!DragImage.Visible) {
                return;
            }
            DragImage.Top = y - DragImage.Height / 2;
            // With the period toggle checked, the label widens by VMKouki cell widths and reads
            // Moto.pln, so Moto.pln must be set then. Example: width 40 and VMKouki 2 give 40 + 80
            // = 120, and Left = x − (120 − 20) = x − 100.
            if (BtnDispKouki.Checked) {
                // The multiplier used is kept in MarkerKouki.
                MarkerKouki = Moto.pln.VMKouki;
                if (activeGrid == BumoGrid) {
                    ActiveCellSize = Moto.pln.bCell.Size;
                } else {
                    ActiveCellSize = Moto.pln.vCell.Size;
                }
                // The unwidened width is saved first, because the Left calculation needs half the
                // original cell, not half the widened label.
                OriginalWidth = ActiveCellSize.Width;
                ActiveCellSize.Width += ActiveCellSize.Width * Moto.pln.VMKouki;
                DragImage.Size = ActiveCellSize;
                DragImage.Left = x - (DragImage.Width - OriginalWidth / 2);
                return;
            }
            DragImage.Left = x - DragImage.Width / 2;
        }

        private void HideOverlay()
        {
            DragImage.Visible = false;
        }

        /// <summary>
        /// Records which grid and cell were pressed, picks the context menu and stores the press
        /// point. It also clears Moto.pln, so any earlier drag source is dropped.
        /// </summary>
        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            if (sender == BumoGrid) {
                activeGrid = BumoGrid;
            } else {
                activeGrid = VendorGrid;
            }
            activeGrid.Point2Index(e.X, e.Y, out int column, out int row);
            // A press left of the cell columns on a visible row stores that row's height; rows
            // with height 0 are ignored.
            if (column < 0 && row >= 0 && row < activeGrid.RowCount && activeGrid.Rows[row].Height > 0) {
                LastRowHeight = activeGrid.Rows[row].Height;
            }
            activeGrid.Cell = activeGrid.GetCellFromMose(e.X, e.Y);
            activeGrid.CurrentCell = activeGrid.Cell;
            // Only a cell with both a value and a tag counts as a hit. An empty cell sets the
            // press point to −1, −1 and shows the main menu.
            if (activeGrid.Cell != null && activeGrid.Cell.Value != null && activeGrid.Cell.Tag != null) {
                // The cell menu is offered only on editable forms for cells holding a PlanItem.
                // Its seiban entry is disabled for DoSeiban values in bs_SeibanSet.
                if (!ThisReadOnly && activeGrid.Cell.Tag is PlanItem) {
                    ContextMenuStrip = CellContextMenu;
                    SeibanMenuItem.Enabled = !((PlanItem)activeGrid.Cell.Tag).DoSeiban.In(AppGlobals.bs_SeibanSet);
                } else {
                    ContextMenuStrip = MenuMain;
                }
                Moto.X = e.X;
                Moto.Y = e.Y;
            } else {
                ContextMenuStrip = MenuMain;
                Moto.X = -1;
                Moto.Y = -1;
            }
            Moto.pln = null;
        }

        /// <summary>
        /// Checks whether a plan item may be edited, in order: form editable, seiban branch not
        /// finished, no link slip, and no job code unless loading everything. The last check is the
        /// delivery-date rule. The first failing check shows its message and returns false.
        /// </summary>
        private bool CanEditSlip(PlanItem plan)
        {
            if (!IsEditable) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(41984));
                return false;
            }
            if (plan.Seiban.IsGntSeibanFinished(plan.BranchStart)) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(34904));
                return false;
            }
            if (plan.LinkSlip != 0) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(32842));
                return false;
            }
            if (!IsLoadingAll && plan.JCode.isNotNull()) {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(38560));
                return false;
            }
            // Items with a delivery date are refused when the setting for their kind is 1.
            // DoSeiban 2 uses HowPSumiBSeiban, 1 uses HowPSumiFSeiban, 4 uses HowPSumiSSeiban and
            // 0 uses HowPSumiFMRP. Other DoSeiban values never fail this check.
            if (plan.DDate.isNotNull() && (plan.DoSeiban == 2 && AppConfig.HowPSumiBSeiban.In(new int[]
            {
                1
            }) || (plan.DoSeiban == 1 && AppConfig.HowPSumiFSeiban.In(new int[]
            {
                1
            }) || (plan.DoSeiban == 4 && AppConfig.HowPSumiSSeiban.In(new int[]
            {
                1
            }) || (plan.DoSeiban == 0 && AppConfig.HowPSumiFMRP.In(new int[]
            {
                1
            })))))) {
                // The message names the two menu captions under which the setting can be found.
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(35795) + "\r\n" + MessageTranslator.TransMsg(36368) + "\r\n[" + AppStartup.FileLib.fcDateChange.ParentFunc.Text + "]-[" + AppStartup.Pipeline.HowPSumiBSeiban.ParentFnc.Text + "]");
                return false;
            }
            return true;
        }
    }
}
