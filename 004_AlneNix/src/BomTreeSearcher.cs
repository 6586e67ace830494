/*
 * Walks a bill-of-materials parts table level by level. It starts from a parent code and descends
 * through child parts until it reaches a part whose management flags mark it as a stopping point.
 * It returns that part with its usage quantities, lead times and valid period accumulated along
 * the path. Rows come either from an in-memory parts collection (the PrtsPrntMemory cursors) or
 * from SQL queries on AppGlobals.PrtsTbl (the PrntsMemory result sets), chosen per call by
 * GottenMemoryPrts, UseMemory and UseNoKanri. All traversal state sits in static per-level arrays
 * indexed by the static MagoLevel, so every instance shares one cursor stack. A caller starts with
 * SearchPrts or SearchPrtsLK, which also build the filter and sort order that later calls reuse,
 * then repeats NextPrts or NextPrtsLK with the same OrgMago until it returns false.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;
using Oracle.ManagedDataAccess.Client;

namespace AlneNix
{
    //部品構成表のデータをメモリに保存しておいて検査する（全部品コード表示用）
    public class BomTreeSearcher
    {
        /// <summary>
        /// When false, a zero Siyou or SiyouW on a record is replaced by 1 before it is used. This
        /// keeps the divisions by SiyouW in the running totals off zero. The constructor sets it to
        /// true.
        /// </summary>
        private static bool Allok;
        /// <summary>
        /// When true, the descent methods return their input record at once, with no item lookup.
        /// The constructor sets it to false.
        /// </summary>
        private static bool Finish;
        private static ItemSearchSet TSCL;
        /// <summary>
        /// Receives the item record from the latest GetBumoItemRcFromOyaBumo call. Its Bumo,
        /// NoKanri, Oyak, Kouki and Kouki2 decide whether to stop or descend and what lead time to
        /// add.
        /// </summary>
        private static TItemMemoryRc RefModLL;
        /// <summary>
        /// Open-end sentinel: a null EDate is replaced by it. A result written with SDate = MaxDate
        /// and EDate = MinDate marks an empty period.
        /// </summary>
        private const string MaxDate = "999999999";
        private const string MinDate = "000000000";
        /// <summary>
        /// One in-memory cursor per depth, 0..MaxLevel. Each filters the same shared parts list, so
        /// every level keeps its own position.
        /// </summary>
        private static PrtsMemoryCollect[] PrtsPrntMemory = new PrtsMemoryCollect[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Current depth of the descent, shared by every instance. Search methods push it, Next
        /// methods pop it, and all per-level arrays are indexed by it.
        /// </summary>
        public static int MagoLevel = 0 ;
        InventoryCalculator chw = AppGlobals.LL;
        /// <summary>
        /// One SQL result set per depth, used by the database paths the same way PrtsPrntMemory is
        /// used by the memory paths.
        /// </summary>
        private static UserSearchSet[] PrntsMemory = new UserSearchSet[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Running product of the parents' Siyou along the descent path down to each level. A level
        /// not reached by descent holds 1.
        /// </summary>
        private static decimal[] dSiyouB = new decimal[AppGlobals.MaxLevel + 1];
        private static decimal[] dSiyouWB = new decimal[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Fraction carried down the path per level, combined as described at the SiyouF formula
        /// below. A fresh level holds 0.
        /// </summary>
        private static decimal[] dSiyouFB = new decimal[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Sums of the items' Kouki and Kouki2 along the descent path, 0 on a fresh level.
        /// </summary>
        private static decimal[] dKoukiB = new decimal[AppGlobals.MaxLevel + 1];
        private static decimal[] dKouki2B = new decimal[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Latest start date among the ancestors down to each level, MinDate when there is none.
        /// Despite the name, it only rises as the path gets deeper.
        /// </summary>
        private static string[] SDateMin = new string[AppGlobals.MaxLevel + 1];
        /// <summary>
        /// Earliest end date among the ancestors down to each level, MaxDate when there is none.
        /// SDateMin..EDateMax is the period all ancestors share.
        /// </summary>
        private static string[] EDateMax = new string[AppGlobals.MaxLevel + 1];

        /// <summary>
        /// Parent section recorded by SearchPrtsLK per OrgMago. The Next methods read it back, so
        /// they filter with the same section as the search that started the walk.
        /// </summary>
        private static string[] OyaBumoB = new string[AppGlobals.MaxLevel + 1];
        private AppUtilities OpeDtTbl = AppGlobals.UL;
        private PrtsMemoryStore TPrtsMemCol = AppGlobals.ML;

        /// <summary>
        /// Used as the sort clause when Youto is non-zero. Order holds whichever of this or an
        /// empty string SearchPrtsLK picked.
        /// </summary>
        private static string OrderBy = " Order By KEDA,KCODE ";
        private static string Order = "";
        /// <summary>
        /// Extra WHERE text (section and option filters) built by SearchPrtsLK and appended to
        /// every CODE= query. A descent query therefore depends on the last SearchPrtsLK call.
        /// </summary>
        private static string Opt2 = "";
        /// <summary>
        /// Message shown when a descent would go past AppGlobals.MaxLevel.
        /// </summary>
        private static string MsgTitle = MessageTranslator.TransMsg(13698) + "\r\n" + MessageTranslator.TransMsg(31609);

        /// <summary>
        /// Option passed when the Next methods trigger a descent. SearchPrtsLK resets it to an
        /// empty string on each call.
        /// </summary>
        private static string no_opt2 = "";
        /// <summary>
        /// When false, an item whose Oyak is 255 is not descended into, and the walk stops there as
        /// a dead end.
        /// </summary>
        private bool NoOpt2Flg = true;
        /// <summary>
        /// Resets the static flags and rebuilds every level's cursors. Any walk already in progress
        /// on another instance loses its per-level state.
        /// </summary>
        public BomTreeSearcher(bool NoOpt2)
        {
            NoOpt2Flg = NoOpt2;

            Allok = true;
            Finish = false;
            TSCL = new ItemSearchSet();
            AppGlobals.GetOptByChar = AppGlobals.NN.GetOptByChar;
            // This loop variable shadows the static MagoLevel field, so the field itself is not
            // reset here.
            for (int MagoLevel = 0; MagoLevel < AppGlobals.MaxLevel + 1; MagoLevel++)
            {
                PrntsMemory[MagoLevel] = new UserSearchSet();
                PrtsPrntMemory[MagoLevel] = new PrtsMemoryCollect();

                // Each level cursor shares the global list and indexes, so levels differ only in
                // their own filter position.
                PrtsPrntMemory[MagoLevel].AllRcList = TPrtsMemCol.PrtsMemory.AllRcList;
                PrtsPrntMemory[MagoLevel].Index0 = TPrtsMemCol.PrtsMemory.Index0;
                PrtsPrntMemory[MagoLevel].Rcs1 = TPrtsMemCol.PrtsMemory.Rcs1;
                PrtsPrntMemory[MagoLevel].Index1 = TPrtsMemCol.PrtsMemory.Index1;
            }
        }
        /// <summary>
        /// Returns true when the walk should stop and report the current part, and false when it
        /// should descend into the part's children. Callers pass the item's NoKanri, the part row's
        /// NoKanri and Youto as the mode.
        /// </summary>
        private bool NoKanriCheck(int MotoLevel, int KoLevel, int NoKanri)
        {
            bool RetBln = true;
            // Modes 0 to 2 stop only when neither value is 1 or 9. For example, item 9 and row 0
            // give In true, negated to false, so the walk descends.
            if (TextExtensions.In(NoKanri, new int[] { 0, 1, 2 }))
            {
                RetBln = (TextExtensions.In(MotoLevel, new[] { 1, 9 }) || TextExtensions.In(KoLevel, new[] { 1, 9 }));
                RetBln = (RetBln == false);
            }
            else if (NoKanri == 3)
            {
                // Mode 3 stops as soon as either value is 1, and descends otherwise.
                RetBln = (TextExtensions.In(MotoLevel, new[] { 1 }) || TextExtensions.In(KoLevel, new[] { 1 }));
            }
            else if (NoKanri == 4)
            {
                // Mode 4 stops unless either value is 9. Item 0 and row 9 therefore descend.
                RetBln = !(TextExtensions.In(MotoLevel, new[] { 9 }) || TextExtensions.In(KoLevel, new[] { 9 }));
            }
            // Any other mode stops at once, so no descent happens.
            return RetBln;
        }
        /// <summary>
        /// Creates a missing level slot. In that case the memory cursor is the global PrtsMemory
        /// object itself, not a per-level copy, so its filter position is shared with it.
        /// </summary>
        private void AllocPrntsMemory(int MagoLevel)
        {
            if (PrntsMemory[MagoLevel] == null)
            {
                PrntsMemory[MagoLevel] = new UserSearchSet();
                PrtsPrntMemory[MagoLevel] = TPrtsMemCol.PrtsMemory;
            }
        }
        /// <summary>
        /// Builds per-character LIKE clauses for an option string. Each character that is not a
        /// wildcard yields " or [alias.]OPT Like" plus a pattern. The pattern is that many leading
        /// AppGlobals.WildCard characters, then the character, then "%", quoted by MojiIns.
        /// </summary>
        public string MakeOptStr(string Opt, string betumei = "")
        {
            string RetStr = "";
            // A non-empty alias gets its "." separator here, so callers pass only the alias name.
            if (TextExtensions.isNotNull(betumei))
            {
                betumei += ".";
            }
            for (int i = 0; i <= Opt.Length - 1; i++)
            {
                // Example: for "AB" with neither character a wildcard, i = 0 gives "A%" and i = 1
                // gives one WildCard then "B%". Wildcard positions add no clause, so an option
                // made only of wildcards returns an empty string.
                if (TextExtensions.NotIn(Opt[i], AppGlobals.WildCards))
                {
                    string F = "";
                    F = chw.MojiIns(F.PadLeft(i, AppGlobals.WildCard) + Opt[i] + "%");
                    RetStr = RetStr + " or " + betumei + "OPT Like " + F;
                }
            }
            // The result begins with " or ", so the caller must put a condition before it.
            // SearchPrtsLK puts the OPT null test first.
            return RetStr;
        }
        /// <summary>
        /// Memory-backed descent from one part row. It looks up the child item for the row's KCode
        /// under PrtBumon. It either stops at that row, or pushes a level and follows the first
        /// child row found by the level's filter, repeating until a stopping row or a dead end.
        /// True means RetPrtsMemory is the stopping row at the current MagoLevel. False after a
        /// dead end means the failed level was reset and popped, which can leave MagoLevel deeper
        /// than on entry when earlier descents in the same call succeeded.
        /// </summary>
        private bool CheckPrntsMagoCollect(TPrtsMemoryRc PrtsMemory, string PrtBumon, string PrtsOpt, out TPrtsMemoryRc RetPrtsMemory, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto)
        {

            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            // A null end date counts as open-ended, so the string comparisons below treat it as
            // later than any real date.
            if (TextExtensions.isNull(PrtsMemory.EDate)) { PrtsMemory.EDate = MaxDate; }
            RetPrtsMemory = PrtsMemory;
            var RetBln = true;
            if (Allok == false)
            {
                if (RetPrtsMemory.Siyou == 0) { RetPrtsMemory.Siyou = 1; }
                if (RetPrtsMemory.SiyouW == 0) { RetPrtsMemory.SiyouW = 1; }
            }
            if (Finish) { return RetBln; }
            do
            {
                // KoBumo comes back as the child's section and RefModLL as its item record. Both
                // feed the stop test and the lead-time sums.
                KoBumo = chw.GetBumoItemRcFromOyaBumo(RetPrtsMemory.KCode, PrtBumon, out RefModLL);
                if (TextExtensions.isNotNullBumo(RefModLL.Bumo))
                {
                    // Youto 3 rejects the row outright when neither the item nor the row has
                    // NoKanri 1. This false return does not pop any level.
                    if (Youto == 3)
                    {
                        if (RefModLL.NoKanri != 1 && RetPrtsMemory.NoKanri != 1) { return false; }
                    }
                    // Stopping here leaves MagoLevel and its totals as they are. The caller then
                    // applies those totals to the returned row.
                    if (NoKanriCheck(RefModLL.NoKanri, RetPrtsMemory.NoKanri, Youto))
                    {
                        return RetBln;
                    }
                    else
                    {
                        MagoLevel++;
                        // Past the deepest level the message is shown and the current row is
                        // returned as a hit, without a further descent.
                        if (MagoLevel > AppGlobals.MaxLevel)
                        {
                            OpeDtTbl.MsgS(MsgTitle);
                            return RetBln;
                        }
                        AllocPrntsMemory(MagoLevel);
                        // The new level's cursor is filtered for rows whose parent code is the
                        // current row's KCode. The first match becomes RetPrtsMemory, the next row
                        // to test.
                        if ((RefModLL.Oyak != 255 || NoOpt2Flg) && PrtsPrntMemory[MagoLevel].FilterPrtsMemory(RetPrtsMemory.KCode, PrtBumon, PrtsOpt, out RetPrtsMemory))
                        {
                            // Tag 999 marks a level entered by descent. Deeper levels then chain
                            // their totals from it instead of starting fresh.
                            PrtsPrntMemory[MagoLevel].Tag = 999;
                            if (Allok == false)
                            {
                                if (RetPrtsMemory.Siyou == 0) { RetPrtsMemory.Siyou = 1; }
                                if (RetPrtsMemory.SiyouW == 0) { RetPrtsMemory.SiyouW = 1; }
                            }
                            if (TextExtensions.isNull(RetPrtsMemory.EDate)) { RetPrtsMemory.EDate = MaxDate; }
                            // The totals use PrtsMemory, the parent just descended from, not the
                            // child. Example: parent Siyou 2 on an untagged level gives dSiyouB 2
                            // here. A further descent through a child with Siyou 3 gives 3 × 2 = 6
                            // on the next level.
                            if (MagoLevel > 0 && PrtsPrntMemory[MagoLevel - 1].Tag == 999)
                            {
                                dSiyouB[MagoLevel] = PrtsMemory.Siyou * dSiyouB[MagoLevel - 1];
                                dSiyouWB[MagoLevel] = PrtsMemory.SiyouW * dSiyouWB[MagoLevel - 1];
                                // The fractional usage carries down as parentF * Siyou / SiyouW +
                                // ownF, using the fraction of the level above and this parent's
                                // own usage. This divides by the parent's SiyouW, which must not
                                // be zero.
                                dSiyouFB[MagoLevel] = dSiyouFB[MagoLevel - 1] * PrtsMemory.Siyou / PrtsMemory.SiyouW + PrtsMemory.SiyouF;
                                // Lead times add up along the path. Item Kouki 1 then 2 gives 3 at
                                // the second descended level.
                                dKoukiB[MagoLevel] = dKoukiB[MagoLevel - 1] + RefModLL.Kouki;
                                dKouki2B[MagoLevel] = dKouki2B[MagoLevel - 1] + RefModLL.Kouki2;

                                // The start date rises to the later of the parent's SDate and the
                                // inherited bound.
                                if (string.Compare(PrtsMemory.SDate, SDateMin[MagoLevel - 1]) > 0)
                                {
                                    SDateMin[MagoLevel] = PrtsMemory.SDate;
                                }
                                else
                                {
                                    SDateMin[MagoLevel] = SDateMin[MagoLevel - 1];
                                }
                                // The end date falls to the earlier of the parent's EDate and the
                                // inherited bound. Together with the start date, this narrows the
                                // shared valid period.
                                if (string.Compare(PrtsMemory.EDate, EDateMax[MagoLevel - 1]) < 0)
                                {
                                    EDateMax[MagoLevel] = PrtsMemory.EDate;
                                }
                                else
                                {
                                    EDateMax[MagoLevel] = EDateMax[MagoLevel - 1];
                                }
                            }
                            else
                            {
                                // The level above was not entered by descent, so the totals start
                                // from this parent's own values.
                                dSiyouB[MagoLevel] = PrtsMemory.Siyou;
                                dSiyouWB[MagoLevel] = PrtsMemory.SiyouW;
                                dSiyouFB[MagoLevel] = PrtsMemory.SiyouF;
                                dKoukiB[MagoLevel] = RefModLL.Kouki;
                                dKouki2B[MagoLevel] = RefModLL.Kouki2;
                                SDateMin[MagoLevel] = PrtsMemory.SDate;
                                EDateMax[MagoLevel] = PrtsMemory.EDate;
                            }
                            // The child becomes the parent for the next pass, so the loop keeps
                            // descending until a row stops or a filter finds nothing.
                            PrtsMemory = RetPrtsMemory;
                        }
                        else
                        {
                            // No child rows, or an Oyak 255 item while NoOpt2Flg is false: leave
                            // the loop to reset and pop this level.
                            break;
                        }
                    }
                }
                else
                {
                    // The child has no section. This is logged, both codes are checked with
                    // SpcCheck, the level below is cleared, and the row is still returned as a
                    // hit.
                    AppGlobals.Log.Write(1, MessageTranslator.TransMsg(31610) + "\r\n" + MessageTranslator.TransMsg(1612) + RetPrtsMemory.KCode + MessageTranslator.TransMsg(145) + KoBumo, true);

                    OpeDtTbl.SpcCheck(RetPrtsMemory.KCode);
                    OpeDtTbl.SpcCheck(KoBumo);
                    PrtsPrntMemory[MagoLevel + 1].Tag = 0;
                    dSiyouB[MagoLevel + 1] = 1;
                    dSiyouWB[MagoLevel + 1] = 1;
                    dSiyouFB[MagoLevel + 1] = 0;
                    dKoukiB[MagoLevel + 1] = 0;
                    dKouki2B[MagoLevel + 1] = 0;
                    SDateMin[MagoLevel + 1] = MinDate;
                    EDateMax[MagoLevel + 1] = MaxDate;
                    return true;
                }
            } while (true);
            // Dead end: this level goes back to its neutral values (1, 1, 0, 0, 0, MinDate,
            // MaxDate) and is popped, so a later Next resumes at the parent level.
            PrtsPrntMemory[MagoLevel].Tag = 0;
            dSiyouB[MagoLevel] = 1;
            dSiyouWB[MagoLevel] = 1;
            dSiyouFB[MagoLevel] = 0;
            dKoukiB[MagoLevel] = 0;
            dKouki2B[MagoLevel] = 0;
            SDateMin[MagoLevel] = MinDate;
            EDateMax[MagoLevel] = MaxDate;
            MagoLevel--;
            RetBln = false;
            return RetBln;
        }
        /// <summary>
        /// Memory-backed advance to the next stopping row. It steps the cursor at the current level
        /// and runs CheckPrntsMagoCollect on each row. When a level runs out, it pops and continues
        /// with the parent's next row, and it gives up once MagoLevel drops below OrgMago.
        /// UseMemory here is the no-calc flag: 0 applies the path totals to the result, and any
        /// other value leaves the row as stored.
        /// </summary>
        private bool PrntsMagoCollect(int OrgMago, out TPrtsMemoryRc RetPrtsMemory, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory)
        {
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            var RetBln = false;
            RetPrtsMemory = default;
            while (true)
            {
                // The walk has climbed above the level this search started on, so nothing is left
                // to return.
                if (MagoLevel < OrgMago)
                {
                    RetPrtsMemory = default;
                    return RetBln;
                }
                if (PrtsPrntMemory[MagoLevel].NextPrtsMemory(out RetPrtsMemory))
                {
                    RetBln = true;
                    var Found = false;
                    do
                    {
                        // The check may descend and fail deeper down. The loop condition then
                        // advances whichever level is now current, which gives a depth-first walk
                        // over the remaining rows.
                        if (CheckPrntsMagoCollect(RetPrtsMemory, OyaBumoB[OrgMago], 
                            no_opt2, out RetPrtsMemory, out dKouki, out dKouki2, out KoBumo, Youto)) { Found = true; break; }
                        if (TextExtensions.isNull(RetPrtsMemory.EDate)) { RetPrtsMemory.EDate = MaxDate; }
                    } while (PrtsPrntMemory[MagoLevel].NextPrtsMemory(out RetPrtsMemory));
                    if (Found)
                    {
                        break;
                    }
                    // No row at this level led to a hit. The level is reset and popped (except
                    // level 0) so the next pass advances the parent's cursor.
                    if (MagoLevel > 0)
                    {
                        PrtsPrntMemory[MagoLevel].Tag = 0;
                        dSiyouB[MagoLevel] = 1;
                        dSiyouWB[MagoLevel] = 1;
                        dSiyouFB[MagoLevel] = 0;
                        dKoukiB[MagoLevel] = 0;
                        dKouki2B[MagoLevel] = 0;
                        SDateMin[MagoLevel] = MinDate;
                        EDateMax[MagoLevel] = MaxDate;
                        MagoLevel--;
                    }
                    RetBln = false;
                    if (MagoLevel < OrgMago)
                    {
                        break;
                    }
                    // Loop again to take the parent level's next row.
                    continue;
                }
                // The cursor here was already exhausted, so this level's totals go back to their
                // neutral values.
                dSiyouB[MagoLevel] = 1;
                dSiyouWB[MagoLevel] = 1;
                dSiyouFB[MagoLevel] = 0;
                dKoukiB[MagoLevel] = 0;
                dKouki2B[MagoLevel] = 0;
                SDateMin[MagoLevel] = MinDate;
                EDateMax[MagoLevel] = MaxDate;
                // A level not entered by descent is the starting level itself. Running out there
                // ends the walk with false.
                if ((MagoLevel < 0) || (PrtsPrntMemory[MagoLevel].Tag != 999))
                {
                    PrtsPrntMemory[MagoLevel].Tag = 0;
                    if (MagoLevel > 0)
                    {
                        MagoLevel--;
                    }
                    break;
                }
                // A descended level that ran out is popped, and the loop continues with the next
                // sibling of its parent row.
                PrtsPrntMemory[MagoLevel].Tag = 0;
                if (MagoLevel > 0)
                {
                    MagoLevel--;
                }
                RetPrtsMemory.Code = "";
            }
            // Path totals are applied only on a hit within range and when the caller asked for the
            // calculation.
            if ((((RetBln && (0 <= MagoLevel)) && (MagoLevel <= AppGlobals.MaxLevel)) && (UseMemory == 0)))
            {
                // The fraction is computed first, because it needs the row's own Siyou and SiyouW
                // before they are multiplied. Example: dSiyouFB 0.5 with row Siyou 3, SiyouW 1 and
                // SiyouF 0 gives 1.5.
                RetPrtsMemory.SiyouF = dSiyouFB[MagoLevel] * RetPrtsMemory.Siyou / RetPrtsMemory.SiyouW + RetPrtsMemory.SiyouF;
                RetPrtsMemory.Siyou = RetPrtsMemory.Siyou * dSiyouB[MagoLevel];
                RetPrtsMemory.SiyouW = RetPrtsMemory.SiyouW * dSiyouWB[MagoLevel];
                dKouki = dKoukiB[MagoLevel];
                dKouki2 = dKouki2B[MagoLevel];
                // The row is marked with an empty period when the inherited period is itself
                // empty, or the row lies wholly outside it. It is also marked when the row's own
                // period is inverted while an inherited bound is set.
                if (((((string.Compare(SDateMin[MagoLevel], EDateMax[MagoLevel]) > 0)
                    || (string.Compare(RetPrtsMemory.SDate, EDateMax[MagoLevel]) > 0))
                    || (string.Compare(RetPrtsMemory.EDate, SDateMin[MagoLevel]) < 0))
                    || ((string.Compare(RetPrtsMemory.SDate, RetPrtsMemory.EDate) > 0)
                    && ((SDateMin[MagoLevel] != MinDate) && TextExtensions.isNotNull(SDateMin[MagoLevel])
                    || (EDateMax[MagoLevel] != MaxDate)))))
                {
                    // An inverted MaxDate..MinDate range marks no valid period, and the clipping
                    // below leaves it unchanged.
                    RetPrtsMemory.SDate = MaxDate;
                    RetPrtsMemory.EDate = MinDate;
                }
                // Otherwise the row's period is clipped to the inherited one. Example: inherited
                // "100000000".."500000000" and row "300000000".."900000000" give
                // "300000000".."500000000".
                if (string.Compare(RetPrtsMemory.SDate, SDateMin[MagoLevel]) < 0)
                {
                    RetPrtsMemory.SDate = SDateMin[MagoLevel];
                }
                if (string.Compare(RetPrtsMemory.EDate, EDateMax[MagoLevel]) > 0)
                {
                    RetPrtsMemory.EDate = EDateMax[MagoLevel];
                }
            }
            return RetBln;
        }
        /// <summary>
        /// Memory-backed start of a search for the children of Code. OrgMago 0 starts a new walk. A
        /// non-zero OrgMago pushes a level on top of the current MagoLevel so a search can nest
        /// inside a running one.
        /// </summary>
        private bool SearchPrtsMemory(int OrgMago, string Code, string OyaBumo, string dOpt, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto)
        {
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            var RetBln = false;
            // A fresh walk, or one whose level-0 dates were never set, clears every level and
            // restarts at depth 0.
            if (OrgMago == 0 || TextExtensions.isNull(SDateMin[0]) || TextExtensions.isNull(EDateMax[0]))
            {
                MagoLevel = 0;
                for (int i = 0; i <= AppGlobals.MaxLevel; i++)
                {
                    if (PrtsPrntMemory[i] != null) { PrtsPrntMemory[i].Tag = 0; }
                    dSiyouB[i] = 1;
                    dSiyouWB[i] = 1;
                    dSiyouFB[i] = 0;
                    dKoukiB[i] = 0;
                    dKouki2B[i] = 0;
                    SDateMin[i] = MinDate;
                    EDateMax[i] = MaxDate;
                }
            }
            // Nested search: push a level, unless that would pass MaxLevel, in which case a
            // message is shown and the result is false.
            if (OrgMago != 0)
            {
                MagoLevel++;
                if (MagoLevel > AppGlobals.MaxLevel)
                {
                    Prts = default;
                    OpeDtTbl.MsgS(MsgTitle);
                    return RetBln;
                }
            }
            // Levels below the starting one are cleared so totals from an earlier, deeper walk
            // cannot chain into this one.
            for (int j = MagoLevel + 1; j <= AppGlobals.MaxLevel; j++)
            {
                dSiyouB[j] = 1;
                dSiyouWB[j] = 1;
                dSiyouFB[j] = 0;
                dKoukiB[j] = 0;
                dKouki2B[j] = 0;
                SDateMin[j] = MinDate;
                EDateMax[j] = MaxDate;
            }
            // The first row matching the parent code, section and option is tested. If it does not
            // stop, the walk moves on to the next qualifying row.
            if (PrtsPrntMemory[MagoLevel].FilterPrtsMemory(Code, OyaBumo, dOpt, out Prts))
            {
                if (TextExtensions.isNull(Prts.EDate)) { Prts.EDate = MaxDate; }
                RetBln = true;
                if (CheckPrntsMagoCollect(Prts, OyaBumo, dOpt, out Prts, out dKouki, out dKouki2, out KoBumo, Youto))
                {
                    RetBln = true;
                }
                else
                {
                    // Passing 1 skips the totals inside PrntsMagoCollect, because they are applied
                    // once below.
                    RetBln = PrntsMagoCollect(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, 1);
                }
                if (TextExtensions.isNull(Prts.EDate)) { Prts.EDate = MaxDate; }
            }
            else if (MagoLevel != 0)
            {
                // No child rows on a nested level: reset it and pop back to the caller's level.
                PrtsPrntMemory[MagoLevel].Tag = 0;
                dSiyouB[MagoLevel] = 1;
                dSiyouWB[MagoLevel] = 1;
                dSiyouFB[MagoLevel] = 0;
                dKoukiB[MagoLevel] = 0;
                dKouki2B[MagoLevel] = 0;
                SDateMin[MagoLevel] = MinDate;
                EDateMax[MagoLevel] = MaxDate;
                MagoLevel--;
                RetBln = false;
            }
            // The same totals, period test and clipping as in PrntsMagoCollect, applied to the row
            // found by this search.
            if (RetBln && (0 <= MagoLevel) && (MagoLevel <= AppGlobals.MaxLevel))
            {
                Prts.SiyouF = dSiyouFB[MagoLevel] * Prts.Siyou / Prts.SiyouW + Prts.SiyouF;
                Prts.Siyou = Prts.Siyou * dSiyouB[MagoLevel];
                Prts.SiyouW = Prts.SiyouW * dSiyouWB[MagoLevel];
                dKouki = dKoukiB[MagoLevel];
                dKouki2 = dKouki2B[MagoLevel];
                if ((string.Compare(SDateMin[MagoLevel], EDateMax[MagoLevel]) > 0)
                    || (string.Compare(Prts.SDate, EDateMax[MagoLevel]) > 0)
                    || (string.Compare(Prts.EDate, SDateMin[MagoLevel]) < 0)
                    || ((string.Compare(Prts.SDate, Prts.EDate) > 0)
                    && ((SDateMin[MagoLevel] != MinDate) && TextExtensions.isNotNull(SDateMin[MagoLevel])
                    || (EDateMax[MagoLevel] != MaxDate))))
                {
                    Prts.SDate = MaxDate;
                    Prts.EDate = MinDate;
                }
                if (string.Compare(Prts.SDate, SDateMin[MagoLevel]) < 0)
                {
                    Prts.SDate = SDateMin[MagoLevel];
                }
                if (string.Compare(Prts.EDate, EDateMax[MagoLevel]) > 0)
                {
                    Prts.EDate = EDateMax[MagoLevel];
                }
            }
            return RetBln;
        }
        /// <summary>
        /// Database-backed counterpart of CheckPrntsMagoCollect. Each descent queries PrtsTbl for
        /// rows with CODE equal to the current KCode, using the Opt2 and Order left by the last
        /// SearchPrtsLK, and continues from the first row. When the parts memory is loaded and
        /// UseMemory is 1, it hands the work to the memory version instead.
        /// </summary>
        public bool SearchMagoPrts(TPrtsMemoryRc OyaPrts, string OyaBumo, string dOpt, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory)
        {
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            if (TextExtensions.isNull(OyaPrts.EDate)) { OyaPrts.EDate = MaxDate; }
            // dOpt is used only by this memory branch. The database descent filters with the
            // static Opt2.
            if (AppGlobals.GottenMemoryPrts && UseMemory == 1)
            {
                return CheckPrntsMagoCollect(OyaPrts, OyaBumo, dOpt, out Prts, out dKouki, out dKouki2, out KoBumo, Youto);
            }
            Prts = OyaPrts;
            var RetBln = true;
            if (Allok == false)
            {
                if (Prts.Siyou == 0) { Prts.Siyou = 1; }
                if (Prts.SiyouW == 0) { Prts.SiyouW = 1; }
            }
            if (Finish) { return RetBln; }
            do
            {
                // The child item lookup and the stop rules match the memory version, so both paths
                // stop at the same parts.
                KoBumo = chw.GetBumoItemRcFromOyaBumo(Prts.KCode, OyaBumo, out RefModLL);
                if (TextExtensions.isNotNullBumo(RefModLL.Bumo))
                {
                    if (Youto == 3)
                    {
                        if (RefModLL.NoKanri != 1 && Prts.NoKanri != 1) { return false; }
                    }
                    if (NoKanriCheck(RefModLL.NoKanri, Prts.NoKanri, Youto))
                    {
                        return RetBln;
                    }
                    else
                    {
                        MagoLevel++;
                        if (MagoLevel > AppGlobals.MaxLevel)
                        {
                            OpeDtTbl.MsgS(MsgTitle);
                            return RetBln;
                        }
                        // An Oyak 255 item while NoOpt2Flg is false, or a query for which GetSQL
                        // returns false, ends the descent as a dead end.
                        if ((RefModLL.Oyak == 255 && !NoOpt2Flg) || !PrntsMemory[MagoLevel].GetSQL(
                            "SELECT * FROM " + AppGlobals.PrtsTbl + " WHERE CODE=" + chw.MojiIns(Prts.KCode) + Opt2 + Order, false))
                        {
                            break;
                        }
                        // The level is tagged before reading its first row, so a deeper descent
                        // chains its totals from here.
                        PrntsMemory[MagoLevel].Tag = 999;
                        Prts = PrntsMemory[MagoLevel].AllMemory();

                        if (Allok == false)
                        {
                            if (Prts.Siyou == 0) { Prts.Siyou = 1; }
                            if (Prts.SiyouW == 0) { Prts.SiyouW = 1; }
                        }
                        if (TextExtensions.isNull(Prts.EDate)) { Prts.EDate = MaxDate; }
                        // Totals come from OyaPrts, the parent being descended from, with the same
                        // chaining as the memory version.
                        if (MagoLevel > 0 && PrntsMemory[MagoLevel - 1].Tag == 999)
                        {
                            dSiyouFB[MagoLevel] = dSiyouFB[MagoLevel - 1] * OyaPrts.Siyou / OyaPrts.SiyouW + OyaPrts.SiyouF;
                            dSiyouB[MagoLevel] = OyaPrts.Siyou * dSiyouB[MagoLevel - 1];
                            dSiyouWB[MagoLevel] = OyaPrts.SiyouW * dSiyouWB[MagoLevel - 1];
                            dKoukiB[MagoLevel] = dKoukiB[MagoLevel - 1] + RefModLL.Kouki;
                            dKouki2B[MagoLevel] = dKouki2B[MagoLevel - 1] + RefModLL.Kouki2;
                            if (string.Compare(OyaPrts.SDate, SDateMin[MagoLevel - 1]) > 0)
                            {
                                SDateMin[MagoLevel] = OyaPrts.SDate;
                            }
                            else
                            {
                                SDateMin[MagoLevel] = SDateMin[MagoLevel - 1];
                            }

                            if (string.Compare(OyaPrts.EDate, EDateMax[MagoLevel - 1]) < 0)
                            {
                                EDateMax[MagoLevel] = OyaPrts.EDate;
                            }
                            else
                            {
                                EDateMax[MagoLevel] = EDateMax[MagoLevel - 1];
                            }
                        }
                        else
                        {
                            dSiyouB[MagoLevel] = OyaPrts.Siyou;
                            dSiyouWB[MagoLevel] = OyaPrts.SiyouW;
                            dSiyouFB[MagoLevel] = OyaPrts.SiyouF;
                            dKoukiB[MagoLevel] = RefModLL.Kouki;
                            dKouki2B[MagoLevel] = RefModLL.Kouki2;
                            SDateMin[MagoLevel] = OyaPrts.SDate;
                            EDateMax[MagoLevel] = OyaPrts.EDate;
                        }
                        // The child becomes the next parent. Prts already holds it as the
                        // candidate row for the next pass.
                        OyaPrts = Prts;


                    }
                }
                else
                {
                    AppGlobals.Log.Write(1, MessageTranslator.TransMsg(31610) + "\r\n" + MessageTranslator.TransMsg(1612) + Prts.KCode + MessageTranslator.TransMsg(145) + KoBumo, true);
                    // A row that has a code but no section gets the Err.Exit call, after the
                    // warning already logged.
                    if (TextExtensions.isNotNull(Prts.KCode) && TextExtensions.isNull(KoBumo))
                    {
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(35269) + "\r\n" + MessageTranslator.TransMsg(44408) + "\r\n" + MessageTranslator.TransMsg(1612) + Prts.KCode);
                    }
                    OpeDtTbl.SpcCheck(Prts.KCode);
                    OpeDtTbl.SpcCheck(KoBumo);
                    // As in the memory version, the level below is cleared and the row is returned
                    // as a hit.
                    PrntsMemory[MagoLevel + 1].Tag = 0;
                    dSiyouB[MagoLevel + 1] = 1;
                    dSiyouWB[MagoLevel + 1] = 1;
                    dSiyouFB[MagoLevel + 1] = 0;
                    dKoukiB[MagoLevel + 1] = 0;
                    dKouki2B[MagoLevel + 1] = 0;
                    SDateMin[MagoLevel + 1] = MinDate;
                    EDateMax[MagoLevel + 1] = MaxDate;
                    return true;
                }
            } while (true);
            PrntsMemory[MagoLevel].Tag = 0;
            dSiyouB[MagoLevel] = 1;
            dSiyouWB[MagoLevel] = 1;
            dSiyouFB[MagoLevel] = 0;
            dKoukiB[MagoLevel] = 0;
            dKouki2B[MagoLevel] = 0;
            SDateMin[MagoLevel] = MinDate;
            EDateMax[MagoLevel] = MaxDate;
            MagoLevel--;
            RetBln = false;
            return RetBln;
        }
        /// <summary>
        /// Plain lookup used when UseNoKanri is off. It opens the rows for Code at the starting or
        /// pushed level and returns the first one with its child section. No descent takes place,
        /// and no totals or lead times are computed.
        /// </summary>
        private bool SearchPrntsLKMago(int OrgMago, string Code, string OyaBumo, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo)
        {


            var Result = false;
            Prts = default;
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            if (OrgMago == 0)
            {
                MagoLevel = 0;
            }
            else
            {
                MagoLevel++;
                if (MagoLevel > AppGlobals.MaxLevel)
                {
                    OpeDtTbl.MsgS(MsgTitle);
                    return Result;
                }
            }
            // Opt2 and Order must have been set by SearchPrtsLK before this query runs.
            Result = PrntsMemory[MagoLevel].GetSQL(
                "SELECT * FROM " + AppGlobals.PrtsTbl + " WHERE CODE=" + chw.MojiIns(Code) + Opt2 + Order, false);
            if (Result)
            {
                Prts = PrntsMemory[MagoLevel].AllMemory();
                TItemMemoryRc ItemRc;
                // Only the section is kept. The item record is not used on this path.
                KoBumo = chw.GetBumoItemRcFromOyaBumo(Prts.KCode, OyaBumo, out ItemRc);
            }
            else if (MagoLevel > 0)
            {
                MagoLevel--;
            }
            return Result;
        }
        /// <summary>
        /// Main entry point for a search. It records the parent section for later Next calls,
        /// builds the WHERE additions and sort order, then picks one of three paths. The memory
        /// path runs when parts memory is loaded, UseMemory is 1 and MemBln is true. The plain SQL
        /// path runs when UseNoKanri is off. Otherwise the SQL path with NoKanri descent runs.
        /// </summary>
        public bool SearchPrtsLK(int OrgMago, string Code, string OyaBumo,
            string dOpt, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory, bool MemBln)
        {
            Prts = default;
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            AllocPrntsMemory(OrgMago);
            // Saved per OrgMago so NextPrtsLKMago can pass the same section into each descent.
            OyaBumoB[OrgMago] = OyaBumo;
            Opt2 = "";
            no_opt2 = "";
            if (TextExtensions.isNotNull(OyaBumo))
            {
                // Rows are limited to the parent's section when one is given.
                Opt2 = chw.MojiBumoAll("", OyaBumo);
            }
            // With no option, only rows whose OPT is null match.
            if (TextExtensions.isNull(dOpt))
            {
                Opt2 = chw.PlusAnd(Opt2) + "(" + chw.IsNull("OPT", false) + ")";
            }
            else
            {
                // The all-options value adds no OPT filter. Any other option matches rows with
                // null OPT, or rows that match per character (MakeOptStr) or exactly, depending on
                // GetOptByChar.
                if (dOpt != AppGlobals.AllOptPrts)
                {
                    if (AppGlobals.GetOptByChar)
                    {
                        Opt2 = chw.PlusAnd(Opt2) + "(" + chw.IsNull("OPT", false) + MakeOptStr(dOpt, "") + ")";
                    }
                    else
                    {
                        Opt2 = chw.PlusAnd(Opt2) + "(" + chw.IsNull("OPT", false) + " or OPT=" + chw.MojiIns(dOpt) + ")";
                    }
                }
            }
            // Opt2 is finished before dispatch, so every path and every later descent query sees
            // this call's filter.
            Opt2 = chw.AndPlus(Opt2);
            // Youto 0 leaves the rows unsorted. Any other mode sorts them by KEDA, then KCODE.
            if (Youto == 0) { Order = ""; } else { Order = OrderBy; }
            if ((AppGlobals.GottenMemoryPrts && UseMemory == 1) && MemBln)
            {
                return SearchPrtsMemory(OrgMago, Code, OyaBumo, dOpt, out Prts, out dKouki, out dKouki2, out KoBumo, Youto);
            }
            if (AppGlobals.UseNoKanri==false)
            {
                return SearchPrntsLKMago(OrgMago, Code, OyaBumo, out Prts, out dKouki, out dKouki2, out KoBumo);
            }
            var RetBln = false;
            // From here on the code matches SearchPrtsMemory, with PrntsMemory queries in place of
            // memory filters.
            if (OrgMago == 0 || TextExtensions.isNull(SDateMin[0]) || TextExtensions.isNull(EDateMax[0]))
            {
                MagoLevel = 0;
                for (int i = 0; i <= AppGlobals.MaxLevel; i++)
                {
                    if (PrntsMemory[i] != null) { PrntsMemory[i].Tag = 0; }
                    dSiyouB[i] = 1;
                    dSiyouWB[i] = 1;
                    dSiyouFB[i] = 0;
                    dKoukiB[i] = 0;
                    dKouki2B[i] = 0;
                    SDateMin[i] = MinDate;
                    EDateMax[i] = MaxDate;
                }
            }
            if (OrgMago != 0)
            {
                MagoLevel++;
                if (MagoLevel > AppGlobals.MaxLevel)
                {
                    OpeDtTbl.MsgS(MsgTitle);
                    return RetBln;
                }
            }
            for (int j = MagoLevel + 1; j <= AppGlobals.MaxLevel; j++)
            {
                dSiyouB[j] = 1;
                dSiyouWB[j] = 1;
                dSiyouFB[j] = 0;
                dKoukiB[j] = 0;
                dKouki2B[j] = 0;
                SDateMin[j] = MinDate;
                EDateMax[j] = MaxDate;
            }
            // The first matching row goes through SearchMagoPrts. If it does not stop,
            // NextPrtsLKMago looks for the next one with no-calc 1, so totals are applied only
            // once below.
            if (PrntsMemory[MagoLevel].GetSQL("SELECT * FROM " + AppGlobals.PrtsTbl + " WHERE CODE=" + chw.MojiIns(Code) + Opt2 + Order, false))
            {
                RetBln = true;
                if (SearchMagoPrts(PrntsMemory[MagoLevel].AllMemory(),
                    OyaBumo, dOpt, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, UseMemory))
                {
                    RetBln = true;
                }
                else
                {
                    RetBln = NextPrtsLKMago(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, UseMemory, 1);
                }
                if (TextExtensions.isNull(Prts.EDate)) { Prts.EDate = MaxDate; }
            }
            else if (MagoLevel != 0)
            {
                PrntsMemory[MagoLevel].Tag = 0;
                dSiyouB[MagoLevel] = 1;
                dSiyouWB[MagoLevel] = 1;
                dSiyouFB[MagoLevel] = 0;
                dKoukiB[MagoLevel] = 0;
                dKouki2B[MagoLevel] = 0;
                SDateMin[MagoLevel] = MinDate;
                EDateMax[MagoLevel] = MaxDate;
                MagoLevel--;
                RetBln = false;
            }
            // Applies the path totals and clips the period exactly as the memory path does.
            if ((((RetBln && (0 <= MagoLevel)) && (MagoLevel <= AppGlobals.MaxLevel))))
            {
                Prts.SiyouF = dSiyouFB[MagoLevel] * Prts.Siyou / Prts.SiyouW + Prts.SiyouF;
                Prts.Siyou = Prts.Siyou * dSiyouB[MagoLevel];
                Prts.SiyouW = Prts.SiyouW * dSiyouWB[MagoLevel];
                dKouki = dKoukiB[MagoLevel];
                dKouki2 = dKouki2B[MagoLevel];
                if (((((string.Compare(SDateMin[MagoLevel], EDateMax[MagoLevel]) > 0)
                    || (string.Compare(Prts.SDate, EDateMax[MagoLevel]) > 0))
                    || (string.Compare(Prts.EDate, SDateMin[MagoLevel]) < 0))
                    || ((string.Compare(Prts.SDate, Prts.EDate) > 0)
                    && (((SDateMin[MagoLevel] != MinDate) && (TextExtensions.isNotNull(SDateMin[MagoLevel])))
                    || (EDateMax[MagoLevel] != MaxDate)))))
                {
                    Prts.SDate = MaxDate;
                    Prts.EDate = MinDate;
                }
                if (string.Compare(Prts.SDate, SDateMin[MagoLevel]) < 0)
                {
                    Prts.SDate = SDateMin[MagoLevel];
                }
                if (string.Compare(Prts.EDate, EDateMax[MagoLevel]) > 0)
                {
                    Prts.EDate = EDateMax[MagoLevel];
                }
            }

            return RetBln;
        }
        /// <summary>
        /// Short form of SearchPrtsLK that discards the lead times and always allows the memory
        /// path.
        /// </summary>
        public bool SearchPrts(int OrgMago, string Code, string OyaBumo, string Opt,
            out TPrtsMemoryRc Prts, out string KoBumo, int Youto, int UseMemory)
        {
            AllocPrntsMemory(OrgMago);
            decimal dKouki;
            decimal dKouki2;
            Prts = default;
            return SearchPrtsLK(OrgMago, Code, OyaBumo, Opt, out Prts,
                out dKouki, out dKouki2, out KoBumo, Youto, UseMemory, true);
        }
        /// <summary>
        /// Plain next row at the current level when UseNoKanri is off. When the rows run out, it
        /// pops one level and returns false.
        /// </summary>
        private bool NextPrntsMag(out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo)
        {

           
            Prts = default;
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            var result = PrntsMemory[MagoLevel].Next();
            if (result)
            {
                Prts = PrntsMemory[MagoLevel].AllMemory();
                TItemMemoryRc ItemRc;
                // The section is looked up with the parent section stored at the current depth.
                // This matches the search's OrgMago only while MagoLevel equals it.
                KoBumo = chw.GetBumoItemRcFromOyaBumo(Prts.KCode, OyaBumoB[MagoLevel], out ItemRc);
                return result;
            }
            if (MagoLevel > 0)
            {
                MagoLevel--;
            }
            return result;
        }
        /// <summary>
        /// Database-backed counterpart of PrntsMagoCollect. It uses the same advance, pop and
        /// resume walk, then applies the totals unless NoCalc is non-zero. It passes the work to
        /// the memory version or the plain next under the same conditions as SearchPrtsLK.
        /// </summary>
        private bool NextPrtsLKMago(int OrgMago, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory, int NoCalc)
        {


            Prts = default;
            dKouki = 0;
            dKouki2 = 0;
            KoBumo = "";
            if (AppGlobals.GottenMemoryPrts && UseMemory == 1)
            {
                return PrntsMagoCollect(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, NoCalc);
            }
            if (AppGlobals.UseNoKanri==false)
            {
                return NextPrntsMag(out Prts, out dKouki, out dKouki2, out KoBumo);
            }
            var RetBln = false;
            do
            {
                // The walk has moved above the starting level, so this search has no more rows.
                if (MagoLevel < OrgMago)
                {
                    return RetBln;
                }
                if (PrntsMemory[MagoLevel].Next())
                {
                    RetBln = true;
                    var Found = false;
                    do
                    {
                        // Each row is checked, and possibly descended into, with the section saved
                        // for OrgMago and the empty descent option.
                        if (SearchMagoPrts(PrntsMemory[MagoLevel].AllMemory(),
                            OyaBumoB[OrgMago], no_opt2, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, UseMemory))
                        {
                            Found = true;
                            break;
                        }
                        else
                        {
                            if (TextExtensions.isNull(Prts.EDate)) { Prts.EDate = MaxDate; }
                        }
                    } while (PrntsMemory[MagoLevel].Next());
                    if (Found)
                    {
                        break;
                    }
                    // Every remaining row at this level failed, so the level is reset and popped,
                    // and the walk resumes on the parent's next row while still at or below
                    // OrgMago.
                    if (MagoLevel > 0)
                    {
                        PrntsMemory[MagoLevel].Tag = 0;
                        dSiyouB[MagoLevel] = 1;
                        dSiyouWB[MagoLevel] = 1;
                        dSiyouFB[MagoLevel] = 0;
                        dKoukiB[MagoLevel] = 0;
                        dKouki2B[MagoLevel] = 0;
                        SDateMin[MagoLevel] = MinDate;
                        EDateMax[MagoLevel] = MaxDate;
                        MagoLevel--;
                    }
                    RetBln = false;
                    if (MagoLevel >= OrgMago)
                    {
                        continue;
                    }
                    break;
                }
                dSiyouB[MagoLevel] = 1;
                dSiyouWB[MagoLevel] = 1;
                dSiyouFB[MagoLevel] = 0;
                dKoukiB[MagoLevel] = 0;
                dKouki2B[MagoLevel] = 0;
                SDateMin[MagoLevel] = MinDate;
                EDateMax[MagoLevel] = MaxDate;
                // An exhausted level at depth 0, or one not entered by descent, ends the walk.
                if ((MagoLevel <= 0) || (PrntsMemory[MagoLevel].Tag != 999))
                {
                    PrntsMemory[MagoLevel].Tag = 0;
                    if (MagoLevel > 0)
                    {
                        MagoLevel--;
                    }
                    break;
                }
                // A descended level that ran out is popped, and the loop resumes on its parent
                // level's next row.
                PrntsMemory[MagoLevel].Tag = 0;
                MagoLevel--;
                Prts.Code = "";
            } while (true);

            // Same totals, empty-period marking and clipping as the search, applied to the row
            // just found.
            if ((((RetBln && (0 <= MagoLevel)) && (MagoLevel <= AppGlobals.MaxLevel)) && (NoCalc == 0)))
            {
                Prts.SiyouF = dSiyouFB[MagoLevel] * Prts.Siyou / Prts.SiyouW + Prts.SiyouF;
                Prts.Siyou = Prts.Siyou * dSiyouB[MagoLevel];
                Prts.SiyouW = Prts.SiyouW * dSiyouWB[MagoLevel];
                dKouki = dKoukiB[MagoLevel];
                dKouki2 = dKouki2B[MagoLevel];
                if (((((string.Compare(SDateMin[MagoLevel], EDateMax[MagoLevel]) > 0)
                    || (string.Compare(Prts.SDate, EDateMax[MagoLevel]) > 0))
                    || (string.Compare(Prts.EDate, SDateMin[MagoLevel]) < 0))
                    || ((string.Compare(Prts.SDate, Prts.EDate) > 0)
                    && ((SDateMin[MagoLevel] != MinDate) && TextExtensions.isNotNull(SDateMin[MagoLevel])
                    || (EDateMax[MagoLevel] != MaxDate)))))
                {
                    Prts.SDate = MaxDate;
                    Prts.EDate = MinDate;
                }
                if (string.Compare(Prts.SDate, SDateMin[MagoLevel]) < 0)
                {
                    Prts.SDate = SDateMin[MagoLevel];
                }
                if (string.Compare(Prts.EDate, EDateMax[MagoLevel]) > 0)
                {
                    Prts.EDate = EDateMax[MagoLevel];
                }
            }
            return RetBln;
        }
        /// <summary>
        /// Public next step that applies the path totals to each returned row.
        /// </summary>
        public bool NextPrtsLK(int OrgMago, out TPrtsMemoryRc Prts, out decimal dKouki, out decimal dKouki2, out string KoBumo, int Youto, int UseMemory)
        {
            AllocPrntsMemory(OrgMago);
            return NextPrtsLKMago(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, UseMemory, 0);
        }
        /// <summary>
        /// Same as NextPrtsLK but discards the lead-time sums.
        /// </summary>
        public bool NextPrts(int OrgMago, out TPrtsMemoryRc Prts, out string KoBumo, int Youto, int UseMemory)
        {
            AllocPrntsMemory(OrgMago);
            decimal dKouki;
            decimal dKouki2;
            return NextPrtsLKMago(OrgMago, out Prts, out dKouki, out dKouki2, out KoBumo, Youto, UseMemory, 0);
        }
    }
}
