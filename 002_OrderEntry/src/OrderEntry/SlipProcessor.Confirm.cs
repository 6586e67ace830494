/*
 * Confirms pending order records into slips. After a run of precondition checks, it walks the
 * pending rows in EMA, DID order. By each row's EMA code it deletes the row, merges it into the
 * matching existing slip and that slip's allocation rows, or copies it as a new slip. A
 * DenpValidator instance holds the readers, current records and counters, and the delegates bound
 * to it (Validate, ApplySeibanDkaku, CopyDenpToSlip, FreeResources) share them with the loop. A
 * static flag keeps a second confirmation from starting while one runs, and the finally block
 * clears it, stops the progress counter and sets the UI status from validator.Ok.
 */
using AlneNix;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
  public partial class SlipProcessor
  {
    /// <summary>
    /// Returns true only after the whole pending set was walked, and every abort returns false.
    /// Tday is normalised and used to find the calendar start. WhereSQL narrows only the
    /// unchecked-record count, and SeibanOnly narrows which pending rows are walked.
    /// </summary>
    public bool DenpKakutei(string Tday, string WhereSQL, bool SeibanOnly, bool FromETeik = false)
    {
      // The delegates bound below are methods of this same validator, so the readers and records
      // assigned here are shared between them and the main loop.
      SlipProcessor.DenpValidator validator = new SlipProcessor.DenpValidator();
      validator.Owner = this;
      int copiedCount = 0;
      validator.Reader = new DenpyoTable();
      validator.Source = new TDenpRc();
      validator.HikiRows = new HikiTable();
      validator.SlipWriter = new SlipTable();
      validator.Slip = new TSlipRc();
      validator.HikiReader = new HikiTable();
      validator.TempReader = new SlipTable();
      validator.Quantity = 0;
      validator.Count2 = 0;
      validator.Fixed = false;
      validator.CheckCode = MessageTranslator.TransMsg(38924);
      Func<bool> validate = new Func<bool>(validator.Validate);
      Action applySeibanDkaku = new Action(validator.ApplySeibanDkaku);
      Action freeResources = new Action(validator.FreeResources);
      // The resolver delegate is built once and cached in a static field, so later runs reuse the
      // same bound method of the shared EmaRules instance.
      validator.EmaResolver = SlipProcessor.EmaRules.EmaResolver ?? (SlipProcessor.EmaRules.EmaResolver = new Func<int, string, string, int>(SlipProcessor.EmaRules.Instance.ResolveEma));
      Func<int> copyDenpToSlip = new Func<int>(validator.CopyDenpToSlip);
      bool found;
      // A call made while a confirmation is running shows a message and returns false before the
      // try block, so it leaves the running call's flag untouched.
      if (SlipProcessor.NowIamDoingKakutei)
      {
        bool? nullable = new bool?();
        this.Ui.MsgS(MessageTranslator.TransMsg(29925), (Icon) null, nullable);
        return false;
      }
      SlipProcessor.NowIamDoingKakutei = true;
      AppStartup.Log.Write(0, MessageTranslator.TransMsg(29928), true);
      // Ok picks the final status in the finally block. It is still true during the cancel-record
      // check, so that abort ends with a reset status; from the next step on it is false until the
      // run completes.
      validator.Ok = true;
      validator.Count2 = 0;
      validator.ChangeRecord = new CodeChangeRecord();
      Tday = this.Ui.SetYMD19S(Tday);
      this.Ui.DoingSet(AppGlobals.DoingType.dtMakeSlip, false);
      try
      {
        // When this setting is on, any pending row with a PSUMI value and EMA -1 blocks the whole
        // run. Each such row is listed with its code, bumo, part of NDATE, CVOL and CVOL plus the
        // absolute KVOL: CVOL 10 with KVOL -4 shows 10 and 14.
        if (this.settings.CannotKakuteiIfCancelDenpFound)
        {
          string cancelList = "";
          DenpyoTable cancelDenp = new DenpyoTable();
          int cancelCount;
          if (cancelDenp.GetSQL("Select CODE,BUMO,CVOL,KVOL,NDATE from " + AppStartup.DenpTbl + " where " + this.Database.IsNotNull("PSUMI", false) + " and EMA=-1 order by CODE", false))
          {
            cancelCount = 0;
            do
            {
              ++cancelCount;
              cancelList = this.Database.PlusComma(cancelList) + "\r\n" + MessageTranslator.TransMsg(36939) + cancelDenp.Code + MessageTranslator.TransMsg(145) + cancelDenp.Bumo + MessageTranslator.TransMsg(112) + TextExtensions.Substr(cancelDenp.NDate, 2, 6) + MessageTranslator.TransMsg(36940) + cancelDenp.CaseVolume.ToString() + MessageTranslator.TransMsg(36941) + (cancelDenp.CaseVolume + Math.Abs(cancelDenp.KeyVolume)).ToString();
            }
            while (cancelDenp.Next());
            bool? nullable = new bool?(true);
            this.Ui.MsgS(MessageTranslator.TransMsg(29926) + "\r\n" + MessageTranslator.TransMsg(29927) + "\r\n\r\n" + MessageTranslator.TransMsg(11950) + cancelCount.ToString() + MessageTranslator.TransMsg(385) + cancelList, (Icon) null, nullable);
            return false;
          }
        }
        validator.Ok = false;
        // DoingCancel returning true stops the run with Ok false, so the finally block records an
        // error status.
        if (this.Ui.DoingCancel(AppGlobals.DoingAllForMakeSlip, AppGlobals.DoingType.dtMakeSlip, false, false))
          return false;
        this.Database.UsedRecs(AppStartup.DenpTbl);
        // Outside the read mode, when the DID query returns false, the user is asked whether to go
        // on, and declining aborts.
        if (!AppGlobals.TeikeiReadMode && !validator.Reader.GetSQLw("select DID from " + AppStartup.DenpTbl) && !this.Ui.MsgDlg(MessageTranslator.TransMsg(29929), (Icon) null))
          return false;
        // Quantity holds the calendar position found for Tday, and without a match the run stops.
        validator.Quantity = this.Ui.CaleFindStart(Tday, 2, out found);
        if (!found)
        {
          validator.Ok = false;
          return false;
        }
        AppStartup.Counter.Start(MessageTranslator.TransMsg(29930), 13, "", true);
        // Trim is called on WhereSQL unconditionally, so a null WhereSQL throws here. A non-empty
        // filter is wrapped by SetKakko before AndPlus joins it to the count query.
        if (TextExtensions.isNotNull(WhereSQL.Trim()))
          WhereSQL = this.Database.SetKakko(WhereSQL);
        // Counts pending rows, joined to their Seik and item rows, that still have SKUBU=0 and
        // SDKAKU=0 with EMA -1, 0 or 1. Any such row stops the run with a message before the loop
        // writes anything.
        int uncheckedCount = this.Database.GetInt("Select Count(DID) from " + AppStartup.DenpTbl + " d," + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i where SKUBU=0 and SDKAKU=0 and d.DOSEIBAN in(0,1)  and EMA in (-1,0,1)  and d.CODE=s.CODE and d.BUMO=s.BUMO and d.NEXTBUMO=s.NEXTBUMO and d.CODE=i.CODE and d.BUMO=i.BUMO and HAND=0 and NOKANRI in(0,2)" + this.Database.AndPlus(WhereSQL));
        if (uncheckedCount > 0)
        {
          bool? nullable = new bool?();
          this.Ui.MsgS(MessageTranslator.TransMsg(47024) + "\r\n" + MessageTranslator.TransMsg(47025) + "\r\n" + MessageTranslator.TransMsg(47026), (Icon) null, nullable);
          validator.Ok = false;
          return false;
        }
        // On a validation failure, ErrF.Return(null) is called and the run aborts with an error
        // status.
        if (!validate())
        {
          validator.Ok = false;
          SharedState.ErrF.Return(null);
          return false;
        }
        AppStartup.Log.Write(0, MessageTranslator.TransMsg(11509), true);
        if (!this.AddOrderCount())
        {
          validator.Ok = false;
          return false;
        }
        AppStartup.Counter.Count();
        // The always-false 1=2 condition opens HikiRows on an empty result before the loop starts.
        validator.HikiRows.GetSQLw("select * from " + AppStartup.HikiTbl + " Where 1=2");
        AppStartup.Counter.Max();
        applySeibanDkaku();
        // With SeibanOnly, only rows with PSUMI 'N', or with PSUMI 'B' and YDATE after today, are
        // walked. Without it the filter string is empty.
        string seibanFilter = SeibanOnly ? "((YDATE>" + this.Database.MojiIns(AppGlobals.Today19S) + " and PSUMI=" + this.Database.MojiIns("B") + ") or PSUMI=" + this.Database.MojiIns("N") + ") " : "";
        // Ordering by EMA, then DID, handles negative codes first: EMA -4 and -2 deletions come
        // before -1 merges, then 0 and upward.
        if (validator.Reader.GetSQL("Select * from " + AppStartup.DenpTbl + this.Database.PlusWhere(seibanFilter) + " Order by EMA,DID", false))
        {
          AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(29935), validator.Reader.RecordCount, "", true, false);
          AppStartup.Log.Write(0, MessageTranslator.TransMsg(29935), true);
          bool approved = false;
          TSlipRc approveSlip = new TSlipRc();
          do
          {
            AppStartup.Counter.Count();
            validator.Source = validator.Reader.All;
            AppStartup.Counter.CMsg1(validator.Source.Code, false);
            // A cancel from the progress counter aborts mid-run with Ok false, so the finally
            // block sets the error status.
            if (AppStartup.Counter.Canceled)
            {
              validator.Ok = false;
              return false;
            }
            // EMA 2, -2, 4 and -4 rows are only removed from the pending table and counted.
            if (TextExtensions.In(validator.Source.Ema, new int[4]
            {
              2,
              -2,
              4,
              -4
            }))
            {
              this.Database.DelDenp(validator.Source);
              ++validator.Count2;
            }
            else if (TextExtensions.In(validator.Source.Ema, new int[4]
            {
              -1,
              1,
              3,
              13
            }))
            {
              // EMA -1, 1, 3 and 13 update the existing slip that matches on PORDER, CODE, PEDA
              // and KBAN. If none exists, -1 only warns, while 1, or 3 and 13 with KBAN 0, is
              // copied as a new slip.
              if (validator.TempReader.GetSQL("select * from " + AppStartup.SlipTbl + " where PORDER=" + this.Database.MojiIns(validator.Source.POrder) + " and CODE=" + this.Database.MojiIns(validator.Source.Code) + " and PEDA=" + validator.Source.PEda.ToString() + " and KBAN=" + validator.Source.KBan.ToString(), false))
              {
                decimal shortage = 0M;
                if (validator.Source.KBan == 0 && validator.Source.Ema == -1)
                {
                  // For the head row (KBAN 0) of EMA -1, this takes the largest achieved volume
                  // over the order's allocation rows, TJITU scaled by slip KVOL over allocation
                  // KVOL through Waru. The amount above CVOL, passed through Large against 0,
                  // becomes the shortage.
                  decimal maxDone = this.Database.GetDcm("Select Max(" + this.Database.Waru("h.TJITU/h.KVOL*s.KVOL", AppStartup.Network.PeriodVol, this.settings.V45) + ") from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s where h.PORDER=s.PORDER and h.PEDA=s.PEDA and " + AppStartup.LedgerDb.NotEqOrNull("h.KVOL", "0") + "  and h.TJITU>0 and h.PORDER=" + this.Database.MojiIns(validator.Source.POrder) + " and h.PEDA=" + validator.Source.PEda.ToString());
                  shortage = this.Ui.Large(0M, maxDone - validator.Source.CVol);
                }
                decimal doneVol = this.Ui.Large(validator.TempReader.ActualQuantity, validator.TempReader.ActualQuantityM);
                // Only EMA -1 grows the order, and only when the achieved volume exceeds CVOL by
                // more than Gosa or a shortage was found. For example, doneVol 105, CVOL 100 and
                // Gosa 1 give 5 > 1, so shortage becomes Large(shortage, 5).
                if (validator.Source.Ema == -1 && (doneVol - validator.Source.CVol > this.settings.Gosa || shortage > 0M))
                {
                  shortage = this.Ui.Large(shortage, doneVol - validator.Source.CVol);
                  if (validator.Source.KBan == 0)
                  {
                    // For the head row, the shortage is added to the Seik value of kind 0 at
                    // NDATE's calendar slot. Kind 1 gets it too when DoSeiban is in f0_SeibanSet.
                    int caleIndex = this.Ui.CaleFind(validator.Source.NDate, 0, out found);
                    decimal seikVol = this.Database.GetSeik(validator.Source.Code, validator.Source.Bumo, validator.Source.NextBumo, 0, caleIndex);
                    this.Database.PutSeik(validator.Source.Code, validator.Source.Bumo, validator.Source.NextBumo, 0, caleIndex, seikVol + shortage);
                    if (TextExtensions.In(validator.Reader.DoSeiban, AppGlobals.f0_SeibanSet))
                    {
                      seikVol = this.Database.GetSeik(validator.Source.Code, validator.Source.Bumo, validator.Source.NextBumo, 1, caleIndex);
                      this.Database.PutSeik(validator.Source.Code, validator.Source.Bumo, validator.Source.NextBumo, 1, caleIndex, seikVol + shortage);
                    }
                    this.Database.UpDateInputDate(AppStartup.SeikTbl, "where CODE=" + this.Database.MojiIns(validator.Source.Code) + " and BUMO=" + this.Database.MojiIns(validator.Source.Bumo) + " and NEXTBUMO=" + this.Database.MojiIns(validator.Source.NextBumo) + " and SKUBU in (0,1)");
                    // The HTmp KVOL is rescaled by (KVol + shortage) / KVol: with KVol 100 and
                    // shortage 5, an HTmp KVOL of 40 becomes 42.
                    this.Database.ExeSQL("update " + AppStartup.HTmpTbl + " set KVOL=KVOL/" + this.Database.KakkoF(validator.Source.KVol) + "*" + this.Database.KakkoF(validator.Source.KVol + shortage) + this.Database.SetInputDate(false) + " where PORDER=" + this.Database.MojiIns(validator.Source.POrder) + " and PEDA=" + validator.Source.PEda.ToString());
                  }
                  // Raising Source.KVol here makes the KeyVolume addition below include the
                  // shortage.
                  validator.Source.KVol = validator.Source.KVol + shortage;
                }
                validator.TempReader.YDate = validator.Source.YDate;
                // EMA and PSUMI are not taken over when the slip's PSUMI is empty and the pair is
                // EMA 1 on MovingAverage 0, or EMA -1 on MovingAverage 1.
                if (!(validator.TempReader.PSumi == "") || (validator.Source.Ema != 1 || validator.TempReader.MovingAverage != 0) && (validator.Source.Ema != -1 || validator.TempReader.MovingAverage != 1))
                {
                  // Within that, EMA 1 does not replace MovingAverage -1 while WeightVolume
                  // exceeds KeyVolume plus the incoming KVol. Every other case copies both values.
                  if (validator.Source.Ema != 1 || validator.TempReader.MovingAverage != -1 || !(validator.TempReader.WeightVolume > validator.TempReader.KeyVolume + validator.Source.KVol))
                  {
                    validator.TempReader.MovingAverage = validator.Source.Ema;
                    validator.TempReader.PSumi = validator.Source.PSumi;
                  }
                }
                // Reschedule codes 3 and 13 keep the slip's price and times, and all other codes
                // overwrite them from the pending row.
                if (TextExtensions.NotIn(validator.Source.Ema, new int[2]
                {
                  3,
                  13
                }))
                {
                  validator.TempReader.Price = validator.Source.Price;
                  validator.TempReader.DTime = validator.Source.DTime;
                  validator.TempReader.STime = validator.Source.STime;
                }
                // Only for EMA ±1 head rows whose DoSeiban is in bs_SeibanSet: HVol is added, a
                // non-empty JCode replaces the slip's, and notes are copied when Seiban equals
                // cFukuSuuSeiban.
                if (TextExtensions.In(validator.Source.Ema, new int[2]
                {
                  1,
                  -1
                }) && validator.Source.KBan == 0 && TextExtensions.In(validator.Source.DoSeiban, AppGlobals.bs_SeibanSet))
                {
                  validator.TempReader.HVolume = validator.TempReader.HVolume + validator.Source.HVol;
                  if (!TextExtensions.isNull(validator.Source.JCode))
                    validator.TempReader.JCode = validator.Source.JCode;
                  if (validator.Source.Seiban == AppGlobals.cFukuSuuSeiban)
                  {
                    validator.TempReader.Note = validator.Source.Note;
                    validator.TempReader.SysNote = validator.Source.SysNote;
                  }
                }
                // EMA 3 and 13 only reschedule, copying dates and notes and leaving volumes as
                // they are. Other codes add KVol to KeyVolume through Large against 0, and add the
                // FuryouNasiVol result for KVol to KeyVolumeOriginal.
                if (TextExtensions.In(validator.Source.Ema, new int[2]
                {
                  3,
                  13
                }))
                {
                  validator.TempReader.NDate = validator.Source.NDate;
                  validator.TempReader.PDate = validator.Source.PDate;
                  validator.TempReader.Note = validator.Source.Note;
                  validator.TempReader.SysNote = validator.Source.SysNote;
                }
                else
                {
                  validator.TempReader.KeyVolume = this.Ui.Large(0M, validator.TempReader.KeyVolume + validator.Source.KVol);
                  // Loads the item into the shared itemMemory field, so its Furyou value feeds
                  // FuryouNasiVol on the next line.
                  this.Database.GetItemRc(validator.Source.Code, validator.Source.Bumo, ref this.itemMemory, "", true);
                  validator.TempReader.KeyVolumeOriginal = validator.TempReader.KeyVolumeOriginal + this.Ui.FuryouNasiVol(validator.Source.KVol, this.itemMemory.Furyou);
                }
                decimal tax;
                // Tax is recomputed from the updated slip fields, with KeyVolume × Price as the
                // amount: 42 × 10 gives 420.
                this.Database.GetTaxByGaku(validator.TempReader.Code, validator.TempReader.BatchNumber, validator.TempReader.Bumo, validator.TempReader.Price, validator.TempReader.Vendor, validator.TempReader.WCode, validator.TempReader.VCode, validator.TempReader.Hokan, validator.TempReader.NDate, validator.TempReader.YDate, validator.TempReader.KeyVolume, validator.TempReader.MovingAverage, out tax, TUseVCodeMode.cUseVCode, validator.TempReader.KeyVolume * validator.TempReader.Price, true);
                validator.TempReader.Tax = tax;
                if (AppStartup.Opt.SCM)
                {
                  // The sender is created on first use and kept on the instance, so later rows
                  // reuse it.
                  if (this.hostSender == null)
                    this.hostSender = new OrderDataExchange(TMailServerInfo.Other, this.settings);
                  this.hostSender.SlipToHost(validator.TempReader.All, null, true, "", new int?(), true, null);
                }
                // A slip left with no key volume and no actual quantity is emptied. For the head
                // row its allocation rows are undone and deleted, and then IsDelZeroSlip decides
                // whether the slip is deleted or marked PSUMI 'D'.
                if (validator.TempReader.KeyVolume == 0M && validator.TempReader.ActualQuantity == 0M)
                {
                  if (validator.Source.KBan == 0)
                  {
                    // When DoRirekiOya is 2, each allocation with an IPORDER has its KeyVolume
                    // taken off KARIUVOL, in the SAct table when fromPS is "S" and in the PAct
                    // table otherwise.
                    if (validator.Source.DoRirekiOya == 2 && validator.HikiRows.GetSQLw("Select * from " + AppStartup.HikiTbl + " where PORDER=" + this.Database.MojiIns(validator.Source.POrder) + " and PEDA=" + validator.Source.PEda.ToString() + " and " + this.Database.IsNotNull("IPORDER", false)))
                    {
                      do
                      {
                        if (validator.HikiRows.fromPS == "S")
                          this.Database.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + this.Database.KakkoF(validator.HikiRows.KeyVolume) + this.Database.SetInputDate(false) + " where " + this.Database.MakePOrderEKB1Str(validator.HikiRows.iPOrder, validator.HikiRows.iEda, 0, validator.HikiRows.iBun, ""));
                        else
                          this.Database.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + this.Database.KakkoF(validator.HikiRows.KeyVolume) + this.Database.SetInputDate(false) + " where " + this.Database.MakePOrderECodeBStr(validator.HikiRows.iPOrder, validator.HikiRows.iEda, validator.HikiRows.Code, validator.HikiRows.iBun, ""));
                      }
                      while (validator.HikiRows.Next());
                    }
                    HikiTable hikiDelete = new HikiTable();
                    if (hikiDelete.GetSQL("select * from " + AppStartup.HikiTbl + " where PORDER=" + this.Database.MojiIns(validator.Source.POrder) + " and PEDA=" + validator.Source.PEda.ToString(), false))
                    {
                      // With Singouki on and BDATE set, each allocation goes to MentChakushuZaik
                      // with its KVol negated before deletion: a KeyVolume of 8 is sent as -8.
                      bool singouki = AppStartup.Opt.Singouki && TextExtensions.isNotNull(validator.TempReader.BDate);
                      do
                      {
                        if (singouki)
                        {
                          validator.HikiRecord = hikiDelete.All;
                          validator.HikiRecord.KVol = -hikiDelete.KeyVolume;
                          this.Database.MentChakushuZaik(validator.HikiRecord);
                        }
                        hikiDelete.Delete(true, true, true);
                      }
                      while (hikiDelete.Next());
                    }
                  }
                  if (this.Database.IsDelZeroSlip(validator.TempReader, false))
                    validator.TempReader.Delete(true, true, true);
                  else
                    validator.TempReader.PSumi = "D";
                }
                else if (TextExtensions.isNotNull(validator.Source.GSumi) && validator.HikiReader.GetSQLw("select * from " + AppStartup.HTmpTbl + " where PORDER=" + this.Database.MojiIns(validator.Source.POrder) + " and PEDA=" + validator.Source.PEda.ToString() + " order by HID"))
                {
                  // When GSUMI is set and HTmp rows exist, each temporary allocation is applied in
                  // HID order, by case.
                  do
                  {
                    validator.HikiRecord = validator.HikiReader.All;
                    // A negative KVol on an EMA -1 parent/child pair is used up across the order's
                    // allocation rows, in IPORDER order.
                    if (validator.Source.Ema == -1 && validator.Source.DoRirekiOya == 2 && validator.HikiReader.DoRirekiKo == 1)
                    {
                      if (validator.HikiRows.GetSQLw("Select * from " + AppStartup.HikiTbl + " where PORDER=" + this.Database.MojiIns(validator.HikiRecord.POrder) + " and PEDA=" + validator.HikiRecord.PEda.ToString() + " and CODE=" + this.Database.MojiIns(validator.HikiRecord.Code) + " Order by IPORDER"))
                      {
                        do
                        {
                          // When Small yields the lesser value, a KVol of -30 against rows of 20
                          // and 15 moves 20, then 10, which leaves KVol at 0.
                          decimal moveVol = this.Ui.Small(validator.HikiRows.KeyVolume, -validator.HikiRecord.KVol);
                          validator.HikiRecord.KVol = validator.HikiRecord.KVol + moveVol;
                          if (TextExtensions.isNotNull(validator.HikiRows.iPOrder))
                          {
                            if (validator.HikiRows.fromPS == "S")
                              this.Database.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + this.Database.KakkoF(moveVol) + this.Database.SetInputDate(false) + " where " + this.Database.MakePOrderEKB1Str(validator.HikiRows.iPOrder, validator.HikiRows.iEda, 0, validator.HikiRows.iBun, ""));
                            else
                              this.Database.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + this.Database.KakkoF(moveVol) + this.Database.SetInputDate(false) + " where " + this.Database.MakePOrderECodeBStr(validator.HikiRows.iPOrder, validator.HikiRows.iEda, validator.HikiRows.Code, validator.HikiRows.iBun, ""));
                          }
                          // A row whose remainder stays above Gosa is reduced; otherwise it is
                          // deleted. A row of 15 with 10 moved keeps 5 when Gosa is 1.
                          if (validator.HikiRows.KeyVolume - moveVol > this.settings.Gosa)
                            this.Database.ExeSQL("update " + AppStartup.HikiTbl + " set KVOL=KVOL-" + this.Database.KakkoF(moveVol) + this.Database.SetInputDate(false) + " where HID=" + validator.HikiRows.HID.ToString());
                          else
                            this.Database.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + validator.HikiRows.HID.ToString());
                          // Stops consuming rows once what is left of KVol is within Gosa.
                          if (Math.Abs(validator.HikiRecord.KVol) <= this.settings.Gosa)
                            break;
                        }
                        while (validator.HikiRows.Next());
                      }
                    }
                    else if (TextExtensions.In(validator.Source.Ema, new int[2]
                    {
                      3,
                      13
                    }))
                    {
                      // When the temporary row has an IPORDER, only the allocation with the same
                      // IPORDER, IEDA and IBUN gets the new dates.
                      string ibunFilter = TextExtensions.isNotNull(validator.HikiRecord.iPOrder) ? " and IPORDER=" + this.Database.MojiIns(validator.HikiRecord.iPOrder) + " and IEDA=" + validator.HikiRecord.iEda.ToString() + " and IBUN=" + validator.HikiRecord.iBun.ToString() : "";
                      this.Database.ExeSQL("update " + AppStartup.HikiTbl + " set NDATE=" + this.Database.MojiIns(validator.HikiRecord.NDate) + ",PDATE=" + this.Database.MojiIns(validator.HikiRecord.PDate) + this.Database.SetInputDate(false) + " where PORDER=" + this.Database.MojiIns(validator.HikiRecord.POrder) + " and PEDA=" + validator.HikiRecord.PEda.ToString() + " and CODE=" + this.Database.MojiIns(validator.HikiRecord.Code) + " and BUMO=" + this.Database.MojiIns(validator.HikiRecord.Bumo) + ibunFilter);
                    }
                    else
                    {
                      // Other codes insert the temporary row as a new allocation, with an HID
                      // taken from GetMaxID.
                      validator.HikiRecord.HID = this.Ids.GetMaxID(AppStartup.HikiTbl);
                      this.Database.AddHiki(validator.HikiRows, ref validator.HikiRecord, false, false, TextExtensions.isNotNull(validator.TempReader.BDate));
                    }
                  }
                  while (validator.HikiReader.Next());
                }
                if (this.settings.DeleteDenpHtmp)
                  this.Database.DelDenp(validator.Source);
                // Count2 counts each matched pending row and each deleted EMA ±2/±4 row, for the
                // closing log line.
                ++validator.Count2;
                // The slip may have been deleted above, so only a slip that still exists is
                // resolved, marked and posted.
                if (validator.TempReader.CurrentExist())
                {
                  // MovingAverage is recomputed from the slip's final EMA, PSUMI and YDATE through
                  // the cached resolver.
                  validator.TempReader.MovingAverage = validator.EmaResolver(validator.TempReader.MovingAverage, validator.TempReader.PSumi, validator.TempReader.YDate);
                  // Slips for a no-print vendor are marked printed with today's date, and
                  // WeightVolume is set to KeyVolume. Other slips have PSUMI values in cPSumiSet
                  // reset to "H", and their DDATE cleared.
                  if (this.Database.IsNoPrintVendor(validator.TempReader.Vendor, validator.TempReader.Bumo, validator.TempReader.DoMultiplicity))
                  {
                    validator.TempReader.PSumi = "P";
                    validator.TempReader.DDate = AppGlobals.Today19S;
                    validator.TempReader.WeightVolume = validator.TempReader.KeyVolume;
                  }
                  else
                  {
                    if (TextExtensions.In(validator.TempReader.PSumi, AppGlobals.cPSumiSet))
                      validator.TempReader.PSumi = "H";
                    validator.TempReader.DDate = "";
                  }
                  // Automatic approval applies only when an approval setting is on and the slip
                  // carries an ApproveKey.
                  if (this.settings.DSyounin || this.settings.DSyouninSikyu || this.settings.DSyouninSyanai)
                  {
                    if (TextExtensions.isNotNull(validator.TempReader.ApproveKey))
                    {
                      int HNum = 0;
                      int Gku = 0;
                      // When the reader's DesName contains "CONS", fixed values are used (HNum 5,
                      // Gku 0); otherwise Gku comes from the vendor.
                      if (validator.Reader.DesName.Contains("CONS"))
                      {
                        HNum = 5;
                        Gku = 0;
                      }
                      else
                        Gku = this.Database.GetGku(validator.TempReader.Vendor, true);
                      approveSlip = validator.TempReader.All;
                      // approveSlip and approved are passed by reference, and approved keeps its
                      // value across rows. A refused approval returns false with Ok true, so the
                      // finally block resets the status instead of setting an error.
                      if (!this.approvalService.AutoApprove(Gku, HNum, validator.TempReader.AllOrg, ref approveSlip, ref approved, false))
                      {
                        validator.Ok = true;
                        return false;
                      }
                      // Only the approval fields are copied back from approveSlip into the current
                      // slip record.
                      validator.TempReader.ApproveKey = approveSlip.ApproveKey;
                      validator.TempReader.Approver = approveSlip.Approver;
                      validator.TempReader.ApproveDate = approveSlip.ApproveDate;
                    }
                  }
                  validator.TempReader.Post(true, false, true);
                }
              }
              else if (validator.Source.Ema == -1)
              {
                // The warning is skipped only for a non-head row (KBAN not 0) when DelZeroRecord
                // is on.
                if (validator.Source.KBan == 0 || !this.settings.DelZeroRecord)
                {
                  bool? nullable = new bool?();
                  this.Ui.MsgS(MessageTranslator.TransMsg(29936) + "\r\n" + MessageTranslator.TransMsg(352) + validator.Source.POrder + MessageTranslator.TransMsg(2) + validator.Source.PEda.ToString() + MessageTranslator.TransMsg(118) + validator.Source.Code + MessageTranslator.TransMsg(291) + validator.Source.NDate + "\r\n" + MessageTranslator.TransMsg(11191), (Icon) null, nullable);
                }
              }
              else if (validator.Source.KBan == 0 || TextExtensions.NotIn(validator.Source.Ema, new int[2]
              {
                3,
                13
              }))
              {
                copiedCount += copyDenpToSlip();
                // The change memory is reread only after a copy in which validator.Fixed is true,
                // and only if change memory was loaded.
                if (AppGlobals.GottenMemoryChng && validator.Fixed)
                  this.memory.ChngMemory.ReadMemoryChng(true);
              }
            }
            else
            {
              // Codes outside every list above, such as 0, are copied as new slips.
              copiedCount += copyDenpToSlip();
              if (AppGlobals.GottenMemoryChng && validator.Fixed)
                this.memory.ChngMemory.ReadMemoryChng(true);
            }
          }
          while (validator.Reader.Next());
        }
        validator.Ok = true;
        return true;
      }
      finally
      {
        // Runs on every exit from the try block: it stops the counter, sets the status from Ok,
        // logs Count2, frees the validator's resources and clears the re-entry flag last.
        AppStartup.Counter.StopAbs();
        if (validator.Ok)
          this.Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
        else
          this.Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29937), false);
        AppStartup.Log.Write(0, MessageTranslator.TransMsg(34815) + validator.Count2.ToString() + MessageTranslator.TransMsg(29939), true);
        freeResources();
        SlipProcessor.NowIamDoingKakutei = false;
      }
    }
  }
}
