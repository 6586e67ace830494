/*
 * Supports ProjectEditForm as it writes project rows onto slip, Hiki and seiban tables, and marks
 * project rows for deletion. The caller loads the public fields of AllocationContext before
 * calling Allocate: SourceSlip, ProjectRow, SlipRow, NextProjectRow, NextSlipRow, HikiRow,
 * RemainingVol, MaxVolKey and the condition strings. Each call then moves part of RemainingVol
 * between the slip's KeyVolume and HVolume and its Hiki rows, and writes the slip back. PassCount
 * and RemainingVol carry over from one call to the next, so repeated calls share one running
 * total. DeleteContext walks the live project rows of one SEIBAN/BEDA/NEXTEDA, gives each a new
 * status and a zero KeyVolume, and reports each row through OnRowProcessed.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        public static Type ImporterType = typeof(ProjectEditForm);

        public class FormLibrary : SharedServices
        {
            public FormLibrary() { }
        }

        /// <summary>
        /// Holds the working state for one allocation run; its fields are public so the caller can
        /// set inputs before Allocate and read results such as RemainingVol and PassCount
        /// afterwards.
        /// </summary>
        private sealed class AllocationContext
        {
            public bool SkipSeibanRelease;
            /// <summary>
            /// Incremented on every Allocate call and never reset here; statuses 10/102 compare it
            /// with SourceSlip.RecordCount to decide which pass may place the whole remaining
            /// volume.
            /// </summary>
            public int PassCount;
            public bool NeedsHvolRebalance;
            /// <summary>
            /// Its iPOrder/iEda, when present, choose the slip to work on, and its RecordCount
            /// limits the capped passes in statuses 10/102.
            /// </summary>
            public HikiTable SourceSlip;
            public string SlipPOrder;
            public int SlipEda;
            /// <summary>
            /// Slip KeyVolume taken as the baseline; statuses 8/82 compare the slip KeyVolume after
            /// the column copy with it to choose between rebalancing HVOL and changing KeyVolume
            /// directly.
            /// </summary>
            public decimal OldKVol;
            public ProjectTable ProjectRow;
            public SlipTable SlipRow;
            public ProjectEditForm Owner;
            public TSlipRc OriginalSlip;
            public decimal PreviousKVol;
            public decimal AllocatedVol;
            /// <summary>
            /// Volume still to be placed, carried across calls; the Hiki loops run only while it is
            /// negative, so a negative value means volume to take back from Hiki rows and slip
            /// HVOL.
            /// </summary>
            public decimal RemainingVol;
            /// <summary>
            /// Key under which the slip KeyVolume is recorded in MentRcListMaxHVol before it is
            /// raised; only the first value recorded for a key is kept.
            /// </summary>
            public string MaxVolKey;
            public ProjectTable NextProjectRow;
            public SlipTable NextSlipRow;
            /// <summary>
            /// SQL fragments for finding the next slip through Hiki links: KuSeibCondition is built
            /// inside Allocate as a prefix, while ExtraCondition and TailCondition are added into
            /// the WHERE clause exactly as the caller sets them.
            /// </summary>
            public string KuSeibCondition;
            public string ExtraCondition;
            public string TailCondition;
            /// <summary>
            /// Snapshot of the next branch's slip; its POrder and PEda select the Hiki rows reduced
            /// in the HVOL branch, and its DoSeiban is passed to KaijyoSons.
            /// </summary>
            public TSlipRc NextOriginalSlip;
            public HikiTable HikiRow;
            public TItemMemoryRc ItemMemory;
            public int DeletedCount;
            public TSlipRc CurrentSlip;
            public string MentSeibText;

            public AllocationContext() { }

            /// <summary>
            /// Runs one allocation step for mentRc. It returns false without writing when the slip
            /// is missing for statuses 5/52/50/502/59/592 and no follow-on project exists, or when
            /// a DoSeiban 1 slip has no room left; otherwise it updates the slip and returns true.
            /// Other failures are reported through AppStartup.Err.Exit or CancelProc and not
            /// through the return value.
            /// </summary>
            internal bool Allocate(AllocationManager.TMentRc mentRc)
            {
                // Per-call flags are cleared, while PassCount keeps counting across calls.
                SkipSeibanRelease = false;
                PassCount++;
                NeedsHvolRebalance = false;
                // Uses the slip that the source Hiki row points at, with that row's KeyVolume as
                // baseline; without an iPOrder it falls back to the project's own POrder and
                // ProcessBranch and the value GetOldDcm returns for KVOL.
                if (TextExtensions.isNotNull(SourceSlip.iPOrder))
                {
                    SlipPOrder = SourceSlip.iPOrder;
                    SlipEda = SourceSlip.iEda;
                    OldKVol = SourceSlip.KeyVolume;
                }
                else
                {
                    SlipPOrder = ProjectRow.POrder;
                    SlipEda = ProjectRow.ProcessBranch;
                    OldKVol = ProjectRow.GetOldDcm("KVOL");
                }

                // A missing slip is tolerated only for the listed statuses and only when no
                // project row has NEXTEDA equal to this row's JobBranch with RBAN 0; that case
                // returns false, and every other miss reaches Err.Exit with the project and slip
                // identifiers.
                if (!SlipRow.GetSQL("select s.* from " + AppStartup.SlipTbl + " s where " + Owner.SqlHelper.MakePOrderEKStr(SlipPOrder, SlipEda, 0, "s"), false, default(bool?)))
                {
                    if (TextExtensions.In(ProjectRow.PStatus, new int[] { 5, 52, 50, 502, 59, 592 }))
                    {
                        if (Owner.SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where SEIBAN=" + Owner.SqlHelper.QuoteValue(ProjectRow.Seiban) + " and NEXTEDA=" + ProjectRow.JobBranch.ToString() + " and RBAN=0") == 0)
                        {
                            return false;
                        }
                    }
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34119) + "\r\n" + MessageTranslator.TransMsg(2312) + ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ProjectRow.JobBranch.ToString() + MessageTranslator.TransMsg(149) + ProjectRow.Name + MessageTranslator.TransMsg(6) + SlipPOrder + MessageTranslator.TransMsg(2) + SlipEda.ToString() + " ");
                }

                // Snapshot taken before any change; later steps use it for the KeyVolumeOriginal
                // delta, the TJitu check, and the old/new pairs given to
                // CountHenkouSlipForProjTorikomi and MentSlip.
                OriginalSlip = SlipRow.All;
                // Statuses 10/102 with a POrder, and statuses 8/82 with a POrder whose slip
                // KeyVolume still equals OldKVol, pass CopyDt2Dt the short column list; every
                // other case passes the list that also names PRICE, TAX, DTIME and STIME.
                if (TextExtensions.In(ProjectRow.PStatus, new int[] { 10, 102 }) && TextExtensions.isNotNull(ProjectRow.POrder)
                    || TextExtensions.In(ProjectRow.PStatus, new int[] { 8, 82 }) && TextExtensions.isNotNull(ProjectRow.POrder) && SlipRow.KeyVolume == OldKVol)
                {
                    Owner.SqlHelper.CopyDt2Dt(ProjectRow, SlipRow, new List<string>() { "KVOL", "PORDER", "PEDA" }, false, null, true, true);
                }
                else
                {
                    Owner.SqlHelper.CopyDt2Dt(ProjectRow, SlipRow, new List<string>() { "KVOL", "PORDER", "PEDA", "PRICE", "TAX", "DTIME", "STIME" }, false, null, true, true);
                }

                // PreviousKVol is only refreshed for 7/72/8/82, which are exactly the statuses
                // that can reach the HVOL branch where it is compared.
                if (TextExtensions.In(ProjectRow.PStatus, new int[] { 7, 72, 8, 82 }))
                {
                    PreviousKVol = ProjectRow.GetOldDcm("KVOL");
                }

                // For 8/82, a KeyVolume that moved away from OldKVol after the copy sends the call
                // into the HVOL branch below; otherwise Large(RemainingVol, -HVolume) is taken
                // from RemainingVol and added to the slip KeyVolume.
                if (TextExtensions.In(ProjectRow.PStatus, new int[] { 8, 82 }))
                {
                    if (SlipRow.KeyVolume != OldKVol)
                    {
                        NeedsHvolRebalance = true;
                    }
                    else
                    {
                        AllocatedVol = Owner.UiMessages.Large(RemainingVol, -SlipRow.HVolume);
                        RemainingVol -= AllocatedVol;
                        SlipRow.KeyVolume = SlipRow.KeyVolume + AllocatedVol;
                    }
                }

                if (TextExtensions.In(ProjectRow.PStatus, new int[] { 10, 102 }))
                {
                    // Capped pass: applies when the source has several records and this pass is
                    // not the one that equals RecordCount, or when PSumi is Q. Example: with
                    // RecordCount 3, passes 1 and 2 take only Small(RemainingVol, KeyVolume -
                    // HVolume), and pass 3 falls through to the branches below. mentRc is listed
                    // in MentRcJogaiList once nothing remains.
                    if (SourceSlip.RecordCount > 1 && SourceSlip.RecordCount != PassCount || SlipRow.PSumi == "Q")
                    {
                        AllocatedVol = Owner.UiMessages.Small(RemainingVol, SlipRow.KeyVolume - SlipRow.HVolume);
                        RemainingVol -= AllocatedVol;
                        SlipRow.HVolume = SlipRow.HVolume + AllocatedVol;
                        if (RemainingVol <= decimal.Zero && !Owner.projCalculator.MentRcJogaiList.Contains(mentRc))
                        {
                            Owner.projCalculator.MentRcJogaiList.Add(mentRc);
                        }
                    }
                    else if (ProjectRow.DoSeiban == 1)
                    {
                        // With DoSeiban 1, room is measured against KeyVolumeOriginal; no room
                        // returns false before any write, otherwise Small(...) moves into HVOL and
                        // mentRc is listed even if volume is still left.
                        if (SlipRow.KeyVolumeOriginal - SlipRow.HVolume <= decimal.Zero)
                        {
                            return false;
                        }
                        AllocatedVol = Owner.UiMessages.Small(RemainingVol, SlipRow.KeyVolumeOriginal - SlipRow.HVolume);
                        RemainingVol -= AllocatedVol;
                        SlipRow.HVolume = SlipRow.HVolume + AllocatedVol;
                        if (!Owner.projCalculator.MentRcJogaiList.Contains(mentRc))
                        {
                            Owner.projCalculator.MentRcJogaiList.Add(mentRc);
                        }
                    }
                    else
                    {
                        // The last pass places all of RemainingVol. If that would push HVOL past
                        // KeyVolumeOriginal, KeyVolume is raised by the excess instead: for
                        // example, KeyVolumeOriginal 10, HVolume 7 and RemainingVol 5 raise
                        // KeyVolume by 2 and leave HVOL unchanged. Otherwise HVOL absorbs the full
                        // amount and mentRc is listed.
                        if (SlipRow.KeyVolumeOriginal < SlipRow.HVolume + RemainingVol)
                        {
                            if (!Owner.projCalculator.MentRcListMaxHVol.ContainsKey(MaxVolKey))
                            {
                                Owner.projCalculator.MentRcListMaxHVol.Add(MaxVolKey, SlipRow.KeyVolume);
                            }
                            SlipRow.KeyVolume = SlipRow.KeyVolume + (SlipRow.HVolume + RemainingVol - SlipRow.KeyVolumeOriginal);
                        }
                        else
                        {
                            SlipRow.HVolume = SlipRow.HVolume + RemainingVol;
                            if (!Owner.projCalculator.MentRcJogaiList.Contains(mentRc))
                            {
                                Owner.projCalculator.MentRcJogaiList.Add(mentRc);
                            }
                        }
                        // Cleared on both paths, so any later call in the run finds nothing left
                        // to place.
                        RemainingVol = decimal.Zero;
                    }
                }

                // Carries the KeyVolume change since the snapshot into KeyVolumeOriginal: snapshot
                // KVol 10, KeyVolume now 12 and KeyVolumeOriginal 11 give 13.
                SlipRow.KeyVolumeOriginal = SlipRow.KeyVolumeOriginal + (SlipRow.KeyVolume - OriginalSlip.KVol);
                // KeyVolume may not fall below the snapshot's TJitu; such a result ends in
                // Err.Exit.
                if (OriginalSlip.TJitu > SlipRow.KeyVolume)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34120) + "\r\n" + MessageTranslator.TransMsg(2312) + ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ProjectRow.JobBranch.ToString() + MessageTranslator.TransMsg(149) + ProjectRow.Name + MessageTranslator.TransMsg(6) + SlipPOrder + MessageTranslator.TransMsg(2) + SlipEda.ToString() + " ");
                }

                // With a next branch, the slip of the next project row is located and snapshotted
                // into NextOriginalSlip; without one, NextOriginalSlip is cleared.
                if (ProjectRow.NextEda != 0)
                {
                    NextProjectRow.GetSQL("select CODE,PORDER,PEDA from " + AppStartup.ProjTbl + " where " + Owner.SqlHelper.MakeProjStr(ProjectRow.Seiban, ProjectRow.BEda, ProjectRow.NextEda, 0, ""), false, default(bool?));
                    // A next project with its own POrder, other than cFukuSuuPOrder, must have its
                    // slip found directly, or Err.Exit is called. Otherwise the slip is found
                    // through the Hiki row whose IPORDER/IEDA equal this slip and whose CODE is
                    // this project's code, joined with saiki under the KuSeibCondition prefix.
                    if (TextExtensions.isNotNull(NextProjectRow.POrder) && NextProjectRow.POrder != AppGlobals.cFukuSuuPOrder)
                    {
                        if (!NextSlipRow.GetSQL("select * from " + AppStartup.SlipTbl + " where " + Owner.SqlHelper.MakePOrderEKStr(NextProjectRow.POrder, NextProjectRow.ProcessBranch, 0, ""), false, default(bool?)))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(34121) + "\r\n"
                                + MessageTranslator.TransMsg(2277) + "=" + ProjectRow.Seiban + ", "
                                + MessageTranslator.TransMsg(2278) + "=" + ProjectRow.JobBranch.ToString() + ", "
                                + MessageTranslator.TransMsg(1739) + "=" + ProjectRow.Code + ", "
                                + MessageTranslator.TransMsg(3390) + "=" + NextSlipRow.Code + ", "
                                + MessageTranslator.TransMsg(44480) + "=" + NextSlipRow.POrder + ", "
                                + MessageTranslator.TransMsg(44481) + "=" + NextSlipRow.ProcessBranch.ToString());
                        }
                    }
                    else
                    {
                        KuSeibCondition = Owner.SqlHelper.MakeWithKuSeib(ProjectRow.Seiban, ProjectRow.BEda.ToString(), true);
                        NextSlipRow.GetSQL(KuSeibCondition + "select s.* from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s,saiki "
                            + " where s.PORDER=saiki.koip and s.PEDA=saiki.koed and s.SEIBAN=saiki.SEIBAN and s.BEDA=saiki.BEDA and s.CODE=" + Owner.SqlHelper.QuoteValue(NextProjectRow.Code)
                            + " and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.SEIBAN=h.SEIBAN and s.BEDA=h.BEDA and s.CODE=h.OYACODE and h.CODE=" + Owner.SqlHelper.QuoteValue(ProjectRow.Code)
                            + ExtraCondition
                            + " and h.IPORDER=" + Owner.SqlHelper.QuoteValue(SlipPOrder) + " and h.IEDA=" + SlipEda.ToString()
                            + TailCondition, false, default(bool?));
                    }
                    NextOriginalSlip = NextSlipRow.All;
                }
                else
                {
                    NextOriginalSlip.Clear();
                }

                // The HVOL branch runs for 7/72, and for 8/82 only when KeyVolume moved; every
                // other status takes the MentSlip/CloseShori path below.
                if (TextExtensions.In(ProjectRow.PStatus, new int[] { 7, 72 }) || NeedsHvolRebalance)
                {
                    // The seiban row's HVOL must exist, or Err.Exit is called. A project KeyVolume
                    // below it is accepted only when it is zero and the user agrees in MsgDlgSW;
                    // that sets SkipSeibanRelease so KaijoReceFromSeib runs after the slip update,
                    // and refusing goes to CancelProc.
                    decimal? seibanHvol = Owner.SqlHelper.GetDcmEx("select HVOL from " + AppStartup.SeibTbl + " where " + Owner.SqlHelper.MakeSeibEStr(ProjectRow.Seiban, ProjectRow.BEda, ""));
                    if (TextExtensions.isNotNull((object)seibanHvol))
                    {
                        if (ProjectRow.KeyVolume < seibanHvol)
                        {
                            if (ProjectRow.KeyVolume == decimal.Zero)
                            {
                                if (!Owner.UiMessages.MsgDlgSW(!AppGlobals.TextReadWrite, MessageTranslator.TransMsg(46440) + "\r\n" + MessageTranslator.TransMsg(46441) + "\r\n" + Owner.SqlHelper.MakeSeibEMsg(ProjectRow.Seiban, ProjectRow.BEda), null))
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
                                }
                                SkipSeibanRelease = true;
                            }
                            else
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(39156) + "\r\n" + MessageTranslator.TransMsg(39157) + "\r\n"
                                    + MessageTranslator.TransMsg(2277) + "=" + ProjectRow.Seiban + ", "
                                    + MessageTranslator.TransMsg(12880) + "=" + ProjectRow.BEda.ToString());
                            }
                        }
                    }
                    else
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(35173) + "\r\n"
                            + MessageTranslator.TransMsg(2277) + "=" + ProjectRow.Seiban + ", "
                            + MessageTranslator.TransMsg(12880) + "=" + ProjectRow.BEda.ToString());
                    }

                    // Full release, when KeyVolume is unchanged from PreviousKVol or is zero.
                    // Without a next branch the slip's HVOL and Seiban link are cleared and
                    // ReleaseAllForSeiban runs on the seiban row; with one, KaijyoSons is called
                    // instead.
                    if (ProjectRow.KeyVolume == PreviousKVol || ProjectRow.KeyVolume == decimal.Zero)
                    {
                        if (ProjectRow.NextEda == 0)
                        {
                            SlipRow.HVolume = decimal.Zero;
                            SlipRow.Seiban = "";
                            SlipRow.BEda = 0;
                            SeibanTable seibanTable = new SeibanTable();
                            if (seibanTable.GetSQL("select SEIBAN,BEDA,HVOL,DOSEIBAN from " + AppStartup.SeibTbl + " where " + Owner.SqlHelper.MakeSeibEStr(ProjectRow.Seiban, ProjectRow.BEda, ""), false, default(bool?)))
                            {
                                Owner.projCalculator.ReleaseAllForSeiban(seibanTable, 1, true);
                            }
                            else
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(35173));
                            }
                        }
                        else
                        {
                            Owner.projCalculator.KaijyoSons(SlipRow.POrder, SlipRow.ProcessBranch, NextOriginalSlip.DoSeiban, ProjectRow.Seiban, ProjectRow.BEda, true, true);
                        }

                        // Next, Hiki rows on the next slip that draw from this slip are reduced,
                        // and the ORDER BY puts rows whose KVOL equals the GetOldDcm KVOL first.
                        if (TextExtensions.isNotNull(NextOriginalSlip.POrder))
                        {
                            if (HikiRow.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Owner.SqlHelper.MakePOrderEWStr(NextOriginalSlip.POrder, NextOriginalSlip.PEda, SlipRow.WCode, "") + " and " + Owner.SqlHelper.MakeIPOrderECodeStr(SlipRow.POrder, SlipRow.ProcessBranch, SlipRow.Code, "") + " order by (case when KVOL=" + Owner.SqlHelper.ParenthesizeNumber(ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END)", false, default(bool?)))
                            {
                                decimal reduction = decimal.Zero;
                                Owner.SqlHelper.GetItemRc(HikiRow.Code, HikiRow.Bumo, ref ItemMemory, "", true);
                                do
                                {
                                    // Each row gives up Large(RemainingVol, -KeyVolume), and the
                                    // same amount is added to slip HVOL. Example: if RemainingVol
                                    // is -4 and Large returns -3 for a row of 3, the row drops to
                                    // 0 and -1 is left for the next row. The loop stops at the
                                    // last row or once RemainingVol is no longer negative.
                                    reduction = Owner.UiMessages.Large(RemainingVol, -HikiRow.KeyVolume);
                                    // A row whose absolute ActualQuantity would exceed its new
                                    // absolute KeyVolume by more than Gosa ends in Err.Exit.
                                    if (Math.Abs(HikiRow.ActualQuantity) - Math.Abs(HikiRow.KeyVolume + reduction) > Owner.SystemSettings.Gosa)
                                    {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(43632) + "\r\n" + MessageTranslator.TransMsg(43633) + "\r\n"
                                            + MessageTranslator.TransMsg(2312) + ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ProjectRow.JobBranch.ToString()
                                            + MessageTranslator.TransMsg(149) + ProjectRow.Name + " HID=" + HikiRow.HID.ToString() + " "
                                            + MessageTranslator.TransMsg(3227) + "=" + ProjectRow.KeyVolume.ToString() + " "
                                            + MessageTranslator.TransMsg(3248) + "=" + HikiRow.ActualQuantity.ToString());
                                    }
                                    HikiRow.KeyVolume = HikiRow.KeyVolume + reduction;
                                    // Recomputed from the new KeyVolume with the item's Furyou
                                    // value, which GetItemRc loaded once before the loop.
                                    HikiRow.KeyVolumeOriginal = Owner.UiMessages.FuryouNasiVol(HikiRow.KeyVolume, ItemMemory.Furyou);
                                    RemainingVol -= reduction;
                                    SlipRow.HVolume = SlipRow.HVolume + reduction;
                                    // Only rows left non-zero are counted as modified; rows
                                    // reduced to zero are counted by the delete after Post.
                                    if (HikiRow.KeyVolume != decimal.Zero)
                                    {
                                        AppGlobals.ProjTorikomiHikiModCount++;
                                    }
                                } while (HikiRow.Next() && RemainingVol < decimal.Zero);
                                // Post writes the edited rows, then the delete removes the ones
                                // that reached KVOL=0 and adds their number to
                                // ProjTorikomiHikiDelCount.
                                HikiRow.Post(true, false, true);
                                DeletedCount = Owner.SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + Owner.SqlHelper.MakePOrderEWStr(NextOriginalSlip.POrder, NextOriginalSlip.PEda, SlipRow.WCode, "") + " and " + Owner.SqlHelper.MakeIPOrderECodeStr(SlipRow.POrder, SlipRow.ProcessBranch, SlipRow.Code, "") + " and KVOL=0");
                                if (DeletedCount > 0)
                                {
                                    AppGlobals.ProjTorikomiHikiDelCount += DeletedCount;
                                }
                                // If the release emptied HVOL, the slip's Seiban link is cleared
                                // as well.
                                if (SlipRow.HVolume == decimal.Zero)
                                {
                                    SlipRow.Seiban = "";
                                    SlipRow.BEda = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Partial change: Large(RemainingVol, -HVolume) moves into slip HVOL
                        // first, then the same AllocatedVol is spread over the Hiki rows. Because
                        // of this, the loop below consumes AllocatedVol instead of RemainingVol
                        // and does not touch slip HVOL again.
                        AllocatedVol = Owner.UiMessages.Large(RemainingVol, -SlipRow.HVolume);
                        RemainingVol -= AllocatedVol;
                        SlipRow.HVolume = SlipRow.HVolume + AllocatedVol;
                        if (SlipRow.HVolume == decimal.Zero)
                        {
                            SlipRow.Seiban = "";
                            SlipRow.BEda = 0;
                        }
                        if (HikiRow.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Owner.SqlHelper.MakePOrderEWStr(NextOriginalSlip.POrder, NextOriginalSlip.PEda, SlipRow.WCode, "") + " and " + Owner.SqlHelper.MakeIPOrderECodeStr(SlipRow.POrder, SlipRow.ProcessBranch, SlipRow.Code, "") + " order by (case when KVOL=" + Owner.SqlHelper.ParenthesizeNumber(ProjectRow.GetOldDcm("KVOL")) + " then 0 else 1 END)", false, default(bool?)))
                        {
                            decimal reduction = decimal.Zero;
                            Owner.SqlHelper.GetItemRc(HikiRow.Code, HikiRow.Bumo, ref ItemMemory, "", true);
                            do
                            {
                                reduction = Owner.UiMessages.Large(AllocatedVol, -HikiRow.KeyVolume);
                                if (Math.Abs(HikiRow.ActualQuantity) - Math.Abs(HikiRow.KeyVolume + reduction) > Owner.SystemSettings.Gosa)
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(43632) + "\r\n" + MessageTranslator.TransMsg(43633) + "\r\n"
                                        + MessageTranslator.TransMsg(2312) + ProjectRow.Seiban + MessageTranslator.TransMsg(2) + ProjectRow.JobBranch.ToString()
                                        + MessageTranslator.TransMsg(149) + ProjectRow.Name + " HID=" + HikiRow.HID.ToString() + " "
                                        + MessageTranslator.TransMsg(3227) + "=" + ProjectRow.KeyVolume.ToString() + " "
                                        + MessageTranslator.TransMsg(3248) + "=" + HikiRow.ActualQuantity.ToString());
                                }
                                HikiRow.KeyVolume = HikiRow.KeyVolume + reduction;
                                HikiRow.KeyVolumeOriginal = Owner.UiMessages.FuryouNasiVol(HikiRow.KeyVolume, ItemMemory.Furyou);
                                AllocatedVol -= reduction;
                                if (HikiRow.KeyVolume != decimal.Zero)
                                {
                                    AppGlobals.ProjTorikomiHikiModCount++;
                                }
                            } while (HikiRow.Next() && AllocatedVol < decimal.Zero);
                            HikiRow.Post(true, false, true);
                            DeletedCount = Owner.SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + Owner.SqlHelper.MakePOrderEWStr(NextOriginalSlip.POrder, NextOriginalSlip.PEda, SlipRow.WCode, "") + " and " + Owner.SqlHelper.MakeIPOrderECodeStr(SlipRow.POrder, SlipRow.ProcessBranch, SlipRow.Code, "") + " and KVOL=0");
                            if (DeletedCount > 0)
                            {
                                AppGlobals.ProjTorikomiHikiDelCount += DeletedCount;
                            }
                        }
                        // In the 8/82 rebalance case, mentRc is listed once RemainingVol is used
                        // up.
                        if (NeedsHvolRebalance && RemainingVol <= decimal.Zero && !Owner.projCalculator.MentRcJogaiList.Contains(mentRc))
                        {
                            Owner.projCalculator.MentRcJogaiList.Add(mentRc);
                        }
                    }

                    // With no next branch and a DoSeiban in fbs_SeibanSet, the seiban KVOL and the
                    // LnkP HVOL are set to the project KeyVolume, both for this slip's POrder and
                    // for POrder "Mihikiate".
                    if (ProjectRow.NextEda == 0 && TextExtensions.In(SlipRow.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        Owner.SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set KVOL=" + Owner.SqlHelper.ParenthesizeNumber(ProjectRow.KeyVolume) + Owner.SqlHelper.SetInputDate(false) + " where SEIBAN=" + Owner.SqlHelper.QuoteValue(ProjectRow.Seiban) + " and BEDA=" + ProjectRow.BEda.ToString());
                        Owner.SqlHelper.ExeSQL("update " + AppStartup.LnkPTbl + " set HVOL=" + Owner.SqlHelper.ParenthesizeNumber(ProjectRow.KeyVolume) + Owner.SqlHelper.SetInputDate(false) + " where ((" + Owner.SqlHelper.MakePOrderEStr(SlipPOrder, SlipEda, "") + ") or (" + Owner.SqlHelper.MakePOrderEStr("Mihikiate", 0, "") + ")) and " + Owner.SqlHelper.MakeSeibEStr(ProjectRow.Seiban, ProjectRow.BEda, ""));
                    }
                    // The change is counted against the snapshot before Update writes it, and
                    // KaijoReceFromSeib runs only afterwards.
                    Owner.projCalculator.CountHenkouSlipForProjTorikomi(OriginalSlip, SlipRow.All, false);
                    SlipRow.Update(false, "", false, true);
                    if (SkipSeibanRelease)
                    {
                        Owner.projCalculator.KaijoReceFromSeib(ProjectRow.Seiban, ProjectRow.BEda, false);
                    }
                }
                else
                {
                    // CurrentSlip starts as the edited row and is passed by ref to MentSlip and
                    // MentSeibAllPOrder, which can change it.
                    CurrentSlip = SlipRow.All;
                    if (SlipRow.KeyVolume == decimal.Zero)
                    {
                        if (TextExtensions.isNotNull(OriginalSlip.POrder))
                        {
                            // A zero-volume slip is closed through CloseShori, except for 8/82
                            // slips that have HAct rows. Those need the user's confirmation; then
                            // the slip is restored from the snapshot, its HVOL and seiban are
                            // cleared, it is written, and this POrder's Hiki rows are unlinked
                            // from the seiban.
                            if (TextExtensions.In(ProjectRow.PStatus, new int[] { 8, 82 }) && Owner.SqlHelper.GetInt("select count(*) from " + AppStartup.HActTbl + " where " + Owner.SqlHelper.MakePOrderEStr(OriginalSlip.POrder, OriginalSlip.PEda, "")) > 0)
                            {
                                if (!Owner.UiMessages.MsgDlg(MessageTranslator.TransMsg(55142) + "\r\n" + MessageTranslator.TransMsg(47143) + "\r\n" + MessageTranslator.TransMsg(55143) + "\r\n" + MessageTranslator.TransMsg(55144) + "\r\n\r\n" + Owner.SqlHelper.MakeCodePOrderEMsg(OriginalSlip.Code, OriginalSlip.POrder, OriginalSlip.PEda), (Icon)null))
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786) + "\r\n\r\n" + Owner.SqlHelper.MakeCodePOrderEMsg(OriginalSlip.Code, OriginalSlip.POrder, OriginalSlip.PEda));
                                }
                                SlipRow.KeyVolume = OriginalSlip.KVol;
                                SlipRow.KeyVolumeOriginal = OriginalSlip.KVol0;
                                SlipRow.POrder = OriginalSlip.POrder;
                                SlipRow.ProcessBranch = OriginalSlip.PEda;
                                SlipRow.Price = OriginalSlip.Price;
                                SlipRow.Tax = OriginalSlip.Tax;
                                SlipRow.DTime = OriginalSlip.DTime;
                                SlipRow.STime = OriginalSlip.STime;
                                SlipRow.HVolume = decimal.Zero;
                                SlipRow.ClearSeib();
                                CurrentSlip = SlipRow.All;
                                Owner.projCalculator.CountHenkouSlipForProjTorikomi(OriginalSlip, SlipRow.All, false);
                                SlipRow.Update(false, "", false, true);
                                Owner.SqlHelper.ExeSQL("update " + AppStartup.HikiTbl + " Set SEIBAN=" + Owner.SqlHelper.QuoteValue("") + ",BEDA=0" + Owner.SqlHelper.SetInputDate(false) + " where " + Owner.SqlHelper.MakePOrderEStr(SlipRow.POrder, SlipRow.ProcessBranch, ""));
                            }
                            else
                            {
                                Owner.closer.CloseShori(OriginalSlip, true, true, true, true, default(TSlipRc), false, false, false, false, false);
                            }
                        }
                    }
                    else
                    {
                        // A non-zero slip goes through MentSlip with the snapshot and CurrentSlip
                        // before the change is counted and written.
                        Owner.closer.MentSlip(SlipRow, null, OriginalSlip, ref CurrentSlip, ref Owner.itemMemoryRecord, TMentHost.Yes, true, false, false, false, true, true, false, false, true, true, null, false, false);
                        Owner.projCalculator.CountHenkouSlipForProjTorikomi(OriginalSlip, SlipRow.All, false);
                        SlipRow.Update(false, "", false, true);
                    }

                    // For seiban-linked slips, MentSeibAllPOrder refreshes MentSeibText and
                    // CurrentSlip. With no next branch, CurrentSlip.HVol and the seiban and LnkP
                    // rows take the project KeyVolume, and Put copies CurrentSlip back so the
                    // second Update stores it.
                    if (TextExtensions.In(SlipRow.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        MentSeibText = "";
                        Owner.projCalculator.MentSeibAllPOrder(OriginalSlip, CurrentSlip, null, ref MentSeibText, true, true, false, false, true, false);
                        if (ProjectRow.NextEda == 0)
                        {
                            CurrentSlip.HVol = ProjectRow.KeyVolume;
                            Owner.SqlHelper.ExeSQL("update " + AppStartup.SeibTbl + " set KVOL=" + Owner.SqlHelper.ParenthesizeNumber(ProjectRow.KeyVolume) + Owner.SqlHelper.SetInputDate(false) + " where SEIBAN=" + Owner.SqlHelper.QuoteValue(ProjectRow.Seiban) + " and BEDA=" + ProjectRow.BEda.ToString());
                            Owner.SqlHelper.ExeSQL("update " + AppStartup.LnkPTbl + " set HVOL=" + Owner.SqlHelper.ParenthesizeNumber(ProjectRow.KeyVolume) + Owner.SqlHelper.SetInputDate(false) + " where " + Owner.SqlHelper.MakePOrderEStr(SlipPOrder, SlipEda, "") + " and " + Owner.SqlHelper.MakeSeibEStr(ProjectRow.Seiban, ProjectRow.BEda, ""));
                        }
                        SlipRow.Put(CurrentSlip);
                        Owner.projCalculator.CountHenkouSlipForProjTorikomi(OriginalSlip, SlipRow.All, false);
                        SlipRow.Update(false, "", false, true);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Owner supplies SQL and calculator access, and Messages gathers one line per processed
        /// row. OnRowProcessed is invoked for every row without a null check, so it must be set
        /// before Process runs.
        /// </summary>
        private sealed class DeleteContext
        {
            public ProjectEditForm Owner;
            public string Messages;
            public Action<string, int, int> OnRowProcessed;

            public DeleteContext() { }

            /// <summary>
            /// Selects rows of seiban/bEda with the given NEXTEDA and RBAN 0 whose PSTATUS is in
            /// the first list, or in 77/772/88/882 with a positive KVOL. When nothing matches, only
            /// Free runs.
            /// </summary>
            internal void Process(string seiban, int bEda, int nextEda)
            {
                ProjectTable project = new ProjectTable();
                if (project.GetSQLw("select SEIBAN,BEDA,JEDA,RBAN,PSTATUS,JEDA,PORDER,PEDA,KVOL,CODE,INPUTDATE,INPUTUSER from " + AppStartup.ProjTbl + " where " + Owner.SqlHelper.MakeSeibEStr(seiban, bEda, "") + " and NEXTEDA=" + nextEda.ToString() + " and RBAN=0 and ((PSTATUS in (0,2,4,42,1,12,10,102,11,112,13,132,6,62,5,52,50,502,59,592)) or (PSTATUS in (77,772,88,882) and KVOL>0))"))
                {
                    do
                    {
                        // MentRBan runs on each row before its status or volume is changed.
                        Owner.projCalculator.MentRBan(project);
                        if (TextExtensions.In(project.PStatus, new int[] { 5, 52, 50, 502, 59, 592 }))
                        {
                            // Statuses 5/52/50/502/59/592 also set ISTATUS=9 on the Irai rows of
                            // the project's POrder.
                            Owner.SqlHelper.ExeSQL("update " + AppStartup.IraiTbl + " set ISTATUS=9" + Owner.SqlHelper.SetInputDate(false) + " where " + Owner.SqlHelper.MakePOrderEStr(project.POrder, project.ProcessBranch, ""));
                        }
                        // These statuses go straight to 88; every other status is mapped by
                        // NewDelePStatus, with projCalculator created first if it is still null.
                        if (TextExtensions.In(project.PStatus, new int[] { 0, 2, 4, 42, 5, 52, 50, 502, 59, 592 }))
                        {
                            project.PStatus = 88;
                            project.KeyVolume = decimal.Zero;
                        }
                        else
                        {
                            if (Owner.projCalculator == null)
                            {
                                Owner.projCalculator = new AllocationManager(Owner.SystemSettings);
                            }
                            project.PStatus = Owner.projCalculator.NewDelePStatus(project.PStatus);
                            project.KeyVolume = decimal.Zero;
                        }
                        // Each row adds one line of seiban, BEDA, JobBranch and code, so Messages
                        // grows across calls unless the caller resets it.
                        Messages = Messages + MessageTranslator.TransMsg(2277) + "=" + project.Seiban + ", " + MessageTranslator.TransMsg(12880) + "=" + project.BEda.ToString() + ", " + MessageTranslator.TransMsg(2278) + "=" + project.JobBranch.ToString() + ", " + MessageTranslator.TransMsg(1739) + "=" + project.Code + "\r\n";
                        OnRowProcessed(seiban, bEda, project.JobBranch);
                    } while (project.Next());
                    // Post writes all changed rows once after the loop, and Free releases the
                    // table whether or not rows were found.
                    project.Post(true, false, true);
                }
                project.Free();
            }
        }

        private struct PendingItem
        {
            public string Seiban;
            public int Eda;
            public int Ban;
        }

        private struct ProjectKey
        {
            public string Code;
            public string POrder;
            public string SeibanText;
            public string ItemName;
            public string Memo;
            public string Condition;
            public int Eda2;
            public int BEda;
            public int Status;
            public decimal Price;
        }
    }
}
