/*
 * Extends SlipProcessor with upkeep of a slip's allocation rows in AppStartup.HikiTbl.
 * MentHikiBySlip applies a slip's changes to those rows: quantity, planned and due dates, WCODE,
 * hand flag and BUMO. Quantity changes on seiban-linked rows are spread group by group first, then
 * each remaining row gets one SQL UPDATE plus a modification trace record. MentHikiByPrtsCls runs
 * inside a single ledger transaction with the memory-cache flags switched off, and calls
 * MentHikiSai for each unstarted slip that matches an entry in its list. MentHikiSai first
 * requires MentHikiOyaCheck and MentHikiKoCheck to pass, then deletes or scales the old rows,
 * regenerates them through MakeNewHiki and re-allocates any seibans it released.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix {
public partial class SlipProcessor {

/// 引当数の変更
public void MentHikiBySlip(string dPOrder, int dPEda, int dKBan, string OldWCode, string NewWCode, string JCode, int KoutHiki,
  string OldBumo, string NewBumo, decimal OldVol, decimal NewVol, string OldPDate, string NewPDate, string OldNDate, string NewNDate, bool DoMsg, int OldHand, int NewHand,
  int DoSeiban, int DoFukusuu, string dVendor, int dPickKu, bool IsPInpt = false, bool FromProjForProccesCount = false, bool FromPlanBunkatu = false,
  bool MentHikiOyaSeibanKoFMRP = true) {
  // calcHelper is created lazily and shared with MentHikiSai, so whichever method runs first
  // builds it.
  if (calcHelper == null) calcHelper = new AllocationManager(AppStartup.Network);

  // SET-clause fragments for quantity, PDATE, NDATE, WCODE and HAND; they are joined at the UPDATE
  // step below and reset only where their conditions are tested.
  string fModiSql, fModiSqlP, fModiSqlN, fModiSqlW, fModiSqlH;
  fModiSql = "";
  fModiSqlP = "";
  fModiSqlN = "";
  fModiSqlW = "";
  fModiSqlH = "";

  string fModiSql2;
  fModiSql2 = "";

  string fBumo, fNextBumo, fSyohinXml;
  fBumo = "";
  fNextBumo = "";
  fSyohinXml = "";

  // If nothing that affects allocation has changed, the method returns before any database access.
  if (OldVol == NewVol && OldPDate == NewPDate && OldNDate == NewNDate && OldWCode == NewWCode && OldHand == NewHand && OldBumo == NewBumo) {
    return;
  }

  // Moving from zero quantity is only pooled as a message and processing goes on; the ratio
  // scaling further down is skipped when OldVol is zero.
  if (OldVol != NewVol && OldVol == 0) {
    AppStartup.Err.Pool(MessageTranslator.TransMsg(13458));
  }

  HikiTable fHiki = new HikiTable();
  THikiRc fRc;
  fRc = new THikiRc();

  THikiRc fHRc;
  // The slip's HVOL decides how a plan-split call is handled: with HVOL zero the seiban block is
  // skipped and the plain ratio update at the quantity step is used instead.
  decimal wTJitu = Db.GetDcm("select HVOL from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(dPOrder, dPEda, dKBan));
  try {
    // Seiban rescaling applies only to the main branch (KBAN 0), and for plan-split calls only
    // when HVOL is positive.
    if (0 != DoSeiban && dKBan == 0 && (!FromPlanBunkatu || wTJitu > decimal.Zero)) {

      if (NewVol != OldVol && dKBan == 0) {
        HikiTable fSeib = new HikiTable();
        SlipTable fSlip = new SlipTable();

        string fViewCode = "";

        decimal fKVol, wSumKVol, wSaiKVol, wNewKeio;
        int fZairoCount;
        string fOrderBy;

        // wNewKeio is the new/old quantity ratio. Each code+WCODE group's difference is
        // sum*ratio-sum; for example, sum 10 with 5→4 gives 10*0.8-10 = -2.
        wNewKeio = Calendar.Waru1(NewVol, OldVol);
        wSumKVol = 0;
        wSaiKVol = 0;
        fZairoCount = 0;

        // The sort order fixes which seiban rows in a group take the difference first.
        if (Db.DBType == TDBType.OracleType) { 
          fOrderBy = " order by CODE,WCODE,SEIBAN desc,BEDA";
        } else {
          fOrderBy = " order by CODE,WCODE,SEIBAN,BEDA";
        }

        if (fSeib.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda) + fOrderBy)) {
          do {
            fHRc = fSeib.All;
            // Group totals and row count are read once, on the first row of each code+WCODE group.
            // Later rows in the group are skipped once the difference has been fully handed out.
            if (fViewCode != fSeib.Code + "+" + fSeib.WCode) {
              HikiTable fSeibS = new HikiTable();
              if (fSeibS.GetSQL("select sum(KVOL) as SUMKVOL,count(KVOL) as KENSUU from " + AppStartup.HikiTbl + " where " + Db.MakePOrderECodeStr(fSeib.POrder, fSeib.ProcessBranch, fSeib.Code) + " and WCODE=" + Db.MojiIns(fSeib.WCode))) {
                wSumKVol = fSeibS.GetDcm("SUMKVOL");
                fZairoCount = fSeibS.GetInt("KENSUU");
                wSaiKVol = (wSumKVol * wNewKeio) - wSumKVol;
              } else {
                wSumKVol = 0;
                fZairoCount = 0;
                wSaiKVol = 0;
              }
              fViewCode = fSeib.Code + "+" + fSeib.WCode;
            } else {
              if (wSaiKVol == decimal.Zero) {
                continue;
              }
            }
            // fZairoCount is the number of rows left in the group after this one.
            fZairoCount = fZairoCount - 1;
            // A reduction on DoSeiban 1 rows is taken from each row only up to that row's KVOL
            // while more rows remain. For example, with a difference of -5 and KVOL 3, this row
            // gets -3 and -2 carries on to the next row. The last row, or any increase, takes the
            // whole remainder.
            if (TextExtensions.In(fSeib.DoSeiban, new int[] { 1 }) && wSaiKVol < decimal.Zero && fZairoCount > 0) {
              if (fSeib.KeyVolume > System.Math.Abs(wSaiKVol)) {
                fKVol = wSaiKVol;
                wSaiKVol = decimal.Zero;
              } else {
                fKVol = - fSeib.KeyVolume;
                wSaiKVol = wSaiKVol - fKVol;
              }
            } else {
              fKVol = wSaiKVol;
              wSaiKVol = decimal.Zero;
            }
            // Rows in fbs_SeibanSet, or any row when MentHikiOyaSeibanKoFMRP is false, still use
            // up their share of the difference but are not written.
            if (!TextExtensions.In(fSeib.DoSeiban, AppGlobals.fbs_SeibanSet)) {
              if (MentHikiOyaSeibanKoFMRP) {
                // KVOL0 is computed before KVOL is changed, because the calculation needs the old
                // KVOL.
                fSeib.KeyVolumeOriginal = Db.CalcNewKVol0_forHiki(fSeib.KeyVolume, fSeib.KeyVolumeOriginal, fSeib.KeyVolume + fKVol);
                fSeib.KeyVolume = fSeib.KeyVolume + fKVol;
                // A row reduced to zero is deleted rather than posted.
                if (fSeib.KeyVolume == 0) {
                  fSeib.Delete();
                  if (FromProjForProccesCount) {
                    AppGlobals.ProjTorikomiHikiDelCount++;
                  }
                } else {
                  if (FromProjForProccesCount) {
                    calcHelper.CountHenkouHikiForProjTorikomi(fHRc, fSeib.All);
                  }
                  fSeib.Post();
                }
              }
            }
            // Once the group's rows are used up, any leftover at or above config.Gosa aborts with
            // the code and parent order in the message.
            if (fZairoCount <= 0 && System.Math.Abs(wSaiKVol) >= config.Gosa) {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(39759)+"\r\n"+MessageTranslator.TransMsg(32417)+Db.MakeCodePOrderEMsg(fSeib.Code, fSeib.iPOrder,
                fSeib.iEda));
            }
          } while (fSeib.Next());
        }
        // When quantity was the only change, the seiban pass is enough and the per-row pass below
        // is not run.
        if (OldPDate == NewPDate && OldNDate == NewNDate && OldWCode == NewWCode && OldHand == NewHand && OldBumo == NewBumo) {
          return;
        }
      }
    }
    // On a reduction to a nonzero quantity, picking is checked if any rireki-ko code has more
    // picked than its scaled KVOL. For example, KVOL 10 with PICKVOL 7 and 10→5 gives 7 > 5.
    if (OldVol > NewVol && OldVol != decimal.Zero && NewVol > decimal.Zero && dKBan == 0 && 0 < Db.GetInt("select count(CODE) from (select distinct CODE from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda) + " and PICKVOL>0 and DORIREKIKO=1 group by PORDER,PEDA,CODE having sum(PICKVOL)>sum(KVOL)*" + Db.KakkoF(NewVol / OldVol) + ") h ")) {
      CheckPickPActByHikiKVolMinus(dPOrder, dPEda);
    } else if (OldVol > NewVol && OldVol != decimal.Zero && NewVol == decimal.Zero && dKBan == 0) {
      if (fHiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda) + " and PICKVOL>0")) {
        while (true) {
          fRc = fHiki.All;
          CheckDelPickByDelHiki(fRc);
          if (!fHiki.Next()) {
            break;
          }
        }
      }
    }
    fModiSql2 = "";
    // For a branch slip, only rows still on the old WCODE are changed.
    if (dKBan > 0) {
      fModiSql2 = " and WCODE=" + Db.MojiIns(OldWCode);
    }
    if (fHiki.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Db.MakePOrderEStr(dPOrder, dPEda) + fModiSql2)) {
      do {
        fRc = fHiki.All;
        // A WCODE change on a row with actual quantity is pooled as a message, but the row is
        // still updated.
        if (OldWCode != NewWCode) {
          if (fHiki.ActualQuantity > 0) {
            AppStartup.Err.Pool(MessageTranslator.TransMsg(31488));
          }
          fModiSqlW = "WCODE=" + Db.MojiIns(NewWCode);
        }
        // Quantity, dates, hand and BUMO are handled only for KBAN 0; branch slips change only
        // WCODE.
        if (dKBan == 0) {
          // A new quantity of zero deletes every row; continue jumps to the while condition, so
          // the loop moves to the next row.
          if (NewVol == decimal.Zero) {
            fHiki.Delete();
            if (FromProjForProccesCount) {
              AppGlobals.ProjTorikomiHikiDelCount++;
            }
            continue;
          }
          fModiSql = "";
          // && binds tighter here, so this means DoSeiban==0 or (plan split with zero HVOL). Other
          // rows were already rescaled by the seiban pass.
          if (DoSeiban == 0 || FromPlanBunkatu && wTJitu == 0) {

            if (OldVol != NewVol && OldVol != decimal.Zero) {
              // KVOL and KVOL0 are scaled in SQL; for example, 100→50 multiplies both by 0.5.
              fModiSql = " KVOL=KVOL*" + Db.KakkoF(NewVol / OldVol) + ",KVOL0=KVOL0*" + Db.KakkoF(NewVol / OldVol);

            }
          }
          // Each row's own PDATE is shifted by the slip's date move using IdouDate against
          // NewBumo. The shift is skipped for IsPInpt calls on fb_SeibanSet slips.
          if (!IsPInpt || TextExtensions.NotIn(DoSeiban, AppGlobals.fb_SeibanSet)) {
            if (OldPDate != NewPDate) {
              fModiSqlP = "PDATE=" + Db.MojiIns(Calendar.IdouDate(OldPDate, NewPDate, fRc.PDate, NewBumo, 1));
            } else {
              fModiSqlP = "";
            }
          } else {
            fModiSqlP = "";
          }
          if (OldNDate != NewNDate) {
            fModiSqlN = "NDATE=" + Db.MojiIns(NewNDate);
            // If the slip has no PDATE before or after, the row's PDATE follows the NDATE shift
            // instead.
            if (TextExtensions.isNull(OldPDate) && TextExtensions.isNull(NewPDate)) {
              fModiSqlN = fModiSqlN + ",PDATE=" + Db.MojiIns(Calendar.IdouDate(OldNDate, NewNDate, fHiki.PDate, NewBumo, 1));
            }
          } else {
            fModiSqlN = "";
          }
          // fHand carries the new hand flag into GetHikiHokan when BUMO also changes.
          if (OldHand != NewHand) {
            if (fHiki.ActualQuantity > 0) {
              AppStartup.Err.Pool(MessageTranslator.TransMsg(31489));

            }
            int fHand;
            if (NewHand == 1) { // 手配品
              fModiSqlH = "HAND=1";
              fHand = 1;
            } else {
              fModiSqlH = "HAND=0";
              fHand = 0;
            }
            // BUMO is written only when the helper returns a value, while HOKAN is always
            // recomputed.
            if (OldBumo != NewBumo) {
              Db.GetHikiBumoHokan(fRc.Code, DoFukusuu, NewBumo, out fBumo, out fNextBumo);
              if (TextExtensions.isNotNull(fBumo)) {
                fBumo = "BUMO=" + Db.MojiIns(fBumo);
              }
              fNextBumo = "HOKAN=" + Db.MojiIns(Db.GetHikiHokan(fRc.Code, fRc.Bumo, fNextBumo, fRc.OyaCode, NewBumo, fRc.DoFukusuu, fHand, dVendor, dPickKu));
            }
          } else {
            // Without a hand change, a BUMO change touches only rows whose DoFukusuu is in
            // NextBumoSet, and it also writes NEXTBUMO.
            if (OldBumo != NewBumo && TextExtensions.In(fRc.DoFukusuu, AppGlobals.NextBumoSet)) {
              Db.GetHikiBumoHokan(fRc.Code, fRc.DoFukusuu, NewBumo, out fBumo, out fNextBumo);
              fBumo = "BUMO=" + Db.MojiIns(fBumo);
              fNextBumo = "HOKAN=" + Db.MojiIns(fNextBumo);
              fSyohinXml = "NEXTBUMO=" + Db.MojiIns(NewBumo);
            }
          }
        }
        string fModiSql3;
        // The fragments are joined with commas in a fixed order; a leading comma is stripped.
        fModiSql3 = Calendar.BetweenAddStr(",", Calendar.BetweenAddStr(",", Calendar.BetweenAddStr(",", Calendar.BetweenAddStr(",", Calendar.BetweenAddStr(",", Calendar.BetweenAddStr(",", Calendar.BetweenAddStr(",", fModiSql, fModiSqlP), fModiSqlN), fModiSqlW), fModiSqlH), fBumo), fNextBumo), fSyohinXml);
        if (fModiSql3.StartsWith(",")) {
          fModiSql3 = Calendar.RemoveStart(fModiSql3, 1);
        }
        // An empty SET clause ends the whole method at this row, so any later rows are not
        // visited.
        if (TextExtensions.isNull(fModiSql3)) {
          return;
        }

        // Each row is updated by its HID together with the input-date columns.
        int fUpdCount = Db.ExeSQL("update " + AppStartup.HikiTbl + " set " + fModiSql3 + Db.SetInputDate(false) +
          " where HID=" + fRc.HID.ToString());
        if (FromProjForProccesCount) {
          AppGlobals.ProjTorikomiHikiModCount++;
        }
        var fHikiNew = new HikiTable();
        // The row is reread after the update so the modification trace records the stored values.
        if (fHikiNew.GetSQL("select * from " + AppStartup.HikiTbl + " where HID= "+fRc.HID.ToString())) {
          fHikiNew.WriteATrn(AppStartup.HikiTbl, TDMode.Modi);
        }
        // An update that matches no row is pooled as a message rather than stopping the loop.
        if (fUpdCount <= 0) {
          AppStartup.Err.Pool(MessageTranslator.TransMsg(12463));
        }
      } while (fHiki.Next());
    }
    // Pooled messages are handed back only after all rows are processed; the finally block frees
    // fHiki even if Exit or an exception occurs.
    AppStartup.Err.Return();
  } finally {
    fHiki.Free();
  }
} // CmOBMqu_MentHikiBySlip

/// <summary>
/// Re-allocates every unstarted main-branch slip affected by parts-master changes, all in one
/// ledger transaction.
/// </summary>
public void MentHikiByPrtsCls(List<AllocationLine> MentList) {
  string fSqlCode, fSqlBumo, fSqlOpt, fSql;
  fSqlCode = "";
  fSqlBumo = "";
  fSqlOpt = "";
  fSql = "";
  AppStartup.Log.Write(0, MessageTranslator.TransMsg(19943), true);
  SlipTable wSlip = new SlipTable();
  var wSeib = new ItemTable();

  new SlipProcessor(AppStartup.Network);

  // The memory-cache flags are saved, switched off while processing, and restored in finally even
  // after a rollback.
  bool wEnvMPrts = true;
  bool wEnvMItem = true;
  bool wEnvMSect = true;
  bool wEnvMChng = true;

  if (calcHelper == null) {
    calcHelper = new AllocationManager(AppStartup.Network);
  }



  try {

    // Any exception rolls back the whole list through RBTransErr and is not rethrown.
    AppStartup.LedgerDb.BeginTrans(MessageTranslator.TransMsg(29790), true);
    wEnvMPrts = AppGlobals.GottenMemoryPrts;
    wEnvMItem = AppGlobals.GottenMemoryItem;
    wEnvMSect = AppGlobals.GottenMemorySect;
    wEnvMChng = AppGlobals.GottenMemoryChng;
    AppGlobals.GottenMemoryPrts = false;
    AppGlobals.GottenMemoryItem = false;
    AppGlobals.GottenMemorySect = false;
    AppGlobals.GottenMemoryChng = false;
    AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(19944), MentList.Count, "", true, false);
    // The loop runs backwards so that RemoveAt(i) never shifts entries not yet visited. Every
    // entry is removed, including skipped ones, so the list is empty after a full run.
    for (int i = MentList.Count - 1; i >= 0; i--) {
      AppStartup.Counter.Count();
      AllocationLine rDestRc = MentList[i];
      // Only entries with Teki set and both Code and KCode present select slips.
      if (rDestRc.Teki && TextExtensions.isNotNull(rDestRc.Code) && TextExtensions.isNotNull(rDestRc.KCode)) {
        // New uses the new code and Modi uses both codes when they differ; every other mode uses
        // the original code.
        switch (rDestRc.Mode) {
          case THenkouMode.New:
            fSqlCode = " s.CODE=" + AppStartup.LedgerDb.MojiIns(rDestRc.Code);
            break;
          case THenkouMode.Modi:
            if (rDestRc.Code == rDestRc.OrgCode) {
              fSqlCode = " s.CODE=" + AppStartup.LedgerDb.MojiIns(rDestRc.Code);
            } else {
              fSqlCode = "(s.CODE=" + AppStartup.LedgerDb.MojiIns(rDestRc.Code) + " or s.CODE=" + Db.MojiIns(rDestRc.OrgCode) + ")";
            }
            break;
          default:
            fSqlCode = " s.CODE=" + AppStartup.LedgerDb.MojiIns(rDestRc.OrgCode);
            break;
        }
        // BUMO and OPT narrow the search only when they are unchanged and specific.
        if (rDestRc.Bumo == rDestRc.OrgBumo && TextExtensions.isNotDefaultAllBumo(rDestRc.Bumo)) {
          fSqlBumo = " and s.BUMO=" + AppStartup.LedgerDb.MojiIns(rDestRc.Bumo);
        } else {
          fSqlBumo = "";
        }
        if (rDestRc.Opt == rDestRc.OrgOpt && TextExtensions.isNotNull(rDestRc.Opt)) {
          fSqlOpt = " and s.OPT=" + AppStartup.LedgerDb.MojiIns(rDestRc.Opt);
        } else {
          fSqlOpt = "";
        }

        // Only main-branch slips with no actual quantity and a positive KVOL are re-allocated.
        fSql = "Select distinct s.* from " + AppStartup.SlipTbl + " s left join " + AppStartup.HikiTbl + " h"
          + " on s.PORDER=h.PORDER and s.PEDA=h.PEDA and h.PICKVOL=0 and " + AppStartup.LedgerDb.NullFunc0("h.TJITU") + "=0 where " + fSqlCode
          + fSqlBumo + fSqlOpt + " and s.KBAN=0 and s.TJITU=0 and s.KVOL >0 ";
        if (wSlip.GetSQL(fSql)) {
          while (true) {
            // FromMPrts makes check failures log and skip the slip rather than exit.
            MentHikiSai(wSlip, TMentHikiFromType.FromMPrts);
            if (!wSlip.Next()) {
              break;
            }
          }
        }
      }
      MentList.RemoveAt(i);
    }
    AppStartup.Counter.Max();
    AppStartup.LedgerDb.EndTrans(MessageTranslator.TransMsg(29790));
  } catch (Exception e) {
    AppStartup.LedgerDb.RBTransErr(MessageTranslator.TransMsg(29790), e);
  } finally {
    AppGlobals.GottenMemoryPrts = wEnvMPrts;
    AppGlobals.GottenMemoryItem = wEnvMItem;
    AppGlobals.GottenMemorySect = wEnvMSect;
    AppGlobals.GottenMemoryChng = wEnvMChng;

    wSlip.Free();
    wSeib.Free();
    AppStartup.Counter.StopAbs();
  }
}

/// <summary>
/// Refuses a parent slip whose seiban type or link is not allowed by configuration, or whose item
/// is project-only. When it passes, OyaItemRc is filled for the caller.
/// </summary>
public bool MentHikiOyaCheck(SlipTable SlipData /*IN*/, ref TItemMemoryRc OyaItemRc, TMentHikiFromType From) {
  string wReason = "";
  string fLog = MessageTranslator.TransMsg(7594)+SlipData.POrder+" "+MessageTranslator.TransMsg(56)+SlipData.ProcessBranch+MessageTranslator.TransMsg(118)+SlipData.Code;
  // Each refusal logs and returns false for FromEnvReCalc and FromMPrts callers; other callers get
  // Err.Exit.
  if (TextExtensions.In(SlipData.DoSeiban, AppGlobals.bs_SeibanSet) && !config.CanRemakeHikiOnSeiban24) {
    wReason = AppStartup.Ui.MakeSetteiMsg("",AppStartup.Pipeline.CanRemakeHikiOnSeiban24,false,true) + MessageTranslator.TransMsg(38185);
    if (TextExtensions.In(From, TMentHikiFromType.FromEnvReCalc, TMentHikiFromType.FromMPrts)) {
      AppStartup.Err.Log(wReason, fLog);
      return false;
    } else {
      AppStartup.Err.Exit(wReason, fLog);
    }
  }
  if (SlipData.LinkSlip != 0 && !config.CanRemakeHikiOnLinkSlip) {
    wReason = AppStartup.Ui.MakeSetteiMsg("", AppStartup.Pipeline.CanRemakeHikiOnLinkSlip, false, true) + MessageTranslator.TransMsg(38185);
    if (TextExtensions.In(From, TMentHikiFromType.FromEnvReCalc, TMentHikiFromType.FromMPrts)) {
      AppStartup.Err.Log(wReason, fLog);
      return false;
    } else {
      AppStartup.Err.Exit(wReason, fLog);
    }
  }
  //品目情報
  Db.GetItemRc(SlipData.Code, "", ref OyaItemRc, "", true);

  // ProjOnly values 1 and 3 are the complement of the values FuncWriteSeikProjOnly accepts.
  if (TextExtensions.In(OyaItemRc.ProjOnly, new int[] { 1, 3 })) { //プロジェクト専用品目
    wReason = MessageTranslator.TransMsg(26080);
    if (TextExtensions.In(From, TMentHikiFromType.FromEnvReCalc, TMentHikiFromType.FromMPrts)) {
      AppStartup.Err.Log(wReason, fLog);
      return false;
    } else {
      AppStartup.Err.Exit(wReason, fLog);
    }
  }
  return true;
}

