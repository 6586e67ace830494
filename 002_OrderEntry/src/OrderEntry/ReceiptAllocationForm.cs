/*
 * Lists receipt rows and, when opened from DeliveryForm, allocates the outstanding quantity of the
 * selected rows onto dispatch records as load rows. On_BtnTekiyou_Click drives this inside one
 * transaction. It walks the rows against the dispatches in numbered stages, uses CanLoadToDispatch
 * to pick targets, and uses AddLoad to insert load rows and fill the dispatch's NOUBA and ROUTE
 * slots. When SystemSettings.MakeHaisAuto is on, a second pass first calls MakeAutoDispatches,
 * which creates dispatch rows per area from vehicle records. The toggle button BtnAri switches on
 * a stock limit, which affects both the search filter and the allocation. The stocks dictionary is
 * shared across these methods: MakeAutoDispatches clears and seeds it, the click handler reads it,
 * and AddLoad draws it down.
 */
namespace OrderEntry {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using AlneNix;
    using ULB = AlneNix.MessageTranslator;

    /// <summary>
    /// Search form for receipt rows; the constructor hands FrmLib to the base class as its Lib.
    /// </summary>
    public class ReceiptAllocationForm : SearchForm {
        public ReceiptAllocationFormLib FrmLib;
        public static ReceiptAllocationForm Instance;
        /// <summary>
        /// Running totals for one area, kept in a SortedList by MakeAutoDispatches; being a struct,
        /// a value read from the list is a copy, which is why the code removes and re-adds the
        /// entry after changing it.
        /// </summary>
        private struct AreaTotals {
            public string Area;
            public decimal Quantity;
            public decimal LotCount;
            public decimal TotalVolume;
            public decimal TotalWeight;
        }
        private enum AllocationStage {
            First,
            Second,
            Third,
            Fourth,
            Fifth,
            Sixth
        }
        public static System.Type FormType = typeof(ReceiptAllocationForm);
        /// <summary>
        /// Filled by SqlHelper.GetStdVhcl; its Vehicle must be non-empty for automatic dispatching,
        /// and it is the template passed to MakeNewBin when stage 4 creates a new dispatch.
        /// </summary>
        private AlneNix.VehicleRecord stdVehicle;
        private IContainer components;
        /// <summary>
        /// Check-on-click toolbar button; while Checked, MakeFilter adds the stock condition and
        /// the allocation caps each row's quantity by the remaining stock in stocks.
        /// </summary>
        public MacroButton BtnAri = new MacroButton();
        /// <summary>
        /// Remaining stock per MakeStockKey(code, hokan) during one allocation run; a key that is
        /// absent reads as zero through GetStock.
        /// </summary>
        private Dictionary<string, decimal> stocks = new Dictionary<string, decimal>();

        public ReceiptAllocationForm() {
            this.InitializeComponent();
            this.FrmLib = new ReceiptAllocationFormLib();
            this.Lib = this.FrmLib;
        }

        /// <summary>
        /// Wires the grid double-click to the apply button and builds BtnAri; the tooltip gains the
        /// extra message only when Opt.Seiban is set.
        /// </summary>
        public override void Each_Load(object sender, System.EventArgs e) {
            base.Each_Load(sender, e);

            this.MainDh.Grid.DoubleClick += this.Grid_DoubleClick;
            this.BtnAri.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAri.Text = ULB.TransMsg(38427);
            var seibanText = "";
            if(this.Opt.Seiban)
                seibanText = ULB.TransMsg(38428);
            this.BtnAri.ToolTipText = ULB.TransMsg(38429) + seibanText + ULB.TransMsg(38430);
            this.BtnAri.CheckOnClick = true;
            this.BtnAri.ForeColor = Color.MediumBlue;
            this.BtnAri.Click += this.BtnAri_Click;
            // Inserted ahead of the last existing toolbar item, so Items must hold at least one
            // item here.
            this.BarTitle.Items.Insert(this.BarTitle.Items.Count - 1, this.BtnAri);
            this.BtnAri.Visible = false;
        }

        /// <summary>
        /// Re-runs the search so MakeFilter rebuilds the condition from BtnAri's new Checked state.
        /// </summary>
        private void BtnAri_Click(object sender, System.EventArgs e) {
            this.Redisplay(0);
        }

