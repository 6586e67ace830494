/*
 * Copies fields from MasterRc into a row editor and applies the stock side effects of an edited
 * row: posting a change of the ZAIKTANA quantity, and moving the ledger rows of a CODE from one
 * HOKAN value to another. MentTana and MentZaik each have a CheckMode pass, which only appends
 * text to message strings or pools errors, and a write pass, which runs SQL. MentTana picks the
 * posting date only when CheckMode is true and returns it through ssTanaFDate, so the write pass
 * uses whatever date the caller passes back in. MentZaik hands the HOKAN move to MentHokan, which
 * walks the table definitions in AppStartup.Teigi and issues UPDATE and DELETE statements table by
 * table, reporting progress through AppStartup.Counter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OrderEntry {
    public partial class DepartmentChangeService {
        public void SetVals(ref AlneNix.DataRowEditor AllData, SortedList<string, int> FieldList) {
            { 
                // The same flag is passed to every Ready call below and is never changed, so all
                // columns are checked the same way.
                bool CheckWNo = true;
                { 
                    string ColName = "CODE"; if (FieldWriter.ReadyS(ColName, MasterRc.Code, AllData, CheckWNo)) {AllData.Code = MasterRc.Code; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "NAME"; if (FieldWriter.ReadyS(ColName, MasterRc.Name, AllData, CheckWNo)) {AllData.Name = MasterRc.Name; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "MAINBUMO"; if (FieldWriter.ReadyS(ColName, MasterRc.MainBumo, AllData, CheckWNo)) {AllData.MainBumo = MasterRc.MainBumo; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    // Column strings and property names do not always match. DOFUKUSUU is checked
                    // against MasterRc.HasMultiple and written to AllData.DoMultiplicity, and
                    // DOLOT, LOTS, GKU, ADR1 and ADR2 below pair up the same way. Renaming a
                    // property means matching it to its column string by hand.
                    string ColName = "DOFUKUSUU"; if (FieldWriter.ReadyI(ColName, MasterRc.HasMultiple, AllData, CheckWNo)) {AllData.DoMultiplicity = MasterRc.HasMultiple; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DOSEIBAN"; if (FieldWriter.ReadyI(ColName, MasterRc.DoSeiban, AllData, CheckWNo)) {AllData.DoSeiban = MasterRc.DoSeiban; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DORIREKIOYA"; if (FieldWriter.ReadyI(ColName, MasterRc.DoRirekiOya, AllData, CheckWNo)) {AllData.DoRirekiOya = MasterRc.DoRirekiOya; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DORIREKIKO"; if (FieldWriter.ReadyI(ColName, MasterRc.DoRirekiKo, AllData, CheckWNo)) {AllData.DoRirekiKo = MasterRc.DoRirekiKo; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DOLOT"; if (FieldWriter.ReadyI(ColName, MasterRc.HasLot, AllData, CheckWNo)) {AllData.LotCount = MasterRc.HasLot; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "PROJONLY"; if (FieldWriter.ReadyI(ColName, MasterRc.ProjOnly, AllData, CheckWNo)) {AllData.ProjOnly = MasterRc.ProjOnly; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "BUMO"; if (FieldWriter.ReadyS(ColName, MasterRc.Bumo, AllData, CheckWNo)) {AllData.Bumo = MasterRc.Bumo; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "CALEN"; if (FieldWriter.ReadyI(ColName, MasterRc.CaleN, AllData, CheckWNo)) {AllData.CaleN = MasterRc.CaleN; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "FURYOU"; if (FieldWriter.ReadyD(ColName, MasterRc.Furyou, AllData, CheckWNo)) {AllData.Furyou = MasterRc.Furyou; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "LOTS"; if (FieldWriter.ReadyD(ColName, MasterRc.LotSize, AllData, CheckWNo)) {AllData.LotS = MasterRc.LotSize; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    // PickKu is cast to decimal only for the ReadyD check; the assignment copies
                    // MasterRc.PickKu as it is.
                    string ColName = "PICKKU"; if (FieldWriter.ReadyD(ColName, (decimal)MasterRc.PickKu, AllData, CheckWNo)) {AllData.PickKu = MasterRc.PickKu; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "PCAPA"; if (FieldWriter.ReadyD(ColName, MasterRc.PCapa, AllData, CheckWNo)) {AllData.PCapa = MasterRc.PCapa; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "JCODE"; if (FieldWriter.ReadyS(ColName, MasterRc.JCode, AllData, CheckWNo)) {AllData.JCode = MasterRc.JCode; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "VENDOR"; if (FieldWriter.ReadyS(ColName, MasterRc.Vendor, AllData, CheckWNo)) {AllData.Vendor = MasterRc.Vendor; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "GKU"; if (FieldWriter.ReadyI(ColName, MasterRc.Amount, AllData, CheckWNo)) {AllData.GakuCode = MasterRc.Amount; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DESNAME"; if (FieldWriter.ReadyS(ColName, MasterRc.DesName, AllData, CheckWNo)) {AllData.DesName = MasterRc.DesName; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DESNAMEGENP"; if (FieldWriter.ReadyS(ColName, MasterRc.DesNameGenp, AllData, CheckWNo)) {AllData.DesNameGenp = MasterRc.DesNameGenp; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "ZIP"; if (FieldWriter.ReadyS(ColName, MasterRc.Zip, AllData, CheckWNo)) {AllData.Zip = MasterRc.Zip; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "BUSHO"; if (FieldWriter.ReadyS(ColName, MasterRc.Busho, AllData, CheckWNo)) {AllData.Busho = MasterRc.Busho; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "ADR1"; if (FieldWriter.ReadyS(ColName, MasterRc.Address1, AllData, CheckWNo)) {AllData.AddressLine1 = MasterRc.Address1; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "ADR2"; if (FieldWriter.ReadyS(ColName, MasterRc.Address2, AllData, CheckWNo)) {AllData.AddressLine2 = MasterRc.Address2; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "VCODE"; if (FieldWriter.ReadyS(ColName, MasterRc.VCode, AllData, CheckWNo)) {AllData.VCode = MasterRc.VCode; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "PRICE"; if (FieldWriter.ReadyD(ColName, MasterRc.Price, AllData, CheckWNo)) {AllData.Price = MasterRc.Price; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "STIME"; if (FieldWriter.ReadyD(ColName, MasterRc.STime, AllData, CheckWNo)) {AllData.STime = MasterRc.STime; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "DTIME"; if (FieldWriter.ReadyD(ColName, MasterRc.DTime, AllData, CheckWNo)) {AllData.DTime = MasterRc.DTime; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "HOKAN"; if (FieldWriter.ReadyS(ColName, MasterRc.Hokan, AllData, CheckWNo)) {AllData.Hokan = MasterRc.Hokan; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "NEXTBUMO"; if (FieldWriter.ReadyS(ColName, MasterRc.NextBumo, AllData, CheckWNo)) {AllData.NextBumo = MasterRc.NextBumo; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "NOUBA"; if (FieldWriter.ReadyS(ColName, MasterRc.Nouba, AllData, CheckWNo)) {AllData.Nouba = MasterRc.Nouba; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "KCODE"; if (FieldWriter.ReadyS(ColName, MasterRc.KCode, AllData, CheckWNo)) {AllData.KCode = MasterRc.KCode; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "NEWCODE"; if (FieldWriter.ReadyS(ColName, MasterRc.NewCode, AllData, CheckWNo)) {AllData.NewCode = MasterRc.NewCode; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "WCODE"; if (FieldWriter.ReadyS(ColName, MasterRc.WCode, AllData, CheckWNo)) {AllData.WCode = MasterRc.WCode; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
                { 
                    string ColName = "CUST"; if (FieldWriter.ReadyS(ColName, MasterRc.Cust, AllData, CheckWNo)) {AllData.Cust = MasterRc.Cust; if (!FieldList.ContainsKey(ColName)) {FieldList.Add(ColName, 0);}} 
                } 
            }

        }
        /// <summary>
        /// Posts a change of ZAIKTANA for an existing row. With CheckMode true it builds message
        /// lines in MsgStr2, sets ssTanaFDate and runs ZaikTanaHanei with check number 1, pooling
        /// an error on failure. With CheckMode false it updates the ZAIKTANA column of the stock
        /// table and posts with check number 0.
        /// </summary>
        public void MentTana(AlneNix.DataRowEditor Db, bool NewRecord, ref string MsgStr1, ref string MsgStr2, ref bool ssChgedZaikTana, ref string ssTanaFDate, bool CheckMode) {
            string js = ""; string wh = ""; int DoRirekiKo = 0; int DoSeiban = 0;
            var tG = default(decimal);
            // The quantity logic runs only for an existing row whose CODE and HOKAN are both
            // unchanged. For a new row, or one whose CODE or HOKAN changed, this block is skipped
            // and ssChgedZaikTana keeps the value the caller passed in, which alone then decides
            // whether the posting at the end runs.
            if (!NewRecord && !Db.Changed("CODE") && !Db.Changed("HOKAN")) {
                ssChgedZaikTana = false;
                tG = 0;
                // A delta is taken only when no TanaStartDate is set, direct ZAIKTANA input is
                // allowed and ZAIKTANA actually changed. Otherwise tG stays 0 and ssChgedZaikTana
                // stays false.
                if (AlneNix.TextExtensions.isNull(AlneNix.AppStartup.Network.TanaStartDate) && AlneNix.AppStartup.Network.CanInputZaikTana && Db.Changed("ZAIKTANA")) {
                    // Both flags are read from the head table using the original CODE; CODE cannot
                    // differ from it here, given the check above. They are passed on to
                    // ZaikTanaHanei.
                    DoRirekiKo = AlneNix.AppStartup.LedgerDb.GetInt("Select DORIREKIKO From " + AlneNix.AppStartup.HeadTbl + " Where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(Db.OrgVal("CODE").ToString()));
                    DoSeiban = AlneNix.AppStartup.LedgerDb.GetInt("Select DOSEIBAN From " + AlneNix.AppStartup.HeadTbl + " Where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(Db.OrgVal("CODE").ToString()));
                    if (CheckMode) {
                        // The posting date is either the stocktake end date ("[ON]") or today
                        // ("[OFF]"), and the chosen date is returned through ssTanaFDate.
                        if (AlneNix.AppStartup.Network.MakeSActQByTanaEndDate) {
                            wh = AlneNix.AppStartup.Network.TanaEndDate;
                            // An empty TanaEndDate defaults to today and is stored back into
                            // Network, so later calls see it as set. A non-empty value is
                            // normalised in place by SetDateFormatChkEx; if that fails, an error
                            // quoting the stored date is pooled and processing goes on.
                            if (AlneNix.TextExtensions.isNull(wh)) {wh = AlneNix.AppGlobals.Today19S; AlneNix.AppStartup.Network.TanaEndDate = AlneNix.AppGlobals.Today19S;} else if (!formatHelper.SetDateFormatChkEx(ref wh, false, AlneNix.AppGlobals.TShowShiftMode.ShowShfitTail, AlneNix.AppGlobals.TYMDFormat.YMD)) {AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(29782) + " " + formatHelper.ShowDateFormatYMD(AlneNix.AppStartup.Network.TanaEndDate) + AlneNix.AppGlobals.ShiftErrStr);}
                            js = "[ON]";
                            // wh is reused here: after the date check it becomes the display text
                            // for the chosen date.
                            wh = "(" + AlneNix.MessageTranslator.TransMsg(8758) + " → " + formatHelper.ShowDateFormatSura(AlneNix.AppStartup.Network.TanaEndDate) + " (" + AlneNix.MessageTranslator.TransMsg(28625) + "))";
                            ssTanaFDate = AlneNix.AppStartup.Network.TanaEndDate;
                        } else {
                            js = "[OFF]";
                            wh = "(" + AlneNix.MessageTranslator.TransMsg(8758) + " → " + formatHelper.ShowDateFormatSura(AlneNix.AppGlobals.Today19S) + " (" + AlneNix.MessageTranslator.TransMsg(4887) + "))";
                            ssTanaFDate = AlneNix.AppGlobals.Today19S;
                        }
                        // AddStrAfter is applied to the existing MsgStr2 before each append, so
                        // these two lines extend whatever earlier checks have already written.
                        MsgStr2 = formatHelper.AddStrAfter(MsgStr2) + "  " + AlneNix.MessageTranslator.TransMsg(28257) + AlneNix.MessageTranslator.TransMsg(29783) + "  →  " + js;
                        MsgStr2 = formatHelper.AddStrAfter(MsgStr2) + "    " + wh;
                    }
                    ssChgedZaikTana = true;
                    // tG is the rounded difference between the new and original ZAIKTANA. For
                    // example, original 10 and new 12.5 give 2.5 before RoundVolume; a decrease
                    // gives a negative tG.
                    tG = formatHelper.RoundVolume((decimal)Db.NewVal("ZAIKTANA") - (decimal)Db.OrgVal("ZAIKTANA"));
                }
                // The write pass updates only the stock table's ZAIKTANA column, and only when
                // text read/write is enabled. Its condition (start date set OR input allowed) is
                // wider than the delta condition above, so the column can be written even when no
                // delta is posted.
                if (!CheckMode && AlneNix.AppGlobals.TextReadWrite) {
                    if (AlneNix.TextExtensions.isNotNull(AlneNix.AppStartup.Network.TanaStartDate) || AlneNix.AppStartup.Network.CanInputZaikTana) {
                        if (Db.Changed("ZAIKTANA")) {
                            // The row is matched on the current CODE and HOKAN, which equal the
                            // originals here, and the input date is refreshed through
                            // SetInputDate.
                            AlneNix.AppStartup.LedgerDb.ExeSQL("update " + AlneNix.AppStartup.ZaikTbl + " set ZAIKTANA=" + AlneNix.AppStartup.LedgerDb.MojiIns(formatHelper.ConvS(Db.ZaikTana, false)) + AlneNix.AppStartup.LedgerDb.SetInputDate(false) + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(Db.Code) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(Db.Hokan));
                        }
                    }
                }
            }
            // The posting builds its InventoryRecord from original column values, so it reflects
            // the row as it stood before the edit.
            if (ssChgedZaikTana) {
                var RRc = new AlneNix.InventoryRecord();
                RRc.Code = Db.OrgVal("CODE").ToString();
                RRc.Hokan = Db.OrgVal("HOKAN").ToString();
                RRc.Genka = Db.OrgVal("GENKA").ToString();
                RRc.ASumPrice = (decimal)Db.OrgVal("ASUMPRICE");
                RRc.ATumiPrice = (decimal)Db.OrgVal("ATUMIPRICE");
                AlneNix.ProgressStatusStrip EE = null;
                int CheckNo = 0;
                // CheckNo 1 marks the CheckMode pass and 0 the real posting; ZaikTanaHanei
                // receives it as its last argument.
                if (CheckMode) {CheckNo = 1;} else {CheckNo = 0;}
                // A failed posting is reported only in CheckMode; in the write pass the false
                // result is not acted on here.
                if (!Accessor.ZaikTanaHanei(RRc, tG, ssTanaFDate, DoRirekiKo, DoSeiban, true, true, ref EE, CheckNo)) {if (CheckMode) {AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(46659));}}
            }
        }
        /// <summary>
        /// Moves the stock rows of an existing item when its HOKAN was edited. CheckMode only
        /// appends a message to MsgStr1; otherwise MentHokan rewrites the tables, and a cancel or
        /// false result aborts through Err.CancelProc.
        /// </summary>
        public void MentZaik(AlneNix.DataRowEditor Db, bool NewRecord, ref string MsgStr1, bool CheckMode) {
            AlneNix.AppStartup.LedgerDb.GetInt("Select DOSEIBAN from " + AlneNix.AppStartup.HeadTbl + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns((string)Db.NewVal("CODE")));
            if (!NewRecord && Db.Changed("HOKAN")) {
                // The move is only considered when the stock table holds exactly one row for the
                // code; with 0 or several rows nothing happens.
                if (1 == AlneNix.AppStartup.LedgerDb.GetInt("Select Count(CODE) from " + AlneNix.AppStartup.ZaikTbl + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(Db.Code))) {
                    if (CheckMode) {
                        MsgStr1 = formatHelper.AddStrAfter(MsgStr1) + AlneNix.MessageTranslator.TransMsg(33992);
                    } else {
                        bool NewExits = false;
                        // "XZAIK" contains "ZAIK", so MentHokan excludes the stock table from its
                        // loop, and no PORDER or project data is passed, so the general HOKAN
                        // branch runs. The ZOldOK result is not used here.
                        if (!MentHokan(Db.Code, Db.OrgVal("HOKAN").ToString(), Db.Hokan, out NewExits, "XZAIK")) {AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(32452));}
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites HOKAN from OldHokan to NewHokan for dCode across every created table that has
        /// the needed columns. With dPOrder empty it works on all rows of the code; with dPOrder
        /// set it limits the change to that PORDER/PEDA, or to SORDER/SEDA rows linked to
        /// ProjData's SEIBAN. Returns false only if the progress counter is canceled, otherwise
        /// true. Counter.Stop runs in finally, so an exception or early return still closes the
        /// progress display.
        /// </summary>
        public bool MentHokan(string dCode, string OldHokan, string NewHokan, out bool ZOldOK, string FromTbl = "", string dPOrder = "", int dPEda = 0, AlneNix.DataRowEditor ProjData = null) {
            bool RetBool = true;
            bool TargetHasHokan;
            string Int1 = ""; string Int2 = ""; string Int3 = ""; string Item1 = "";
            // FromTbl selects one table to leave out of the loop, tested case-insensitively with
            // ITEM before ZAIK. Item1 also switches on the ZOld and MOTO handling below when it
            // names the item table. Any other value leaves Item1 empty.
            if (FromTbl.ToUpper().Contains("ITEM")) {Item1 = AlneNix.AppStartup.ItemTbl;} else if (FromTbl.ToUpper().Contains("ZAIK")) {Item1 = AlneNix.AppStartup.ZaikTbl;}
            // ZOldOK starts true and is cleared only when the ZOld table is skipped because of
            // date clashes.
            ZOldOK = true;
            try {
                // The counter total is the full table count, while the loop walks the filtered
                // list returned by GetTablesbyKind.
                AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(13438), AlneNix.AppStartup.Teigi.Tables.Count, "", true);
                foreach (var Tbl in AlneNix.AppStartup.Teigi.GetTablesbyKind(null, true, true)) {
                    AlneNix.AppStartup.Counter.Count(); AlneNix.AppStartup.Counter.CMsg(Tbl.TableName);
                    // A cancel is checked after each table, so tables already updated stay updated
                    // when false is returned.
                    if (AlneNix.AppStartup.Counter.Canceled) {return false;}
                    // Tables whose name starts with CharV, tables not yet created, the Item1 table
                    // and the three listed trace and account tables are not touched.
                    if (AlneNix.TextExtensions.Substr(Tbl.TableName, 0, 1) != AlneNix.AppGlobals.CharV && Tbl.IsCreated && AlneNix.TextExtensions.NotIn(Tbl.SchemaTable, new string[] {Item1, AlneNix.AppStartup.TrceTbl, AlneNix.AppStartup.AActTbl, AlneNix.AppStartup.ATrnTbl})) {
                        if (Tbl.SchemaTable == AlneNix.AppStartup.ProjTbl) {
                            // For the project table, only rows with RBAN=0 are moved. When
                            // ProjData is given, the row for its own SEIBAN/BEDA/JEDA is excluded
                            // as well. Int2 is reset for every other table.
                            if (AlneNix.TextExtensions.isNotNull(ProjData)) {Int2 = " and (SEIBAN<>" + AlneNix.AppStartup.LedgerDb.MojiIns(ProjData.Seiban) + " or BEDA<>" + ProjData.BEda + " or JEDA<>" + ProjData.JobBranch + ") and RBAN=0";} else {Int2 = " and RBAN=0";}
                        } else {Int2 = "";}
                        if (AlneNix.TextExtensions.isNull(dPOrder)) { // 発注番号で開く場合でなければ
                            TargetHasHokan = false;
                            Int3 = "";
                            if (Tbl.GetFieldNameList.Contains("HOKAN") && Tbl.GetFieldNameList.Contains("CODE")) {
                                if (OldHokan == AlneNix.AppGlobals.cProjBumo) { // 引当がプロジェクトなら
                                    // When the old HOKAN is the project value and HOKAN is part of
                                    // the table's primary key, moving a row could collide with an
                                    // existing row for NewHokan.
                                    TargetHasHokan = AlneNix.AppStartup.Teigi.GetTable(Tbl.TableName).PrimaryIndex.FieldsStr.Contains("HOKAN"); // のみ HOKAN有 プロ引
                                    // The not-exists clause is not correlated to the updated row.
                                    // If any row for dCode with NewHokan already exists, no row is
                                    // moved, and the delete below then removes the old rows
                                    // instead.
                                    if (TargetHasHokan) {Int3 = " and not exists(select CODE from " + Tbl.SchemaTable + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + ")";}
                                }
                                // Int1 appends a SET of the input date only for tables that have
                                // an INPUTDATE column.
                                if (Tbl.GetFieldNameList.Contains("INPUTDATE")) {Int1 = AlneNix.AppStartup.LedgerDb.SetInputDate(false);} else {Int1 = "";}
                                // LnkATbl rows are moved before the RAct table itself. The
                                // subquery looks for RAct rows that still carry OldHokan, so
                                // running it after the update below would match nothing.
                                if (Tbl.SchemaTable == AlneNix.AppStartup.RActTbl) {AlneNix.AppStartup.LedgerDb.ExeSQL("update " + AlneNix.AppStartup.LnkATbl + " set HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where exists(select r.SORDER from " + AlneNix.AppStartup.RActTbl + " r where r.SORDER=" + AlneNix.AppStartup.LnkATbl + ".SORDER and r.SEDA=" + AlneNix.AppStartup.LnkATbl + ".SEDA and r.BUN=" + AlneNix.AppStartup.LnkATbl + ".BUN and r.CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and  r.HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + ") and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan));}
                                // The update runs unless this is the ZOld table, Item1 is the item
                                // table, TargetHasHokan is false, and some ZOld row for OldHokan
                                // already has a row for NewHokan on the same Y4MMDD. In that case
                                // the table is left as it is and ZOldOK becomes false. The count
                                // query runs only when the earlier tests are all false.
                                if (Tbl.SchemaTable != AlneNix.AppStartup.ZOldTbl || Item1 != AlneNix.AppStartup.ItemTbl || TargetHasHokan || AlneNix.AppStartup.LedgerDb.GetInt("select count(*) from " + AlneNix.AppStartup.ZOldTbl + " zo where zo.CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and zo.HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + " and exists(select CODE from " + AlneNix.AppStartup.ZOldTbl + " z1 where z1.CODE=zo.CODE and z1.HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + " and z1.Y4MMDD=zo.Y4MMDD)") == 0) {
                                    AlneNix.AppStartup.LedgerDb.ExeSQL("update " + Tbl.SchemaTable + " set HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + Int3 + Int2);
                                    // Removes the OldHokan rows that could not be moved because a
                                    // NewHokan row already existed. Rows that were moved no longer
                                    // match.
                                    if (TargetHasHokan) {AlneNix.AppStartup.LedgerDb.ExeSQL("delete from " + Tbl.SchemaTable + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan));}
                                } else {ZOldOK = false;}
                            }
                            // In the item case, the MOTO column is also moved from OldHokan to
                            // NewHokan, but only in the pick, PAct and RHik tables.
                            if (Item1 == AlneNix.AppStartup.ItemTbl && Tbl.GetFieldNameList.Contains("MOTO")) {
                                if (Tbl.GetFieldNameList.Contains("INPUTDATE")) {Int1 = AlneNix.AppStartup.LedgerDb.SetInputDate(false);} else {Int1 = "";}
                                if (AlneNix.TextExtensions.In(Tbl.SchemaTable, new string[] {AlneNix.AppStartup.PickTbl, AlneNix.AppStartup.PActTbl})) {
                                    AlneNix.AppStartup.LedgerDb.ExeSQL("update " + Tbl.SchemaTable + " set MOTO=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and MOTO=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan));
                                } else if (Tbl.SchemaTable == AlneNix.AppStartup.RHikTbl) {
                                    // RHik rows have no CODE filter of their own. They are matched
                                    // through the receipt table row with the same SORDER/SEDA
                                    // whose CODE is dCode.
                                    AlneNix.AppStartup.LedgerDb.ExeSQL("update " + AlneNix.AppStartup.RHikTbl + " set MOTO=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where (select CODE from " + AlneNix.AppStartup.ReceTbl + " re where " + AlneNix.AppStartup.RHikTbl + ".SORDER=re.SORDER and " + AlneNix.AppStartup.RHikTbl + ".SEDA=re.SEDA)=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and MOTO=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan)); // 出荷用。
                                }
                            }
                        } else {// 発注番号で開く場合
                            // Tables with PORDER and PEDA have only the rows of that order moved.
                            // dPEda is formatted by Ui.ConvS, and Int2 still applies to the
                            // project table.
                            if (Tbl.GetFieldNameList.Contains("HOKAN") && Tbl.GetFieldNameList.Contains("CODE") && Tbl.GetFieldNameList.Contains("PORDER") && Tbl.GetFieldNameList.Contains("PEDA")) {
                                if (Tbl.GetFieldNameList.Contains("INPUTDATE")) {Int1 = AlneNix.AppStartup.LedgerDb.SetInputDate(false);} else {Int1 = "";}
                                AlneNix.AppStartup.LedgerDb.ExeSQL("update " + Tbl.SchemaTable + " set HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + " and PORDER=" + AlneNix.AppStartup.LedgerDb.MojiIns(dPOrder) + " and PEDA=" + AlneNix.AppStartup.Ui.ConvS(dPEda, false) + Int2);
                            }
                            if (Tbl.GetFieldNameList.Contains("HOKAN") && Tbl.GetFieldNameList.Contains("CODE")) {
                                if (Tbl.GetFieldNameList.Contains("INPUTDATE")) {Int1 = AlneNix.AppStartup.LedgerDb.SetInputDate(false);} else {Int1 = "";}
                                if (Tbl.GetFieldNameList.Contains("PORDER") && Tbl.GetFieldNameList.Contains("PEDA")) {
                                    AlneNix.AppStartup.LedgerDb.ExeSQL("update " + Tbl.SchemaTable + " set HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + " and PORDER=" + AlneNix.AppStartup.LedgerDb.MojiIns(dPOrder) + " and PEDA=" + AlneNix.AppStartup.Ui.ConvS(dPEda, false) + Int2);
                                } else if (Tbl.GetFieldNameList.Contains("SORDER") && Tbl.GetFieldNameList.Contains("SEDA") && AlneNix.TextExtensions.isNotNull(ProjData) && AlneNix.TextExtensions.isNotNull(ProjData.Seiban)) {
                                    // As in the general branch, LnkATbl is updated first, while
                                    // RAct rows still carry OldHokan, and it is further limited to
                                    // orders of the same project.
                                    if (Tbl.SchemaTable == AlneNix.AppStartup.RActTbl) {AlneNix.AppStartup.LedgerDb.ExeSQL("update " + AlneNix.AppStartup.LnkATbl + " set HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where exists(select r.SORDER from " + AlneNix.AppStartup.RActTbl + " r where r.SORDER=" + AlneNix.AppStartup.LnkATbl + ".SORDER and r.SEDA=" + AlneNix.AppStartup.LnkATbl + ".SEDA and r.BUN=" + AlneNix.AppStartup.LnkATbl + ".BUN and r.CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and  r.HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + ") and exists(select s.SORDER from " + AlneNix.AppStartup.LnkSTbl + " s where s.SEIBAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(ProjData.Seiban) + " and s.BEDA=" + ProjData.BEda + " and s.SORDER=" + AlneNix.AppStartup.LnkATbl + ".SORDER and s.SEDA=" + AlneNix.AppStartup.LnkATbl + ".SEDA) and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan));}
                                    AlneNix.AppStartup.LedgerDb.ExeSQL("update " + Tbl.SchemaTable + " set HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(NewHokan) + Int1 + " where exists(select s.SORDER from " + AlneNix.AppStartup.LnkSTbl + " s where s.SEIBAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(ProjData.Seiban) + " and s.BEDA=" + ProjData.BEda + " and s.SORDER=" + Tbl.SchemaTable + ".SORDER and s.SEDA=" + Tbl.SchemaTable + ".SEDA) and CODE=" + AlneNix.AppStartup.LedgerDb.MojiIns(dCode) + " and HOKAN=" + AlneNix.AppStartup.LedgerDb.MojiIns(OldHokan) + Int2);
                                }
                            }
                        }
                    }
                }
            } finally {AlneNix.AppStartup.Counter.Stop();}return RetBool;
        }
    }
}