/// <summary>
/// Refuses re-allocation if child rows, excluding those with PSUMI 'Q', already carry actual
/// quantity or picks that cannot be rebuilt.
/// </summary>
public bool MentHikiKoCheck(SlipTable SlipData /*IN*/, TMentHikiFromType From) {

  string wReason = "";
  string fLog = MessageTranslator.TransMsg(7594)+SlipData.POrder+" "+MessageTranslator.TransMsg(56)+SlipData.ProcessBranch+MessageTranslator.TransMsg(118)+SlipData.Code;



  if (0 < AppStartup.LedgerDb.GetInt("Select count(HID) from " + AppStartup.HikiTbl + " where " + AppStartup.LedgerDb.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch) +
       " and TJITU>0 and "+Db.NotEqOrNull("PSUMI",Db.MojiIns("Q")))
    ) {
    wReason = MessageTranslator.TransMsg(37514);
    if (TextExtensions.In(From, TMentHikiFromType.FromEnvReCalc, TMentHikiFromType.FromMPrts)) {
      AppStartup.Err.Log(wReason, fLog);
      return false;
    } else {
      AppStartup.Err.Exit(wReason, fLog);
    }
  }
  // Picked rows on DOSEIBAN 1, 2 or 4, or on rireki-ko rows, block re-allocation even when
  // remaking after picking is enabled.
  string fPickSql = "Select count(HID) from " + AppStartup.HikiTbl +
       " where " + AppStartup.LedgerDb.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch) +
       " and PICKVOL>0 and (DOSEIBAN in(1,2,4)  or DORIREKIKO=1) and "+Db.NotEqOrNull("PSUMI",Db.MojiIns("Q"));


  if (0 < AppStartup.LedgerDb.GetInt(fPickSql)) {
    wReason = MessageTranslator.TransMsg(37941);
    if (TextExtensions.In(From, TMentHikiFromType.FromEnvReCalc, TMentHikiFromType.FromMPrts)) {
      AppStartup.Err.Log(wReason, fLog);
      return false;
    } else {
      AppStartup.Err.Exit(wReason, fLog);
    }
  }
  // Any other picked row blocks re-allocation only when CanRemakeHiki_ifPickSumi is off.
  if (!AppStartup.Network.CanRemakeHiki_ifPickSumi && 0 < AppStartup.LedgerDb.GetInt("Select count(HID) from " + AppStartup.HikiTbl +
                 " where " + AppStartup.LedgerDb.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch) + 
                 " and PICKVOL>0  and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q")))) {
    wReason = MessageTranslator.TransMsg(25702)+"\r\n"+ AppStartup.Ui.MakeSetteiMsg(MessageTranslator.TransMsg(37942),AppStartup.Pipeline.CanRemakeHiki_ifPickSumi,true,true);
    if (TextExtensions.In(From, TMentHikiFromType.FromEnvReCalc, TMentHikiFromType.FromMPrts)) {
      AppStartup.Err.Log(wReason, fLog);
      return false;
    } else {
      AppStartup.Err.Exit(wReason, fLog);
    }
  }
  return true;
}