        /// <summary>
        /// Only MainDh gets extra conditions; every other DataHouse uses the base filter alone. The
        /// result is combined with the base filter through SqlHelper.BetweenAnd.
        /// </summary>
        public override System.String MakeFilter(DataHouseControl Dh) {
            if(Dh == this.MainDh) {
                var filter = "";
                // Keeps receipts r that the stock can cover. A row with DOSEIBAN=0 passes when
                // KVOL-TJITU is at most the summed ZAIK for its CODE/HOKAN with JYOGAI=0, and the
                // Case turns a null sum into 0. A row with DOSEIBAN<>0 passes when HVOL is at most
                // the summed TJITU of slips reached through the LnkS and LnkP tables.
                if(this.BtnAri.Checked)
                    filter = "(\r\nr.DOSEIBAN=0 and (r.KVOL-r.TJITU)<=(select " + SqlHelper.SQL.Case("", "when sum(z.ZAIK) is null then 0", "sum(z.ZAIK)") + " from " + AppStartup.ZaikTbl + " z where z.CODE=r.CODE and z.HOKAN=r.HOKAN and z.JYOGAI=0)\r\nor\r\nr.DOSEIBAN<>0 and r.HVOL<=(select sum(s.TJITU) from " + AppStartup.SlipTbl + " s left join " + AppStartup.LnkSTbl + " ls on ls.SORDER=r.SORDER and ls.SEDA=r.SEDA left join " + AppStartup.LnkPTbl + " lp on lp.SEIBAN=ls.SEIBAN and lp.BEDA=ls.BEDA where s.PORDER=lp.PORDER and s.PEDA=lp.PEDA)\r\n)";
                else
                    filter = "";
                // When DeliveryForm2.Frm owns the form, this replaces any stock condition built
                // above rather than adding to it.
                if(this.OwnerFrm == DeliveryForm2.Frm)
                    filter = "(SLEVEL in(1,2))";
                return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
            }
            return base.MakeFilter(Dh);
        }

        /// <summary>
        /// Writes NOUBA{i} and, only for a positive route, ROUTE{i}, then saves the dispatch.
        /// Example: i=3, route=4 sets NOUBA3 and ROUTE3=4; route=-1 leaves ROUTE3 as it was.
        /// </summary>
        public void SetNouba(AlneNix.DispatchDataAccess hd, int i, string vl, int route) {
            var column = "NOUBA" + i.ToString();
            hd.SetStr(column, vl);
            if(route >= 1) {
                column = "ROUTE" + i.ToString();
                hd.SetInt(column, route);
            }
            hd.Update();
        }

        /// <summary>
        /// Records quantity from a receipt row on a dispatch. When a load row already exists for
        /// the same VOrder and order/slip, it only adds to that row's KeyVolume. Otherwise it
        /// inserts a new load row and makes sure the row's NOUBA value sits in one of the
        /// dispatch's NOUBA slots.
        /// </summary>
        private void AddLoad(
            AlneNix.DispatchDataAccess dispatch,
            AlneNix.DataRowEditor row,
            int route,
            AlneNix.TPackRc pack,
            decimal quantity,
            decimal lots,
            decimal loose) {
            var load = new AlneNix.LoadTable();
            decimal stock;
            string stockKey;

            // Stock is drawn down before the existing-row check, so both paths consume it; a key
            // never seeded starts from zero and goes negative.
            if(this.BtnAri.Checked) {
                stockKey = this.MakeStockKey(row.Code, row.Hokan);
                stock = this.GetStock(stockKey);
                stock -= quantity;
                this.SetStock(stockKey, stock);
            }

            // The early return skips the insert and the NOUBA slot handling below.
            if(load.GetSQL("select * from " + AppStartup.LoadTbl + " where VORDER=" + SqlHelper.MojiIns(dispatch.VOrder) + " and " + SqlHelper.MakeSOrderEStr(row.SOrder, row.SlipNumber, ""))) {
                load.KeyVolume = load.KeyVolume + quantity;
                return;
            }
            // Matching columns are copied from the receipt row first; the assignments that follow
            // overwrite the load-specific fields.
            SqlHelper.CopyDt2Dt(row, load);
            // A negative route means the caller found no slot; FindNoubaRoute may also fill
            // dispatch.Area when it is empty.
            if(route < 0)
                this.FindNoubaRoute(dispatch, row.Nouba, out route);
            load.VOrder = dispatch.VOrder;
            load.KeyVolume = quantity;
            load.LotS = pack.LotS;
            load.PackedVolume = lots;
            load.Bara = loose;
            load.Volume = pack.Volume;
            load.Weight = pack.Weight;
            var record = load.All;
            load.Insert(record);
            // The scan stops at the first slot holding the same value or at the first empty slot.
            // Example: with slots "A", "", "B" and Nouba "B", slot 1 is written because it is
            // reached before slot 2.
            for(int i = 0; i < SystemSettings.MaxNouba; i++) {
                if(dispatch.GetNouba(i, false) == row.Nouba)
                    return;
                if(TextExtensions.isNull(dispatch.GetNouba(i, false))) {
                    this.SetNouba(dispatch, i, row.Nouba, route);
                    return;
                }
            }
            // Reached only when every one of the MaxNouba slots holds some other value.
            Err.Exit(ULB.TransMsg(38621) + "\r\n" + ULB.TransMsg(39513) + dispatch.VOrder);
        }

