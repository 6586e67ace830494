/*
 * Walks a parts tree one result at a time: it starts from a parent code, descends through the
 * child part records level by level, and carries cumulative usage ratios, fixed amounts, expiry
 * periods and a valid-date window down from each parent. SearchPrts or SearchPrtsLK starts a walk
 * at level OrgMago and returns the first result. NextPrts or NextPrtsLK then return the following
 * results, resuming from per-level cursors. Each walk takes one of three routes: in-memory cursors
 * in MemoryLevels, a plain one-level SQL query, or SQL queries that expand levels in TableLevels.
 * MagoLevel, the level cursors, the per-level totals and the WHERE and ORDER BY fragments are all
 * static, so every instance shares them.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.OleDb;

namespace AlneNix
{
    #region[PartsSearcher]
    public class PartsSearcher
    {
        /// <summary>
        /// These two constants bound the date window. Under String.Compare, no same-width digit
        /// string sorts after MaxSDate or before MinDate1. A window of MinDate1 to MaxSDate
        /// therefore excludes nothing, and a record with SDate MaxSDate and EDate MinDate1 has no
        /// valid span.
        /// </summary>
        private const string MaxSDate = "999999999";
        private const string MinDate1 = "000000000";

        /// <summary>
        /// Holds one memory cursor per level, indexed 0 to MaxLevel, and MagoLevel picks the one in
        /// use on the memory route. A Tag of 999 marks a level as entered by a descent; 0 marks it
        /// as free.
        /// </summary>
        static PrtsMemoryCache[] MemoryLevels = new PrtsMemoryCache[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// 階層  0 が親品番
        /// </summary>
        public static int MagoLevel = 0;
        /// <summary>
        /// The SQL counterpart of MemoryLevels: each level holds the query result for one parent
        /// code, and Next advances it row by row. Tag follows the same 999 and 0 rule.
        /// </summary>
        static PrtsTable[] TableLevels = new PrtsTable[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Per-level running totals, reset to 1, 1 and 0. At each descent, a level's entry is built
        /// from the parent record's value times the entry of the level above, when that level is
        /// marked 999. A result's effective ratio is its own Usage/UsageWeight times
        /// LevelUsage/LevelUsageWeight at its level. LevelUsageFixed folds fixed amounts through
        /// the same ratios.
        /// </summary>
        static decimal[] LevelUsage = new decimal[AppGlobals.MaxLevel + 1];
        static decimal[] LevelUsageWeight = new decimal[AppGlobals.MaxLevel + 1];
        static decimal[] LevelUsageFixed = new decimal[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Expiry totals add rather than multiply. Each descent adds the child item's ExpiryPeriod
        /// and ExpiryPeriod2 to the total of the level above, so the reset value 0 is the neutral
        /// start.
        /// </summary>
        static decimal[] LevelExpiry = new decimal[AppGlobals.MaxLevel + 1];
        static decimal[] LevelExpiry2 = new decimal[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// 採用開始日
        /// </summary>
        static string[] SDates1 = new string[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// 採用終了日
        /// </summary>
        static string[] EDates1 = new string[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// 検索部番
        /// </summary>
        static string[] OyaBumos = new string[AppGlobals.MaxLevel + 1];
        //並び順序
        private static string _OrderPrtsTbl = " Order By KEDA,KCODE ";
        /// <summary>
        /// SearchPrtsLK sets this: empty when Youto is 0, otherwise _OrderPrtsTbl. It is appended
        /// to every SQL query, so Next calls walk the rows in that order.
        /// </summary>
        private static string _OrderBy = "";
        static string _LevelOverMsg = MessageTranslator.TransMsg(13698) + "\r\n" +
                              MessageTranslator.TransMsg(31609);
        /// <summary>
        /// SearchPrtsLK builds this condition text from the parent Bumo and the option, and every
        /// SQL query appends it after the CODE test, including the descents in SearchMagoPrts. Each
        /// SearchPrtsLK call rebuilds it, so a later search changes the filter that later Next
        /// calls use.
        /// </summary>
        private static string _WherePrtsTbl = "";
        /// <summary>
        /// Passed as the option to the descents made from NextMemoryPrts and NextPrtsCore;
        /// SearchPrtsLK resets it to empty.
        /// </summary>
        private static string _OptPrts = "";

        private InventoryCalculator mdv = AppStartup.LedgerDb;
        private AppUtilities ui = AppStartup.Ui;
        private MemoryCache memCache = AppStartup.MonitorLib;

        /// <summary>
        /// When false, a child item whose ParentFlag is 255 is not expanded: the descent stops
        /// there and the pushed level is popped. The value comes from the constructor argument.
        /// </summary>
        bool ANDTypeD = true;

        /// <summary>
        /// The constructor sets this. When it is false, the descent methods turn a zero Usage or
        /// UsageWeight into 1 before the level totals divide by UsageWeight.
        /// </summary>
        static bool Bool_Yuko;
        /// <summary>
        /// When true, the descent methods hand back the given record at once as a result, without
        /// expanding it.
        /// </summary>
        static bool FindBln;
        static ItemTable ItemTbl;
        /// <summary>
        /// Every GetBumoItemRcFromOyaBumo call in the descent loops fills this, and the code right
        /// after reads its Bumo, NoKanri, ParentFlag and expiry periods. Being static, it holds the
        /// last item looked up by any instance.
        /// </summary>
        static TItemMemoryRc ItemMemory1;

        /// <summary>
        /// These fields are static, so each new instance resets Bool_Yuko and FindBln and replaces
        /// every level's table and memory cursor object for all instances.
        /// </summary>
        public PartsSearcher(bool Bln)
        {
            ANDTypeD = Bln;

            Bool_Yuko = true;
            FindBln = false;

            ItemTbl = new ItemTable();

            // Read by SearchPrtsLK to choose between the per-character OPT clauses of MakeOptStr
            // and a single equality test.
            AppGlobals.GetOptByChar = AppStartup.Network.GetOptByChar;

            // Each level gets a separate PrtsMemoryCache object, so Tag is kept per level. Its
            // AllRcList, Index0, CurrentList and Index1 are all taken from memCache.PrtsMemory.
            for (int i = 0; i < AppGlobals.MaxLevel + 1; i++)
            {
                TableLevels[i] = new PrtsTable();
                MemoryLevels[i] = new PrtsMemoryCache();
                MemoryLevels[i].AllRcList = memCache.PrtsMemory.AllRcList;
                MemoryLevels[i].Index0 = memCache.PrtsMemory.Index0;
                MemoryLevels[i].CurrentList = memCache.PrtsMemory.CurrentList;
                MemoryLevels[i].Index1 = memCache.PrtsMemory.Index1;
            }
        }

        /// <summary>
        /// Decides whether the current record is a result (true) or its child item must be expanded
        /// one level further (false). It uses the NoKanri of the child item, the NoKanri of the
        /// part record and the Youto mode. A Youto outside 0 to 4 always ends the link. Example:
        /// Youto 4 with item NoKanri 1 and part NoKanri 0 gives true, because in that mode only 9
        /// continues.
        /// </summary>
        bool IsLinkEnd(int itemNoKanri, int prtsNoKanri, int youto)
        {
            bool sio = true;

            if (youto == 0 || youto == 1 || youto == 2)
            {
                // Modes 0 to 2 expand when either side has NoKanri 9 or 1.
                if (itemNoKanri == 9 || itemNoKanri == 1 || prtsNoKanri == 9 || prtsNoKanri == 1)
                    sio = false;
            }
            else if (youto == 3)
            {
                // Mode 3 expands only on 1. The callers have already returned false when neither
                // side is 1, so whenever this line is reached it yields false.
                sio = !(itemNoKanri == 1 || prtsNoKanri == 1);
            }
            else if (youto == 4)
            {
                if (itemNoKanri == 9 || prtsNoKanri == 9)
                    sio = false;
            }
            return sio;
        }

        /// <summary>
        /// 階層の初期化
        /// </summary>
        void InitLevel(int level)
        {
            // Only a null level is filled; a level that exists keeps whatever cursor and Tag it
            // already holds.
            if (TableLevels[level] == null)
            {
                TableLevels[level] = new PrtsTable();
                MemoryLevels[level] = memCache.PrtsMemory;
            }

        }

        /// <summary>
        /// 指定コード変換
        /// </summary>
        public string MakeOptStr(string Opt, string betumei = "")
        {
            // Builds one OR clause for each non-wildcard character of Opt, matching that character
            // at its own position. Example: for Opt "AB" with neither character a wildcard, i=0
            // gives the pattern A then %, and i=1 gives one WildCard, then B, then %. An empty
            // Opt, or one made only of wildcards, gives an empty string.
            string sio = "";

            // With an alias, each column reference becomes alias.OPT.
            if (TextExtensions.isNotNull(betumei)) betumei += ".";

            for (int i = 0; i <= Opt.Length - 1; i++)
            {
                if (TextExtensions.NotIn(Opt[i], AppGlobals.WildCards))
                {
                    string likeStr = "";
                    // PadLeft on the empty string yields i copies of WildCard, which puts the
                    // character at index i of the pattern. The pattern goes through mdv.MojiIns
                    // before it joins the SQL.
                    likeStr = mdv.MojiIns(likeStr.PadLeft(i, AppGlobals.WildCard) +
                                 Opt[i].ToString() + "%");

                    // Each clause starts with " or ", so the result has to follow an existing
                    // condition. In SearchPrtsLK it follows the OPT null test.
                    sio += " or " + betumei + "OPT Like " + likeStr;
                }
            }
            return sio;
        }

        /// <summary>
        /// Expands oyaPrts downward on the memory route until it reaches a record that is a result.
        /// Each pass looks up the child item of the current KCode and asks IsLinkEnd whether to
        /// stop. Otherwise it pushes a level, takes a child part from that level's cursor and
        /// records the totals the parent passes down. Returns true with prts set to the result.
        /// Returns false when Youto 3 rules the record out, or when a child level yields no part;
        /// in that case the level is reset and popped, and the caller moves on.
        /// </summary>
        bool SearchMagoPrtsMemory(TPrtsMemoryRc oyaPrts, string oyaBumo, string opt,
                     out TPrtsMemoryRc prts, out decimal kouki, out decimal kouki2, out string koBumo,
                     int youto)
        {
            kouki = 0;
            kouki2 = 0;
            koBumo = "";

            // An empty end date means open ended; MaxSDate makes the comparisons below treat it as
            // the latest possible end.
            if (TextExtensions.isNull(oyaPrts.EDate))
                oyaPrts.EDate = MaxSDate;

            // prts starts as the parent itself, so an early return hands back the given record
            // unexpanded.
            prts = oyaPrts;

            bool sio = true;
            if (!Bool_Yuko)
            {
                if (prts.Usage == 0)
                {
                    prts.Usage = 1;
                }
                if (prts.UsageWeight == 0)
                {
                    prts.UsageWeight = 1;
                }
            }

            if (FindBln)
            {
                return sio;
            }

            while (true)
            {
                // oyaBumo is never reassigned inside the loop, so every deeper lookup uses the
                // Bumo the search began with.
                koBumo = mdv.GetBumoItemRcFromOyaBumo(prts.KCode, oyaBumo, out ItemMemory1);

                // With no item Bumo, the record is logged and returned as a result. The level
                // below is reset so that no stale totals are read from it later.
                if (!TextExtensions.isNotNullBumo(ItemMemory1.Bumo)) //親部番
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(31610) + "\r\n" + MessageTranslator.TransMsg(1612)
                                            + prts.KCode + MessageTranslator.TransMsg(145) + koBumo, true);
                    ui.SpcCheck(prts.KCode);
                    ui.SpcCheck(koBumo);

                    // This writes to MagoLevel + 1, so it is skipped when MagoLevel is already
                    // at MaxLevel, as the arrays are sized MaxLevel + 1.
                    if (MagoLevel < AppGlobals.MaxLevel)
                    {
                        MemoryLevels[MagoLevel + 1].Tag = 0;
                        LevelUsage[MagoLevel + 1] = 1;
                        LevelUsageWeight[MagoLevel + 1] = 1;
                        LevelUsageFixed[MagoLevel + 1] = 0;
                        LevelExpiry[MagoLevel + 1] = 0;
                        LevelExpiry2[MagoLevel + 1] = 0;
                        SDates1[MagoLevel + 1] = MinDate1;
                        EDates1[MagoLevel + 1] = MaxSDate;
                    }

                    sio = true;
                    return sio;
                }
                else if (youto == 3 &&
                            ItemMemory1.NoKanri != 1 &&
                            prts.NoKanri != 1)
                    return false;
                else
                {
                    // IsLinkEnd true: the current record is the result, and the totals set so far
                    // stay in place for the caller's adjustment.
                    if (IsLinkEnd(ItemMemory1.NoKanri, prts.NoKanri, youto))
                        return sio;

                    MagoLevel++;

                    // On overflow the method shows the message and returns true with MagoLevel one
                    // past MaxLevel. This is why callers test MagoLevel <= MaxLevel before they
                    // read the level arrays.
                    if (MagoLevel > AppGlobals.MaxLevel)
                    {
                        ui.MsgS(_LevelOverMsg, null);
                        return sio;
                    }

                    InitLevel(MagoLevel);

                    // Either condition ends the descent through the break, which resets this new
                    // level and pops it. FilterPrtsMemory runs only when the ParentFlag test
                    // passes, and on success it replaces prts with the part it found.
                    if ((ItemMemory1.ParentFlag == 255 && !ANDTypeD) ||
                        !MemoryLevels[MagoLevel].FilterPrtsMemory(prts.KCode, oyaBumo, opt, out prts))
                    {
                        break;
                    }

                    // Marks the level as entered. A further descent then multiplies onto its
                    // totals, and NextMemoryPrts pops it when its parts run out.
                    MemoryLevels[MagoLevel].Tag = 999;

                    if (!Bool_Yuko)
                    {
                        if (prts.Usage == 0)
                        {
                            prts.Usage = 1;
                        }
                        if (prts.UsageWeight == 0)
                        {
                            prts.UsageWeight = 1;
                        }
                    }

                    if (TextExtensions.isNull(prts.EDate))
                        prts.EDate = MaxSDate;

                    // The new level combines the parent record oyaPrts with the level above only
                    // when that level is marked 999. Example: a first descent from level 0 (Tag 0)
                    // through a parent with usage 2 and weight 1 gives 2 and 1. A second descent
                    // through a parent with usage 3 and weight 2 then gives 3*2=6 and 2*1=2.
                    if (MagoLevel > 0 && MemoryLevels[MagoLevel - 1].Tag == 999)
                    {
                        LevelUsage[MagoLevel] = oyaPrts.Usage * LevelUsage[MagoLevel - 1];
                        LevelUsageWeight[MagoLevel] = oyaPrts.UsageWeight * LevelUsageWeight[MagoLevel - 1];
                        // This line reads only the fixed total of the level above and the parent
                        // record, never the totals just written, so its position after the two
                        // products does not change the result. Example: fixed total 1 above,
                        // parent usage 4, weight 2, parent fixed 1 gives 1*4/2+1.
                        LevelUsageFixed[MagoLevel] = LevelUsageFixed[MagoLevel - 1] * oyaPrts.Usage / oyaPrts.UsageWeight + oyaPrts.UsageFixed;
                        LevelExpiry[MagoLevel] = LevelExpiry[MagoLevel - 1] + ItemMemory1.ExpiryPeriod;
                        LevelExpiry2[MagoLevel] = LevelExpiry2[MagoLevel - 1] + ItemMemory1.ExpiryPeriod2;

                        // The window narrows to the later start and the earlier end. Example: a
                        // window above of 000000100 to 000000900 and parent dates of 000000200 to
                        // 999999999 give 000000200 to 000000900.
                        if (String.Compare(oyaPrts.SDate, SDates1[MagoLevel - 1]) > 0)
                            SDates1[MagoLevel] = oyaPrts.SDate;
                        else
                            SDates1[MagoLevel] = SDates1[MagoLevel - 1];

                        if (String.Compare(oyaPrts.EDate, EDates1[MagoLevel - 1]) < 0)
                            EDates1[MagoLevel] = oyaPrts.EDate;
                        else
                            EDates1[MagoLevel] = EDates1[MagoLevel - 1];
                    }
                    else
                    {
                        // Without a marked level above, the parent's own values start the totals
                        // and the window.
                        LevelUsage[MagoLevel] = oyaPrts.Usage;
                        LevelUsageWeight[MagoLevel] = oyaPrts.UsageWeight;
                        LevelUsageFixed[MagoLevel] = oyaPrts.UsageFixed;
                        LevelExpiry[MagoLevel] = ItemMemory1.ExpiryPeriod;
                        LevelExpiry2[MagoLevel] = ItemMemory1.ExpiryPeriod2;
                        SDates1[MagoLevel] = oyaPrts.SDate;
                        EDates1[MagoLevel] = oyaPrts.EDate;
                    }

                    // The child just found becomes the parent for the next pass, so its Usage and
                    // dates feed the next level's totals.
                    oyaPrts = prts;
                }
            }

            // Reached only through break. The level pushed in this pass is reset to neutral values
            // and popped, leaving the caller at the level of the record that failed to expand.
            MemoryLevels[MagoLevel].Tag = 0;
            LevelUsage[MagoLevel] = 1;
            LevelUsageWeight[MagoLevel] = 1;
            LevelUsageFixed[MagoLevel] = 0;
            LevelExpiry[MagoLevel] = 0;
            LevelExpiry2[MagoLevel] = 0;
            SDates1[MagoLevel] = MinDate1;
            EDates1[MagoLevel] = MaxSDate;

            MagoLevel--;
            sio = false;

            return sio;
        }

        /// <summary>
        /// Returns the next result on the memory route, resuming from the cursor at MagoLevel and
        /// never climbing above orgMago. SearchMagoPrtsMemory expands each record the cursor
        /// yields. When a level runs out, it is reset and popped, and the walk continues from the
        /// parent level's cursor. When skipAdjust is 0, the result is scaled by the level totals
        /// and its dates are clipped to the level window.
        /// </summary>
        bool NextMemoryPrts(int orgMago, out TPrtsMemoryRc prts, out decimal kouki,
                     out decimal kouki2, out string koBumo,
                     int youto, int skipAdjust)
        {
            kouki = 0;
            kouki2 = 0;
            koBumo = "";

            bool sio = false;
            bool done = false;

            while (true)
            {
                // The walk has climbed above the level it began at, so no results remain; an empty
                // record is returned.
                if (MagoLevel < orgMago)
                {
                    prts = new TPrtsMemoryRc();
                    return sio;
                }

                if (MemoryLevels[MagoLevel].NextPrtsMemory(out prts))
                {
                    sio = true;

                    // SearchMagoPrtsMemory may push and pop levels, so the while test advances the
                    // cursor at whatever MagoLevel it leaves behind.
                    do
                    {
                        if (SearchMagoPrtsMemory(prts, OyaBumos[orgMago], _OptPrts, out prts, out kouki, out kouki2,
                                    out koBumo, youto))
                        {
                            done = true;
                            break;
                        }

                        if (TextExtensions.isNull(prts.EDate))
                            prts.EDate = MaxSDate;
                    }
                    while (MemoryLevels[MagoLevel].NextPrtsMemory(out prts));

                    // No record in this run expanded to a result. The code pops this level, unless
                    // it is level 0, and carries on with the parent's cursor, unless that level is
                    // above orgMago.
                    if (done)
                        break;

                    if (MagoLevel > 0)
                    {
                        MemoryLevels[MagoLevel].Tag = 0;
                        LevelUsage[MagoLevel] = 1;
                        LevelUsageWeight[MagoLevel] = 1;
                        LevelUsageFixed[MagoLevel] = 0;
                        LevelExpiry[MagoLevel] = 0;
                        LevelExpiry2[MagoLevel] = 0;
                        SDates1[MagoLevel] = MinDate1;
                        EDates1[MagoLevel] = MaxSDate;

                        MagoLevel--;
                    }

                    sio = false;


                    // Above orgMago nothing is left to return; setting done skips the pop after
                    // the loop.
                    if (MagoLevel < orgMago)
                    {
                        done = true;
                        break;
                    }
                }
                else
                {
                    // The level's cursor is empty; its totals are reset before the code decides
                    // whether to pop.
                    LevelUsage[MagoLevel] = 1;
                    LevelUsageWeight[MagoLevel] = 1;
                    LevelUsageFixed[MagoLevel] = 0;
                    LevelExpiry[MagoLevel] = 0;
                    LevelExpiry2[MagoLevel] = 0;
                    SDates1[MagoLevel] = MinDate1;
                    EDates1[MagoLevel] = MaxSDate;

                    // A level not marked 999 was not entered by a descent, so the loop ends here.
                    // The code after the loop then clears its mark and pops once.
                    if (MagoLevel < 0 || MemoryLevels[MagoLevel].Tag != 999) break;

                    //使用済みフラグを０に戻す

                    MemoryLevels[MagoLevel].Tag = 0;

                    if (MagoLevel > 0)
                        MagoLevel--; //レベルを１戻す（検索した親のレベル）

                    // Clears Code on the record that the empty cursor left in prts.
                    prts.Code = "";
                }
            }

            // Leaving without a result and without done: clear this level's mark and pop once,
            // never below 0.
            if (!done)
            {
                MemoryLevels[MagoLevel].Tag = 0;

                if (MagoLevel > 0)
                    MagoLevel--; //レベルを１もどす
            }

            // SearchMemoryPrts passes 1 because it applies the same adjustment itself after the
            // call. Passing 0 from there would scale the record twice.
            if (sio && MagoLevel >= 0 && MagoLevel <= AppGlobals.MaxLevel && skipAdjust == 0)
            {

                // UsageFixed must be computed before Usage and UsageWeight are multiplied, since
                // it reads the record's own ratio. Example: fixed total 2 with record usage 3,
                // weight 1 and fixed 0.5 gives 2*3/1+0.5=6.5. Computed after the products, with
                // LevelUsage 4, it would read usage 12.
                prts.UsageFixed = LevelUsageFixed[MagoLevel] * prts.Usage / prts.UsageWeight + prts.UsageFixed;
                prts.Usage = prts.Usage * LevelUsage[MagoLevel];
                prts.UsageWeight = prts.UsageWeight * LevelUsageWeight[MagoLevel];
                kouki = LevelExpiry[MagoLevel];
                kouki2 = LevelExpiry2[MagoLevel];

                // The record gets an empty span when the window itself is empty, when the record
                // starts after the window ends or ends before it starts, or when the record's own
                // dates are reversed while the window is narrower than MinDate1 to MaxSDate.
                if (String.Compare(SDates1[MagoLevel], EDates1[MagoLevel]) > 0
                    || String.Compare(prts.SDate, EDates1[MagoLevel]) > 0
                    || String.Compare(prts.EDate, SDates1[MagoLevel]) < 0
                    || (String.Compare(prts.SDate, prts.EDate) > 0 &&
                            ((SDates1[MagoLevel] != MinDate1 && TextExtensions.isNotNull(SDates1[MagoLevel]))
                            || EDates1[MagoLevel] != MaxSDate)))
                {
                    // SDate MaxSDate with EDate MinDate1 is the empty span. The clips below leave
                    // it unchanged, since neither window bound can pass it.
                    prts.SDate = MaxSDate;
                    prts.EDate = MinDate1;
                }
                // Clips the record to the window. Example: a window of 000000200 to 000000900 and
                // a record of 000000100 to 999999999 give 000000200 to 000000900.
                if (String.Compare(prts.SDate, SDates1[MagoLevel]) < 0)
                    prts.SDate = SDates1[MagoLevel];

                if (String.Compare(prts.EDate, EDates1[MagoLevel]) > 0)
                    prts.EDate = EDates1[MagoLevel];
            }

            return sio;
        }

        /// <summary>
        /// Starts a walk on the memory route. It sets MagoLevel, finds the first part of code under
        /// oyaBumo and opt at that level, and expands it. When that first part yields no result, it
        /// falls back to NextMemoryPrts with skipAdjust 1. The returned record is then scaled and
        /// date-clipped once, here.
        /// </summary>
        bool SearchMemoryPrts(int orgMago, string code, string oyaBumo, string opt, out TPrtsMemoryRc prts,
                out decimal kouki, out decimal kouki2, out string koBumo,
                int youto)
        {
            kouki = 0;
            kouki2 = 0;
            koBumo = "";

            bool sio = false;

            // A walk from level 0, or any walk while the level-0 dates are still empty, first
            // clears every level's totals and mark.
            if (orgMago == 0 ||
                    TextExtensions.isNull(SDates1[0]) || TextExtensions.isNull(EDates1[0]))
            {
                MagoLevel = 0; //階層

                for (int i = 0; i <= AppGlobals.MaxLevel; i++)
                {

                    if (MemoryLevels[i] != null)
                        MemoryLevels[i].Tag = 0; //使用フラグ

                    LevelUsage[i] = 1;
                    LevelUsageWeight[i] = 1;
                    LevelUsageFixed[i] = 0;
                    LevelExpiry[i] = 0;
                    LevelExpiry2[i] = 0;
                    SDates1[i] = MinDate1; //採用開始日
                    EDates1[i] = MaxSDate; //採用終了日
                }
            }

            // A nonzero orgMago nests the new walk one level below the current MagoLevel, so the
            // levels above keep their totals and cursors.
            if (orgMago != 0)
            {
                MagoLevel++;
                if (MagoLevel > AppGlobals.MaxLevel)
                {
                    prts = new TPrtsMemoryRc();
                    ui.MsgS(_LevelOverMsg, null);
                    return sio;
                }
            }

            //初期化
            for (int i = MagoLevel + 1; i <= AppGlobals.MaxLevel; i++)
            {
                LevelUsage[i] = 1;
                LevelUsageWeight[i] = 1;
                LevelUsageFixed[i] = 0;
                LevelExpiry[i] = 0;
                LevelExpiry2[i] = 0;
                SDates1[i] = MinDate1;
                EDates1[i] = MaxSDate;
            }

            // sio then comes from SearchMagoPrtsMemory's success, or else from NextMemoryPrts.
            if (MemoryLevels[MagoLevel].FilterPrtsMemory(code, oyaBumo, opt, out prts))
            {
                if (TextExtensions.isNull(prts.EDate))
                    prts.EDate = MaxSDate;

                sio = true;
                if (SearchMagoPrtsMemory(prts, oyaBumo, opt, out prts, out kouki, out kouki2, out koBumo, youto))
                {
                    sio = true;
                }
                else
                {
                    sio = NextMemoryPrts(orgMago, out prts, out kouki, out kouki2, out koBumo, youto, 1);
                }

                if (TextExtensions.isNull(prts.EDate))
                    prts.EDate = MaxSDate;
            }
            else if (MagoLevel != 0)
            {
                // No part at a nested level: the push is undone. At level 0 nothing is popped and
                // false is returned.
                MemoryLevels[MagoLevel].Tag = 0;
                LevelUsage[MagoLevel] = 1;
                LevelUsageWeight[MagoLevel] = 1;
                LevelUsageFixed[MagoLevel] = 0;
                LevelExpiry[MagoLevel] = 0;
                LevelExpiry2[MagoLevel] = 0;

                SDates1[MagoLevel] = MinDate1;
                EDates1[MagoLevel] = MaxSDate;

                MagoLevel--;
                sio = false;
            }

            // Same scaling and clipping as in NextMemoryPrts, applied here to the first result of
            // the walk.
            if (sio && MagoLevel >= 0
                && MagoLevel <= AppGlobals.MaxLevel)
            {
                prts.UsageFixed = LevelUsageFixed[MagoLevel] * prts.Usage / prts.UsageWeight + prts.UsageFixed;
                prts.Usage = prts.Usage * LevelUsage[MagoLevel];
                prts.UsageWeight = prts.UsageWeight * LevelUsageWeight[MagoLevel];
                kouki = LevelExpiry[MagoLevel];
                kouki2 = LevelExpiry2[MagoLevel];

                if (String.Compare(SDates1[MagoLevel], EDates1[MagoLevel]) > 0
                    || String.Compare(prts.SDate, EDates1[MagoLevel]) > 0
                    || String.Compare(prts.EDate, SDates1[MagoLevel]) < 0
                    || (String.Compare(prts.SDate, prts.EDate) > 0 &&
                            ((SDates1[MagoLevel] != MinDate1 && TextExtensions.isNotNull(SDates1[MagoLevel]))
                            || EDates1[MagoLevel] != MaxSDate)))
                {
                    prts.SDate = MaxSDate;
                    prts.EDate = MinDate1;
                }
                if (String.Compare(prts.SDate, SDates1[MagoLevel]) < 0)
                    prts.SDate = SDates1[MagoLevel];

                if (String.Compare(prts.EDate, EDates1[MagoLevel]) > 0)
                    prts.EDate = EDates1[MagoLevel];
            }

            return sio;
        }

        /// <summary>
        /// Public entry that expands OyaPrts downward. With memory parts loaded and UseMemory 1, it
        /// hands over to SearchMagoPrtsMemory; otherwise it runs the same descent with one SQL
        /// query per level. The query reuses _WherePrtsTbl and _OrderBy, so it filters as the last
        /// SearchPrtsLK call set them. Return values follow the memory version.
        /// </summary>
        public bool SearchMagoPrts(TPrtsMemoryRc OyaPrts, string OyaBumo, string dOpt, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory)
        {

            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            if (TextExtensions.isNull(OyaPrts.EDate))
                OyaPrts.EDate = MaxSDate;



            //このルートでは必ずメモリーを使う
            if (AppGlobals.GottenMemoryPrts && UseMemory == 1)
            {
                return SearchMagoPrtsMemory(OyaPrts, OyaBumo, dOpt, out Prts,
                                out dKouki, out dKouki2, out KoBumo, Youto);
            }



            Prts = OyaPrts;
            bool sio = true;
            if (!Bool_Yuko)
            {
                if (Prts.Usage == 0)
                {
                    Prts.Usage = 1;
                }
                if (Prts.UsageWeight == 0)
                {
                    Prts.UsageWeight = 1;
                }
            }

            if (FindBln)
            {
                return sio;
            }

            while (true)
            {
                KoBumo = mdv.GetBumoItemRcFromOyaBumo(Prts.KCode, OyaBumo, out ItemMemory1);


                if (!TextExtensions.isNotNullBumo(ItemMemory1.Bumo))//親部番
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(31610) + "\r\n" + MessageTranslator.TransMsg(1612)
                                            + Prts.KCode + MessageTranslator.TransMsg(145) + KoBumo, true);

                    // When a record has a child code but no child Bumo was found for it, this is
                    // reported through AppStartup.Err.Exit.
                    if (TextExtensions.isNotNull(Prts.KCode) && TextExtensions.isNull(KoBumo))
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(35269) + "\r\n" + MessageTranslator.TransMsg(44408)
                                            + "\r\n" + MessageTranslator.TransMsg(1612) + Prts.KCode);
                    }

                    ui.SpcCheck(Prts.KCode);
                    ui.SpcCheck(KoBumo);

                    if (MagoLevel < AppGlobals.MaxLevel)
                    {
                        TableLevels[MagoLevel + 1].Tag = 0;
                        LevelUsage[MagoLevel + 1] = 1;
                        LevelUsageWeight[MagoLevel + 1] = 1;
                        LevelUsageFixed[MagoLevel + 1] = 0;
                        LevelExpiry[MagoLevel + 1] = 0;
                        LevelExpiry2[MagoLevel + 1] = 0;
                        SDates1[MagoLevel + 1] = MinDate1;
                        EDates1[MagoLevel + 1] = MaxSDate;
                    }

                    sio = true;
                    return sio;
                }
                else if (Youto == 3 &&
                            ItemMemory1.NoKanri != 1 &&
                            Prts.NoKanri != 1)
                    return false;
                else
                {
                    if (IsLinkEnd(ItemMemory1.NoKanri, Prts.NoKanri, Youto))
                        return sio;

                    MagoLevel++;

                    if (MagoLevel > AppGlobals.MaxLevel)
                    {
                        ui.MsgS(_LevelOverMsg, null);
                        return sio;
                    }


                    // The ParentFlag test comes before the query, so no query runs for an item
                    // that will not be expanded.
                    if (ItemMemory1.ParentFlag == 255 && ANDTypeD == false)
                    {
                        break;
                    }


                    // The child rows are those whose CODE equals the current KCode. A query with
                    // no rows ends the descent through the break.
                    if (!TableLevels[MagoLevel].GetSQL("SELECT * FROM " + AppStartup.PrtsTbl + " WHERE CODE=" + mdv.MojiIns(Prts.KCode)
                                              + _WherePrtsTbl + _OrderBy, false))
                    {
                        break;
                    }

                    TableLevels[MagoLevel].Tag = 999;
                    // The record is read from the level's table; NextPrtsCore later calls Next on
                    // the same table to reach the following rows.
                    Prts = TableLevels[MagoLevel].AllMemory();

                    if (!Bool_Yuko)
                    {
                        if (Prts.Usage == 0)
                        {
                            Prts.Usage = 1;
                        }
                        if (Prts.UsageWeight == 0)
                        {
                            Prts.UsageWeight = 1;
                        }
                    }

                    if (TextExtensions.isNull(Prts.EDate))
                        Prts.EDate = MaxSDate;

                    if (MagoLevel > 0 && TableLevels[MagoLevel - 1].Tag == 999)
                    {
                        // This folds the level above's fixed total with the parent's own ratio,
                        // then adds the parent's fixed amount. The memory path folds it the same
                        // way.
                        LevelUsageFixed[MagoLevel] = LevelUsageFixed[MagoLevel - 1] * OyaPrts.Usage / OyaPrts.UsageWeight + OyaPrts.UsageFixed;
                        LevelUsage[MagoLevel] = OyaPrts.Usage * LevelUsage[MagoLevel - 1];
                        LevelUsageWeight[MagoLevel] = OyaPrts.UsageWeight * LevelUsageWeight[MagoLevel - 1];

                        LevelExpiry[MagoLevel] = LevelExpiry[MagoLevel - 1] + ItemMemory1.ExpiryPeriod;
                        LevelExpiry2[MagoLevel] = LevelExpiry2[MagoLevel - 1] + ItemMemory1.ExpiryPeriod2;

                        if (String.Compare(OyaPrts.SDate, SDates1[MagoLevel - 1]) > 0)
                            SDates1[MagoLevel] = OyaPrts.SDate;
                        else
                            SDates1[MagoLevel] = SDates1[MagoLevel - 1];
                        if (String.Compare(OyaPrts.EDate, EDates1[MagoLevel - 1]) < 0)
                            EDates1[MagoLevel] = OyaPrts.EDate;
                        else
                            EDates1[MagoLevel] = EDates1[MagoLevel - 1];
                    }
                    else
                    {
                        LevelUsage[MagoLevel] = OyaPrts.Usage;
                        LevelUsageWeight[MagoLevel] = OyaPrts.UsageWeight;
                        LevelUsageFixed[MagoLevel] = OyaPrts.UsageFixed;
                        LevelExpiry[MagoLevel] = ItemMemory1.ExpiryPeriod;
                        LevelExpiry2[MagoLevel] = ItemMemory1.ExpiryPeriod2;
                        SDates1[MagoLevel] = OyaPrts.SDate;
                        EDates1[MagoLevel] = OyaPrts.EDate;
                    }

                    OyaPrts = Prts;
                }
            }

            // Undoes the level pushed in the failed pass, as on the memory route.
            TableLevels[MagoLevel].Tag = 0;
            LevelUsage[MagoLevel] = 1;
            LevelUsageWeight[MagoLevel] = 1;
            LevelUsageFixed[MagoLevel] = 0;
            LevelExpiry[MagoLevel] = 0;
            LevelExpiry2[MagoLevel] = 0;
            SDates1[MagoLevel] = MinDate1;
            EDates1[MagoLevel] = MaxSDate;

            MagoLevel--;
            sio = false;

            return sio;
        }

        /// <summary>
        /// Used when UseNoKanri is off. It runs one query for code at a single level, with no
        /// expansion and no totals, so kouki and kouki2 stay 0. The first row is returned together
        /// with its child Bumo.
        /// </summary>
        bool SearchSqlPrts(int orgMago, string code, string oyaBumo, out TPrtsMemoryRc prts,
                out decimal kouki, out decimal kouki2, out string koBumo)
        {
            bool sio = false;

            prts = new TPrtsMemoryRc();

            kouki = 0;
            kouki2 = 0;

            koBumo = "";

            // Level 0 restarts the walk without resetting any totals; a nonzero orgMago pushes a
            // level.
            if (orgMago == 0)
            {
                MagoLevel = 0; //階層
            }
            else
            {
                MagoLevel++;

                if (MagoLevel > AppGlobals.MaxLevel)
                {
                    ui.MsgS(_LevelOverMsg, null);
                    return sio;
                }
            }

            sio = TableLevels[MagoLevel].GetSQL("SELECT * FROM " + AppStartup.PrtsTbl + " WHERE CODE=" + mdv.MojiIns(code)
                                        + _WherePrtsTbl + _OrderBy, false);

            if (sio)
            {
                prts = TableLevels[MagoLevel].AllMemory();
                // Declared locally, so this lookup leaves the static ItemMemory1 unchanged.
                TItemMemoryRc ItemMemory1;

                koBumo = mdv.GetBumoItemRcFromOyaBumo(prts.KCode, oyaBumo, out ItemMemory1);
            }
            else
            {
                // No rows: the pushed level is popped again, so the caller stays where it was.
                if (MagoLevel > 0)
                    MagoLevel--;
            }

            return sio;
        }

        /// <summary>
        /// Main entry for starting a walk. It stores the parent Bumo for this level and builds the
        /// WHERE and ORDER BY fragments from OyaBumo, dOpt and Youto. It then picks a route:
        /// memory, a plain query, or an expanding SQL walk that mirrors SearchMemoryPrts. NextPrts
        /// and NextPrtsLK continue from the state it leaves, so it must run first for a given
        /// OrgMago.
        /// </summary>
        public bool SearchPrtsLK(int OrgMago, string Code, string OyaBumo, string dOpt,
            out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo,
            int Youto, int UseMemory, bool MemBln)
        {

            Prts = new TPrtsMemoryRc();

            dKouki = 0;
            dKouki2 = 0;

            KoBumo = "";

            InitLevel(OrgMago);
            // NextPrtsCore and NextMemoryPrts read this back through OyaBumos[orgMago] for each
            // later descent; NextSqlPrts reads the entry at MagoLevel.
            OyaBumos[OrgMago] = OyaBumo;

            // Both fragments are rebuilt from scratch on every call.
            _WherePrtsTbl = "";
            _OptPrts = "";

            if (TextExtensions.isNotNull(OyaBumo))
                _WherePrtsTbl = mdv.MojiBumoAll("", OyaBumo);

            // Three option cases: a specific dOpt adds a null-or-match clause, AllOptPrts adds no
            // option clause, and an empty dOpt keeps only the null test.
            if (TextExtensions.isNotNull(dOpt))
            {
                if (dOpt != AppGlobals.AllOptPrts)
                {
                    // Per-character matching puts the OR list from MakeOptStr after the null test;
                    // otherwise the option must equal dOpt exactly.
                    if (AppGlobals.GetOptByChar)
                    {
                        _WherePrtsTbl = mdv.PlusAnd(_WherePrtsTbl)
                            + "("
                            + mdv.IsNull("OPT", false)
                            + MakeOptStr(dOpt, "")
                            + ")";
                    }
                    else
                    {
                        _WherePrtsTbl = mdv.PlusAnd(_WherePrtsTbl)
                            + "("
                            + mdv.IsNull("OPT", false)
                            + " or OPT=" + mdv.MojiIns(dOpt)
                            + ")";
                    }
                }
            }
            else
            {
                _WherePrtsTbl = mdv.PlusAnd(_WherePrtsTbl)
                                + "("
                                + mdv.IsNull("OPT", false)
                                + ")";
            }

            _WherePrtsTbl = mdv.AndPlus(_WherePrtsTbl);

            // Youto 0 leaves rows in the order the query returns them; other modes sort by KEDA,
            // then KCODE.
            if (Youto == 0)
                _OrderBy = "";
            else
                _OrderBy = _OrderPrtsTbl;

            //このルートでは必ずメモリーを使う

            if ((AppGlobals.GottenMemoryPrts && UseMemory == 1) & MemBln)
            {
                // A false MemBln keeps the walk on the SQL routes even when memory parts are
                // loaded. The memory route takes OyaBumo and dOpt directly and does not read the
                // fragments built above.
                return SearchMemoryPrts(OrgMago, Code, OyaBumo, dOpt, out Prts,
                                out dKouki, out dKouki2, out KoBumo, Youto);
            }


            if (!AppGlobals.UseNoKanri)
            {
                // Without UseNoKanri, no expansion is done.
                return SearchSqlPrts(OrgMago, Code, OyaBumo, out Prts, out dKouki, out dKouki2, out KoBumo);
            }

            bool sio = false;

            // From here the steps match SearchMemoryPrts, with TableLevels and queries in place of
            // memory cursors.
            if (OrgMago == 0 || TextExtensions.isNull(SDates1[0]) || TextExtensions.isNull(EDates1[0]))
            {
                MagoLevel = 0; //階層

                for (int i = 0; i <= AppGlobals.MaxLevel; i++)
                {

                    if (TableLevels[i] != null)
                        TableLevels[i].Tag = 0;

                    LevelUsage[i] = 1;
                    LevelUsageWeight[i] = 1;
                    LevelUsageFixed[i] = 0;
                    LevelExpiry[i] = 0;
                    LevelExpiry2[i] = 0;
                    SDates1[i] = MinDate1;
                    EDates1[i] = MaxSDate;
                }
            }

            if (OrgMago != 0)
            {
                MagoLevel++;
                if (MagoLevel > AppGlobals.MaxLevel)
                {
                    ui.MsgS(_LevelOverMsg, null);
                    return sio;
                }
            }

            for (int i = MagoLevel + 1; i <= AppGlobals.MaxLevel; i++)
            {
                LevelUsage[i] = 1;
                LevelUsageWeight[i] = 1;
                LevelUsageFixed[i] = 0;
                LevelExpiry[i] = 0;
                LevelExpiry2[i] = 0;
                SDates1[i] = MinDate1;
                EDates1[i] = MaxSDate;
            }

            if (TableLevels[MagoLevel].GetSQL("SELECT * FROM " + AppStartup.PrtsTbl + " WHERE CODE=" + mdv.MojiIns(Code)
                                      + _WherePrtsTbl + _OrderBy, false))
            {
                sio = true;

                // When this record does not expand, NextPrtsCore with skipAdjust 1 finds the first
                // result. The adjustment below is then applied once.
                if (SearchMagoPrts(TableLevels[MagoLevel].AllMemory(), OyaBumo, dOpt, out Prts,
                                    out dKouki, out dKouki2, out KoBumo,
                                    Youto, UseMemory))
                {
                    sio = true;
                }
                else
                {
                    sio = NextPrtsCore(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo,
                                Youto, UseMemory, 1);
                }

                if (TextExtensions.isNull(Prts.EDate))
                    Prts.EDate = MaxSDate;
            }
            else if (MagoLevel != 0)
            {
                TableLevels[MagoLevel].Tag = 0;
                LevelUsage[MagoLevel] = 1;
                LevelUsageWeight[MagoLevel] = 1;
                LevelUsageFixed[MagoLevel] = 0;
                LevelExpiry[MagoLevel] = 0;
                LevelExpiry2[MagoLevel] = 0;

                SDates1[MagoLevel] = MinDate1;
                EDates1[MagoLevel] = MaxSDate;

                MagoLevel--;
                sio = false;
            }

            // Scales and clips the first result of the SQL walk.
            if (sio && MagoLevel >= 0
                && MagoLevel <= AppGlobals.MaxLevel)
            {
                Prts.UsageFixed = LevelUsageFixed[MagoLevel] * Prts.Usage / Prts.UsageWeight + Prts.UsageFixed;
                Prts.Usage = Prts.Usage * LevelUsage[MagoLevel];
                Prts.UsageWeight = Prts.UsageWeight * LevelUsageWeight[MagoLevel];
                dKouki = LevelExpiry[MagoLevel];
                dKouki2 = LevelExpiry2[MagoLevel];


                if (String.Compare(SDates1[MagoLevel], EDates1[MagoLevel]) > 0
                    || String.Compare(Prts.SDate, EDates1[MagoLevel]) > 0
                    || String.Compare(Prts.EDate, SDates1[MagoLevel]) < 0
                    || (String.Compare(Prts.SDate, Prts.EDate) > 0 &&
                            ((SDates1[MagoLevel] != MinDate1 && TextExtensions.isNotNull(SDates1[MagoLevel]))
                            || EDates1[MagoLevel] != MaxSDate)))
                {
                    Prts.SDate = MaxSDate;
                    Prts.EDate = MinDate1;
                }
                if (String.Compare(Prts.SDate, SDates1[MagoLevel]) < 0)
                    Prts.SDate = SDates1[MagoLevel];

                if (String.Compare(Prts.EDate, EDates1[MagoLevel]) > 0)
                    Prts.EDate = EDates1[MagoLevel];
            }

            return sio;
        }

        /// <summary>
        /// Shorthand for SearchPrtsLK with the memory route allowed and the expiry totals
        /// discarded.
        /// </summary>
        public bool SearchPrts(int OrgMago, string Code, string OyaBumo, string Opt, out TPrtsMemoryRc Prts,
                                out string KoBumo, int Youto, int UseMemory)
        {
            InitLevel(OrgMago);
            return SearchPrtsLK(OrgMago, Code, OyaBumo, Opt, out Prts, out decimal dKouki, out decimal dKouki2, out KoBumo, Youto, UseMemory, true);
        }

        /// <summary>
        /// Advances the plain-query route. It returns the next row at MagoLevel; when the rows run
        /// out, it pops a level (never below 0) and returns false.
        /// </summary>
        bool NextSqlPrts(out TPrtsMemoryRc prts, out decimal kouki,
                            out decimal kouki2, out string koBumo)
        {
            prts = new TPrtsMemoryRc();
            kouki = 0;
            kouki2 = 0;
            koBumo = "";

            bool sio = TableLevels[MagoLevel].Next();

            if (sio)
            {
                prts = TableLevels[MagoLevel].AllMemory();
                TItemMemoryRc ItemMemory1;

                // The Bumo lookup uses the parent Bumo stored for MagoLevel.
                koBumo = mdv.GetBumoItemRcFromOyaBumo(prts.KCode, OyaBumos[MagoLevel], out ItemMemory1);
                return sio;
            }
            else
            {
                if (MagoLevel > 0)
                    MagoLevel--;

                return sio;
            }
        }

        /// <summary>
        /// Chooses the route for the next result, then on the expanding SQL route mirrors
        /// NextMemoryPrts using TableLevels. An empty cursor at level 0 ends the loop.
        /// </summary>
        bool NextPrtsCore(int orgMago, out TPrtsMemoryRc prts, out decimal kouki,
                            out decimal kouki2, out string koBumo, int youto, int useMemory, int skipAdjust)
        {
            prts = new TPrtsMemoryRc();
            kouki = 0;
            kouki2 = 0;
            koBumo = "";

            // Route choice reads the same flags SearchPrtsLK read, except that MemBln is not
            // consulted here.
            if (AppGlobals.GottenMemoryPrts && useMemory == 1)
            {
                return NextMemoryPrts(orgMago, out prts, out kouki, out kouki2, out koBumo, youto, skipAdjust);
            }

            if (!AppGlobals.UseNoKanri)
            {
                return NextSqlPrts(out prts, out kouki, out kouki2, out koBumo);
            }

            bool sio = false;
            bool done = false;

            while (true)
            {
                // The walk has climbed above its starting level, so no results remain.
                if (MagoLevel < orgMago)
                {
                    return sio;
                }

                if (TableLevels[MagoLevel].Next())
                {

                    sio = true;

                    do
                    {
                        // Each row is expanded with the Bumo that SearchPrtsLK stored for orgMago.
                        if (SearchMagoPrts(TableLevels[MagoLevel].AllMemory(), OyaBumos[orgMago], _OptPrts,
                                    out prts, out kouki, out kouki2, out koBumo, youto, useMemory))
                        {
                            done = true;
                            break;
                        }

                        if (TextExtensions.isNull(prts.EDate))
                            prts.EDate = MaxSDate;
                    }
                    while (TableLevels[MagoLevel].Next());

                    if (done)
                        break;

                    // No row expanded: this level is popped, unless it is level 0, and the walk
                    // continues with the parent level's rows.
                    if (MagoLevel > 0)
                    {
                        TableLevels[MagoLevel].Tag = 0;
                        LevelUsage[MagoLevel] = 1;
                        LevelUsageWeight[MagoLevel] = 1;
                        LevelUsageFixed[MagoLevel] = 0;
                        LevelExpiry[MagoLevel] = 0;
                        LevelExpiry2[MagoLevel] = 0;
                        SDates1[MagoLevel] = MinDate1;
                        EDates1[MagoLevel] = MaxSDate;

                        MagoLevel--;
                    }

                    sio = false;


                    // Above orgMago nothing is left to return; setting done skips the pop after
                    // the loop.
                    if (MagoLevel < orgMago)
                    {
                        done = true;
                        break;
                    }
                }
                else
                {

                    // The level's rows are used up; its totals are reset before the code decides
                    // whether to climb.
                    LevelUsage[MagoLevel] = 1;
                    LevelUsageWeight[MagoLevel] = 1;
                    LevelUsageFixed[MagoLevel] = 0;
                    LevelExpiry[MagoLevel] = 0;
                    LevelExpiry2[MagoLevel] = 0;
                    SDates1[MagoLevel] = MinDate1;
                    EDates1[MagoLevel] = MaxSDate;

                    // Level 0, or a level not entered by a descent, ends the climb; this check
                    // also keeps the pop below from going under 0.
                    if (MagoLevel <= 0 || TableLevels[MagoLevel].Tag != 999) break;

                    //使用済みフラグを０に戻す

                    TableLevels[MagoLevel].Tag = 0;

                    MagoLevel--; //レベルを１戻す（検索した親のレベル）

                    prts.Code = "";
                }
            }

            // Ending without a result clears the current level's mark and pops once.
            if (!done)
            {
                //最下層でひとつも部品を持たなかったので

                TableLevels[MagoLevel].Tag = 0;

                if (MagoLevel > 0)
                    MagoLevel--; //レベルを１もどす
            }

            // Applied only when skipAdjust is 0, that is from NextPrts and NextPrtsLK;
            // SearchPrtsLK passes 1 and adjusts the record itself.
            if (sio && MagoLevel >= 0 && MagoLevel <= AppGlobals.MaxLevel && skipAdjust == 0)
            {

                prts.UsageFixed = LevelUsageFixed[MagoLevel] * prts.Usage / prts.UsageWeight + prts.UsageFixed;
                prts.Usage = prts.Usage * LevelUsage[MagoLevel];
                prts.UsageWeight = prts.UsageWeight * LevelUsageWeight[MagoLevel];
                kouki = LevelExpiry[MagoLevel];
                kouki2 = LevelExpiry2[MagoLevel];

                if (String.Compare(SDates1[MagoLevel], EDates1[MagoLevel]) > 0
                    || String.Compare(prts.SDate, EDates1[MagoLevel]) > 0
                    || String.Compare(prts.EDate, SDates1[MagoLevel]) < 0
                    || (String.Compare(prts.SDate, prts.EDate) > 0 &&
                            ((SDates1[MagoLevel] != MinDate1 && TextExtensions.isNotNull(SDates1[MagoLevel]))
                            || EDates1[MagoLevel] != MaxSDate)))
                {
                    prts.SDate = MaxSDate;
                    prts.EDate = MinDate1;
                }
                if (String.Compare(prts.SDate, SDates1[MagoLevel]) < 0)
                    prts.SDate = SDates1[MagoLevel];

                if (String.Compare(prts.EDate, EDates1[MagoLevel]) > 0)
                    prts.EDate = EDates1[MagoLevel];
            }

            return sio;
        }

        /// <summary>
        /// 次の子を探す
        /// </summary>
        public bool NextPrtsLK(int OrgMago,
                out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory)
        {
            InitLevel(OrgMago);
            // Continues the walk started at OrgMago with the totals applied, and also returns the
            // expiry totals.
            return NextPrtsCore(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, UseMemory, 0);

        }

        /// <summary>
        /// 次の子を探す
        /// </summary>
        public bool NextPrts(int OrgMago,
                out TPrtsMemoryRc Prts, out string KoBumo, int Youto, int UseMemory)
        {
            InitLevel(OrgMago);
            decimal dKouki;

            decimal dKouki2;
            // Same as NextPrtsLK, but the expiry totals are discarded.
            return NextPrtsCore(OrgMago, out Prts, out dKouki, out dKouki2,
                            out KoBumo, Youto, UseMemory, 0);
        }

    }
    #endregion
}