#region 引当を再登録する
/*        MentHikiSai  伝票に関係する引当を再登録する。
      概要    伝票指図データが更新された際に、それに関連する子及び工番の明細を
              再登録する。

      戻り値  True=処理成功, False=処理失敗
          IN  SlipData : SlipTable : 伝票データ(再引当する)
        */
public bool MentHikiSai(SlipTable SlipData, TMentHikiFromType From) {


  // Both checks must pass before anything is locked or changed. The item record filled by the
  // first check is used by MakeNewHiki.
  TItemMemoryRc OyaItemRc;
  OyaItemRc = new TItemMemoryRc();
  if (!MentHikiOyaCheck(SlipData, ref OyaItemRc, From)) {
    return false;
  }
  if (!MentHikiKoCheck(SlipData, From)) {
    return false;
  }

  string fOpt, fRireki, fPSumi;
  fOpt = "";
  fRireki = "";
  fPSumi = "";

  List<TSeibRc> listSeib = new List<TSeibRc>();

  // The code and order are locked before the rows are deleted or updated.
  AppStartup.LedgerDb.LockWithHiki(SlipData.Code, SlipData.POrder, SlipData.ProcessBranch);



  SlipProcessor fHiki;
  TSlipRc aSRc;
  // With DoRemakeHikiKoSeiban1 set, DOSEIBAN 1 rows with an IPORDER are released, and their seiban
  // keys are collected for re-allocation at the end. Without it, DOSEIBAN 1 rows are kept out of
  // the delete.
  if (AppStartup.Network.DoRemakeHikiKoSeiban1) {
    if (calcHelper == null) {
      calcHelper = new AllocationManager(AppStartup.Network);
    }
    HikiTable fWPCur = new HikiTable();
    if (fWPCur.GetSQL("select * from " + AppStartup.HikiTbl +
        " where " + Db.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch) + 
        " and DOSEIBAN=1 " + " and " + AppStartup.LedgerDb.IsNotNull("IPORDER",false) + "" +
        " and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q")))) {
      while (true) {
        TSeibRc fListRc;
        fListRc = new TSeibRc();
        fListRc.Code = fWPCur.Code;
        fListRc.Seiban = fWPCur.Seiban;
        fListRc.BEda = fWPCur.BEda;
        if (!listSeib.Contains(fListRc)) {
          listSeib.Add(fListRc);
        }
        calcHelper.KaijyoHikiateByPOrder(fWPCur.iPOrder, fWPCur.iEda, AllocationManager.TKaijyoMode.Full2, fWPCur.KeyVolume, "", 0, fWPCur.ActualQuantity, 0);
        if (!fWPCur.Next()) {
          break;
        }
      }
    }
  } else {
    fOpt = " and DOSEIBAN<>1";
  }

  // For DoRirekiOya 2, only rows with DORIREKIKO 0 or 2 are deleted.
  if (SlipData.DoRirekiOya == 2) {
    fRireki = " and DORIREKIKO in(0,2) ";
  }
  // Picked rows are kept when remaking after picking is disabled.
  if (!AppStartup.Network.CanRemakeHiki_ifPickSumi) {
    fPSumi = " and PICKVOL=0";
  }

  // With no actual quantity, the old rows (except DOSEIBAN 2 and PSUMI 'Q') are deleted. Otherwise
  // TJITU is set in proportion, for example actual 30 of KVOL 100 gives TJITU = KVOL*0.3.
  if (SlipData.ActualQuantity == 0) {
    string fSql = Db.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch) +
     " and DOSEIBAN<>2 " + fOpt + fRireki + fPSumi +
     " and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q"));
    // Stock-adjustment bookkeeping runs with the same filter before the delete, so it still sees
    // the rows.
    if (AppStartup.Opt.Singouki && TextExtensions.isNotNull(SlipData.BDate)) {
      Db.MentChakushuZaik_on_HikiDelete(fSql);
    }
    AppStartup.LedgerDb.ExeSQL("delete from " + AppStartup.HikiTbl +
       " where " + fSql);
  } else {
    AppStartup.LedgerDb.ExeSQL("update " + AppStartup.HikiTbl +
    " set TJITU=KVOL*" + AppStartup.LedgerDb.KakkoF( SlipData.ActualQuantity / SlipData.KeyVolume) + AppStartup.LedgerDb.SetInputDate(false) + 
    " where " + AppStartup.LedgerDb.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch) + " and " + Db.NotEqOrNull("PSUMI", Db.MojiIns("Q"))
    );
  }
  fHiki = new SlipProcessor(AppStartup.Network);
  aSRc = SlipData.All;
  // For a batch slip, rows are regenerated from the branch-0 slip record.
  if (SlipData.BatchNumber != 0) {
    SlipTable fSlipR = new SlipTable();
    fSlipR.GetSQL(
      " select * from " + AppStartup.SlipTbl +
      " where " + Db.MakePOrderEKStr(SlipData.POrder, SlipData.ProcessBranch, 0));
    aSRc = fSlipR.All;
  }
  // A new SlipProcessor builds the rows and then sets their WCODE; Singouki or Pull runs a second
  // pass with mode 3.
  fHiki.MakeNewHiki(aSRc, OyaItemRc, aSRc.Note, MessageTranslator.TransMsg(29243), ref aSRc.Rev, 0, false, true, 0, true, true, null, 0);
  fHiki.SetHikiWCode(aSRc, OyaItemRc);
  if (AppStartup.Opt.Singouki || AppStartup.Opt.Pull) {
    fHiki.MakeNewHiki(aSRc, OyaItemRc, aSRc.Note, MessageTranslator.TransMsg(29243), ref aSRc.Rev, 3, false, true, 0, true, true, null, 0);
    fHiki.SetHikiWCode(aSRc, OyaItemRc);
  }
  // Each seiban released earlier is re-allocated with HikiateAll.
  if (listSeib.Count > 0) {
    var fSeibData = new SeibanTable();
    foreach (TSeibRc fListRc in listSeib) {
      if (fSeibData.GetSQL("select * from " + AppStartup.SeibTbl +
          " where " + Db.MakeSeibEStr(fListRc.Seiban, fListRc.BEda))) {
        calcHelper.HikiateAll(fSeibData, null, true, false, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, false);
      }
    }
  }
  return true;
} // CmOBMqu_MentHikiSai
#endregion