        /// <summary>
        /// Builds the text appended to "not found" errors: a header message followed by the
        /// distinct receipt NOUBA values, leaving out the value passed in. Returns "" when the
        /// query finds nothing.
        /// </summary>
        private string MakeUnmatchedNoubaList(string nouba) {
            var text = "";
            var condition = "";
            for(int i = 0; i < SystemSettings.MaxNouba; i++)
                condition = condition + " and NOUBA" + i.ToString() + "<>r.NOUBA";
            // Drops the leading " and" (four characters). Example with MaxNouba=2: " and
            // NOUBA0<>r.NOUBA and NOUBA1<>r.NOUBA" becomes " NOUBA0<>r.NOUBA and NOUBA1<>r.NOUBA".
            condition = TextExtensions.RemoveStart(condition, 4);
            var receipts = new AlneNix.ReceiptTableAccess();
            if(receipts.GetSQL("select distinct NOUBA from " + AppStartup.ReceTbl + " r where exists(select AREA from " + AppStartup.AreaTbl + " where " + condition + " )")) {
                text = "\r\n" + ULB.TransMsg(40058);
                do {
                    if(nouba != receipts.Nouba)
                        text = text + "\r\n" + receipts.Nouba;
                } while(receipts.Next());
            }
            return text;
        }

        /// <summary>
        /// Sets route to the 1-based index of the area column that holds nouba, or leaves it at -1.
        /// When the dispatch has an area and that area row exists but lists nouba nowhere, route
        /// stays -1 without an error. A missing area row ends with Err.Exit.
        /// </summary>
        private void FindNoubaRoute(
            AlneNix.DispatchDataAccess dispatch,
            string nouba,
            out int route) {
            route = -1;
            var areas = new AlneNix.AreaDataAccess();
            // Built in advance and used only on the error paths.
            var message = ULB.TransMsg(40059) +
                "\r\n" + ULB.TransMsg(40060) + nouba;
            if(TextExtensions.isNotNull(dispatch.Area)) {
                if(areas.GetSQL("select * from " + AppStartup.AreaTbl + " where AREA=" + SqlHelper.MojiIns(dispatch.Area) + " order by AREA")) {
                    for(int i = 0; i < SystemSettings.MaxNouba; i++) {
                        // Upper-cases the column text and compares it with nouba as passed.
                        if(areas.GetStr("NOUBA" + i.ToString()).ToUpper() == nouba) {
                            route = i + 1;
                            break;
                        }
                    }
                } else {
                    message = message + this.MakeUnmatchedNoubaList(nouba);
                    Err.Exit(message);
                }
            } else {
                // With no area on the dispatch, every NOUBA column is searched in turn. Only when
                // no column holds the point does it end with an error.
                for(int i = 0; i < SystemSettings.MaxNouba; i++) {
                    if(areas.GetSQL("select * from " + AppStartup.AreaTbl + " where NOUBA" + i.ToString() + "=" + SqlHelper.MojiIns(nouba) + " order by AREA")) {
                        // Fills the dispatch's area in memory, so later lookups for this dispatch
                        // take the area branch.
                        dispatch.Area = areas.Area;
                        route = i + 1;
                        break;
                    }
                }
                if(route < 0) {
                    message = message + this.MakeUnmatchedNoubaList(nouba);
                    Err.Exit(message);
                }
            }
        }

