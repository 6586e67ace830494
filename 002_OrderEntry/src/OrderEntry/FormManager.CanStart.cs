/*
 * Computes a start-availability mark for one order slip and handles several form chores: reusing
 * the receiving form, colouring grid rows, drawing storage-location combo items, clearing plans,
 * and checking for nested panels in development mode. CalcCanStart does most of the work. It first
 * decides whether the slip is short of stock (tMode). It then works out a quantity that can be
 * started (d1) from a ratio given by StockAllocator, or from SQL over the allocation and stock
 * tables. Finally it passes one of the AppStartup.Network marks through CanStartContext.SetSignal.
 * SetJReceFrm and CheckPBumo share the static form references ReceOrderForm.Frm and
 * PlanEditorForm.Current with the rest of the program.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry
{
    public partial class FormManager
    {
        /// <summary>
        /// Sets up JReceFrm. If ReceOrderForm.Frm is on screen, its BtnTitle00 is clicked first. On
        /// the first call, JReceFrm takes the existing ReceOrderForm.Frm instance, or one created
        /// by FormCreate. On later calls the same instance is reused with its two order edits
        /// cleared. In every case the method ends with ActiveDh pointing at MainDh.
        /// </summary>
        public void SetJReceFrm()
        {
            if (Appeared(ReceOrderForm.Frm))
            {
                Click(ReceOrderForm.Frm.BtnTitle00, true);
            }
            if (JReceFrm == null)
            {
                if (ReceOrderForm.Frm == null)
                    FormCreate(ReceOrderForm.FormType, null, AppStartup.FileLib.fcJRece, true);
                JReceFrm = ReceOrderForm.Frm;
                // Detaching the instance here means ReceOrderForm.Frm and JReceFrm no longer refer
                // to the same form, so code that works on ReceOrderForm.Frm cannot affect
                // JReceFrm.
                ReceOrderForm.Frm = null;
            }
            else
            {
                // Only the reuse path clears these two edits, so a reused form starts with them
                // empty instead of keeping the values from its last use.
                JReceFrm.EditHikiOrder._StrVal = "";
                JReceFrm.EditHikiEda._StrVal = "";
            }
            JReceFrm.ActiveDh = JReceFrm.MainDh;
        }

        /// <summary>
        /// Sets CanStartMark for slip gSlipData. It stays empty when the Singouki option is off,
        /// the slip is inactive, or POrder is null. On those early returns the grid is not
        /// refreshed either. When DoEdit is true, the slip's pending edit is cancelled before the
        /// mark is set. In the shortfall path, changes are accepted afterwards.
        /// </summary>
        public void CalcCanStart(SlipTable gSlipData, OrderGrid g, int y, bool DoEdit, out string CanStartMark)
        {
            // The context carries the grid and row index. Every mark is passed through
            // context.SetSignal (bound as setSignal below), which receives them.
            CanStartContext context = new CanStartContext();
            context.Grid = g;
            context.RowIndex = y;
            CanStartMark = "";
            if (!AppStartup.Opt.Singouki)
            {
                return;
            }
            // Zik is used only by the Seiban/Rireki branch below.
            StockAllocator Zik = new StockAllocator(AppStartup.Network);
            bool tMode;
            string s1, s2, s3, sHead, sMoto;
            decimal d1, d2;
            decimal tVol = -999;
            decimal dZaik;
            bool tPrevMode = false;
            if (!gSlipData.Active || gSlipData.POrder.isNull())
                return;
            Func<string, string> setSignal = context.SetSignal;
            DataRowEditor tWork = new DataRowEditor();
            SlipTable SlipWork = new SlipTable();
            // Reads this slip row again by PORDER, PEDA and KBAN. Its BDate, rather than the one
            // on gSlipData, decides the mark in the shortfall path near the end.
            SlipWork.GetSQL(
                "Select PORDER,PEDA,KBAN,CODE,BDATE,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl +
                " where PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + gSlipData.ProcessBranch.ToString() + " and KBAN=" + gSlipData.BatchNumber.ToString());
            s1 = "";
            sHead = "";
            // Suffix added to "ZAIK" to form the stock column name used by every stock query in
            // this method.
            string s = "-CHAKUSHUZAIK";
            // Checks whether allocation rows exist for this order, branch and WCode. It is used
            // only in the branch condition that follows.
            string sHikiSql = " select CODE from " + AppStartup.HikiTbl + " where " + sqlHelper.MakePOrderEStr(gSlipData.POrder, gSlipData.ProcessBranch, "") + " and (WCODE = " + sqlHelper.QuoteValue(gSlipData.WCode) + ") ";
            // Branch A covers Seiban slips whose DoSeiban is in fbs_SeibanSet, and Rireki slips
            // with DoRirekiOya 2 that have allocations or are batch 0. Here the quantity comes
            // from a ratio instead of the allocation-against-stock SQL.
            if ((AppStartup.Opt.Seiban && gSlipData.DoSeiban.In(AppGlobals.fbs_SeibanSet)) ||
                (AppStartup.Opt.Rireki && gSlipData.DoRirekiOya == 2 && (sqlHelper.ExistsSQL(sHikiSql) || gSlipData.BatchNumber == 0)))
            {
                // Any ratio below 1 counts as a shortfall. The third argument is true for
                // PickOyaSet slips, or whenever ShowCanStartZaikSum is off.
                d1 = Zik.SeibanZaikRitu(tWork, gSlipData, gSlipData.PickKu.In(AppGlobals.PickOyaSet) || !AppStartup.Network.ShowCanStartZaikSum);
                tMode = d1 < 1;
                if (gSlipData.JCode.isNotNull())
                {
                    // True when this slip is the lowest non-zero batch of its order and branch.
                    if (gSlipData.BatchNumber == sqlHelper.GetInt("select min(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + gSlipData.ProcessBranch + " and KBAN>0"))
                    {
                        if (gSlipData.KoutHiki == 1)
                        {
                            d1 = appHelper.Small(d1 * (gSlipData.KeyVolume - gSlipData.ActualQuantity), (gSlipData.KeyVolume - gSlipData.ActualQuantity));
                        }
                        else
                        {
                            d1 = appHelper.Small(d1 * gSlipData.KeyVolume - gSlipData.ActualQuantity, (gSlipData.KeyVolume - gSlipData.ActualQuantity));
                        }
                    }
                    else
                    {
                        // Later batches apply the ratio to the full KeyVolume, with the remaining
                        // quantity as the second argument.
                        d1 = appHelper.Small(d1 * gSlipData.KeyVolume, (gSlipData.KeyVolume - gSlipData.ActualQuantity));
                    }
                }
                else
                {
                    // Without JCode, the ratio is applied only to the remaining quantity,
                    // KeyVolume minus ActualQuantity.
                    d1 = appHelper.Small(d1 * (gSlipData.KeyVolume - gSlipData.ActualQuantity), (gSlipData.KeyVolume - gSlipData.ActualQuantity));
                }
                s2 = "(" + appHelper.ConvS(appHelper.RoundVolume(d1), false) + ")";
                // The quantity is rounded by RoundVolume, formatted with the PeriodVol format and
                // shown in parentheses after the ChakushuSankaku mark.
                s2 = "(" + appHelper.FormatDcm(appHelper.MakeFormat(AppStartup.Network.PeriodVol), appHelper.RoundVolume(d1)) + ")";
                sHead = "";
            }
            else
            {
                // Earlier-batch check. It runs only for process types other than 3 and 4, and only
                // when JCode is set.
                if (AppStartup.Network.KouteiType.NotIn(new int[] { 3, 4 }) && gSlipData.JCode.isNotNull())
                {
                    bool tCheck = true;
                    // A non-zero batch keeps tCheck true only if the order has another non-zero
                    // batch with a lower KBAN.
                    if (gSlipData.BatchNumber != 0)
                    {
                        if (!tWork.GetSQL("Select k.PORDER From " + AppStartup.SlipTbl + " k Where k.PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) +
                                    "and " + AppStartup.LedgerDb.NotEqOrNull("k.KBAN", "0") + "   and k.KBAN<" + gSlipData.BatchNumber.ToString()))
                            tCheck = false;
                    }
                    if (tCheck)
                    {
                        if (gSlipData.BDate.isNotNull())
                        {
                            CanStartMark = setSignal(AppStartup.Network.ChakushuSikaku);
                        }
                        else
                        {
                            // For a positive batch number, s4 limits the search to earlier
                            // batches. Batch 0 searches all non-zero batches.
                            string s4 = "";
                            if (gSlipData.BatchNumber > 0)
                                s4 = "and KBAN<" + gSlipData.BatchNumber.ToString();
                            // Finds the latest non-zero batch with non-zero KVOL that is still
                            // unfinished (KVOL > TJITU). Example: that batch has ActualQuantity 8
                            // and this slip has 3. The arguments to Large are then 0 and 5, and
                            // tPrevMode marks the slip as held back by it.
                            if ((tWork.GetSQL("Select k.PORDER,k.KVOL,k.TJITU From " + AppStartup.SlipTbl + " k Where k.PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and k.PEDA=" + gSlipData.ProcessBranch.ToString() + " and k.KBAN=(Select Max(KBAN) from " + AppStartup.SlipTbl + " where PORDER=k.PORDER and PEDA=k.PEDA and KVOL<>0 and " + AppStartup.LedgerDb.NotEqOrNull("KBAN", "0") + " " + s4 + ") and k.KVOL>k.TJITU", false, (bool?)null)))
                            {
                                tPrevMode = true;
                                tVol = appHelper.Large(0, (tWork.ActualQuantity - gSlipData.ActualQuantity));
                            }
                            // Batch 0 with KoutHiki 1 also looks at the lowest non-zero batch. If
                            // that batch is unfinished, CanInpKMotoVol gives another limit, which
                            // is combined with any tVol from the query above.
                            if (((gSlipData.BatchNumber == 0) && (gSlipData.KoutHiki == 1)) && (tWork.GetSQL("Select PORDER,KVOL,TJITU From " + AppStartup.SlipTbl + " Where " + sqlHelper.MakePOrderEStr(gSlipData.POrder, gSlipData.ProcessBranch, "") + " and KBAN=(Select Min(KBAN) from " + AppStartup.SlipTbl + " where " + sqlHelper.MakePOrderEStr(gSlipData.POrder, gSlipData.ProcessBranch, "") + "and" + AppStartup.LedgerDb.NotEqOrNull("KBAN", "0") + ") and KVOL>TJITU", false, (bool?)null)))
                            {
                                tPrevMode = true;
                                d1 = sqlHelper.CanInpKMotoVol(gSlipData.KeyVolume, tWork.KeyVolume, gSlipData.SikaVol);
                                if (tVol >= 0)
                                {
                                    tVol = appHelper.Small(tVol, d1);
                                }
                                else
                                {
                                    tVol = d1;
                                }
                            }
                        }
                    }
                }
                // Both values are reset because branch B fills d1 and s3 from here on. d1 stays 0
                // unless the shortfall quantity is computed below.
                d1 = 0; s3 = "";
                // With KoutHiki 1 (process types 3 and 4 excluded), every allocation query that
                // uses s3 is limited to this WCode.
                if (AppStartup.Network.KouteiType.NotIn(new int[] { 3, 4 }) && gSlipData.KoutHiki == 1)
                {
                    s3 = " and h.WCODE=" + (sqlHelper.QuoteValue(gSlipData.WCode));
                }
                if (AppStartup.Network.ShowCanStartZaikSum)
                {
                    if (gSlipData.PickKu.In(AppGlobals.PickOyaSet))
                    {
                        // A shortfall is any live allocation row (HIKIKU against 9, PICKKU outside
                        // 2, 3, 12, 13) whose remaining KVOL-TJITU exceeds the stock at the same
                        // CODE and HOKAN.
                        tMode = tWork.GetSQL("Select h.CODE from " + AppStartup.HikiTbl + " h where h.PORDER=" + (sqlHelper.QuoteValue(gSlipData.POrder)) + " and h.PEDA=" + (gSlipData.ProcessBranch.ToString()) + s3 + " and not h.PICKKU in (2,3,12,13) and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.KVOL-h.TJITU>" + (sqlHelper.NullFunc0("(select ZAIK" + s + " from " + AppStartup.ZaikTbl + " z where z.CODE=h.CODE and z.HOKAN=h.HOKAN)")), false, (bool?)null);
                        if (!tMode)
                        {
                            // Pick rows (PICKKU 2, 3, 12, 13) are checked one by one. For each
                            // row, stock is summed over its pick source location from GetPickMoto
                            // and its own HOKAN. The first row that exceeds this sum sets tMode
                            // and ends the loop.
                            if (tWork.GetSQL("Select distinct CODE,BUMO,DOFUKUSUU,HAND,HOKAN,KVOL,TJITU from " + AppStartup.HikiTbl + " where PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + gSlipData.ProcessBranch.ToString() + " and WCODE=" + sqlHelper.QuoteValue(gSlipData.WCode) + " and PICKKU in (2,3,12,13)", false, (bool?)null))
                            {
                                // The do-while reads the row that GetSQL has just loaded before
                                // calling Next, so the first row is checked too.
                                do
                                {
                                    sMoto = sqlHelper.GetPickMoto(tWork.Code, tWork.Bumo, sqlHelper.GetHokanItem(tWork.Code, tWork.Bumo), tWork.Hokan, tWork.DoMultiplicity, tWork.Hand);
                                    dZaik = sqlHelper.GetDcm("select Sum(ZAIK" + s + ") from " + AppStartup.ZaikTbl + " where CODE=" + sqlHelper.QuoteValue(tWork.Code) +
                                        " and (HOKAN=" + sqlHelper.QuoteValue(sMoto) + "or HOKAN=" + (sqlHelper.QuoteValue(tWork.Hokan)) + ")");
                                    if ((tWork.KeyVolume - tWork.ActualQuantity) > dZaik)
                                    {
                                        tMode = true;
                                        break;
                                    }
                                } while (tWork.Next());
                            }
                        }
                    }
                    else
                    {
                        // Rows with DOFUKUSUU 0, 1 or 2 are compared with stock summed over all
                        // locations of the code. Only when none falls short are rows with
                        // DOFUKUSUU 3, 4 or 5 for this WCode compared per location. A hit in
                        // either query sets tMode.
                        if (!tWork.GetSQL("Select h.CODE from " + AppStartup.HikiTbl + " h where h.PORDER=" + (sqlHelper.QuoteValue(gSlipData.POrder)) + " and h.PEDA=" + (gSlipData.ProcessBranch.ToString()) + s3 + " and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.DOFUKUSUU in (0,1,2) and h.KVOL-h.TJITU>" + (sqlHelper.NullFunc0("(select sum(ZAIK" + s + ") from " + AppStartup.ZaikTbl + " z where z.CODE=h.CODE Group By z.CODE)")), false, (bool?)null))
                        {
                            if (!tWork.GetSQL("Select h.CODE from " + AppStartup.HikiTbl + " h where h.PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and h.PEDA=" + gSlipData.ProcessBranch.ToString() + " and h.WCODE=" + sqlHelper.QuoteValue(gSlipData.WCode) + " and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.DOFUKUSUU in (3,4,5) and h.KVOL-h.TJITU>"
                                + (sqlHelper.NullFunc0("(select ZAIK" + s + " from " + AppStartup.ZaikTbl + " z where z.CODE=h.CODE and z.HOKAN=h.HOKAN)")), false, (bool?)null))
                                tMode = false;
                            else
                                tMode = true;
                        }
                        else
                            tMode = true;
                    }
                }
                else
                {
                    if (!tWork.GetSQL("Select h.CODE from " + AppStartup.HikiTbl + " h where h.PORDER=" + (sqlHelper.QuoteValue(gSlipData.POrder)) + " and h.PEDA=" + (gSlipData.ProcessBranch.ToString()) + s3 + " and " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.KVOL-h.TJITU>" + (sqlHelper.NullFunc0("(select ZAIK" + s + " from " + AppStartup.ZaikTbl + " z where z.CODE=h.CODE and z.HOKAN=h.HOKAN)")), false, (bool?)null))
                    {
                        tMode = false;
                    }
                    else
                        tMode = true;
                }
                s2 = "";
                s1 = "";
                // The startable quantity is computed only for a shortfall when ShowCanVol is on.
                // Otherwise d1 keeps the 0 set above.
                if (tMode && AppStartup.Network.ShowCanVol)
                {
                    if (AppStartup.Network.ShowCanStartZaikSum)
                    {
                        if (gSlipData.PickKu.In(AppGlobals.PickOyaSet))
                        {
                            if (tWork.GetSQL("Select CODE from " + AppStartup.HikiTbl + " h where PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + (gSlipData.ProcessBranch.ToString()) + " and WCODE=" + sqlHelper.QuoteValue(gSlipData.WCode) + " and not h.PICKKU in (2,3,12,13)", false, (bool?)null))
                            {
                                // Takes the smallest stock/KVOL ratio over the non-pick rows and
                                // multiplies it by KeyVolume. Example: ratios 5/2 and 6/4 give a
                                // minimum of 1.5, and with KeyVolume 10 the result is 15 before
                                // any cast or rounding.
                                d1 = sqlHelper.GetDcm("Select cast(Min(" + sqlHelper.SQL.Func.ToNumber("ZAIK", AppStartup.Network.PeriodVol) + "/" + sqlHelper.SQL.Func.ToNumber("KVOL", AppStartup.Network.PeriodVol) + ")*" + (sqlHelper.ParenthesizeNumber(gSlipData.KeyVolume)) + sqlHelper.DecimalTypeSuffix(AppStartup.Network.PeriodVol) +
                                           " from (" + sqlHelper.MakeJoinSQLStr("Select h.KVOL," + (sqlHelper.NullFunc0("z.ZAIK" + s)) + " as ZAIK", "From " + AppStartup.HikiTbl + " h",
                                             new string[] { "Left join " + AppStartup.ZaikTbl + " z on h.CODE=z.CODE and h.HOKAN=z.HOKAN" }, "Where " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) +
                                             " and PEDA=" + (gSlipData.ProcessBranch.ToString()) + " and WCODE=" + sqlHelper.QuoteValue(gSlipData.WCode) + " and not h.PICKKU in (2,3,12,13)") + ") TBL");
                            }
                            else
                            {
                                // With no non-pick rows, KeyVolume is the starting value that the
                                // pick-row loop then compares against.
                                d1 = gSlipData.KeyVolume;
                            }
                            if (tWork.GetSQL("Select distinct CODE,BUMO,DOFUKUSUU,HAND,HOKAN,KVOL,TJITU from " + AppStartup.HikiTbl + " where PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + gSlipData.ProcessBranch.ToString() + " and WCODE=" + sqlHelper.QuoteValue(gSlipData.WCode) + " and " + AppStartup.LedgerDb.NotEqOrNull("KVOL", "0") + " and PICKKU in (2,3,12,13)", false, (bool?)null))
                            {
                                do
                                {
                                    sMoto = sqlHelper.GetPickMoto(tWork.Code, tWork.Bumo, sqlHelper.GetHokanItem(tWork.Code, tWork.Bumo), tWork.Hokan, tWork.DoMultiplicity, tWork.Hand);
                                    // KeyVolume is scaled by the summed stock over the row's KVOL.
                                    // A zero tWork.KeyVolume would throw DivideByZeroException in
                                    // this decimal division. The query filters KVOL against 0
                                    // through NotEqOrNull.
                                    d2 = gSlipData.KeyVolume * sqlHelper.GetDcm("select cast(Sum(ZAIK" + s + ")" + sqlHelper.DecimalTypeSuffix(AppStartup.Network.PeriodVol) + " from " + AppStartup.ZaikTbl + " where CODE=" + sqlHelper.QuoteValue(tWork.Code) +
                                        " and (HOKAN=" + sqlHelper.QuoteValue(sMoto) + "or HOKAN=" + (sqlHelper.QuoteValue(tWork.Hokan)) + ")") / tWork.KeyVolume;
                                    d1 = appHelper.Small(d2, d1);
                                } while (tWork.Next());
                            }
                        }
                        else
                        {
                            // The first subquery groups DOFUKUSUU 0, 1, 2 rows by code, using
                            // Avg(KVOL) and stock summed over all locations. The second takes
                            // DOFUKUSUU 3, 4, 5 rows per location. The outer Min picks the lower
                            // quantity from the two.
                            d1 = sqlHelper.GetDcm(
                                "Select cast(Min(VOL)" + sqlHelper.DecimalTypeSuffix(AppStartup.Network.PeriodVol) + " from (" + sqlHelper.MakeUnionSQLStr("Union",
                                    new string[] {"(Select Min(" + sqlHelper.SQL.Waru(sqlHelper.SQL.Func.ToNumber("ZAIK", AppStartup.Network.PeriodVol) + "/" + sqlHelper.SQL.Func.ToNumber("KVOL", AppStartup.Network.PeriodVol)) + ")*" + (sqlHelper.ParenthesizeNumber(gSlipData.KeyVolume)) +
                                     " as VOL From (" + sqlHelper.MakeJoinSQLStr("Select Avg(KVOL) as KVOL,sum(" + sqlHelper.NullFunc0("ZAIK" + s) + ") as ZAIK",
                                     " From " + AppStartup.HikiTbl + " h",
                                     new string[] { "Left join " + AppStartup.ZaikTbl + " z on h.CODE=z.CODE" },
                                     "Where " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.DOFUKUSUU in (0,1,2) and PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + (gSlipData.ProcessBranch.ToString()) + " and WCODE=" +
                                     (sqlHelper.QuoteValue(gSlipData.WCode)) + " Group By h.CODE")
                                     + ") TBL)",
                                    "(Select Min(" + sqlHelper.SQL.Waru(sqlHelper.SQL.Func.ToNumber("ZAIK/" + sqlHelper.SQL.Func.ToNumber("KVOL", AppStartup.Network.PeriodVol), AppStartup.Network.PeriodVol)) + ")*" + (sqlHelper.ParenthesizeNumber(gSlipData.KeyVolume)) +
                                     " as VOL From (" + sqlHelper.MakeJoinSQLStr("Select KVOL," + (sqlHelper.NullFunc0("ZAIK" + s)) + " as ZAIK ", "From " + AppStartup.HikiTbl + " h",
                                     new string[] { "Left join " + AppStartup.ZaikTbl + " z on h.CODE=z.CODE and z.HOKAN=h.HOKAN " }, "Where " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.DOFUKUSUU in (3,4,5) and PORDER=" +
                                     (sqlHelper.QuoteValue(gSlipData.POrder)) + " and PEDA=" + (gSlipData.ProcessBranch.ToString()) + " and WCODE=" + (sqlHelper.QuoteValue(gSlipData.WCode))) + ") TBL)"},"")
                                    + ")dum");
                            // The SQL result and KeyVolume are passed through Small before being
                            // used.
                            d1 = appHelper.Small(gSlipData.KeyVolume, d1);
                        }
                    }
                    else
                    {
                        // Only rows with KVOL > 0 take part, so the ratio never divides by zero.
                        // Rows are limited to WCode only when s3 was set.
                        d1 = sqlHelper.GetDcm("select cast(Min(" + sqlHelper.SQL.Func.ToNumber("ZAIK", AppStartup.Network.PeriodVol) + "/" + sqlHelper.SQL.Func.ToNumber("KVOL", AppStartup.Network.PeriodVol) + ")*" + (sqlHelper.ParenthesizeNumber(gSlipData.KeyVolume)) + sqlHelper.DecimalTypeSuffix(AppStartup.Network.PeriodVol) + " From (" + sqlHelper.MakeJoinSQLStr("Select KVOL," + (sqlHelper.NullFunc0("ZAIK" + s)) + " as ZAIK",
                            "From " + AppStartup.HikiTbl + " h",
                            new string[] { "Left Join " + AppStartup.ZaikTbl + " z on h.CODE=z.CODE and z.HOKAN=h.HOKAN" }, "Where " + AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") + "  and h.KVOL>0 and PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + (gSlipData.ProcessBranch.ToString()) + s3) + ") TBL");
                        d1 = appHelper.Small(gSlipData.KeyVolume, d1);
                    }
                }
                // An unfinished earlier batch (tPrevMode) also limits the quantity. When stock
                // alone is sufficient, tVol becomes the quantity.
                if (tPrevMode)
                {
                    if (tMode)
                    {
                        d1 = appHelper.Small(d1, tVol);
                    }
                    else
                    {
                        d1 = tVol;
                    }
                }
                // An unfinished earlier batch always leads to one of the shortfall marks, even
                // when stock covers every row.
                tMode |= tPrevMode;
                s2 = "(" + appHelper.FormatDcm(appHelper.MakeFormat(AppStartup.Network.PeriodVol), appHelper.RoundVolume(d1)) + ")";
            }
            // "[Pull]" is added when any item allocated to this order, branch and WCode has
            // NOKANRI = 1 in the item table.
            if (tMode && AppStartup.Network.ShowPull)
            {
                if (sqlHelper.GetInt("select COUNT(PORDER) from " + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h where PORDER=" + sqlHelper.QuoteValue(gSlipData.POrder) + " and PEDA=" + gSlipData.ProcessBranch.ToString() +
                    " and WCODE=" + sqlHelper.QuoteValue(gSlipData.WCode) + " and h.CODE=i.CODE and h.BUMO=i.BUMO and i.NOKANRI=1") > 0)
                {
                    s1 = "[Pull]";
                }
            }
            // The mark is chosen in this order. A start date (BDate) gives ChakushuSikaku. In a
            // shortfall, a quantity of 0 or less gives ChakushuBatu, and otherwise ChakushuSankaku
            // followed by the quantity. With no shortfall, ChakushuMaru is used. The optional
            // [Pull] suffix comes last.
            if (tMode)
            {
                if (DoEdit)
                {
                    gSlipData.CancelEdit(false);
                }
                // The date here comes from SlipWork, which is the row read from the database. The
                // non-shortfall path below reads gSlipData.BDate instead.
                if (SlipWork.BDate.isNotNull())
                {
                    CanStartMark = setSignal(sHead + AppStartup.Network.ChakushuSikaku + s1);
                }
                else if (d1 <= 0)
                {
                    CanStartMark = setSignal(sHead + AppStartup.Network.ChakushuBatu + s1);
                }
                else
                {
                    CanStartMark = setSignal(sHead + AppStartup.Network.ChakushuSankaku + s2 + s1);
                }
                if (DoEdit)
                {
                    gSlipData.AcceptChanges();
                }
            }
            else
            {
                if (DoEdit)
                {
                    gSlipData.CancelEdit(false);
                }
                if (gSlipData.BDate.isNotNull())
                {
                    CanStartMark = setSignal(sHead + AppStartup.Network.ChakushuSikaku + s1);
                }
                else
                {
                    CanStartMark = setSignal(sHead + AppStartup.Network.ChakushuMaru + s1);
                }
            }
            // Callers may pass a null grid to get only the mark.
            if (g != null)
                g.RefreshEdit();

        }

        /// <summary>
        /// Paints the grid row in RequiredColor when DOSEIBAN is in fbs_SeibanSet, SEIBAN is empty
        /// or HVOL is 0 or less, and KCODE is missing or empty. Nothing is done when
        /// CanPrintNoSeiban is set, and no branch here resets the colour.
        /// </summary>
        public void SetNoSeibanRowColor(OrderGrid g, DataRowEditor Db, int gRowIndex)
        {
            if (AppStartup.Network.CanPrintNoSeiban)
            {
                return;
            }
            // Grid rows and data rows can differ in order, so every field below is read at the
            // data-row index, while the colour is applied at the grid-row index.
            int tRowIndex = g.GetDtRowIndex(gRowIndex);
            // All three fields must exist in Db, otherwise the row is left as it is.
            if (Db.FieldExist("DOSEIBAN") && Db.FieldExist("SEIBAN") && Db.FieldExist("HVOL"))
            {
                if (Db.GetInt("DOSEIBAN", tRowIndex).In(AppGlobals.fbs_SeibanSet))
                {
                    if (Db.GetStr("SEIBAN", tRowIndex).isNull() || Db.GetDcm("HVOL", tRowIndex) <= 0)
                    {
                        if (!Db.FieldExist("KCODE") || !Db.GetStr("KCODE", tRowIndex).isNotNull())
                        {
                            g.Rows[gRowIndex].DefaultCellStyle.BackColor = AppGlobals.RequiredColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Owner-draw handler for a storage-location combo. The extra dCode parameter gives the
        /// item code to look up. Each location whose ZAIK row for that code has JYOGAI = 1 is drawn
        /// in ddJyogaiSokoColor, and any other in black. One query runs for each item drawn.
        /// </summary>
        public void cmbBx_Hokan_DrawItem(object sender, DrawItemEventArgs e, string dCode)
        {
            System.Drawing.Brush fontBrush;

            // e.Index is -1 when there is no item to draw, and nothing is drawn in that
            // case.
            if (e.Index < 0)
                return;
            // The item's text is used both as the HOKAN value in the query and as the text drawn.
            string tID = ((ComboBox)sender).Items[e.Index].ToString ();
            if (1 == sqlHelper.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + sqlHelper.QuoteValue(dCode) + " and HOKAN=" + sqlHelper.QuoteValue(tID)))
                fontBrush = AppGlobals.ddJyogaiSokoColor;
            else
                fontBrush = System.Drawing.Brushes.Black;

            // Background first, text over it, then the focus rectangle, so the focus outline is
            // not covered by the other two.
            e.DrawBackground();
            e.Graphics.DrawString(tID, e.Font, fontBrush, e.Bounds.X, e.Bounds.Y);
            e.DrawFocusRectangle();

        }

        /// <summary>
        /// Clears all plans when any exist and a plan editor object exists, provided
        /// PlanItem.dCanModify is set or the editor is not on screen. If the editor is on screen,
        /// the user must confirm first. Declining is the only way to get false; in every other case
        /// result stays true.
        /// </summary>
        public bool CheckPBumo()
        {
            bool result = true;
            // The on-screen state is read once here. The same value decides whether the dialog is
            // shown and whether the editor is closed.
            bool appeared = Appeared(PlanEditorForm.Current);
            if (PlanItem.Plans.CNList.Count > 0 && PlanEditorForm.Current.isNotNull())
            {
                if (PlanItem.dCanModify || !appeared && !PlanItem.dCanModify)
                {
                    if (PlanEditorForm.Current.isNotNull() & appeared && !AppStartup.Ui.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(42268) + "\r\n" + MessageTranslator.TransMsg(42269), null))
                    {
                        return false;
                    }
                    // Plans are deleted before the editor is closed, so the editor closes with the
                    // plan list already empty.
                    PlanItem.DeleteAllPlan(false);
                    if (PlanEditorForm.Current.isNotNull() & appeared)
                    {
                        PlanEditorForm.Current.Close();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs only in DevelopMode. It looks at the direct children of frm and at their direct
        /// children, and reports each panel-type control that sits inside another panel-type
        /// control. Deeper levels are not scanned.
        /// </summary>
        public void CheckPnlInPnl(System.Windows.Forms.Form frm)
        {
            if (AppStartup.Network.DevelopMode)
            {
                foreach (Control pnl in frm.Controls)
                {
                    if (pnl is System.Windows.Forms.Panel ||
                            pnl is TransactionPanel ||
                            pnl is LockOverlay ||
                            pnl is SearchFilterPanel ||
                            pnl is ResizablePanel)
                    {
                        foreach (Control pnl2 in pnl.Controls)
                        {
                            if (pnl2 is System.Windows.Forms.Panel ||
                               pnl2 is TransactionPanel ||
                               pnl2 is LockOverlay ||
                               pnl2 is SearchFilterPanel ||
                               pnl2 is ResizablePanel)
                            {
                                // Each of the following lines allows one known form type, outer
                                // panel name and inner panel name combination. Because continue
                                // skips only the current inner control, its siblings are still
                                // checked.
                                if (pnl.Name == "SplitBase" && pnl2.Name == "Pnl00Sita") continue;
                                if (pnl.Name == "SplitBase" && pnl2.Name == "Pnl00Ue") continue;
                                if (pnl.Name == "DPnlSort" && pnl2.Name == "plSort") continue;
                                if (frm is MrpForm && pnl.Name == "dPnlItem" && pnl2.Name == "PnlItem") continue;

                                // These panel names are allowed only on the four listed input
                                // forms.
                                if (frm is InputForm || frm is ASingForm || frm is InputForm2 || frm is InputMainForm)
                                {
                                    if (pnl.Name == "DblPanelHikiMoto" && pnl2.Name == "pnlBase") continue;
                                    if (pnl.Name == "DblPanelKarisuu" && pnl2.Name == "PanelKarisuuHead") continue;
                                    if (pnl.Name == "DblPanelKarisuu" && pnl2.Name == "PanelKarisuuDate") continue;
                                    if (frm is ASingForm && pnl.Name == "DblPanelMaeKout" && pnl2.Name == "pnlBase") continue;
                                    if (pnl.Name == "DPnlKouteiMoto" && pnl2.Name == "pnlBase") continue;
                                }
                                if (frm is OrderEntryForm && pnl.Name == "DblPanelHojyo" && pnl2.Name == "pnlBase") continue;
                                if (frm is EstimateForm && pnl.Name == "DPnlMitu" && (pnl2.Name == "panel1" || pnl2.Name == "panel2")) continue;
                                if (frm is ReceivableSlipForm && pnl.Name == "DblPanelKarisuu" && pnl2.Name == "PanelKarisuuDate") continue;
                                if (frm is ReceiptEntryForm && pnl.Name == "dPnlExceptHikiate" && pnl2.Name == "PnlPorederHikiate") continue;
                                if (frm is ReceiptEntryForm)
                                {
                                    if (pnl.Name == "DblPanelKarisuu" && pnl2.Name == "PanelKarisuuHead") continue;
                                    if (pnl.Name == "PnlShukkaMoto" && pnl2.Name == "pnlBase") continue;
                                    if (pnl.Name == "DblPanelKarisuu" && pnl2.Name == "PanelKarisuuDate") continue;
                                }
                                if (frm is CostForm && pnl.Name == "DblPanelSiboriRen" && pnl2.Name == "PnlSibori") continue;
                                if (frm is ItemMasterForm2 && pnl.Name == "dPnlStZaikEndSet" && (pnl2.Name == "panel1" || pnl2.Name == "panel2")) continue;
                                if (frm is EnvDataCheckForm && pnl.Name == "dPanelTaxHenkou" &&
                                    (pnl2.Name == "panel1" ||
                                     pnl2.Name == "panel2" ||
                                     pnl2.Name == "panel3" ||
                                     pnl2.Name == "panel4" ||
                                     pnl2.Name == "panel6" ||
                                     pnl2.Name == "panel8")) continue;
                                if (frm is EnvReCalcForm && pnl.Name == "dPnlTeikaHou" &&
                                    (pnl2.Name == "panel3" ||
                                     pnl2.Name == "panel4" ||
                                     pnl2.Name == "panel5" ||
                                     pnl2.Name == "panel6")) continue;
                                if (frm is DateRangeForm && ((pnl.Name == "dPnlTogetu" && pnl2.Name == "PnlSysStart") ||
                                   (pnl.Name == "dPnlTeikaHou" &&
                                    (pnl2.Name == "panel3" ||
                                     pnl2.Name == "panel4" ||
                                     pnl2.Name == "panel5" ||
                                     pnl2.Name == "panel6")))) continue;
                                if (frm is DbSettingsForm && (pnl.Name == "PnlCreate" && pnl2.Name == "panel2")) continue;
                                if (frm is FieldDefinitionForm && pnl.Name == "DPanelHelp" && pnl2.Name == "PnlHelp") continue;
                                if (frm is MakeSlipForm && pnl.Name == "dPnlSibori" && pnl2.Name == "PnlSibori") continue;
                                if (frm is BRABERIO.CostForms.CostSiboriForm && (pnl.Name == "DblPanelSiboriRen" && pnl2.Name == "PnlSibori")) continue;
                                // CaleMakeForm allows these two pairs.
                                if (frm is CaleMakeForm)
                                {
                                    if (pnl.Name == "dPnlMakeCale" && (pnl2.Name == "panel1")) continue;
                                    if (pnl.Name == "DblPanelSearchBumo" && pnl2.Name == "pnlBase") continue;
                                }
                                // ReplacementForm allows panel1 and panel2 inside DPnlDaitai.
                                if (frm is ReplacementForm)
                                {
                                    if (pnl.Name == "DPnlDaitai" && (pnl2.Name == "panel1" || pnl2.Name == "panel2")) continue;
                                }
                                // One message is shown for each nested pair not allowed above. It
                                // names the form, the outer panel and the inner panel.
                                appHelper.MsgS("Panel no Controls ni Betu no Panel ga fukumareteimasu.\r\nKakunin site kudasai." + "\r\nForm = " + frm.Name + "\r\nPanel = " + pnl.Name + " : BetuPanel = " + pnl2.Name, null, null);
                            }

                        }
                    }

                }
            }
        }
    }
}
