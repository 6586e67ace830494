/*
 * Posts one receipt-action row into stock, prior-month stock and sales tables, and holds the
 * record buffers and table objects that this work shares. The constructor builds the table objects
 * through DataAllCreate. ZaikMentJ_New derives a kind code from the row and refreshes the cached
 * item and customer records when the row's keys differ from them. It positions the stock row, and
 * for rows dated before NN.TogetuStartDate it also positions the prior-month row. It then applies
 * signed quantity deltas per kind and updates the matching sales row with SQL. Last, it checks
 * stock limits and posts the changed rows. SetKanzanJ and ResetKanzanJ convert quantities between
 * units in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// ZaikMentJ_New reads ItemRc, CustRc and MotoReceRc as state that lasts between calls and
    /// writes into ZaikData and ZOldData. For kinds in jSeikiKubuSet, MotoReceRc must therefore
    /// hold the source receipt before the call.
    /// </summary>
    public class InventoryPoster
    {

        /// <summary>
        /// Settings consulted during posting: the period start date, switches for automatic
        /// prior-month rows, price recalculation mode, and which stock warnings apply.
        /// </summary>
        private AppSettings NN;
        private LedgerLibrary RLib;
        public static int ggOldHasuuTaxJ;


        public TRActRc OrgRc, NewRc, RActBlnk;
        public TReceRc MotoReceRc, ReceBlnk;
        /// <summary>
        /// Item cache: it is reloaded only when the posted row's Code differs from it, so
        /// consecutive rows for one item reuse it.
        /// </summary>
        public TItemMemoryRc ItemRc;
        /// <summary>
        /// CustRc is reloaded when it is empty or when the row names a different customer.
        /// </summary>
        public TCustRc CustRc, NoubaRc;
        public TSectRc SectRc;
        public TCurrRc CurrRc;

        /// <summary>
        /// Positioned by FindZaik in ZaikMentJ_New, changed in memory, and written back by Post at
        /// the end of that method.
        /// </summary>
        public StockEntity ZaikData;
        /// <summary>
        /// Prior-month stock row, used only for rows dated before the period start and posted only
        /// when it was found.
        /// </summary>
        public ZoldTable ZOldData;
        public SalesTable BaikData;
        public ReceiptTable ReceData;
        public ReceiptActionTable RActData;

        public const string ggOldHasuuCust = "";

        public List<LinkedActionRecord> OrgLnkARc = new List<LinkedActionRecord>();

        /// <summary>
        /// Table objects are created here, so ZaikData and ZOldData are never null when
        /// ZaikMentJ_New runs.
        /// </summary>
        public InventoryPoster(AppSettings _NN, LedgerLibrary _RLib)
        {
            NN = _NN;
            RLib = _RLib;
            DataAllCreate();
        }

        /// <summary>
        /// True only when the order number, its branch and Bun all match between the two records.
        /// </summary>
        public bool SameOrderJ(TRActRc Mrc, DataRowEditor rd)
        {
            return Mrc.SOrder == rd.SOrder && Mrc.SEda == rd.SEda && Mrc.Bun == rd.Bun;
        }


        /// <summary>
        /// Replaces all five table objects with new instances, which drops any row they had
        /// positioned. Record buffers such as ItemRc are left as they are.
        /// </summary>
        public void DataAllCreate()
        {
            ZaikData = new StockEntity();
            ZOldData = new ZoldTable();
            ReceData = new ReceiptTable();
            RActData = new ReceiptActionTable();
            BaikData = new SalesTable();
        }

        /// <summary>
        /// Mode 0 returns vol unchanged, mode 1 divides by the factor and mode 2 multiplies; any
        /// other mode yields zero. It undoes SetKanzanJ, e.g. SetKanzanJ(2,1,12)=24 and
        /// ResetKanzanJ(24,1,12)=2. A zero factor in mode 1 throws DivideByZeroException.
        /// </summary>
        public decimal ResetKanzanJ(decimal vol, int KanzanJ, decimal KanzanK)
        {
            decimal d;
            d = default;
            switch (KanzanJ)
            {
                case 0:
                    {
                        d = vol;
                        break;
                    }

                case 1:
                    {
                        d = vol / KanzanK;
                        break;
                    }

                case 2:
                    {
                        d = vol * KanzanK;
                        break;
                    }

            }
            return d;
        }

        /// <summary>
        /// Inverse of ResetKanzanJ: mode 1 multiplies and mode 2 divides, so here a zero factor
        /// throws in mode 2. Unknown modes return zero.
        /// </summary>
        public decimal SetKanzanJ(decimal vol, int KanzanJ, decimal KanzanK)
        {
            decimal d;
            d = default;
            switch (KanzanJ)
            {
                case 0:
                    {
                        d = vol;
                        break;
                    }

                case 1:
                    {
                        d = vol * KanzanK;
                        break;
                    }

                case 2:
                    {
                        d = vol / KanzanK;
                        break;
                    }

            }
            return d;
        }

        /// <summary>
        /// Mode 0 picks dJitu0, mode 1 picks dJitu, and mode 2 hands both to UL.Small. Other modes
        /// return zero.
        /// </summary>
        public decimal GetJituForGaku(decimal dJitu, decimal dJitu0, int dGakuJ)
        {
            decimal d;
            d = default;
            switch (dGakuJ)
            {
                case 0:
                    {
                        d = dJitu0;
                        break;
                    }

                case 1:
                    {
                        d = dJitu;
                        break;
                    }

                case 2:
                    {
                        d = AppGlobals.UL.Small(dJitu, dJitu0);
                        break;
                    }

            }
            return d;
        }

        /// <summary>
        /// Converts only when the quantity is non-zero, the item has a code and its factor is
        /// non-zero, which keeps mode 1 from dividing by zero. Example: 36 with mode 2 and factor 3
        /// gives 108; an empty item code returns 36.
        /// </summary>
        public decimal GetVolAsCVolBase(decimal dVol, TItemMemoryRc dItemRc)
        {
            decimal d = dVol;
            if (d != decimal.Zero && TextExtensions.isNotNull(dItemRc.Code) && dItemRc.KanzanK != decimal.Zero)
            {
                d= ResetKanzanJ(d, dItemRc.KanzanJ, dItemRc.KanzanK);
            }
            return d;
        }

        /// <summary>
        /// Returns true unless negative-stock protection rejects the row; a missing stock row also
        /// returns true. The sign of sw is applied to Jitu0, so -1 reverses a posting. The RLib and
        /// ReceData parameters hide the fields of the same names.
        /// </summary>
        public bool ZaikMentJ_New(LedgerLibrary RLib, TRActRc MRc, int sw, ReportFooter Footer, bool IkkatuMode, bool NeedBelowZeroChk, ReceiptTable ReceData)
        {
            bool d;
            decimal e, f, g;
            string h, i, k;
            decimal l;
            l = default;
            decimal m, n, o;
            bool p = false;
            d = true;
            l = default;
            // Kind "P" returns at once, so nothing is posted for it.
            h = AppGlobals.UL.GetAKubu(MRc.AKubu, MRc.AKubu2);
            i = "";
            if (h == "P")
            {
                return d;
            }
            if (ItemRc.Code != MRc.Code)
            {
                RLib.SetItem(MRc.Code, MRc.Hokan, ref ItemRc);
                AppGlobals.Err.Return();
                AppGlobals.LL.GetBumoFromHokan(MRc.Code, MRc.Hokan, out k, true);
            }
            // With no stock row for this code and storage, the row is reported and skipped, still
            // returning true.
            if (!ZaikData.FindZaik(MRc.Code, MRc.Hokan, 9))
            {
                AppGlobals.UL.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(2352) + MRc.Code + "/" + MRc.Hokan, null);
                return d;
            }
            string q;
            // Dates are compared as strings, so FDate and TogetuStartDate must share one sortable
            // format.
            if (string.Compare(MRc.FDate, NN.TogetuStartDate) < 0)
            {
                q = AppGlobals.LL.GetZengetu("", false);
                p = ZOldData.FindZOld(q, MRc.Code, MRc.Hokan, 9);
                // With AutoAddNouba on, a missing prior-month row is inserted with the cost from
                // GetGenkaFromCodeHokan. In text mode this happens without asking, otherwise only
                // after the user confirms, and then it is searched for again. Declining goes to
                // CancelProc.
                if (!p && NN.AutoAddNouba)
                {
                    if (AppGlobals.TextReadWrite || AppGlobals.UL.MsgDlg(MessageTranslator.TransMsg(42922) + "\r\n" + MessageTranslator.TransMsg(1612) + MRc.Code + MessageTranslator.TransMsg(11) + MRc.Hokan, (System.Drawing.Icon)null))
                    {
                        AppGlobals.LL.ExeSQL_for_InsertWithUserSql("Insert into " + AppGlobals.ZOldTbl + "(Y4MMDD,CODE,HOKAN,GENKA" + AppGlobals.LL.DateUserStr(false) + ") values (" + AppGlobals.LL.MojiIns(q) + "," + AppGlobals.LL.MojiIns(MRc.Code) + "," + AppGlobals.LL.MojiIns(MRc.Hokan) + "," + AppGlobals.LL.MojiIns(AppGlobals.LL.GetGenkaFromCodeHokan(MRc.Code, MRc.Hokan)) + AppGlobals.LL.DateUserVal(false) + ")", true);
                        AppGlobals.UL.MsgIkkatu(Footer, AppGlobals.TextReadWrite, MessageTranslator.TransMsg(42923) + MRc.Code + ":" + MRc.Hokan, null);
                        p = ZOldData.FindZOld(q, MRc.Code, MRc.Hokan, 9);
                    }
                    else
                    {
                        AppGlobals.Err.CancelProc(MessageTranslator.TransMsg(29786));
                    }
                }
                if (!p)
                {
                    AppGlobals.Err.Exit(MessageTranslator.TransMsg(42712) + "\r\n" + MessageTranslator.TransMsg(35904) + "\r\n\r\n" + MessageTranslator.TransMsg(35905) + q + "  " + MessageTranslator.TransMsg(1612) + MRc.Code + "  " + MessageTranslator.TransMsg(6235) + MRc.Hokan);
                }
            }
            // Example: sw=-1 and Jitu0=5 give e=-5, so the "ZAIK" delta -e becomes +5. o carries
            // the same value for the prior-month argument.
            e = (decimal)sw * MRc.Jitu0;
            o = e;
            string r, ab;
            int ac;
            string ad;
            int ae;
            // && binds tighter than ||, so this runs for every kind in jSeikiHaneiSet, and for R
            // or A only when SonotaHaneiJ is set.
            if (TextExtensions.In(h, AppGlobals.jSeikiHaneiSet) || TextExtensions.In(h, new string[] { "R", "A" }) && NN.SonotaHaneiJ)
            {
                if (TextExtensions.isNull(CustRc.Cust) || TextExtensions.isNotNull(MRc.Cust) && CustRc.Cust != MRc.Cust)
                {
                    AppGlobals.LL.GetCustRc(MRc.Cust, ref CustRc, false, true);
                }
                RLib.MakeBaikWhereSQL(MRc.Code, MRc.CCode, MRc.Cust, MRc.Nouba);
                r = "";
                ab = MRc.Hokan;
                // Receipt-linked kinds look up the sales row using MotoReceRc dates and its CVol,
                // taking JDate or CDate as the search date. A hit leaves its BID in ac, and the
                // WHERE clause i is built from it.
                if (TextExtensions.In(h, AppGlobals.jSeikiKubuSet))
                {
                    ac = -1;
                    ad = "";
                    if (NN.SearchByJDate == 1)
                    {
                        ad = MotoReceRc.JDate;
                    }
                    else
                    {
                        ad = MotoReceRc.CDate;
                    }
                    if (RLib.GetBaikPriceByAll(ref CustRc, ref MRc.Code, ref MRc.CCode, MRc.Nouba, ref ab, ref ac, MotoReceRc.HDate, MotoReceRc.JDate, ad, ad, MotoReceRc.CVol, ref l, out m, ref r))
                    {
                        i = " where BID=" + ac.ToString();
                    }
                    // With BIDHanei set, the receipt's BID replaces any looked-up BID, even when
                    // the lookup failed.
                    if (AppGlobals.NN.BIDHanei)
                    {
                        ae = ReceData.BID;
                        i = " where BID=" + ae.ToString();
                    }
                }
                else
                {
                    // Other kinds use FDate for every date and convert Jitu0 to the base unit
                    // first.
                    decimal af = GetVolAsCVolBase(MRc.Jitu0, ItemRc);
                    int ag = -1;
                    if (RLib.GetBaikPriceByAll(ref CustRc, ref MRc.Code, ref MRc.CCode, MRc.Nouba, ref ab, ref ag, MRc.FDate, MRc.FDate, MRc.FDate, MRc.FDate, af, ref l, out m, ref r))
                    {
                        i = " where BID=" + ag.ToString();
                    }
                }
                // An empty i means no sales row matched; a message is shown only when NotFindBaik
                // is non-zero, and stock posting goes on anyway.
                if (TextExtensions.isNull(i) && NN.NotFindBaik != 0)
                {
                    AppGlobals.UL.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(1441) + MRc.Code + " " + MRc.CCode + " " + MRc.Cust, null);
                }
                if (TextExtensions.isNotNull(i))
                {
                    AppGlobals.LL.ExeSQL("Update " + AppGlobals.BaikTbl + " set SOUOUTKINGAKU=SOUOUTKINGAKU+" + AppGlobals.LL.KakkoF(MRc.APrice * e) + AppGlobals.LL.SetInputDate(false) + i);
                }
            }

            // Current-period rows put the quantity in f with zero in n, and earlier rows do the
            // reverse. new decimal(0,0,0,false,1) is zero with scale 1.
            if (MRc.FDate.CompareTo(NN.TogetuStartDate) >= 0)
            {
                f = e;
                n = new decimal(0, 0, 0, false, 1);
            }
            else
            {
                n = e;
                f = new decimal(0, 0, 0, false, 1);
            }

            switch (h)
            {
                // Shipment: raises the TMOUT counter, lowers ZAIK and raises SOUSUUOUT, adding
                // HPrice times e to the amount. The sales row's SOUSUUOUT follows when one
                // matched.
                case "S":
                    {
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOUT", f, "", MRc.FDate, n);
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -e, "", MRc.FDate, -o);
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", e, "", MRc.FDate, o);
                        ZaikData.SouOutKinGaku = ZaikData.SouOutKinGaku + MRc.HPrice * e;
                        if (TextExtensions.isNotNull(i))
                        {
                            AppGlobals.LL.ExeSQL("update " + AppGlobals.BaikTbl + " set SOUSUUOUT=SOUSUUOUT+" + AppGlobals.LL.KakkoF(e) + AppGlobals.LL.SetInputDate(false) + i);
                        }


                        break;
                    }

                case "R":
                    {
                        // Like "S", but the outgoing totals and the sales row are touched only
                        // when SonotaHaneiJ is set.
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOOUT", f, "", MRc.FDate, n);
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -e, "", MRc.FDate, -o);
                        if (NN.SonotaHaneiJ)
                        {
                            AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", e, "", MRc.FDate, o);
                            ZaikData.SouOutKinGaku = ZaikData.SouOutKinGaku + MRc.HPrice * e;
                            if (TextExtensions.isNotNull(i))
                            {
                                AppGlobals.LL.ExeSQL("update " + AppGlobals.BaikTbl + " set SOUSUUOUT=SOUSUUOUT+" + AppGlobals.LL.KakkoF(e) + AppGlobals.LL.SetInputDate(false) + i);
                            }
                        }

                        break;
                    }

                case "V":
                    {
                        // Moves the quantity from ZAIK into ZAIKM. The TMOUT counter is raised
                        // here only when ShukkoHanei is 0.
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIK", -e, "", MRc.FDate, -o);
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKM", e, "", MRc.FDate, o);
                        if (NN.ShukkoHanei == 0)
                        {
                            AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOUT", f, "", MRc.FDate, n);
                        }

                        break;
                    }

                case "X":
                case "Y":
                    {
                        // Both kinds lower ZAIKM, but only X counts as shipped, and it raises
                        // TMOUT only when ShukkoHanei is 1. ShukkoHanei thus decides whether V or
                        // X carries the TMOUT count.
                        AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "ZAIKM", -e, "", MRc.FDate, -o);
                        if (h=="X")
                        {
                            AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", e, "", MRc.FDate, o);
                            ZaikData.SouOutKinGaku = ZaikData.SouOutKinGaku + MRc.HPrice * e;
                            if (TextExtensions.isNotNull(i))
                            {
                                AppGlobals.LL.ExeSQL("update " + AppGlobals.BaikTbl + " set SOUSUUOUT=SOUSUUOUT+" + AppGlobals.LL.KakkoF(e) + AppGlobals.LL.SetInputDate(false) + i);
                            }
                            
                            if (NN.ShukkoHanei==1)
                            {

                                AppGlobals.LL.PutZaikVolPlus_New(ref ZaikData, ref ZOldData, MRc.Code, ref MRc.Hokan, "TMOUT", f, "", MRc.FDate, n);
                            }
                        }

                        break;
                    }

                case "P":
                    {
                        break;
                    }
            }
            if (TextExtensions.In(h, AppGlobals.jSeikiHaneiSet) || TextExtensions.In(h, new string[] { "R", "A" }) && NN.SonotaHaneiJ)
            {
                // Price recalculation needs TankaH 1 or 2 and a matched sales row. Mode 1 stores
                // the row's APrice converted with SetKanzanJ.
                if (TextExtensions.In(NN.TankaH, new int[] { 1, 2 }) && TextExtensions.isNotNull(i))
                {
                    switch (NN.TankaH)
                    {
                        case 1:
                            {
                                AppGlobals.LL.ExeSQL("Update " + AppGlobals.BaikTbl + " set APRICE=" + AppGlobals.LL.KakkoF(SetKanzanJ(MRc.APrice, ItemRc.KanzanJ, ItemRc.KanzanK)) + AppGlobals.LL.SetInputDate(false) + i);
                                break;
                            }

                        case 2:
                            {
                                // The stored quantity is converted back before dividing, and a
                                // zero quantity, or a zero factor in the dividing mode, skips the
                                // update to avoid dividing by zero.
                                g = (ItemRc.KanzanJ == 1 && ItemRc.KanzanK == decimal.Zero) ? decimal.Zero : ResetKanzanJ(AppGlobals.LL.GetDcm("select SOUSUUOUT from " + AppGlobals.BaikTbl + i), ItemRc.KanzanJ, ItemRc.KanzanK);
                                if (g != decimal.Zero)
                                {
                                    AppGlobals.LL.ExeSQL("update " + AppGlobals.BaikTbl + " set APRICE=SOUOUTKINGAKU/" + AppGlobals.LL.KakkoF(g) + AppGlobals.LL.SetInputDate(false) + i);
                                }

                                break;
                            }
                    }
                }
            }
            // For outgoing kinds with positive e, stock below zero rejects the row and returns
            // false before Post. ZaikData and ZOldData are then not posted here, but the sales-row
            // SQL above has already run.
            if (NN.ProtectUnderZaikVal && TextExtensions.In(h, new string[] { "R", "H", "S", "V" }) && e > decimal.Zero && ZaikData.Zaik < decimal.Zero)
            {
                AppGlobals.UL.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(31593) + "\r\n" + MessageTranslator.TransMsg(33108) + "\r\n" + MessageTranslator.TransMsg(369) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan, null);
                AppGlobals.Err.Pool(MessageTranslator.TransMsg(33109));
                d = false;
                return d;
            }
            // Falling below the item's MinZaik only warns, and posting continues.
            if (NN.DoJituMsgJMinZaik && TextExtensions.In(h, new string[] { "R", "H", "S", "V" }) && e > decimal.Zero && ZaikData.Zaik < ItemRc.MinZaik)
            {
                AppGlobals.UL.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(31591) + "\r\n" + MessageTranslator.TransMsg(369) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan, null);
            }
            // A negative ZAIKM after X, V or Y is logged in batch mode and shown as a message
            // otherwise, and only when NeedBelowZeroChk is set.
            if (NN.DoJituMsgZaikM & NeedBelowZeroChk && ZaikData.ZaikM < decimal.Zero && TextExtensions.In(h, new string[] { "X", "V", "Y" }))
            {
                if (IkkatuMode)
                {
                    AppGlobals.Err.Log(MessageTranslator.TransMsg(33110), MessageTranslator.TransMsg(7) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan);
                }
                else
                {
                    AppGlobals.UL.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(33110) + "\r\n" + MessageTranslator.TransMsg(369) + MRc.Code + MessageTranslator.TransMsg(36400) + MRc.Hokan, null);
                }
            }
            // Keeps the latest out date, so posting an older row leaves FinalOutDate as it is.
            if (string.Compare(ZaikData.FinalOutDate, MRc.FDate) < 0)
            {
                ZaikData.FinalOutDate = MRc.FDate;
            }
            if (TextExtensions.In(h, AppGlobals.jSeikiKubuSet) && TextExtensions.isNotNull(i))
            {
                AppGlobals.LL.ExeSQL("update " + AppGlobals.BaikTbl + " set FDATE=" + AppGlobals.LL.MojiIns(MRc.FDate) + AppGlobals.LL.SetInputDate(false) + i);
            }
            // p is true only for rows before the period start whose prior-month row was found or
            // inserted, so ZOldData is posted only then.
            ZaikData.Post(true, false, true);
            if (p)
            {
                ZOldData.Post(true, false, true);
            }
            AppGlobals.Err.Return();
            return d;
        }


    }
}