        /// <summary>
        /// Decides whether a dispatch may take a row with this NOUBA value. Any slot already
        /// holding it (case-insensitive) gives true with route -1. At stages 0 and 2 that is the
        /// only way to succeed. At later stages a match in the dispatch area's NOUBA columns also
        /// succeeds and returns the 1-based column index. Example: the area row has NOUBA2="X",
        /// nouba is "x", stage 1: true, route=3.
        /// </summary>
        private bool CanLoadToDispatch(int stage, AlneNix.DispatchDataAccess dispatch, string nouba, out int route) {
            nouba = nouba.ToUpper();
            for(int i = 0; i < SystemSettings.MaxNouba; i++) {
                if(dispatch.GetStr("NOUBA" + i.ToString()).ToUpper() == nouba)
                {
                    route = -1;
                    return true;
                }
            }
            if(TextExtensions.In(stage, 0, 2)) {
                route = -1;
                return false;
            }
            if(TextExtensions.isNotNull(dispatch.Area)) {
                var areas = new AlneNix.AreaDataAccess();
                if(areas.GetSQL("select * from " + AppStartup.AreaTbl + " where AREA=" + SqlHelper.MojiIns(dispatch.Area) + " order by AREA")) {
                    for(int i = 0; i < SystemSettings.MaxNouba; i++) {
                        if(areas.GetStr("NOUBA" + i.ToString()).ToUpper() == nouba)
                        {
                            route = i + 1;
                            return true;
                        }
                    }
                }
            }
            route = -1;
            return false;
        }

        /// <summary>
        /// Tries NOUBA0, NOUBA1, ... in turn and returns the AREA of the first row found for the
        /// first column that matches, or "" if none does. Example: a value held in NOUBA1 of area
        /// "B" and in NOUBA0 of area "C" yields "C".
        /// </summary>
        private string GetAreaOfNouba(string nouba) {
            var areas = new AlneNix.AreaDataAccess();
            for(int i = 0; i < SystemSettings.MaxNouba; i++) {
                if(areas.GetSQL("select * from " + AppStartup.AreaTbl + " where NOUBA" + i.ToString() + "=" + SqlHelper.MojiIns(nouba) + " order by AREA")) {
                    return areas.Area;
                }
            }
            return "";
        }

        /// <summary>
        /// Joins the two parts with ")("; code "A" and hokan "1" give "A)(1".
        /// </summary>
        private string MakeStockKey(
            string code,
            string hokan)
            => code + ")(" + hokan;

        /// <summary>
        /// Remove then Add both replaces an existing entry and creates a new one.
        /// </summary>
        private void SetStock(string key, decimal value) {
            this.stocks.Remove(key);
            this.stocks.Add(key, value);
        }

        private decimal GetStock(string key) {
            if(this.stocks.ContainsKey(key))
                return this.stocks[key];
            return decimal.Zero;
        }

