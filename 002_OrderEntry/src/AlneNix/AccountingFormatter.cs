/*
 * Recalculates the OYAK level column of the head table from the parent/child links in the parts
 * table, rebuilds the SKUBU=9 rows of the Seik table from its other SKUBU rows, and deletes
 * receipt rows that match a filter while taking their quantities back out of the Seik, seiban and
 * slip tables. All methods share the database, UI, change-log and memory-cache objects read from
 * AppStartup, plus the AppSettings passed to the constructor. OyakSetAllWithCheck decides whether
 * OyakSetAll has to run, based on change times. CalcStockAll chooses the candidate rows and calls
 * CalcStock once for each of them; in memory mode it also passes a sorted key list that tells
 * CalcStock whether to update an existing stock row or insert a new one. DelNaiji handles receipt
 * rows one at a time, either under one up-front lock or with one transaction per row.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using AlneNix;
using System.Collections.Generic;
using System.Linq;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
        /// <summary>
        /// Supplies the UseOddOyak, PrtsDataChanged, NaijiStatus and WriteNouki values that the
        /// methods below read or change.
        /// </summary>
        private AppSettings settings;
        public const string UsingManySeiban = "";
        public const int ccKaiMode = 0;
        public const int ccUriMode = 1;
        public const int ccPayMode = 2;
        public const int ccNyukMode = 3;

        public const int cTpHojyoToHojyoSiireUriageNull = 0;

        public const int cTpHojyoToHojyo = 1;

        public const int cTpHojyoNulThenVendorSiireUriageNull = 2;

        public const int cTpHojyoNulThenVendor = 3;

        public const int cTpHojyoToSiireUriageDakaHojyo = 4;
        /// <summary>
        /// These four helpers are read from AppStartup when the object is constructed, because
        /// field initializers run before the constructor body.
        /// </summary>
        public InventoryCalculator Database = AppStartup.LedgerDb;
        public AppUtilities Calendar = AppStartup.Ui;
        public ContStore ChangeLog = AppStartup.ClientDb;
        /// <summary>
        /// Provides ItemMemory, which is cleared after a level run, and SeikMemory, which CalcStock
        /// reads in memory mode.
        /// </summary>
        private MemoryCache memoryCache = AppStartup.MonitorLib;
        public SortedList<string, decimal[]> FukaOrgValList = new SortedList<string, decimal[]>();

        public AccountingFormatter(AppSettings _NN)
        {
            settings = _NN;
        }

        public bool OyakSetAllWithCheck()
        {
            // For each table, takes the later of its key-changed and value-changed times; the
            // larger of the two results becomes the latest change time.
            decimal xPrtsTimeS = Calendar.Large(AppStartup.ClientDb.GetKeyChangedTime("XPRTS"), AppStartup.ClientDb.GetValChangedTime("XPRTS"));
            decimal xChngTimeS = Calendar.Large(AppStartup.ClientDb.GetKeyChangedTime("XCHNG"), AppStartup.ClientDb.GetValChangedTime("XCHNG"));
            decimal modifyTimeS = Calendar.Large(xPrtsTimeS, xChngTimeS);

            // Skips the recalculation only when a run has been recorded (non-zero) and that run is
            // strictly later than the latest change. Example: a run time of 100 with a change time
            // of 90 returns true at once; equal values of 100 and 100 recalculate.
            if (AppGlobals.OyakSetTime != decimal.Zero && AppGlobals.OyakSetTime > modifyTimeS) return true;

            return OyakSetAll();
        }

        public bool OyakSetAll()
        {
            // Stays false unless the level loop finishes or the user cancels; the catch block
            // forces it back to false.
            bool retb = false;
            // Set on cancel or when the level cap is hit; either case skips the final 1/255/256
            // classification.
            bool stopped = false;
            int level;
            int updated;
            string oddCheckStr, oddCheckStr2;
            PrtsTable dtbs = new PrtsTable();

            try
            {
                // The whole recalculation runs in one transaction. Any exception reaches
                // RBTransErr in the catch block, so every OYAK update made so far is rolled back
                // together.
                Database.BeginTrans(MessageTranslator.TransMsg(4781), false);
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(2360));
                // Locks every head row before OYAK is rewritten across the table.
                Database.LockWithAllHead("");

                // Stored before the work starts, so OyakSetAllWithCheck compares later change
                // times against the start of this run.
                AppGlobals.OyakSetTime = AppStartup.LedgerDb.TodayInputDate(false, false);

                // In odd mode, the reset below leaves rows alone when their OYAK is an odd value
                // from 1 to 99, unless their CODE appears as a NEWCODE in the change table.
                // oddCheckStr opens a parenthesis that oddCheckStr2 closes.
                if (settings.UseOddOyak)
                {
                    oddCheckStr = " and(OYAK not in (1,3,5,7,9,11,13,15,17,19,21,23,25,27,29,31,33,35,37,39,41,43,45,47,49,51,53,55,57,59,61,63,65,67,69,71,73,75,77,79,81,83,85,87,89,91,93,95,97,99)";
                    oddCheckStr2 = " or exists(Select " + AppStartup.HeadTbl + ".CODE from " + AppStartup.ChngTbl + " where " + AppStartup.HeadTbl + ".CODE=NEWCODE) )";
                }
                else
                {
                    oddCheckStr = "";
                    oddCheckStr2 = "";
                }
                AppStartup.Counter.Start("Chain Level Initializing...", 0);

                // Short-circuit evaluation means the dialog appears only when the reset changed no
                // rows and both UseOddOyak and TextReadWrite are off. In that case the
                // recalculation goes ahead only if MsgDlg returns false.
                if (Database.ExeSQLNoInputDate("update " + AppStartup.HeadTbl + " set OYAK=0 where " +
                    AppStartup.LedgerDb.NotEqOrNull("OYAK", "0") + " " +
                    oddCheckStr + oddCheckStr2) != 0 ||
                    settings.UseOddOyak ||
                    AppGlobals.TextReadWrite ||
                    !Calendar.MsgDlg(MessageTranslator.TransMsg(29795) + "\r\n" +
                    MessageTranslator.TransMsg(29796) + "\r\n" +
                    MessageTranslator.TransMsg(20621)))
                {
                    AppStartup.Counter.Start("Chain level Calculating...", 0);
                    // Each pass of the loop raises level by one, and the values written in a pass
                    // come from that level.
                    level = 0;
                    do
                    {
                        // A cancel returns true but leaves the classification step undone.
                        if (AppStartup.Counter.Canceled)
                        {
                            retb = true;
                            stopped = true;
                            break;
                        }
                        AppStartup.Counter.Count();
                        level++;
                        // Exceeding MaxLevel means links still have a parent OYAK at or above the
                        // child's after that many passes. The loop ends with stopped set and retb
                        // still false.
                        if (level > AppGlobals.MaxLevel)
                        {
                            string msgStr = MessageTranslator.TransMsg(2362) + level.ToString() + MessageTranslator.TransMsg(9784) + "\r\n" + MessageTranslator.TransMsg(32493);
                            AppStartup.Err.Pool(msgStr);
                            try
                            {
                                // Uses the same link condition as the level update, so the rows
                                // returned are exactly the links that kept the loop running.
                                if (dtbs.GetSQL("select pt.CODE,pt.KCODE " +
                                    "from " + AppStartup.PrtsTbl + " pt," +
                                              AppStartup.HeadTbl + " oy," +
                                              AppStartup.HeadTbl + " ko " +
                                      "where pt.CODE=oy.CODE and pt.KCODE=ko.CODE and oy.OYAK>=ko.OYAK"))
                                {
                                    // GetSQL has already reported at least one row, so the
                                    // do-while logs the first parent/child pair before it
                                    // advances.
                                    if (Calendar.MsgDlg(msgStr + "\r\n\r\n" + MessageTranslator.TransMsg(37717) + dtbs.RecordCount.ToString()))
                                    {
                                        do
                                        {
                                            AppStartup.Log.Write(0, MessageTranslator.TransMsg(2365) + dtbs.Code + MessageTranslator.TransMsg(248) + dtbs.KCode);
                                        } while (dtbs.Next());
                                    }
                                }
                                stopped = true;
                                break;
                            }
                            finally
                            {
                                // Runs even when break leaves the try block, so dtbs is always
                                // released.
                                dtbs.Free();
                            }
                        }

                        // Two updates follow for each link whose parent OYAK is at or above the
                        // child's. First, the NEWCODE of an unfixed change row (FIXED not 9) for
                        // the child gets the odd value level*2+1. Then the child gets the even
                        // value level*2, and the count of those child rows controls the loop.
                        // Example: starting from zeros, level 1 gives every child 2 and its
                        // replacements 3. At level 2, a grandchild whose parent now holds 2 is
                        // raised to 4, and the top parent at 0 no longer matches.
                        AppStartup.Counter.CMsg("Level " + level.ToString());

                        //親子の親コード登録
                        Database.ExeSQLNoInputDate("update " + AppStartup.HeadTbl +
                                           " set OYAK=" + (level * 2 + 1).ToString() +
                                     " where CODE in(" +
                                          "select c.NEWCODE from " + AppStartup.PrtsTbl + " pt," +
                                                                     AppStartup.HeadTbl + " oy," +
                                                                     AppStartup.HeadTbl + " ko," +
                                                                     AppStartup.ChngTbl + " c " +
                                             "where pt.CODE=oy.CODE and pt.KCODE=ko.CODE and oy.OYAK>=ko.OYAK and c.CODE=ko.CODE and " +
                                                     Database.IsNotNull("c.NEWCODE") + " and " +
                                                     AppStartup.LedgerDb.NotEqOrNull("c.FIXED", "9") + " )");

                        //親子の両方の親コードを含んだ子コード登録（親コードの親コードになるわけではないので注意）
                        updated = Database.ExeSQLNoInputDate("update " + AppStartup.HeadTbl +
                                                   " set OYAK=" + (level * 2).ToString() +
                                             " where CODE in(" +
                                                  "select ko.CODE from " + AppStartup.PrtsTbl + " pt," +
                                                                           AppStartup.HeadTbl + " oy," +
                                                                           AppStartup.HeadTbl + " ko " +
                                                     "where pt.CODE=oy.CODE and pt.KCODE=ko.CODE and oy.OYAK>=ko.OYAK)");
                        // Logs the child count for this level. The loop repeats while it is
                        // non-zero, so it stops once every link has a parent OYAK below the
                        // child's.
                        AppStartup.Log.Write(1, level.ToString() + MessageTranslator.TransMsg(2366) + updated.ToString());
                    } while (updated > 0);

                    // The classification runs only after the loop ends normally, that is, without
                    // a cancel or the MaxLevel cap.
                    if (!stopped)
                    {
                        // NEWCODE targets that no pass reached move from 0 to 1.
                        Database.ExeSQLNoInputDate("update " + AppStartup.HeadTbl + " set OYAK=1 where CODE in(" +
                                          "select NEWCODE from " + AppStartup.ChngTbl + ") and OYAK=0");
                        // The earlier filter opened a parenthesis that only oddCheckStr2 closed.
                        // oddCheckStr2 is not appended here, so a balanced form is substituted
                        // that still protects odd values.
                        if (TextExtensions.isNotNull(oddCheckStr))
                            oddCheckStr = " and OYAK not in (1,3,5,7,9,11,13,15,17,19,21,23,25,27,29,31,33,35,37,39,41,43,45,47,49,51,53,55,57,59,61,63,65,67,69,71,73,75,77,79,81,83,85,87,89,91,93,95,97,99)";
                        // Sets 255 on every head that is not a parent in the parts table and is
                        // not the old CODE of an unfixed change row with a NEWCODE. This
                        // overwrites the even levels given to leaf children above.
                        Database.ExeSQLNoInputDate("update " + AppStartup.HeadTbl + " Set OYAK=255" +
                                   " where not exists(" +
                                         "Select p.CODE from " + AppStartup.PrtsTbl + " p where p.CODE=" + AppStartup.HeadTbl + ".CODE) and " +
                                     "not Exists(" +
                                         "select CODE from " + AppStartup.ChngTbl + " where CODE=" + AppStartup.HeadTbl + ".CODE and " +
                                                     Database.IsNotNull("NEWCODE") + " and " +
                                         AppStartup.LedgerDb.NotEqOrNull("FIXED", "9") + ")" + oddCheckStr);

                        // Sets 256 on non-parent heads that are the NEWCODE of an unfixed change
                        // row. It runs after the 255 step, so it wins for rows that matched both.
                        Database.ExeSQLNoInputDate("update " + AppStartup.HeadTbl + " Set OYAK=256" +
                                          " where exists(" +
                                                "Select NEWCODE from " + AppStartup.ChngTbl + " c where c.NEWCODE=" + AppStartup.HeadTbl + ".CODE and " +
                                                AppStartup.LedgerDb.NotEqOrNull("c.FIXED", "9") + "  and not " +
                                                "Exists(Select p.CODE from " + AppStartup.PrtsTbl + " p where p.CODE=" + AppStartup.HeadTbl + ".CODE))");

                        retb = true;
                        // The flag is cleared only after a completed run, so a cancelled or capped
                        // run leaves it set.
                        settings.PrtsDataChanged = false;
                    }
                }
                // Reached on both completed and stopped runs, before the commit.
                memoryCache.ItemMemory.ClearMemory();
                Database.EndTrans(MessageTranslator.TransMsg(4781));
            }
            catch (Exception ex)
            {
                // Rolls back all OYAK changes and reports failure.
                Database.RBTransErr(MessageTranslator.TransMsg(4781), ex);
                retb = false;
            }
            finally
            {
                // Stops the counter and writes the end log whether the run completed, was
                // cancelled or threw.
                AppStartup.Counter.Stop();
                AppStartup.Err.Return();
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(2367));
            }

            return retb;
        }

        /// <summary>
        /// Rebuilds one SKUBU=9 row for a code and its bumo/next-bumo from tPoint to Maxb. It
        /// totals the SKUBU 0, 2, 3/4/7 and 6 rows into buckets, starts period tPoint-1 from summed
        /// ZAIK stock adjusted by the buckets' Recover values, then accumulates forward and writes
        /// through Merger.
        /// </summary>
        public void CalcStock(List<string> CodeBumoNBList,
            string dCode, string dBumo, string dHokan, string dNextBumo, int tPoint,
            int UseMemory)
        {
            // Each bucket starts empty and gathers the rows of one SKUBU group through Addr.
            TSeikRc Order = new TSeikRc(0);
            TSeikRc Nyuko = new TSeikRc(0);
            TSeikRc Syukko = new TSeikRc(0);
            TSeikRc Uri = new TSeikRc(0);
            TSeikRc Stock = new TSeikRc(0);
            TSeikRc Main1 = new TSeikRc(0);
            TSeikRc A;
            ItemTable F = new ItemTable();
            SeikTable C;
            // Holds the item's main bumo and its HcTenKanri, DoMultiple and HikiKu flags, filled
            // from ItemTable or from item memory.
            TItemMemoryRc M = default(TItemMemoryRc);

            // The three delegates below route summing, inserts and updates through one Merger,
            // which carries tPoint, the hokan and the next bumo.
            SeikMerger Merger = new SeikMerger { StartIndex = tPoint, Hokan = dHokan, NextBumo = dNextBumo, Owner = this };
            Func<TSeikRc, TSeikRc, TSeikRc> Addr = (x, y) => Merger.Accumulate(x, y);
            Action<TSeikRc> CopyMain = (TSeikRc x) => Merger.InsertSeikRow(x);
            Action<TSeikRc, TSeikRc> MopMain = (x, y) => Merger.UpdateSeikRow(x, y);

            string NextBumoStr;
            string HokanWhereStr;
            string sBumo, sNextBumo;
            SeikMemory2 SMem = memoryCache.SeikMemory;

            bool gotSeik;

            if (UseMemory != 1 || !AppGlobals.GottenMemoryItem)
            {
                F = new ItemTable();
            }
            C = new SeikTable();

            if (UseMemory != 1 || !AppGlobals.GottenMemoryItem)
            {
                // Reads the item fields from the database when memory is off or item memory has
                // not been loaded; otherwise the else branch takes them from ItemMemory.
                F.FindCodeBumoFH("HCTENKANRI,DOFUKUSUU,HIKIKU,MAINBUMO", dCode, "", true);
                M.Bumo = F.MainBumo;
                M.HcTenKanri = F.HcTenKanri;
                M.DoMultiple = F.DoMultiplicity;
                M.HikiKu = F.HikiKu;
            }
            else
            {
                memoryCache.ItemMemory.GetMainBumoItemMemory(dCode, out M);
            }
            // Items whose DOFUKUSUU is in MultiHikiSet keep Seik rows per bumo and next bumo, so
            // the query filters on both; other items match on CODE only.
            if (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet)) NextBumoStr = " and BUMO=" + Database.QuoteValue(dBumo) + " and NEXTBUMO=" + Database.QuoteValue(dNextBumo);
            else NextBumoStr = "";

            // Only SKUBU 0, 2, 3, 4, 6, 7 and 9 are loaded; the switch below ignores any other
            // value.
            if (UseMemory != 1 || !AppGlobals.GottenMemorySeik)
            {
                gotSeik = C.GetSQL("Select * from " + AppStartup.SeikTbl +
                          " where CODE=" + Database.QuoteValue(dCode) + NextBumoStr +
                          " and (SKUBU=0 or SKUBU=2 or SKUBU=3 or SKUBU=4 or SKUBU=6 or SKUBU=7 or SKUBU=9)");
            }
            else
            {
                // Memory filter 1 matches code, bumo and next bumo, and filter 2 matches code
                // only, which mirrors the SQL filter above.
                if (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet)) gotSeik = SMem.FilterSeikMemory1(dCode, dBumo, dNextBumo);
                else gotSeik = SMem.FilterSeikMemory2(dCode);
            }
            if (gotSeik)
            {
                if (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet))
                {
                    sBumo = dBumo;
                    sNextBumo = dNextBumo;
                }
                else
                {
                    // For items outside MultiHikiSet, the stock key uses the main bumo with
                    // NotNextBumo, which is the same rule CalcStockAll uses when it builds
                    // CodeBumoNBList.
                    sBumo = M.Bumo;
                    sNextBumo = AppGlobals.NotNextBumo;
                    NextBumoStr = " and BUMO=" + Database.QuoteValue(M.Bumo);
                }

                // The database path also runs when no key list is given, because the memory path
                // below must add to that list.
                if (UseMemory != 1 || !AppGlobals.GottenMemorySeik || CodeBumoNBList == null)
                {
                    do
                    {
                        A = C.All;
                        switch (A.SKubu)
                        {
                            case 0:
                                Order = Addr(Order, A);
                                break;
                            case 2:
                                Nyuko = Addr(Nyuko, A);
                                break;
                            case 3:
                            case 4:
                            case 7:
                                Syukko = Addr(Syukko, A);
                                break;
                            case 6:
                                Uri = Addr(Uri, A);
                                break;
                            case 9:
                                // The existing SKUBU=9 row is copied into Main1 only when it is
                                // for the main bumo, or for any bumo when the item is multi.
                                // Main1.Code later decides between update and insert.
                                if ((A.Bumo == M.Bumo) || TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet))
                                {
                                    A.CopySeikTo(ref Main1);
                                }
                                break;
                        }
                    }
                    while (C.Next());
                }
                else
                {
                    // In memory mode SKUBU=9 rows are not read here; instead, the key list decides
                    // whether a stock row already exists.
                    do
                    {
                        if (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet)) A = SMem.All1;
                        else A = SMem.All2;
                        
                        switch (A.SKubu)
                        {
                            case 0:
                                Order = Addr(Order, A);
                                break;
                            case 2:
                                Nyuko = Addr(Nyuko, A);
                                break;
                            case 3:
                            case 4:
                            case 7:
                                Syukko = Addr(Syukko, A);
                                break;
                            case 6:
                                Uri = Addr(Uri, A);
                                break;
                        }
                    }
                    while (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet)?SMem.NextSeikMemory1():SMem.NextSeikMemory2());

                    // A key that is already present means an existing row, so Main1.Code is set to
                    // force the update path. A missing key leads to an insert and is added and
                    // re-sorted, so a later call for the same key updates the row instead of
                    // inserting it again.
                    if (CodeBumoNBList.Contains(AppStartup.MonitorLib.ChngMemory.MakeChngKey(dCode, sBumo, sNextBumo)))
                    {
                        Main1.Code = dCode;
                    }
                    else
                    {
                        Main1.Code = "";
                        CodeBumoNBList.Add(AppStartup.MonitorLib.ChngMemory.MakeChngKey(dCode, sBumo, sNextBumo));
                        CodeBumoNBList.Sort();
                    }
                }
                // Stock gets the key fields and SKUBU 9 before its period values are computed.
                Stock.Code = dCode;

                if (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet)) Stock.Bumo = dBumo;
                else Stock.Bumo = M.Bumo;

                Stock.Hokan = dHokan;
                Stock.NextBumo = dNextBumo;
                Stock.SKubu = 9;

                // Multi items sum ZAIK from both the hokan and the next-bumo location; other items
                // filter by hokan only when dHokan is not null, and otherwise sum all locations.
                if (TextExtensions.In(M.DoMultiple, AppGlobals.MultiHikiSet)) HokanWhereStr = " and (HOKAN=" + Database.QuoteValue(dHokan) + " or HOKAN=" + Database.QuoteValue(dNextBumo) + ")";
                else if (TextExtensions.isNull(dHokan)) HokanWhereStr = "";
                else HokanWhereStr = " and HOKAN=" + Database.QuoteValue(dHokan);
                // SKUBU=9
                // PV1～PV366
                if (M.HcTenKanri == 1)
                {
                    // When HcTenKanri is 1, the Syukko and Uri Recover values are left out of the
                    // opening balance. Otherwise, HikiKu 9 leaves out only Uri's.
                    Syukko.Recover = 0;
                    Uri.Recover = 0;
                }
                else if (M.HikiKu == 9)
                {
                    Uri.Recover = 0;
                }
                // The opening value sits at index tPoint-1, so tPoint must be at least 1. Example:
                // ZAIK 100, Order.Recover 20, Uri.Recover 5 and Syukko.Recover 10 give 100+20-5-10
                // = 105.
                Stock.PV[tPoint - 1] = Database.GetDcm("Select sum(ZAIK) from " + AppStartup.ZaikTbl +
                   " where CODE=" + Database.QuoteValue(dCode) +
                   " and JYOGAI=0" +
                   HokanWhereStr) + Order.Recover - Uri.Recover - Syukko.Recover;

                // Each period adds all four buckets' values to the previous total. Example: a
                // previous total of 105 with period values 10, 0, -3 and -2 gives 110.
                for (int a = tPoint; a <= AppGlobals.Maxb; a++)
                {
                    Stock.PV[a] = Stock.PV[a - 1] + Order.PV[a] + Nyuko.PV[a] + Syukko.PV[a] + Uri.PV[a];
                }

                // A matching code means the existing stock row is updated in the periods that
                // changed; otherwise the new stock row is inserted.
                if (Main1.Code == Stock.Code)
                {
                    MopMain(Main1, Stock);
                }
                else
                {
                    CopyMain(Stock);
                }
            }

            // F is freed here only on the path that queried it; C is always freed.
            if (UseMemory != 1 || !AppGlobals.GottenMemoryItem)
            {
                F.Free();
            }
            C.Free();
        }

        /// <summary>
        /// 日付以外で在庫期間を計算
        /// </summary>
        public void CalcStockAll(bool ms, string SeikWhereStr,
            int UseMemory, int DoClear, bool afterFMRP)
        {
            int tPoint;
            SeikTable A;
            string s;
            string sBumo, sNextBumo;
            bool ok;

            List<string> CodeBumoNBList = new List<string>();

            // Removes any SKUBU exclusion clauses (s.SKUBU not 2, 3, 4, 6, 7 or 9) from the
            // caller's filter, so those rows stay visible to the zeroing update and the candidate
            // query below.
            SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "and " + AppStartup.LedgerDb.NotEqOrNull("s.SKUBU", "2") + " ", "");
            SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "and " + AppStartup.LedgerDb.NotEqOrNull("s.SKUBU", "3") + " ", "");
            SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "and " + AppStartup.LedgerDb.NotEqOrNull("s.SKUBU", "4") + " ", "");
            SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "and " + AppStartup.LedgerDb.NotEqOrNull("s.SKUBU", "6") + " ", "");
            SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "and " + AppStartup.LedgerDb.NotEqOrNull("s.SKUBU", "7") + " ", "");
            SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "and " + AppStartup.LedgerDb.NotEqOrNull("s.SKUBU", "9") + " ", "");

            // tPoint is the calendar index for Today19S. If it is not found, a message is shown
            // and the method returns before any work is done.
            tPoint = Calendar.CaleFindStart(AppGlobals.Today19S, -1, out ok);
            if (!ok)
            {
                {
                    Calendar.MsgS(MessageTranslator.TransMsg(11661) + AppGlobals.Today19S);
                    return;
                }
            }

            if (UseMemory != 1 || !AppGlobals.GottenMemoryItem)
            {
                s = "  Use Database Item";
            }
            else
            {
                s = "  Use Memory Item";
            }

            if (UseMemory != 1 || !AppGlobals.GottenMemorySeik)
            {
                s = s + "  Use Database Seik";
            }
            else
            {
                s = s + "  Use Memory Seik";
            }

            AppStartup.Log.Write(1, MessageTranslator.TransMsg(11662) + s);

            A = new SeikTable();

            try
            {
                // An empty ZaikTbl stops the calculation. The message appears only when ms is
                // true, and the method does nothing further either way.
                if (Database.UsedRecs(AppStartup.ZaikTbl) == 0)
                {
                    if (ms)
                    {
                        Calendar.MsgS(MessageTranslator.TransMsg(9791) + "\r\n" + MessageTranslator.TransMsg(29798));
                        return;
                    }
                }
                else
                {
                    // In memory mode, it first optionally zeroes the SKUBU=9 periods, then
                    // collects the keys of existing SKUBU=9 rows for CalcStock.
                    if (UseMemory == 1 && AppGlobals.GottenMemorySeik)
                    {
                        //SKUBU=9を０クリア
                        if (DoClear == 1)
                        {
                            {
                                s = "update " + AppStartup.SeikTbl + " Set " +
                                    Database.MakePVStr(tPoint, AppGlobals.Maxb, "", ",", "=0") +
                                    Database.SetInputDate() +
                                    SeikWhereStr + "  and SKUBU=9" +
                                        " and CODE in (Select CODE from " + AppStartup.HeadTbl + " where DOSEIBAN in(0,1) )";
                                // The filter is appended here as given, with its leading where.
                                // The "s." prefixes are removed because this update has no table
                                // alias.
                                s = Calendar.ReplaceWord(s, "s.", "");
                                Database.ExeSQL(s);
                            }
                        }
                        // Keys follow the same rule as CalcStock: multi items use the row's bumo
                        // and next bumo, and others use the main bumo with NotNextBumo, so that
                        // Contains lookups there match.
                        if (A.GetSQL("select s.CODE,s.BUMO,s.NEXTBUMO,h.MAINBUMO,h.DOFUKUSUU from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h" +
                                    " where SKUBU=9 and s.CODE=h.CODE"))
                        {
                            AppStartup.Counter.CMsg(MessageTranslator.TransMsg(29799));
                            do
                            {
                                s = A.Code;
                                if (TextExtensions.In(A.DoMultiplicity, AppGlobals.MultiHikiSet))
                                {
                                    sBumo = A.Bumo;
                                    sNextBumo = A.NextBumo;
                                }
                                else
                                {
                                    sBumo = A.MainBumo;
                                    sNextBumo = AppGlobals.NotNextBumo;
                                }
                                CodeBumoNBList.Add(AppStartup.MonitorLib.ChngMemory.MakeChngKey(s, sBumo, sNextBumo));
                            } while (A.Next());
                        }
                        CodeBumoNBList.Sort();
                    }

                    // Removes the leading where so AndPlus can join the filter to the fixed
                    // conditions below.
                    SeikWhereStr = TextExtensions.ReplaceUpLw(SeikWhereStr, "where ", "");
                    // The candidates are SKUBU=0 rows of heads with DOSEIBAN 0 or 1, either on the
                    // main bumo or with DOFUKUSUU 3, 4 or 5. Each row leads to one CalcStock call.
                    if (A.GetSQL("Select s.CODE,s.BUMO,s.HOKAN,s.NEXTBUMO from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h " +
                                "where s.CODE=h.CODE and s.SKUBU=0" +
                                " and h.DOSEIBAN in(0,1) " +
                                " and (h.DOFUKUSUU in (3,4,5) or s.BUMO=h.MAINBUMO)" + Database.AndPlus(SeikWhereStr)))
                    {
                        AppStartup.Counter.Start("Calculating Stock...", A.RecordCount);
                        if (afterFMRP)
                        {
                            s = MessageTranslator.TransMsg(29800) + "\r\n" +
                                MessageTranslator.TransMsg(29801) + "\r\n" +
                                MessageTranslator.TransMsg(29802);
                        }
                        else
                        {
                            s = MessageTranslator.TransMsg(29803);
                        }

                        AppStartup.Counter.CMsg(s);
                        // Rewinds to the first row before the loop. A cancel returns after the
                        // current row, and the finally block still stops the counter and frees A.
                        A.First();
                        do
                        {
                            AppStartup.Counter.Count();
                            AppStartup.Counter.CMsg1(A.Code);
                            CalcStock(CodeBumoNBList, A.Code, A.Bumo, A.Hokan, A.NextBumo, tPoint, UseMemory);
                            if (AppStartup.Counter.Canceled)
                                return;
                        } while (A.Next());
                    }
                    else
                    {
                        Calendar.MsgS(MessageTranslator.TransMsg(12355) + "\r\n" + MessageTranslator.TransMsg(29804));
                    }
                    AppStartup.Counter.Max();
                }
            }
            finally
            {
                // Runs on every exit, including the early returns for an empty ZaikTbl and for a
                // cancel.
                AppStartup.Counter.Stop();
                A.Free();
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(19734));
            }
        }

        /// <summary>
        /// 内示削除
        /// </summary>
        public void DelNaiji(int DelPoint, string WhereStr, string mStr = "",
            bool LockAll = true)
        {
            ReceiptTableAccess B;
            ItemTable F;
            SeibanTable C;
            DataRowEditor D;
            int dPoint = 0;
            bool gotf = true;

            // DelPoint 999 means no date limit. Otherwise the cutoff is DelPoint calendar steps
            // before TodayPoint, compared with CDATE when NaijiSakujo is 1 and with HDATE
            // otherwise. Every form keeps only rows with TJITU=0 and RSTATUS between 1 and
            // NaijiStatus.
            if (DelPoint != 999)
            {
                dPoint = Calendar.CaleOiage(AppGlobals.TodayPoint, -DelPoint, 0, true, false, false);
                if (AppStartup.Network.NaijiSakujo == 1)
                {
                    WhereStr = " Where TJITU=0" +
                        " and (RSTATUS>0 and RSTATUS<=" + Database.QuoteValue(settings.NaijiStatus.ToString()) +
                         ") and CDATE<=" + Database.QuoteValue(Calendar.GetDate(dPoint)) + Database.AndPlus(WhereStr);
                }
                else
                {
                    WhereStr = " Where TJITU=0" +
                        " and (RSTATUS>0 and RSTATUS<=" + Database.QuoteValue(settings.NaijiStatus.ToString()) +
                         ") and HDATE<=" + Database.QuoteValue(Calendar.GetDate(dPoint)) + Database.AndPlus(WhereStr);
                }
            }
            else
            {
                WhereStr = " Where TJITU=0" +
                        " and (RSTATUS>0 and RSTATUS<=" + Database.QuoteValue(settings.NaijiStatus.ToString()) + ") " + Database.AndPlus(WhereStr);
            }

            B = new ReceiptTableAccess();
            F = new ItemTable();
            C = new SeibanTable();
            AllocationManager T = new AllocationManager(settings);
            string Q, R, s = "", t;
            string Bumo;
            D = new DataRowEditor();

            // Q and R remember the last code and hokan. Rows are ordered by CODE and HOKAN, so the
            // item lookup runs again only when either of them changes.
            Q = "";
            R = "";
            // With LockAll, every matched code's head row is locked up front. Without it, each
            // receipt row gets its own transaction and code lock.
            if (LockAll)
            {
                Database.LockWithAllHead(" where CODE in(select CODE from " + AppStartup.ReceTbl + WhereStr + ")", false, mStr);
            }

            if (B.GetSQL(mStr + "Select * From " + AppStartup.ReceTbl + WhereStr + " order by CODE,HOKAN"))
            {
                do
                {
                    try
                    {
                        if (!LockAll)
                        {
                            Database.BeginTrans(MessageTranslator.TransMsg(32770), true);
                            Database.LockWithCode(B.Code, true);
                        }

                        // s becomes the bumo (and next-bumo) filter for the Seik updates below. If
                        // the item query finds nothing, s stays empty, and those updates then
                        // match on CODE and SKUBU only.
                        if (B.Code != Q || B.Hokan != R)
                        {
                            Database.GetBumoNextBumoFromHokan(B.Code, B.Hokan, B.DoMultiplicity, out Bumo, out string nextBumo);
                            s = "";
                            if (F.GetSQL("select i.CODE,i.KANZANJ,i.KANZANK,i.HCTENKANRI,i.NEXTBUMO,h.DOFUKUSUU" +
                                        " from " + AppStartup.ItemTbl + " i left join " + AppStartup.HeadTbl + " h on i.CODE=h.CODE" +
                                        " where i.CODE=" + Database.QuoteValue(B.Code) + " and i.BUMO=" + Database.QuoteValue(Bumo)))
                            {
                                Q = B.Code;
                                R = B.Hokan;
                                // DOFUKUSUU 0 to 3 filter by bumo only. Values 4 and 5 also filter
                                // by the item's NEXTBUMO, using NotNextBumo when it is empty. Any
                                // other value leaves s empty.
                                switch (F.DoMultiplicity)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                        s = " and BUMO=" + Database.QuoteValue(Bumo);
                                        break;
                                    case 4:
                                    case 5:
                                        nextBumo = F.NextBumo;
                                        if (TextExtensions.isNullBumo(nextBumo)) nextBumo = AppGlobals.NotNextBumo;
                                        s = " and BUMO=" + Database.QuoteValue(Bumo) + " and NEXTBUMO=" + Database.QuoteValue(nextBumo);
                                        break;
                                }
                            }
                        }

                        // Subtracts the row's CaseVolume from the SKUBU=5 period that holds CDate.
                        // If no row is updated, a message is shown and the deletion carries on.
                        if (settings.WriteNouki && TextExtensions.In(B.SLevel, new int[] { 0, 1 }))
                        {
                            int cPoint = Calendar.CaleFindNr(B.CDate, -1, out gotf);
                            if (gotf)
                            {
                                t = "update " + AppStartup.SeikTbl +
                                               " set PV" + cPoint.ToString() +
                                      "=PV" + cPoint.ToString() +
                                      "-" + Database.ParenthesizeNumber(B.CaseVolume) +
                                      Database.SetInputDate() +
                                 " where CODE=" + Database.QuoteValue(B.Code) +
                                 " and SKUBU=5" + s;
                                if (Database.ExeSQL(t) == 0)
                                {
                                    Calendar.MsgS(MessageTranslator.TransMsg(2356) + B.Code + " CDate=" + B.CDate + " CVol=" + Calendar.ConvS(B.CaseVolume));
                                }
                            }
                        }

                        // Uses the HcTenKanri value of the last item fetched and subtracts
                        // KeyVolume from the SKUBU=3 period that holds HDate.
                        if (F.HcTenKanri == 0 && TextExtensions.In(B.SLevel, new int[] { 0, 3 }))
                        {
                            int hPoint = Calendar.CaleFindNr(B.HDate, -1, out gotf);
                            if (gotf)
                            {
                                t = "update " + AppStartup.SeikTbl +
                              " set PV" + hPoint.ToString() +
                              "=PV" + hPoint.ToString() +
                              "-" + Database.ParenthesizeNumber(B.KeyVolume) +
                              Database.SetInputDate() +
                              " where CODE=" + Database.QuoteValue(B.Code) +
                              " and SKUBU=3" + s;
                                if (Database.ExeSQL(t) == 0)
                                {
                                    Calendar.MsgS(MessageTranslator.TransMsg(2356) + B.Code + " NDate=" + B.NDate + " KVol=" + Calendar.ConvS(B.KeyVolume));
                                }
                            }
                        }

                        // Linked seiban rows are found through the receipt's order and slip
                        // number. A seiban whose HVOL equals the receipt's is deleted when
                        // DoSeiban is 1 or its HLevel is 0; otherwise its HVOL is reduced. The
                        // link rows are then removed.
                        if (TextExtensions.In(B.DoSeiban, AppGlobals.fbs_SeibanSet))
                        {
                            if (D.GetSQL("Select b.SEIBAN,b.BEDA,b.HVOL,b.HLEVEL from " + AppStartup.SeibTbl + " b," + AppStartup.LnkSTbl +
                                        " s where " + Database.MakeSOrderEStr(B.SOrder, B.SlipNumber, "s") + " and s.SEIBAN=b.SEIBAN and s.BEDA=b.BEDA"))
                            {
                                do
                                {
                                    if (D.HVolume == B.HVolume && (B.DoSeiban == 1 || D.HLevel == 0))
                                    {
                                        C.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(D.Seiban, D.BEda));
                                        // The old record is captured before KeyVolume is zeroed,
                                        // so MentSeibSeik receives a before/after pair for the
                                        // deletion.
                                        TSeibRc CAllold = C.All;
                                        C.KeyVolume = 0;
                                        T.MentSeibSeik(CAllold, C.All);
                                        Database.ExeSQL("delete from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(D.Seiban, D.BEda));
                                    }
                                    else
                                    {
                                        Database.ExeSQL("update " + AppStartup.SeibTbl +
                                                       " set HVOL=HVOL-" + Database.ParenthesizeNumber(B.HVolume) +
                                                       Database.SetInputDate() +
                                                   " where " + Database.MakeSeibEStr(D.Seiban, D.BEda));
                                    }
                                    Database.ExeSQL("delete from " + AppStartup.LnkSTbl + " where " + Database.MakeSOrderEStr(B.SOrder, B.SlipNumber));
                                } while (D.Next());
                            }
                        }

                        // A linked slip row supplies the NDate period. The slip and hiki rows are
                        // deleted, and KeyVolume is subtracted from the SKUBU 0 and 1 rows in that
                        // period.
                        if (B.LinkSlip == 1)
                        {
                            int dPoint2 = 0;
                            if (D.GetSQLw("select * from " + AppStartup.SlipTbl + " where PORDER=" + Database.QuoteValue(B.SOrder) + " and PEDA=" + B.SlipNumber))
                            {
                                dPoint2 = Calendar.CaleFindNr(D.NDate, 0, out gotf);
                                Database.ExeSQL("delete from " + AppStartup.SlipTbl + " where PORDER=" + Database.QuoteValue(B.SOrder) + " and PEDA=" + B.SlipNumber);
                                Database.ExeSQL("delete from " + AppStartup.HikiTbl + " where PORDER=" + Database.QuoteValue(B.SOrder) + " and PEDA=" + B.SlipNumber);
                            }
                            if (gotf)
                            {
                                Database.ExeSQL("update " + AppStartup.SeikTbl +
                                             " set PV" + dPoint2.ToString() +
                                             "=PV" + dPoint2.ToString() +
                                             "-" + Database.ParenthesizeNumber(B.KeyVolume) +
                                             Database.SetInputDate() +
                                         " where CODE=" + Database.QuoteValue(B.Code) + " and SKUBU in(0,1)" + s);

                            }
                        }
                        // The receipt row itself is deleted last and then logged with TDMode.Del,
                        // with the same record passed as both old and new.
                        Database.ExeSQL("delete From " + AppStartup.ReceTbl +
                            " where SORDER=" + Database.QuoteValue(B.SOrder) + " and SEDA=" + B.SlipNumber);

                        B.InsertLogATrn(B.All, B.All, TDMode.Del);

                        // In per-row mode, each receipt's changes commit on their own.
                        if (!LockAll)
                            Database.EndTrans(MessageTranslator.TransMsg(32770));
                    }
                    catch (Exception ex)
                    {
                        // In per-row mode, a failure rolls back only that receipt and the loop
                        // moves to the next row. With LockAll, the exception is rethrown and
                        // processing stops.
                        if (!LockAll)
                            Database.RBTransErr(MessageTranslator.TransMsg(32770), ex);
                        else
                            throw ex;
                    }
                } while (B.Next());
            }
        }
    }
}