/// <summary>
/// Returns true when WriteSeikProjOnly is configured; otherwise returns true only for ProjOnly 0 or
/// 2.
/// </summary>
public bool FuncWriteSeikProjOnly(int ProjOnly) {
  bool result = true;
  if (config.WriteSeikProjOnly) {
    return result;
  }
  result = TextExtensions.In(ProjOnly, new int[] { 0, 2 });
  return result;
}

/// <summary>
/// Builds one TSeikRc and inserts it. Hokan is kept only for multi-allocation types, and
/// seiban-allocated rows get SKaku and SDKaku set to Maxb.
/// </summary>
public void InsertSeik(SeikTable SeikData, string dCode, string dBumo, string dNextBumo, string dHokan, int dSKubu, int dDoFukusuu, int dDoSeiban) {
  TSeikRc rc = new TSeikRc(0);
  rc.Code = dCode;
  rc.Bumo = dBumo;
  rc.NextBumo = dNextBumo;
  rc.SKubu = dSKubu;
  if (TextExtensions.In(dDoFukusuu, AppGlobals.MultiHikiSet)) {
    rc.Hokan = dHokan;
  }
  //工番引当
  if (TextExtensions.In(dDoSeiban, AppGlobals.bs_SeibanSet)) {
    rc.SKaku = AppGlobals.Maxb;
    rc.SDKaku = AppGlobals.Maxb;
  }
  SeikData.Insert(rc);
}

} // class SlipProcessor
}