        /// <summary>
        /// Creates dispatch rows for each area whose selected, still-unloaded rows exceed the free
        /// room on that area's open dispatches. Without a standard vehicle it returns at once,
        /// leaving stocks untouched.
        /// </summary>
        private void MakeAutoDispatches(List<int> rows, AlneNix.DataRowEditor data, DataHouseControl dispatchHouse) {

            SqlHelper.GetStdVhcl(out this.stdVehicle);
            if(TextExtensions.isNull(this.stdVehicle.Vehicle))
                return;
            var areaTotals = new SortedList<string, AreaTotals>();
            this.stocks.Clear();
            decimal stock = 0;
            var pack = new TPackRc();
            AreaTotals totals;
            string area, stockKey;
            decimal quantity = 0;
            decimal lotCount = 0;
            decimal volume = 0;
            decimal weight = 0;
            var dispatches = new AlneNix.DispatchDataAccess();
            foreach(var index in rows) {
                data.CurrentIndex = index;
                // Rows whose KeyVolume no longer exceeds ActualQuantity are skipped before any
                // lookup.
                if((data.KeyVolume - data.ActualQuantity) <= decimal.Zero)
                    continue;

                _ = SqlHelper.GetPackRc(data.Code, data.Cust, ref pack, true);
                // A pack with neither volume nor weight cannot be measured against capacity, so
                // the run stops here.
                if((pack.Volume == decimal.Zero) && (pack.Weight == decimal.Zero))
                    Err.Exit(ULB.TransMsg(38362) +
                        "\r\n" + ULB.TransMsg(1612) + data.Code + ULB.TransMsg(299) + data.Cust);
                var lots = UiMessages.Waru(data.KeyVolume - data.ActualQuantity, pack.LotS);
                lots = UiMessages.f45(lots, 0, 1);
                area = this.GetAreaOfNouba(data.Nouba);
                var loaded = SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.LoadTbl + " where " + SqlHelper.MakeSOrderEStr(data.SOrder, data.SlipNumber, ""));
                // Subtracts every load row's KVOL for this order/slip; a remainder no larger than
                // SystemSettings.Gosa counts as fully loaded.
                quantity = data.KeyVolume - data.ActualQuantity - loaded;
                if(quantity <= SystemSettings.Gosa)
                    continue;
                lotCount = lots;
                volume = lots * pack.Volume;
                weight = lots * pack.Weight;
                // Rows whose NOUBA value maps to no area add nothing to the totals, though their
                // stock is still seeded below.
                if(TextExtensions.isNotNull(area)) {
                    if(areaTotals.ContainsKey(area)) {
                        totals = areaTotals[area];
                        areaTotals.Remove(area);
                    } else
                        totals = new AreaTotals();
                    totals.Quantity = totals.Quantity + quantity;
                    totals.LotCount = totals.LotCount + lotCount;
                    totals.TotalVolume = totals.TotalVolume + volume;
                    totals.TotalWeight = totals.TotalWeight + weight;
                    totals.Area = area;
                    areaTotals.Add(area, totals);
                }
                // Seeds each code/hokan key once, the first time it appears. The value is ZAIK
                // with JYOGAI=0 minus KVOL on load rows selected by the FDATE condition; later
                // rows with the same key reuse it.
                if(this.BtnAri.Checked) {
                    stock = SqlHelper.GetDcm("select sum(z.ZAIK) from " + AppStartup.ZaikTbl + " z where z.CODE=" + SqlHelper.MojiIns(data.Code) + " and z.HOKAN=" + SqlHelper.MojiIns(data.Hokan) + "  and z.JYOGAI=0");
                    stock -= SqlHelper.GetDcm(" select sum(d.KVOL) from " + AppStartup.LoadTbl + " d where d.CODE=" + SqlHelper.MojiIns(data.Code) + " and d.HOKAN=" + SqlHelper.MojiIns(data.Hokan) + " and " + SqlHelper.IsNull("d.FDATE", false));
                    stockKey = this.MakeStockKey(data.Code, data.Hokan);
                    if(!this.stocks.ContainsKey(stockKey))
                        this.stocks.Add(stockKey, stock);
                }
            }

            foreach(var entry in areaTotals) {
                var areaSum = entry.Value;
                if(dispatches.GetSQL(
                    "select h.VORDER,h.CAPACITY,h.PAYLOAD from " + AppStartup.HaisTbl + " h" +
                    " where " + SqlHelper.IsNull("h.FDATE", false) +
                    " and h.AREA=" + SqlHelper.MojiIns(areaSum.Area))) {
                    // Takes away each open dispatch's free room. Example: 10 volume needed, and a
                    // dispatch with capacity 8 already holds 3, so 10-(8-3)=5 is still needed.
                    do {
                        DeliveryForm.GetLoadage(dispatches.VOrder, out volume, out weight);
                        areaSum.TotalVolume -= dispatches.Capacity - volume;
                        areaSum.TotalWeight -= dispatches.Payload - weight;
                    } while(dispatches.Next());
                }
                var anyArea = false;
                // At most two rounds. The first uses only vehicles of this area; the second drops
                // the area condition and runs only if volume or weight is still positive.
                while(true) {
                    string areaCondition;
                    if(anyArea)
                        areaCondition = "";
                    else
                        areaCondition = " AREA=" + SqlHelper.MojiIns(areaSum.Area) + " and ";
                    if(areaSum.TotalVolume > 0 || areaSum.TotalWeight > 0) {
                        var vehicles = new VehicleDataAccess();
                        var excluded = new List<string>();
                        if(vehicles.GetSQL("select * from " + AppStartup.VhclTbl + " v where " + areaCondition + " VKUBU=2 and (CAPACITY<>0 or PAYLOAD<>0)")) {
                            // The check reads only the first vehicle returned, yet the CARRIER
                            // exclusion then applies to every vehicle copied in this round.
                            if(TextExtensions.In(vehicles.Carrier.ToUpper(), "ALL"))
                                excluded.Add("CARRIER");
                            do {
                                var count = SqlHelper.GetInt("select count(VORDER) from " + AppStartup.HaisTbl + " where VEHICLE=" + SqlHelper.MojiIns(vehicles.Vehicle) + " and HDATE=" + SqlHelper.MojiIns(UiMessages.OiageDate(AppGlobals.Today19S, -SystemSettings.HaisoStartDays, 0)));
                                // A vehicle that already has a dispatch on the computed date is
                                // skipped, so each vehicle gets at most one new dispatch for that
                                // date.
                                if(count <= 0) {
                                    dispatchHouse.Database.AddRow(true);
                                    SqlHelper.CopyDt2Dt(vehicles, dispatchHouse.Database, excluded);
                                    dispatchHouse.Database.VOrder = UiMessages.GetSetLastOrder(22, SystemSettings.MultiSetHaisoOrder);
                                    dispatchHouse.Database.Area = areaSum.Area;
                                    dispatchHouse.Database.HDate = UiMessages.OiageDate(AppGlobals.Today19S, -SystemSettings.HaisoStartDays, 0);
                                    areaSum.TotalVolume -= vehicles.Capacity;
                                    areaSum.TotalWeight -= vehicles.Payload;
                                    dispatchHouse.DataKoushin();
                                }
                                // Stops only when both volume and weight are covered; the round
                                // continues while either is still positive.
                                if(areaSum.TotalVolume <= decimal.Zero && areaSum.TotalWeight <= decimal.Zero)
                                    break;
                            } while(vehicles.Next());
                        }
                    }
                    if(anyArea)
                        break;
                    else
                        anyArea = true;
                }
            }
        }

