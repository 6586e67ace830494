/*
 * Computes per-tank quantity and amount totals from actual-result rows, and supplies the lot
 * rounding, usage-volume, validity-window and previous-month snapshot helpers that other inventory
 * code calls. CalcAPriceTank runs in one transaction: it zeroes the tank totals, walks the joined
 * result rows in input order, resolves each row to a tank ID through a PriceSearchState whose
 * clause fields are rebuilt per row, and adds into that tank. The Put* methods write a value
 * either to the stock table or to in-memory StockEntity/ZoldTable records. They mirror it into the
 * previous-period snapshot only when the date sorts before Options.TogetuStartDate. The SQL
 * writers set AppGlobals.NoComma to true around their updates and reset it afterwards.
 */
namespace AlneNix
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    
    
    public partial class InventoryCalculator : SqlBuilder
    {
        
        /// <summary>
        /// Recomputes tank totals. SOUSUUIN gains the per-row inVol and SOUKINGAKU gains APrice
        /// times unitPrice for every row that maps to a tank with a positive ID, then APRICE is set
        /// according to Options.TankaH. A non-empty dFDate limits rows to FDATE on or after it, and
        /// an empty one means all rows. Rows whose item is missing or whose tank cannot be found
        /// are pooled into AppStartup.Err and skipped rather than aborting the run.
        /// </summary>
        public void CalcAPriceTank(string dFDate)
        {
            // state carries the search clauses shared with the BuildTankSearchSql and ReadTankId
            // delegates created below; state.Found is read after each ReadTankId call to decide
            // whether to retry or fall back.
            InventoryCalculator.PriceSearchState state = new InventoryCalculator.PriceSearchState();
            state.Owner = this;
            DataRowEditor actData;
            ItemTable itemData;
            string cws = "";
            state.TankWhereBase = "";
            state.VendorClause = "";
            state.OrderClause = "";
            state.PlainClause = "";
            state.SectClauseA = "";
            state.SectClauseB = "";
            state.Found = false;
            string dateWhere;
            string searchSql;
            string accountClass;
            string priceSet;
            decimal unitPrice;
            decimal inVol;
            int gku;
            int tankId;
            int doFukusuu;
            Func<bool, string> buildSearch = new System.Func<bool, string>(state.BuildTankSearchSql);
            state.TankRow = new TankTable();
            Func<string, int> readTankId = new System.Func<string, int>(state.ReadTankId);
            actData = new AlneNix.DataRowEditor();
            itemData = new AlneNix.ItemTable();
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(12641), true);
            try
            {
                // Zeroing is done after BeginTrans so it falls under the same transaction as the
                // accumulation below, and the cancel and catch paths handle both together.
                this.BeginTrans(MessageTranslator.TransMsg(31778), true);
                this.ExeSQL(string.Concat(new string[] {
                            "Update ",
                            AppStartup.TankTbl,
                            " set SOUSUUIN=0,SOUKINGAKU=0,APRICE=0",
                            this.SetInputDate(false)}));
                if (AlneNix.TextExtensions.isNotNull(dFDate))
                {
                    dateWhere = (" FDATE>=" + QuoteValue(Util.SetYMD19S(dFDate)));
                }
                else
                {
                    dateWhere = "";
                }
                // The left join keeps result rows with no matching slip, whose slip columns (KVOL,
                // NDATE, DDATE, DOFUKUSUU, TID, JCODE) then come back null. A slip matches only on
                // PORDER, PEDA and KBAN together.
                cws = ("Select sa.PORDER,sa.PEDA,sa.KBAN,sa.BUN,sa.CODE,sa.BUMO,sa.VENDOR,sa.VCODE,sa.AKUBU,sa.AKUBU2,sa.JITU,sa.JITU0,sa.APRICE,sa.FDATE,sa.WCODE"
                            + ",sl.KVOL,sl.NDATE,sl.DDATE,sl.DOFUKUSUU,sl.TID,sl.JCODE"
                            + " from " + AppStartup.SActTbl + " sa left join " + AppStartup.SlipTbl
                            + " sl on sa.PORDER=sl.PORDER and sa.PEDA=sl.PEDA and sa.KBAN=sl.KBAN"
                            + this.PlusWhere(dateWhere));
                // Rows are processed in INPUTDATE order; with TankaH 1 the last processed row's
                // APrice is what remains in a tank's APRICE.
                if (actData.GetSQL(cws + " Order by sa.INPUTDATE", false, null))
                {
                    AppStartup.Counter.Start("Calc Tank...", actData.RecordCount, "", true);
                    do
                    {
                        AppStartup.Counter.Count();
                        // Canceling returns right after RBTrans; the finally block still ends the
                        // transaction, frees the tables and stops the counter.
                        if (AppStartup.Counter.Canceled)
                        {
                            base.RBTrans(MessageTranslator.TransMsg(31778));
                            return;
                        }
                        // num only holds Options.SearchTankDateHouhou for the switch below.
                        int num;
                        if (!itemData.FindCodeBumoFH("BUMO,VENDOR,DOFUKUSUU", actData.Code, actData.Bumo, false))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(31779), string.Concat(new object[] {
                                        MessageTranslator.TransMsg(395),
                                        actData.Code,
                                        MessageTranslator.TransMsg(6),
                                        actData.POrder,
                                        MessageTranslator.TransMsg(2),
                                        actData.ProcessBranch,
                                        MessageTranslator.TransMsg(3),
                                        actData.Portion}));
                        }
                        else
                        {
                            // accountClass comes from both class columns via Util.GetAKubu and
                            // drives every branch below. Classes in SeikiHaneiSet always count,
                            // T/Z/G/F count only with Options.SonotaHanei on, and all others add
                            // nothing.
                            accountClass = Util.GetAKubu(actData.AccountClass, actData.AccountClass2);
                            if (AlneNix.TextExtensions.In(accountClass, AlneNix.AppGlobals.SeikiHaneiSet))
                            {
                                // For SeikiHaneiSet classes the slip's DOFUKUSUU is used instead
                                // of the item master's value, which applies to everything else.
                                doFukusuu = actData.DoMultiplicity;
                            }
                            else
                            {
                                doFukusuu = itemData.DoMultiplicity;
                            }
                            gku = this.GetGku(actData.Vendor, true);
                            if ((AlneNix.TextExtensions.In(accountClass, AlneNix.AppGlobals.SeikiHaneiSet)
                                        || (AlneNix.TextExtensions.In(accountClass, new string[] {
                                                    "T",
                                                    "Z",
                                                    "G",
                                                    "F"}) && Options.SonotaHanei)))
                            {
                                // Class G takes the row's UnitPrice and the others its
                                // OriginalUnitPrice. G and F then add nothing to SOUSUUIN (inVol
                                // 0) but still add APrice times unitPrice to SOUKINGAKU.
                                if (AlneNix.TextExtensions.In(accountClass, new string[] {
                                            "G"}))
                                {
                                    unitPrice = actData.UnitPrice;
                                }
                                else
                                {
                                    unitPrice = actData.OriginalUnitPrice;
                                }
                                if (AlneNix.TextExtensions.In(accountClass, new string[] {
                                            "G",
                                            "F"}))
                                {
                                    inVol = 0m;
                                }
                                else
                                {
                                    inVol = unitPrice;
                                }
                                // This ordering decides which tank comes first when several match:
                                // vendor, then newest TDATE, largest TVOL, lowest PRICE and
                                // highest VCODE.
                                state.OrderClause = (" Order By t." + "VENDOR" + ",t." + "TDATE" + " " + "DESC" + ",t." + "TVOL" + " " + "DESC" + ",t." + "PRICE" + " " + "ASC" + ",t." + "VCODE" + " desc");
                                state.TankWhereBase = (" t." + "CODE" + "=" + QuoteValue(actData.Code));
                                state.VendorClause = "";
                                // With TIDHanei on, SeikiHaneiSet rows use the slip's TID directly
                                // and skip the whole search and fallback block. A TID of zero or
                                // less then adds nothing because of the tankId > 0 test below.
                                if ((AlneNix.TextExtensions.In(accountClass, AlneNix.AppGlobals.SeikiHaneiSet) && Options.TIDHanei))
                                {
                                    tankId = actData.TradeId;
                                }
                                else
                                {
                                    // The tank is matched on the row's VENDOR, or on its BUMO when
                                    // isNotNullBumo rejects the vendor.
                                    if (AlneNix.TextExtensions.isNotNullBumo(actData.Vendor))
                                    {
                                        state.TankWhereBase = (this.PlusAnd(state.TankWhereBase) + "t." + "VENDOR" + "=" + QuoteValue(actData.Vendor));
                                    }
                                    else
                                    {
                                        state.TankWhereBase = (this.PlusAnd(state.TankWhereBase) + "t." + "VENDOR" + "=" + QuoteValue(actData.Bumo));
                                    }
                                    if (Options.SearchTankByWcode)
                                    {
                                        state.TankWhereBase = (this.PlusAnd(state.TankWhereBase) + "t." + "WCODE" + "=" + QuoteValue(actData.WCode));
                                    }
                                    // A row with VCODE matches tanks with the same VCODE or with
                                    // none; a row without VCODE adds no VCODE condition.
                                    if (AlneNix.TextExtensions.isNotNull(actData.VCode))
                                    {
                                        state.VendorClause = string.Concat(new string[] {
                                                    this.PlusAnd(state.VendorClause),
                                                    "(t." + "VCODE" + "=",
                                                    QuoteValue(actData.VCode),
                                                    string.Concat(new string[] {
                                                            " or ",
                                                            this.IsNull("t." + "VCODE", false),
                                                            ")"})});
                                    }
                                    // SeikiHaneiSet rows cap TVOL at the slip's KVOL and build
                                    // window A from DDATE and window B from NDATE. Other classes
                                    // cap TVOL at unitPrice and use FDATE for both windows, so the
                                    // date-method option makes no difference for them. Each window
                                    // requires TDATE <= date <= EDATE.
                                    if (AlneNix.TextExtensions.In(accountClass, AlneNix.AppGlobals.SeikiHaneiSet))
                                    {
                                        // A zero KVOL (or a zero unitPrice in the branch below)
                                        // leaves TVOL unconstrained.
                                        if ((actData.KeyVolume != 0))
                                        {
                                            state.VendorClause = (this.PlusAnd(state.VendorClause) + "t." + "TVOL" + "<=" + ParenthesizeNumber(actData.KeyVolume));
                                        }
                                        state.SectClauseA = (((("t." + "TDATE" + "<=" + QuoteValue(Util.SetYMD19S(actData.DDate))) + " and t." + "EDATE" + ">=") + QuoteValue(Util.SetYMD19S(actData.DDate))));
                                        state.SectClauseB = (((("t." + "TDATE" + "<=" + QuoteValue(Util.SetYMD19S(actData.NDate))) + " and t." + "EDATE" + ">=") + QuoteValue(Util.SetYMD19S(actData.NDate))));
                                    }
                                    else
                                    {
                                        if ((unitPrice != 0))
                                        {
                                            state.VendorClause = (this.PlusAnd(state.VendorClause) + "t." + "TVOL" + "<=" + ParenthesizeNumber(unitPrice));
                                        }
                                        state.SectClauseA = (((("t." + "TDATE" + "<=" + QuoteValue(Util.SetYMD19S(actData.FDate))) + " and t." + "EDATE" + ">=") + QuoteValue(Util.SetYMD19S(actData.FDate))));
                                        state.SectClauseB = (((("t." + "TDATE" + "<=" + QuoteValue(Util.SetYMD19S(actData.FDate))) + " and t." + "EDATE" + ">=") + QuoteValue(Util.SetYMD19S(actData.FDate))));
                                    }
                                    // SearchTankDateHouhou 0 uses window A, 1 uses window B and 2
                                    // uses no date condition.
                                    num = Options.SearchTankDateHouhou;
                                    switch (num)
                                    {
                                        case 0:
                                            state.PlainClause = state.SectClauseA;
                                            break;
                                        case 1:
                                            state.PlainClause = state.SectClauseB;
                                            break;
                                        case 2:
                                            state.PlainClause = "";
                                            break;
                                    }
                                    // The first search uses false and the retry uses true when
                                    // nothing matched; what the flag changes is decided inside
                                    // BuildTankSearchSql.
                                    searchSql = buildSearch(false);
                                    tankId = readTankId(searchSql);
                                    if (!state.Found)
                                    {
                                        searchSql = buildSearch(true);
                                        tankId = readTankId(searchSql);
                                    }
                                    if (!state.Found)
                                    {
                                        // Fallbacks when no tank matched: mode 3 may create one,
                                        // mode 0 retries with the item master's vendor, and
                                        // remaining unmatched rows are either skipped silently or
                                        // reported.
                                        bool inserted = false;
                                        if (Options.UseItemVendorTank == 3)
                                        {
                                            // By precedence this reads APrice != 0 or (gku == 0
                                            // and doFukusuu outside SikyuuSet). For example,
                                            // APrice 0, gku 0 and doFukusuu in SikyuuSet creates
                                            // no tank and falls through to the checks below.
                                            if (actData.APrice != 0m || gku == 0 && !AlneNix.TextExtensions.In(doFukusuu, AlneNix.AppGlobals.SikyuuSet))
                                            {
                                                // The new tank gets its ID from
                                                // GetNextID_fromTbl_or_Cont and only CODE, VENDOR
                                                // and TID plus the date/user columns. The row's
                                                // totals are then added to it below when that ID is
                                                // positive.
                                                tankId = AppStartup.ClientDb.GetNextID_fromTbl_or_Cont(AppStartup.TankTbl);
                                                this.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.TankTbl + "(" + "CODE" + "," + "VENDOR" + "," + "TID" + AppStartup.LedgerDb.DateUserStr(false) + ") values (" + QuoteValue(actData.Code) + "," + QuoteValue(actData.Vendor) + "," + tankId + AppStartup.LedgerDb.DateUserVal(false) + ")", true);
                                                inserted = true;
                                            }
                                        }
                                        if (!inserted)
                                        {
                                            // The retry uses only CODE and the item master's
                                            // vendor, dropping the WCODE condition, while
                                            // VendorClause and the date clause built for this row
                                            // stay in state.
                                            if ((Options.UseItemVendorTank == 0 && itemData.Vendor != actData.Vendor))
                                            {
                                                state.TankWhereBase = (" t." + "CODE" + "=" + QuoteValue(actData.Code) + " and t." + "VENDOR" + "=" + QuoteValue(itemData.Vendor));
                                                cws = buildSearch(false);
                                                tankId = readTankId(cws);
                                                if (!state.Found)
                                                {
                                                    cws = buildSearch(true);
                                                    tankId = readTankId(cws);
                                                }
                                            }
                                            if (!state.Found)
                                            {
                                                // Unmatched rows are skipped without an error when
                                                // UseItemVendorTank is 1. They are also skipped when
                                                // the row has no APrice, or has BatchNumber 0 with a
                                                // JCODE on the row or from GetJCodeItem, and also
                                                // gku is 1 or doFukusuu is in SikyuuSet. Anything
                                                // else is pooled as an error.
                                                if ((Options.UseItemVendorTank == 1
                                                            || ((actData.APrice == 0m
                                                                    || ((actData.BatchNumber == 0)
                                                                        && (AlneNix.TextExtensions.isNotNull(actData.JCode)
                                                                            || AlneNix.TextExtensions.isNotNull(this.LLWriteTrn.GetJCodeItem(actData.Code, actData.Bumo)))))
                                                                && (gku == 1 || AlneNix.TextExtensions.In(doFukusuu, AlneNix.AppGlobals.SikyuuSet)))))
                                                {
                                                    // continue inside a do-while jumps to the
                                                    // actData.Next() condition, so the loop still
                                                    // advances.
                                                    continue;
                                                }
                                                AppStartup.Err.Pool(MessageTranslator.TransMsg(12643), string.Concat(new object[] {
                                                            MessageTranslator.TransMsg(352),
                                                            actData.POrder,
                                                            MessageTranslator.TransMsg(2),
                                                            actData.ProcessBranch,
                                                            MessageTranslator.TransMsg(3),
                                                            actData.Portion,
                                                            MessageTranslator.TransMsg(10),
                                                            actData.Code,
                                                            MessageTranslator.TransMsg(247),
                                                            actData.Vendor}));
                                                continue;
                                            }
                                        }
                                    }
                                }
                                // TankaH 1 overwrites APRICE with each row's APrice. TankaH 2 is
                                // handled after the loop, and other values leave APRICE at the
                                // zero set at the start.
                                if (Options.TankaH == 1)
                                {
                                    priceSet = (",APRICE=" + ParenthesizeNumber(actData.APrice));
                                }
                                else
                                {
                                    priceSet = "";
                                }
                                // A tankId of zero or less means no tank, so the row changes no
                                // totals.
                                if (tankId > 0)
                                {
                                    this.ExeSQL(string.Concat(new string[] {
                                                        "update ",
                                                        AppStartup.TankTbl,
                                                        " set " + "SOUSUUIN" + "=" + "SOUSUUIN",
                                                        "+",
                                                        ParenthesizeNumber(inVol),
                                                        "," + "SOUKINGAKU" + "=" + "SOUKINGAKU",
                                                        "+",
                                                        ParenthesizeNumber((actData.APrice * unitPrice)),
                                                        priceSet,
                                                        this.SetInputDate(false),
                                                        " where " + "TID" + "=",
                                                        tankId.ToString()}));
                                }
                            }
                        }
                    }
                    while (actData.Next());
                    // Weighted average, for example: rows adding 10 at APrice 100 and 30 at APrice
                    // 200 give SOUKINGAKU 1000+6000=7000 and SOUSUUIN 40, so APRICE is 175. Tanks
                    // with SOUSUUIN 0 keep APRICE 0, which also avoids dividing by zero.
                    if (Options.TankaH == 2)
                    {
                        this.ExeSQL(string.Concat(new string[] {
                                            "update ",
                                            AppStartup.TankTbl,
                                            " set APRICE=SOUKINGAKU/SOUSUUIN",
                                            this.SetInputDate(false),
                                            " where SOUSUUIN>0"}));
                    }
                }
                else
                {
                    // The zeroing of all tank totals above has already run when no rows are found.
                    Util.MsgS(AlneNix.AppGlobals.NoTarget, null, null);
                }
            }
            catch (System.Exception exception_0)
            {
                // Any exception, including SQL failures mid-loop, goes to RBTransShowErrOldStyle,
                // and the finally block still runs afterwards.
                this.RBTransShowErrOldStyle(MessageTranslator.TransMsg(31780), exception_0, MessageTranslator.TransMsg(31778));
            }
            finally
            {
                // Cleanup runs on every exit path, including the cancel return.
                this.EndTransWithMsg(MessageTranslator.TransMsg(31778));
                actData.Free();
                itemData.Free();
                state.TankRow.Free();
                AppStartup.Counter.Stop();
            }
        }
        
        /// <summary>
        /// Turns a date into a month key with day part 99: the first six characters of the
        /// SetYMD19S form followed by "99". Null input comes back unchanged. PutZaikKingaku uses
        /// this key as the lower bound for snapshot rows.
        /// </summary>
        public string GetY4MM99(string ymd)
        {
            if (AlneNix.TextExtensions.isNull(ymd))
            {
                return ymd;
            }
            ymd = Util.SetYMD19S(ymd);
            return (AlneNix.TextExtensions.Substr(ymd, 0, 6) + "99");
        }

        /// <summary>
        /// Returns the previous-month snapshot key used for Y4MMDD: the normalized date's first six
        /// characters shifted back one month by Util.CalcYYMM, with "99" appended. Empty input goes
        /// through Util.GetGetuStart with Options.ZengetuStartDate, and the two listed literal
        /// values go through Util.GetGetuStart without shifting. With GetKishoMode, GetKisho's
        /// result is returned instead.
        /// </summary>
        public string GetZengetu(string ymd = "", bool GetKishoMode = false)
        {
            if (GetKishoMode)
            {
                return this.GetKisho(ymd);
            }
            if (TextExtensions.In(ymd, new string[] { "000000011", "999999991" }))
            {
                return Util.GetGetuStart(ymd, "99");
            }
            if (AlneNix.TextExtensions.isNull(ymd))
            {
                ymd = Options.ZengetuStartDate;
                return Util.GetGetuStart(ymd, "99");
            }
            string str = Util.SetYMD19S(ymd);
            ymd = AlneNix.TextExtensions.Substr(str, 0, 6);
            ymd = Util.CalcYYMM(ymd, -1);
            return (ymd + "99");
        }

        public string GetKisho(string ymd)
        {
            return Util.GetGetuStart(ymd, "00");
        }

        /// <summary>
        /// Reads one column from ZOldTbl at the previous-month key for the given CODE and HOKAN.
        /// fld is concatenated into the SQL as-is, while the values go through QuoteValue; what
        /// comes back for a missing row depends on GetDcm.
        /// </summary>
        public decimal GetZengetuFld(string Code, string Hokan, string fld, string ymd = "")
        {
            ymd = this.GetZengetu(ymd, false);
            return GetDcm("select " + fld + " from " + AppStartup.ZOldTbl + " where " + "Y4MMDD" + "=" + QuoteValue(ymd) + " and " + "CODE" + "=" + QuoteValue(Code) + " and " + "HOKAN" + "=" + QuoteValue(Hokan));
        }

        /// <summary>
        /// GetZenzan, GetZenPrice and GetZenAPrice differ only in the ZOldTbl column they read:
        /// ZAIK, ATUMIPRICE and ASUMPRICE.
        /// </summary>
        public decimal GetZenzan(string Code, string Hokan, string ymd = "")
        {
            return GetZengetuFld(Code, Hokan, "ZAIK", ymd);
        }

        public decimal GetZenPrice(string Code, string Hokan, string ymd = "")
        {
            return GetZengetuFld(Code, Hokan, "ATUMIPRICE", ymd);
        }

        public decimal GetZenAPrice(string Code, string Hokan, string ymd = "")
        {
            return GetZengetuFld(Code, Hokan, "ASUMPRICE", ymd);
        }

        /// <summary>
        /// Builds an SQL fragment, not a value: a correlated subquery picking fld from the ZOldTbl
        /// row at the previous-month key whose CODE and HOKAN equal those of the outer table Tbl
        /// (ZaikTbl when empty), wrapped in NullFunc0. The outer query must reference Tbl under
        /// exactly that name.
        /// </summary>
        public string MakeZengetuStr(string fld, string Tbl = "", string ymd = "")
        {
            ymd = QuoteValue(this.GetZengetu(ymd, false));
            if (AlneNix.TextExtensions.isNull(Tbl))
            {
                Tbl = AppStartup.ZaikTbl;
            }
            return NullFunc0("(select " + fld + " from " + AppStartup.ZOldTbl + " o where " + "Y4MMDD" + "=" + ymd + " and o." + "CODE" + "=" + Tbl + ".CODE" + " and o." + "HOKAN" + "=" + Tbl + ".HOKAN" + ")");
        }

        /// <summary>
        /// Same subquery as MakeZengetuStr, wrapped instead in NullFuncDefStrField with a quoted
        /// empty string as its default argument.
        /// </summary>
        public string MakeZengetuStrFieldStr(string fld, string Tbl = "", string ymd = "")
        {
            ymd = QuoteValue(this.GetZengetu(ymd, false));
            if (AlneNix.TextExtensions.isNull(Tbl))
            {
                Tbl = AppStartup.ZaikTbl;
            }
            return NullFuncDefStrField("(select " + fld + " from " + AppStartup.ZOldTbl + " o where " + "Y4MMDD" + "=" + ymd + " and o." + "CODE" + "=" + Tbl + ".CODE" + " and o." + "HOKAN" + "=" + Tbl + ".HOKAN" + ")", QuoteValue(""));
        }

        /// <summary>
        /// True when DoSeiban is in bs_SeibanSet with MakeIraiIkkatuSeiban on, or in f0_SeibanSet
        /// with MakeIraiIkkatuFMRP on.
        /// </summary>
        public bool IkkatuMitumoriHantei(int DoSeiban)
        {
            return (Options.MakeIraiIkkatuSeiban && TextExtensions.In(DoSeiban, AppGlobals.bs_SeibanSet))
                        || (Options.MakeIraiIkkatuFMRP && TextExtensions.In(DoSeiban, AppGlobals.f0_SeibanSet));
        }

        /// <summary>
        /// Makes ADTIME negative on rows with a negative JITU or JITU0; the ADTIME&gt;0 filter
        /// keeps a second run from flipping them back. Any return of zero or more from
        /// ExeSQLNoInputDate counts as true, so updating no rows still succeeds.
        /// </summary>
        public bool MentSActADTimeOfMinusJitu()
        {
            return 0 <= this.ExeSQLNoInputDate("Update " + AppStartup.SActTbl + " set " + "ADTIME" + "=-" + "ADTIME" + " where (" + "JITU" + "<0 or " + "JITU0" + "<0) and " + "ADTIME" + ">0");
        }

        /// <summary>
        /// Collects parent codes for KoCode through ParentPartsCollector.CollectParentParts,
        /// invoked via the IsExcluded delegate. Returns Midasi followed by the comma text of the
        /// collected codes, or an empty string when none were collected.
        /// </summary>
        public string FindSouOya(string Midasi, string KoCode, string Dlm)
        {
            InventoryCalculator.ParentPartsCollector collector = new InventoryCalculator.ParentPartsCollector();
            collector.Owner = this;
            string commaText = "";
            collector.CollectedCodes = new List<string>();
            collector.IsExcluded = new Func<string, bool>(collector.CollectParentParts);
            collector.IsExcluded(KoCode);
            if (collector.CollectedCodes.Count > 0)
            {
                commaText = (Midasi + AlneNix.TextExtensions.CommaText(collector.CollectedCodes));
            }
            return commaText;
        }

        /// <summary>
        /// Lot-rounds KVol with the lot fields of an in-memory item record, always allowing
        /// round-up.
        /// </summary>
        public decimal LotMatomeMemory(decimal KVol, TItemMemoryRc ItemMemoryRc, bool inKaku)
        {
            return LotMatome(KVol, ItemMemoryRc.LotCount, ItemMemoryRc.LotSize, ItemMemoryRc.LotSize2, inKaku, true);
        }

        /// <summary>
        /// Rounds a required quantity by the item's lot rule. LotH 0 is treated as mode 1 with
        /// round-down and AppGlobals.MinasiGosa[Options.PeriodVol] as the lot size. Unless inKaku,
        /// only the last digit of LotH selects the mode, so 12 acts as 2. A zero KVol returns zero
        /// before any of this.
        /// </summary>
        public decimal LotMatome(decimal KVol, int LotH, decimal LotS, decimal LotS2, bool inKaku, bool kuriage = true)
        {
            if (KVol == 0)
            {
                return KVol;
            }
            decimal num = 0;
            decimal num2 = 0;
            if (LotH == 0)
            {
                LotH = 1;
                kuriage = false;
                LotS = AppGlobals.MinasiGosa[Options.PeriodVol];
            }
            if (LotH != 0)
            {
                if (!inKaku)
                {
                    LotH %= 10;
                }
                // Mode 1 yields a multiple of LotS. With kuriage it rounds up, except when KVol
                // already lies within Options.Gosa of the lower multiple; without kuriage it
                // always rounds down.
                if (LotH == 1)
                {
                    if (kuriage)
                    {
                        if ((Math.Abs(KVol - (Math.Floor(Util.Waru(KVol, LotS)) * LotS)) < Options.Gosa))
                        {
                            num2 = (Math.Floor(Util.Waru(KVol, LotS)) * LotS);
                        }
                        else
                        {
                            num2 = (Math.Ceiling(Util.Waru(KVol, LotS)) * LotS);
                        }
                    }
                    else
                    {
                        num2 = (Math.Floor(Util.Waru(KVol, LotS)) * LotS);
                    }
                }
                else if (LotH == 2)
                {
                    // Mode 2: a quantity short of one full lot by more than Gosa becomes one lot
                    // or zero; for example, KVol 7 with LotS 10 gives 10 when rounding up and 0
                    // otherwise.
                    if ((LotS - KVol) > Options.Gosa)
                    {
                        if (kuriage)
                        {
                            num2 = LotS;
                        }
                        else
                        {
                            num2 = 0;
                        }
                    }
                    else
                    {
                        // num3 is the whole-LotS part, and num4 rounds the leftover to LotS2
                        // steps, up or down by kuriage.
                        decimal num3 = (Math.Floor(Util.Waru(KVol, LotS)) * LotS);
                        decimal num4;
                        if (kuriage)
                        {
                            num4 = (Math.Ceiling(Util.Waru(KVol - num3, LotS2)) * LotS2);
                        }
                        else
                        {
                            num4 = (Math.Floor(Util.Waru(KVol - num3, LotS2)) * LotS2);
                        }
                        num2 = (num3 + num4);
                    }
                }
                else if (LotH == 3)
                {
                    // Mode 3 is a minimum lot: KVol 7 with LotS 10 (Gosa below 3) gives 10, while
                    // KVol 23 stays 23. Any other mode returns KVol unchanged.
                    if ((LotS - KVol) > Options.Gosa)
                    {
                        num2 = LotS;
                    }
                    else
                    {
                        num2 = KVol;
                    }
                }
                else
                {
                    num2 = KVol;
                }
                num = num2;
            }
            else
            {
                num = KVol;
            }
            return num;
        }

        /// <summary>
        /// Same rounding using the lot fields of a TItemRc, round-up allowed.
        /// </summary>
        public decimal LotMatome(decimal KVol, TItemRc ItemRc, bool inKaku)
        {
            return LotMatome(KVol, ItemRc.LotH, ItemRc.LotS, ItemRc.LotS2, inKaku, true);
        }

        /// <summary>
        /// Rounds Need up to a multiple of PickLotS unless the leftover above the lower multiple is
        /// within Options.Gosa. A PickLotS of 0 returns Need unchanged.
        /// </summary>
        public decimal LotMatomePick(decimal Need, decimal PickLotS)
        {
            decimal num;
            if (PickLotS != 0)
            {
                num = (Math.Floor(Util.Waru(Need, PickLotS)) * PickLotS);
                if ((Need - num) > Options.Gosa)
                {
                    num += PickLotS;
                }
            }
            else
            {
                num = Need;
            }
            return num;
        }

        /// <summary>
        /// True only when the item has a lot mode, a lot size other than 1, and Options.PeriodVol
        /// is 0.
        /// </summary>
        public bool isLotMatome(int dLotH, decimal dLots)
        {
            return (((dLotH != 0) && (dLots != 1)) && (Options.PeriodVol == 0));
        }

        /// <summary>
        /// Decides with string.Compare whether a parts record applies on day, and no dates at all
        /// means always valid. A range with SDate after EDate wraps: with SDate "M" and EDate "C",
        /// day "P" or "A" is valid and "F" is not. Otherwise day must be on or after SDate and,
        /// when EDate is set, on or before it; a null SDate sorts below any day, so it sets no
        /// lower bound.
        /// </summary>
        public bool IsParentValid(string day, PartsRecord prts)
        {
            if ((AlneNix.TextExtensions.isNull(prts.SDate) && AlneNix.TextExtensions.isNull(prts.EDate)))
            {
                return true;
            }
            if (((!AlneNix.TextExtensions.isNull(prts.SDate)
                            && (!AlneNix.TextExtensions.isNull(prts.EDate)
                                && (string.Compare(prts.SDate, prts.EDate) > 0)))
                        || (string.Compare(day, prts.SDate) < 0)
                        || ((string.Compare(day, prts.EDate) > 0) && !AlneNix.TextExtensions.isNull(prts.EDate))))
            {
                return (AlneNix.TextExtensions.isNotNull(prts.SDate)
                            && (AlneNix.TextExtensions.isNotNull(prts.EDate)
                                && ((string.Compare(prts.SDate, prts.EDate) > 0)
                                    && ((string.Compare(day, prts.SDate) >= 0)
                                        || (string.Compare(day, prts.EDate) <= 0)))));
            }
            return true;
        }

        /// <summary>
        /// Same validity rule as IsParentValid, applied to an in-memory TPrtsMemoryRc.
        /// </summary>
        public bool OyakYuukMemory(string day, TPrtsMemoryRc prts)
        {
            if ((AlneNix.TextExtensions.isNull(prts.SDate) && AlneNix.TextExtensions.isNull(prts.EDate)))
            {
                return true;
            }
            if (((!AlneNix.TextExtensions.isNull(prts.SDate)
                            && (!AlneNix.TextExtensions.isNull(prts.EDate)
                                && (string.Compare(prts.SDate, prts.EDate) > 0)))
                        || (string.Compare(day, prts.SDate) < 0)
                        || ((string.Compare(day, prts.EDate) > 0) && !AlneNix.TextExtensions.isNull(prts.EDate))))
            {
                return (AlneNix.TextExtensions.isNotNull(prts.SDate)
                            && (AlneNix.TextExtensions.isNotNull(prts.EDate)
                                && ((string.Compare(prts.SDate, prts.EDate) > 0)
                                    && ((string.Compare(day, prts.SDate) >= 0)
                                        || (string.Compare(day, prts.EDate) <= 0)))));
            }
            return true;
        }

        /// <summary>
        /// Usage for a parent volume: vol times Usage, divided by UsageWeight when that exceeds
        /// Gosa, scaled by the defect rate, plus UsageFixed times SiyouFCount, then
        /// Util.LotMatomeHiki and Util.f45. For example, vol 10, Usage 3, UsageWeight 2, Furyou 20,
        /// UsageFixed 1 and count 1 give 15 × 1.25 + 1 = 19.75 before rounding. A negative vol is
        /// computed on its magnitude and negated at the end, so rounding is symmetric about zero.
        /// </summary>
        public decimal SiyouVolFmrpMemory(decimal vol, TPrtsMemoryRc prts, decimal HikiLotS, int SiyouFCount = 1)
        {
            decimal num;
            decimal num2 = 1.0m;
            bool flag = vol < 0.0m;
            if (flag)
            {
                vol = -vol;
            }
            if (prts.Furyou != 0.0m)
            {
                // Furyou is a percentage; 20 gives a multiplier of 1/(1 − 0.2) = 1.25.
                num2 = (1.0m / (1 - (prts.Furyou / 100.0m)));
            }
            if ((Math.Abs(prts.UsageWeight) > Options.Gosa))
            {
                num = ((((vol * prts.Usage) / prts.UsageWeight) * num2) + (prts.UsageFixed * SiyouFCount));
            }
            else
            {
                num = (((vol * prts.Usage) * num2) + (prts.UsageFixed * SiyouFCount));
            }
            num = Util.LotMatomeHiki(num, HikiLotS);
            num = Util.f45(num, Options.PeriodVol, Options.V45);
            if (flag)
            {
                num = -num;
            }
            return num;
        }

        /// <summary>
        /// Same formula as SiyouVolFmrpMemory, taking raw values. A zero vol drops the fixed
        /// amount, so zero is passed to rounding. The defect division applies only when Furyou
        /// exceeds Gosa and 1 − Furyou/100 stays above Gosa. Example: vol 10, Siyou 3, SiyouW 2,
        /// Furyou 20 and SiyouF 1 give 15/0.8 + 1 = 19.75, then LotMatomeHiki with HikiLotS and
        /// f45.
        /// </summary>
        public decimal CalcUsageVol(decimal vol, decimal Siyou, decimal SiyouW, decimal SiyouF, decimal Furyou, decimal HikiLotS)
        {
            decimal num;
            if (vol == 0)
            {
                SiyouF = 0;
            }
            if ((Math.Abs(SiyouW) > Options.Gosa))
            {
                num = ((vol * Siyou) / SiyouW);
            }
            else
            {
                num = (vol * Siyou);
            }
            if ((((1.0m - (Furyou / 100.0m)) > Options.Gosa) && (Furyou > Options.Gosa)))
            {
                num /= (1.0m - (Furyou / 100.0m));
            }
            num = Util.LotMatomeHiki(num + SiyouF, HikiLotS);
            num = Util.f45(num, Options.PeriodVol, Options.V45);
            return num;
        }

        /// <summary>
        /// Usage for costing, which differs from CalcUsageVol in four ways. The fixed amount is
        /// added before the defect division and is dropped under NotIncludeSiyouFInPrice. Both
        /// Furyou and FuryouPrts divide in, but only with IncludeFuryouInPrice. Rounding uses
        /// Options.PeriodSiyou with no lot step. Example: vol 10, Siyou 3, SiyouW 2, SiyouF 1,
        /// Furyou 20 and FuryouPrts 0 give (15+1)/0.8 = 20.
        /// </summary>
        public decimal SiyouCostVol(decimal vol, decimal Siyou, decimal SiyouW, decimal SiyouF, decimal Furyou, decimal FuryouPrts)
        {
            if (Options.NotIncludeSiyouFInPrice)
            {
                SiyouF = 0.0m;
            }
            decimal num;
            if ((Math.Abs(SiyouW) > Options.Gosa))
            {
                num = (((vol * Siyou) / SiyouW) + SiyouF);
            }
            else
            {
                num = ((vol * Siyou) + SiyouF);
            }
            if (((((1.0m - (Furyou / 100.0m)) > Options.Gosa) && (Furyou > Options.Gosa)) && Options.IncludeFuryouInPrice))
            {
                num /= (1.0m - (Furyou / 100.0m));
            }
            if (((((1.0m - (FuryouPrts / 100.0m)) > Options.Gosa) && (FuryouPrts > Options.Gosa)) && Options.IncludeFuryouInPrice))
            {
                num /= (1.0m - (FuryouPrts / 100.0m));
            }
            return Util.f45(num, Options.PeriodSiyou, Options.V45);
        }

        public decimal SiyouVolMemory(decimal vol, TPrtsMemoryRc prts, decimal Furyou, decimal HikiLotS)
        {
            return CalcUsageVol(vol, prts.Usage, prts.UsageWeight, prts.UsageFixed, Furyou, HikiLotS);
        }

        /// <summary>
        /// Returns the defect- and lot-adjusted usage; dPureVol gets the same calculation with
        /// Furyou and HikiLotS set to zero.
        /// </summary>
        public decimal SiyouVolMemory_and_GetPureVol(decimal vol, TPrtsMemoryRc prts, decimal Furyou, decimal HikiLotS, out decimal dPureVol)
        {
            decimal num = CalcUsageVol(vol, prts.Usage, prts.UsageWeight, prts.UsageFixed, Furyou, HikiLotS);
            dPureVol = CalcUsageVol(vol, prts.Usage, prts.UsageWeight, prts.UsageFixed, decimal.Zero, decimal.Zero);
            return num;
        }

        /// <summary>
        /// Scales OrgKVol0 by the ratio NewKVol/OrgKVol; OrgKVol 100, OrgKVol0 50 and NewKVol 60
        /// give 30. A zero OrgKVol returns zero instead of dividing.
        /// </summary>
        public decimal CalcNewKVol0_forHiki(decimal OrgKVol, decimal OrgKVol0, decimal NewKVol)
        {
            if (OrgKVol == decimal.Zero)
            {
                return decimal.Zero;
            }
            return (OrgKVol0 / OrgKVol * NewKVol);
        }

        /// <summary>
        /// The share of Vol that HikiKVol takes out of OyaKVol: OyaKVol 100, HikiKVol 40 and Vol 25
        /// give 10. If any of the three is within Gosa of zero the result is zero. Lot rounding
        /// with HikiLots applies only when HikiLots is positive and dDoSeibanbol is false, while
        /// f45 always applies.
        /// </summary>
        public decimal UseHikiVol(decimal OyaKVol, decimal HikiKVol, decimal Vol, decimal HikiLots, bool dDoSeibanbol)
        {
            decimal num;
            if ((((Math.Abs(OyaKVol) > Options.Gosa) && (Math.Abs(HikiKVol) > Options.Gosa)) && (Math.Abs(Vol) > Options.Gosa)))
            {
                if ((HikiLots > decimal.Zero && !dDoSeibanbol))
                {
                    num = Util.LotMatomeHiki(((HikiKVol / OyaKVol) * Vol), HikiLots);
                }
                else
                {
                    num = ((HikiKVol / OyaKVol) * Vol);
                }
            }
            else
            {
                num = decimal.Zero;
            }
            num = Util.f45(num, Options.PeriodVol, Options.V45);
            return num;
        }

        /// <summary>
        /// Both UseHikivol overloads pass dDoSeibanbol true, so UseHikiVol never lot-rounds for
        /// them and HikiLots has no effect on the result.
        /// </summary>
        public decimal UseHikivol(decimal OyaKVol, decimal HikiKVol, decimal Vol)
        {
            return UseHikivol(OyaKVol, HikiKVol, Vol, 0);
        }

        public decimal UseHikivol(decimal OyaKVol, decimal HikiKVol, decimal Vol, decimal HikiLots)
        {
            return this.UseHikiVol(OyaKVol, HikiKVol, Vol, HikiLots, true);
        }

        /// <summary>
        /// Proportional share by KVol_MinKBan over KVol_KMoto: KMoto 200, MinKBan 50 and Vol 8 give
        /// 2. Any input within Gosa of zero gives zero.
        /// </summary>
        public decimal UseSikaVol(decimal KVol_KMoto, decimal KVol_MinKBan, decimal Vol)
        {
            decimal num;
            if ((((Math.Abs(KVol_KMoto) > Options.Gosa) && (Math.Abs(KVol_MinKBan) > Options.Gosa)) && (Math.Abs(Vol) > Options.Gosa)))
            {
                num = ((KVol_MinKBan / KVol_KMoto) * Vol);
            }
            else
            {
                num = decimal.Zero;
            }
            num = Util.f45(num, Options.PeriodVol, Options.V45);
            return num;
        }

        /// <summary>
        /// Inverse of UseSikaVol: with KMoto 200 and MinKBan 50, SikaVol 2 maps back to 8.
        /// </summary>
        public decimal CanInpKMotoVol(decimal KVol_KMoto, decimal KVol_MinKBan, decimal SikaVol)
        {
            decimal num;
            if ((((Math.Abs(KVol_KMoto) > Options.Gosa) && (Math.Abs(KVol_MinKBan) > Options.Gosa)) && (Math.Abs(SikaVol) > Options.Gosa)))
            {
                num = ((KVol_KMoto / KVol_MinKBan) * SikaVol);
            }
            else
            {
                num = decimal.Zero;
            }
            num = Util.f45(num, Options.PeriodVol, Options.V45);
            return num;
        }

        /// <summary>
        /// Builds an SQL condition matching either the given BUMO or Options.DefaultAllBumo. Betu
        /// is prepended to the column name, so an empty Betu yields the bare column.
        /// </summary>
        public string MojiBumoAll(string Betu, string dBumo)
        {
            return (((" (" + Betu) + "BUMO=" + QuoteValue(dBumo) + " or ") + Betu + "BUMO=" + QuoteValue(Options.DefaultAllBumo) + ")");
        }

        /// <summary>
        /// Same shape as MojiBumoAll on VENDOR; the catch-all value is still
        /// Options.DefaultAllBumo.
        /// </summary>
        public string MojiVendorAll(string Betu, string dVendor)
        {
            return (((" (" + Betu) + "VENDOR=" + QuoteValue(dVendor) + " or ") + Betu + "VENDOR=" + QuoteValue(Options.DefaultAllBumo) + ")");
        }

        /// <summary>
        /// In-memory counterpart of PutZaikTanka. It sets Fld to v on the stock record unless
        /// SkipZaikMode. It also sets it on the snapshot record when SkipZOldMode is off, dFdate
        /// sorts before Options.TogetuStartDate, and dZOldData exists with the stock record's Code
        /// and Hokan. Always returns true.
        /// </summary>
        public bool PutZaikTanka_New(ref StockEntity dZaikData, ref ZoldTable dZOldData, string dCode, string dHokan, string Fld, decimal v, string dFdate, bool SkipZaikMode = false, bool SkipZOldMode = false)
        {
            if (!SkipZaikMode) {
                dZaikData.SetDcm(Fld, v);
            }
            if (!SkipZOldMode && string.Compare(dFdate, Options.TogetuStartDate) < 0 && dZOldData != null && dZOldData.Code == dZaikData.Code && dZOldData.Hokan == dZaikData.Hokan) {
                dZOldData.SetDcm(Fld, v);
            }
            return true;
        }

        /// <summary>
        /// Sets Fld to v on the stock row for CODE/HOKAN through UpdatePeriodTanka. For dates
        /// before Options.TogetuStartDate it also sets the ZOldTbl row at the previous-month key
        /// from GetZengetu(""), which derives from Options.ZengetuStartDate. Only the stock
        /// update's result is returned.
        /// </summary>
        public bool PutZaikTanka(string dCode, string dHokan, string Fld, decimal v, string dFdate)
        {
            Func<string, string, decimal, string, bool> updater = new Func<string, string, decimal, string, bool>(UpdatePeriodTanka);
            // NoComma is true only around the updater calls and is reset before returning.
            AppGlobals.NoComma = true;
            string tblName = AppStartup.ZaikTbl;
            string sCondSql = " where CODE=" + QuoteValue(dCode) + " and HOKAN=" + QuoteValue(dHokan);
            bool flag = updater(tblName, Fld, v, sCondSql);
            if (string.Compare(dFdate, Options.TogetuStartDate) < 0)
            {
                sCondSql += " and Y4MMDD=" + QuoteValue(this.GetZengetu("", false));
                updater(AppStartup.ZOldTbl, Fld, v, sCondSql);
            }
            AppGlobals.NoComma = false;
            return flag;
        }

        /// <summary>
        /// For fields in AppGlobals.MojiChkFldList, strips trailing ASCII and ideographic (U+3000)
        /// spaces one character at a time, so an all-space value ends up empty. With
        /// Options.CodeStrLChgMode it then upper-cases the value, and a DBNull becomes an empty
        /// string when written back. Always returns true.
        /// </summary>
        public bool RemoveValueSpace(string FieldName, int ColumNum, DataRow row, string TblName)
        {
            bool ok = true;
            if (TextExtensions.In(FieldName, AppGlobals.MojiChkFldList))
            {
                if (row[FieldName].ToString().EndsWith(" ") || row[FieldName].ToString().ToString().EndsWith("　"))
                {
                    do
                    {
                        row[FieldName] = row[FieldName].ToString().Remove(row[FieldName].ToString().Length - 1);
                    } while (row[FieldName].ToString().ToString().EndsWith(" ") || row[FieldName].ToString().ToString().EndsWith("　"));
                }
                if (Options.CodeStrLChgMode)
                {
                    // SKUBU is read only for CODE/BUMO on SeikTbl rows because of short-circuit
                    // evaluation, so other tables need no such column; those SeikTbl rows with
                    // negative SKUBU keep their case.
                    if (!(TblName == AppStartup.SeikTbl && TextExtensions.In(FieldName, new string[] { "CODE", "BUMO" }) && Util.ConvI(row["SKUBU"]) < 0))
                    {
                        row[FieldName] = row[FieldName].ToString().ToUpper();
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Adds v to Fld on the stock record. Under the same date and key conditions as
        /// PutZaikTanka_New, it adds dv, a separate delta, to the snapshot record. Always returns
        /// true.
        /// </summary>
        public bool PutZaikKingaku_New(ref StockEntity dZaikData, ref ZoldTable dZOldData, string dCode, string dHokan, string Fld, decimal v, decimal dv, string dFdate)
        {
            dZaikData.SetDcm(Fld, dZaikData.GetDcm(Fld) + v);
            if (string.Compare(dFdate, Options.TogetuStartDate) < 0 && dZOldData != null && dZOldData.Code == dZaikData.Code && dZOldData.Hokan == dZaikData.Hokan) {
                dZOldData.SetDcm(Fld, dZOldData.GetDcm(Fld) + dv);
            }
            return true;
        }

        /// <summary>
        /// Adds v to Fld on the stock row via UpdatePeriodGaku. For dates before TogetuStartDate it
        /// adds dv to every ZOldTbl row of that CODE/HOKAN whose Y4MMDD is at or after the dFdate
        /// month's "99" key, so a back-dated amount carries into all later snapshots. Only the
        /// stock update's result is returned.
        /// </summary>
        public bool PutZaikKingaku(string dCode, string dHokan, string Fld, decimal v, decimal dv, string dFdate)
        {
            Func<string, string, decimal, string, bool> updater = new Func<string, string, decimal, string, bool>(UpdatePeriodGaku);
            AppGlobals.NoComma = true;
            string tblName = AppStartup.ZaikTbl;
            string sCondSql = " where CODE=" + QuoteValue(dCode) + " and HOKAN=" + QuoteValue(dHokan);
            bool flag = updater(tblName, Fld, v, sCondSql);
            if (string.Compare(dFdate, Options.TogetuStartDate) < 0)
            {
                sCondSql += " and Y4MMDD>=" + QuoteValue(this.GetY4MM99(dFdate));
                updater(AppStartup.ZOldTbl, Fld, dv, sCondSql);
            }
            AppGlobals.NoComma = false;
            return flag;
        }

        /// <summary>
        /// Overwrites Fld with v formatted by the format for Options.PeriodTime, with no snapshot
        /// write. Returns true only when ExeSQL returns a nonzero value.
        /// </summary>
        public bool PutZaikTime(string dCode, string dHokan, string Fld, decimal v)
        {
            AppGlobals.NoComma = true;
            string cmdTxt = "";
            string sCondSql = " where CODE=" + QuoteValue(dCode) + " and HOKAN=" + QuoteValue(dHokan);
            cmdTxt = "update " + AppStartup.ZaikTbl + " Set " + Fld + "=" + Util.FormatDcm(Util.MakeFormat(Options.PeriodTime), v) + this.SetInputDate(false) + sCondSql;
            bool flag = this.ExeSQL(cmdTxt) != 0;
            AppGlobals.NoComma = false;
            return flag;
        }

        /// <summary>
        /// Adds v after Util.RoundVolume to Fld on the stock record. Under the same date and key
        /// conditions as the other _New methods, it adds dVol after RoundVolume to the snapshot
        /// record. Always returns true.
        /// </summary>
        public bool PutZaikVolPlus_New(ref StockEntity dZaikData, ref ZoldTable dZOldData, string dCode, ref string dHokan, string Fld, decimal v, string dRev, string dFdate, decimal dVol)
        {
            dZaikData.SetDcm(Fld, dZaikData.GetDcm(Fld) + Util.RoundVolume(v));
            if (string.Compare(dFdate, Options.TogetuStartDate) < 0 && dZOldData != null && dZOldData.Code == dZaikData.Code && dZOldData.Hokan == dZaikData.Hokan) {
                dZOldData.SetDcm(Fld, dZOldData.GetDcm(Fld) + Util.RoundVolume(dVol));
            }
            return true;
        }
    }
}