        /// <summary>
        /// Outside DeliveryForm ownership the base behaviour runs. Otherwise the selected rows are
        /// allocated inside one transaction, and any exception rolls it back through RBTransErr.
        /// </summary>
        public override void On_BtnTekiyou_Click(object sender, System.EventArgs e) {
            if(this.IsEfldSearchFormThenSetValue())
                return;
            if(DeliveryForm.Instance != null && this.OwnerFrm == DeliveryForm.Instance) {
                if(!this.MainData.ExistRecord)
                    return;
                var rows = this.MainDh.SelectedList(1);
                var dispatchHouse = this.OwnerFrm.ActiveDh;
                var dispatch = (DispatchDataAccess)dispatchHouse.Database;
                // Automatic dispatching needs a standard vehicle and the user's confirmation.
                // Without it, the active DataHouse must already hold a dispatch record.
                if(SystemSettings.MakeHaisAuto) {
                    SqlHelper.GetStdVhcl(out this.stdVehicle);
                    if(TextExtensions.isNotNull(this.stdVehicle.Vehicle)) {
                        if(!UiMessages.MsgDlg(ULB.TransMsg(38623))) {
                            return;
                        }
                    } else {
                        UiMessages.MsgS(ULB.TransMsg(39893) + "\r\n" + ULB.TransMsg(39894) + "\r\n" + ULB.TransMsg(38827));
                        return;
                    }
                } else {
                    if(!dispatch.ExistRecord) {
                        UiMessages.MsgS(UiMessages.MakeSetteiMsg(ULB.TransMsg(38748), AppStartup.Pipeline.MakeHaisAuto, true));
                        return;
                    }
                }
                var pack = new TPackRc();
                decimal loadedVolume, loadedWeight, volumeLimit, weightLimit, quantity, lotCount, lots, wholeLots, loose;
                int route = -1;
                try {
                    SqlHelper.BeginTrans(ULB.TransMsg(4784), false);
                    // Runs the row loop twice. Before the second pass, with MakeHaisAuto on,
                    // MakeAutoDispatches adds dispatches and seeds stocks. Rows filled in the
                    // first pass then skip, because rest subtracts their load rows.
                    var secondPass = false;
                    while(true) {
                        if(secondPass && SystemSettings.MakeHaisAuto)
                            this.MakeAutoDispatches(rows, this.MainData, dispatchHouse);
                        var stage = 0;
                        decimal stock;
                        string stockKey;
                        foreach(var index in rows) {
                            // With no dispatch records, the whole row loop stops here.
                            if(!dispatch.ExistRecord)
                                break;
                            this.MainData.CurrentIndex = index;
                            stage = 0;
                            if((this.MainData.KeyVolume - this.MainData.ActualQuantity) <= decimal.Zero)
                                continue;
                            _ = SqlHelper.GetPackRc(this.MainData.Code, this.MainData.Cust, ref pack, true);
                            if((pack.Volume == decimal.Zero) && (pack.Weight == decimal.Zero))
                                Err.Exit(ULB.TransMsg(38362) +
                                    "\r\n" + ULB.TransMsg(1612) + this.MainData.Code + ULB.TransMsg(299) + this.MainData.Cust);
                            // Outstanding quantity minus what load rows already carry under the
                            // FDATE condition. Example: KeyVolume 100, ActualQuantity 20, loaded
                            // 30 gives rest 50.
                            var rest = this.MainData.KeyVolume - this.MainData.ActualQuantity - SqlHelper.GetDcm(
                                "select sum(KVOL) from " + AppStartup.LoadTbl + " where " + SqlHelper.MakeSOrderEStr(this.MainData.SOrder, this.MainData.SlipNumber, "") + " and " + SqlHelper.IsNull("FDATE", false));
                            // With BtnAri checked, rest is capped by remaining stock; an unseeded
                            // key reads as zero, so the row is skipped.
                            if(this.BtnAri.Checked) {
                                stockKey = this.MakeStockKey(this.MainData.Code, this.MainData.Hokan);
                                stock = this.GetStock(stockKey);
                                if(stock < rest)
                                    rest = stock;
                            }
                            if(rest <= decimal.Zero)
                                continue;
                            wholeLots = UiMessages.LotMatomeLoad(rest, out loose, pack);
                            var done = false;
                            // Each stage starts again from the first dispatch. Stages 0 and 1 put
                            // all of rest on one dispatch that fits wholeLots. Stages 2 and 3 need
                            // room for one pack and spread rest across dispatches. At stage 5 the
                            // row is abandoned with whatever remains.
                            while(true) {
                                dispatch.First();
                                DeliveryForm.GetLoadage(dispatch.VOrder, out loadedVolume, out loadedWeight);
                                var restart = false;
                                while(true) {
                                    // The fit test uses the dispatch's current loadage plus
                                    // wholeLots whole packs.
                                    if(TextExtensions.In(stage, 0, 1) && dispatch.Capacity >= loadedVolume + wholeLots * pack.Volume && dispatch.Payload >= loadedWeight + wholeLots * pack.Weight &&
                                        this.CanLoadToDispatch(stage, dispatch, this.MainData.Nouba, out route)) {
                                        this.AddLoad(dispatch, this.MainData, route, pack, rest, wholeLots, loose);
                                        done = true;
                                        break;
                                    }
                                    if(TextExtensions.In(stage, 2, 3) && dispatch.Capacity >= loadedVolume + pack.Volume && dispatch.Payload >= loadedWeight + pack.Weight &&
                                        this.CanLoadToDispatch(stage, dispatch, this.MainData.Nouba, out route)) {
                                        AlneNix.AppStartup.Log.Write(
                                            5,
                                            "capa=" + dispatch.Capacity.ToString() + " lodege=" + loadedVolume.ToString() + " Vol=" + pack.Volume.ToString(),
                                            true);
                                        AlneNix.AppStartup.Log.Write(
                                            5,
                                            "Payload=" + dispatch.Payload.ToString() + " lodege=" + loadedWeight.ToString() + " Weight=" + pack.Weight.ToString(),
                                            true);
                                        var nextDispatch = false;
                                        while(true) {
                                            quantity = rest;
                                            // A zero Capacity or zero pack.Volume sets no volume
                                            // cap; the same holds for payload and weight below.
                                            if((dispatch.Capacity > decimal.Zero) && (pack.Volume > decimal.Zero)) {
                                                volumeLimit = UiMessages.Waru0(dispatch.Capacity - loadedVolume, pack.Volume) * pack.LotS;
                                                quantity = UiMessages.Small(quantity, volumeLimit);
                                            }
                                            if((dispatch.Payload > decimal.Zero) && (pack.Weight > decimal.Zero)) {
                                                weightLimit = UiMessages.Waru0(dispatch.Payload - loadedWeight, pack.Weight) * pack.LotS;
                                                quantity = UiMessages.Small(quantity, weightLimit);
                                            }
                                            // Places at least one lot, and never more than rest.
                                            // Example: rest 25 and LotS 10 with 3 lots gives
                                            // quantity min(25, 30) = 25.
                                            if(quantity > decimal.Zero) {
                                                lotCount = UiMessages.Waru0(quantity, pack.LotS);
                                                if((lotCount * pack.LotS) <= rest)
                                                    lots = UiMessages.f45(lotCount, 0, 1);
                                                else
                                                    lots = UiMessages.f45(lotCount, 0, -1);
                                                if(lots == decimal.Zero)
                                                    lots = decimal.One;
                                                quantity = UiMessages.Small(rest, lots * pack.LotS);
                                                loose = 0;
                                                lotCount = lots;
                                                rest -= quantity;
                                                if((rest == decimal.Zero) && (lots - lotCount <= decimal.Zero))
                                                    lots = lotCount--;
                                                if(lots > decimal.Zero) {
                                                    this.AddLoad(dispatch, this.MainData, route, pack, quantity, lots, loose);
                                                }
                                            }
                                            if(rest <= decimal.Zero) {
                                                done = true;
                                                break;
                                            }
                                            // Moves to the next dispatch with its own loadage;
                                            // route is reset so AddLoad looks it up again.
                                            if(dispatch.Next()) {
                                                DeliveryForm.GetLoadage(dispatch.VOrder, out loadedVolume, out loadedWeight);
                                                route = -1;
                                                nextDispatch = true;
                                                break;
                                            }
                                            if(stage >= 5) {
                                                done = true;
                                                break;
                                            }
                                            stage++;
                                            // Only stage 4 with MakeHaisAuto creates a new
                                            // dispatch; every other stage change restarts from the
                                            // first dispatch.
                                            if(!SystemSettings.MakeHaisAuto || !TextExtensions.In(stage, 4)) {
                                                restart = true;
                                                break;
                                            }
                                            // 新規の配車を作成する
                                            if(!TextExtensions.isNotNull(this.stdVehicle.Vehicle)) {
                                                Err.Exit(ULB.TransMsg(38629));
                                                return;
                                            }
                                            // The standard vehicle needs a capacity or payload,
                                            // and each non-zero limit must exceed one pack's
                                            // volume or weight.
                                            if(this.stdVehicle.Capacity == decimal.Zero && this.stdVehicle.Payload == decimal.Zero)
                                                Err.Exit(ULB.TransMsg(38627));
                                            if(!(((this.stdVehicle.Capacity > pack.Volume) || this.stdVehicle.Capacity == decimal.Zero) &&
                                                ((this.stdVehicle.Payload > pack.Weight) || this.stdVehicle.Payload == decimal.Zero))) {
                                                Err.Exit(ULB.TransMsg(46952));
                                                return;
                                            }
                                            DeliveryForm.Instance.MakeNewBin(dispatch, this.stdVehicle);
                                            // The new dispatch starts empty, so the loop measures
                                            // free room from zero.
                                            loadedVolume = 0; loadedWeight = 0;
                                        }
                                        if(nextDispatch)
                                            continue;
                                        break;
                                    }
                                    if(!dispatch.Next())
                                        break;
                                    DeliveryForm.GetLoadage(dispatch.VOrder, out loadedVolume, out loadedWeight);
                                    route = -1;
                                }
                                if(done)
                                    break;
                                if(restart)
                                    continue;
                                if(stage >= 5)
                                    break;
                                stage++;
                            }
                        }
                        if(secondPass)
                            break;
                        secondPass = true;
                    }
                    // The message check uses whichever row MainData was last positioned on.
                    if(dispatch.ExistRecord)
                        dispatch.Update();
                    else {
                        if(this.GetAreaOfNouba(this.MainData.Nouba) == "")
                            this.Msg(ULB.TransMsg(43664));
                    }
                    // Recalculates the fields and refreshes both forms before the commit, so a
                    // failure there also rolls back.
                    dispatchHouse.CallCalcFields(false);
                    this.Redisplay(0);
                    if(DeliveryForm.Instance != null && this.OwnerFrm == DeliveryForm.Instance)
                        DeliveryForm.Instance.Redisplay(0);
                    SqlHelper.EndTrans(ULB.TransMsg(4784));
                } catch(System.Exception ex) {
                    SqlHelper.RBTransErr(ULB.TransMsg(4784), ex);
                }
            } else
                base.On_BtnTekiyou_Click(sender, e);
        }

        /// <summary>
        /// When DeliveryForm owns the form and no LinkedBtn is set, a double-click acts as the
        /// apply button.
        /// </summary>
        private void Grid_DoubleClick(object sender, System.EventArgs e) {
            if(DeliveryForm.Instance != null && this.OwnerFrm == DeliveryForm.Instance && this.LinkedBtn == null)
                ClickInvoker.Click(this.BtnTekiyou01);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only reorders inherited controls and sets size and name; the layout is suspended first
        /// so the changes apply together.
        /// </summary>
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // SRece
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1003, 640);
            this.Name = "SRece";
            this.Text = "SRece";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Empty SharedServices subclass used as this form's Lib.
    /// </summary>
    public class ReceiptAllocationFormLib : SharedServices {
        public ReceiptAllocationFormLib() {
        }
    }
}
