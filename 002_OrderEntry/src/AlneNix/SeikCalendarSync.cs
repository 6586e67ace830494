/*
 * Keeps the calendar rows of AppStartup.SeikTbl (the SKUBU=-1 date row and one SKUBU=-(n+1) row
 * per calendar n) in step with the month calendars in AppStartup.CaleTbl, and builds the in-memory
 * wide calendar reached through util. Cale2Seik sizes the range by scanning CaleTbl around today,
 * fills it month by month through CaleSeikState, writes the seik rows, then checks them against
 * memory. Seik2MemoryCalendar reuses the stored dates and fills only around them. Both set the
 * shared AppGlobals offsets and call Cale2SeikForBucket. _SeikKosin moves the calendar start
 * inside one transaction, remapping every seik row's values from old points to new.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
  public class SeikCalendarSync
  {
    /// <summary>
    /// db runs every SQL statement, transaction and lock in this class; it is also cast to
    /// SqlBuilder where an explicit rollback is needed.
    /// </summary>
    private InventoryCalculator db = AppStartup.LedgerDb;
    private ContStore contStore = AppStartup.ClientDb;
    /// <summary>
    /// util holds the wide calendar: slot dates, per-calendar day values (CDays), power values and
    /// bucket types, all addressed by point number.
    /// </summary>
    private AppUtilities util = AppStartup.Ui;
    /// <summary>
    /// Configuration read throughout: range sizes, CaleCnt, Maxb and IncludeHoliday.
    /// Cale2SeikWithHolidayChk changes IncludeHoliday and CalendarRange on it for the length of a
    /// check and restores them in a finally block.
    /// </summary>
    public AppSettings CalendarConfig = AppStartup.Network;

    /// <summary>
    /// Loads the calendar already stored in SeikTbl into the wide calendar without reading CaleTbl,
    /// so _SeikKosin can copy out the old point layout before it rebuilds. Returns true at once
    /// when a calendar is already in memory, meaning SaCaleP is nonzero and a date sits at
    /// WideCaleP1. Otherwise it returns true only if both the date row and the calendar-1 row
    /// exist.
    /// </summary>
    public bool TempOldSeik2Cale()
    {
      bool Result = false;
      SeikTable seikTable = new SeikTable();

      if ((AppGlobals.SaCaleP != 0)
        && TextExtensions.isNotNull(util.GetDateNonErr(AppGlobals.WideCaleP1)))
      {
        return true;
      }
      // Starts from empty per-calendar values and zeroes the slot at WideCaleP0 of calendar 0
      // before anything is copied in.
      util.NewWideCaleCDays();
      util.SetCDays(0, AppGlobals.WideCaleP0, 0.0M);

      // The date row is keyed by CODE and BUMO ' Cale', SKUBU -1 and NEXTBUMO NotNextBumo. Each PV
      // is turned back into slot text with Decim2Cale, so points 1..Maxb get the stored dates.
      if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE="
                     + db.QuoteValue(" Cale") + " and SKUBU=-1"
                     + " and BUMO=" + db.QuoteValue(" Cale")
                     + " and NEXTBUMO=" + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
      {
        TSeikRc seikRc = seikTable.All;
        for (int i = 1; i <= AppGlobals.Maxb; i++)
        {
          util.SetDate(i, util.Decim2Cale(seikRc.PV[i]));
        }

        // missing ends the loop only when calendar 1 has no row. A later calendar without a row
        // takes calendar 1's values, copied from point 0 on.
        bool missing = false;
        for (int j = 1; j <= CalendarConfig.CaleCnt && !missing; j++)
        {
          // Calendar j is stored under code ' Cale' plus j with SKUBU -(j+1). For example, j = 2
          // reads code ' Cale2' with SKUBU -3.
          if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE ="
             + db.QuoteValue(" Cale" + j.ToString()) + " and SKUBU=" + (-(j + 1)).ToString()
             + " and BUMO=" + db.QuoteValue(" Cale" + j.ToString())
             + " and NEXTBUMO=" + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
          {
            seikRc = seikTable.All;
            // Point WideCaleP0 of this calendar is zeroed before points 1..Maxb take the stored PV
            // values.
            util.SetCDays(j, AppGlobals.WideCaleP0, 0.0M);
            for (int i = 1; i <= AppGlobals.Maxb; i++)
            {
              util.SetCDays(j, i, seikRc.PV[i]);
            }
          }
          else if (j == 1)
          {
            missing = true;
          }
          else
          {
            for (int i = 0; i <= AppGlobals.Maxb; i++)
            {
              util.SetCDays(j, i, util.GetCDays(1, i));
            }
          }
        }

        // Calendar 0 becomes a copy of calendar 1. Bucket types are then recomputed from the
        // loaded dates and TodayPoint is found again, as Cale2Seik does when it finishes.
        if (!missing)
        {
          for (int i = 0; i <= AppGlobals.Maxb; i++)
          {
            util.SetCDays(0, i, util.GetCDays(1, i));
          }

          Cale2SeikForBucket();
          bool isUpper;
          AppGlobals.TodayPoint = util.CaleFind(AppGlobals.Today19S, -1, out isUpper);

          Result = true;
        }
      }

      seikTable.Free();

      return Result;
    }

    /// <summary>
    /// Rebuilds or reloads the calendar from the start date stored in PV1 of the SKUBU=-1 row. With
    /// MakeMemoryCaleOnly false it needs update rights, no other user and the user's consent, then
    /// runs Cale2Seik, which rewrites the seik rows. With true it only fills memory through
    /// Seik2MemoryCalendar. Returns false when a check fails or no SKUBU=-1 row exists.
    /// </summary>
    public bool SeikNewCale(bool MakeMemoryCaleOnly = false)
    {
      bool Result = false;
      SeikTable seikTable = new SeikTable();

      if (MakeMemoryCaleOnly == false)
      {
        if (AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.ecUpdate) == false)
        {
          util.MsgS(MessageTranslator.TransMsg(31601), null);
          seikTable.Free();
          return Result;
        }
        // Stops when another user is present or the user declines the dialog; each path frees the
        // table before it returns.
        if (util.ExistAnotherUser(true, "", false)
            || util.MsgDlg(MessageTranslator.TransMsg(33735) + "\r\n\r\n"
            + MessageTranslator.TransMsg(33736) + "\r\n"
            + MessageTranslator.TransMsg(33737) + "\r\n"
            + "\r\n" + MessageTranslator.TransMsg(2189), null) == false)
        {
          seikTable.Free();
          return Result;
        }
      }

      if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where SKUBU=-1", false, null))
      {
        bool done = false;
        // With AppGlobals.TranIntfSenyou set, a PV1 equal to SeikPV1Date counts as already loaded
        // and nothing is rebuilt. A mismatch forces the full Cale2Seik path even if only a memory
        // load was asked for; the permission and confirmation steps above ran only for the value
        // passed in.
        if (AppGlobals.TranIntfSenyou)
        {
          // The stored date is turned into the 9-character slot form: 8 date digits plus one shift
          // character. A 10-character text keeps its first 8 digits and passes its two-digit
          // suffix through util.chokuc. Text of any other length except 9 gets shift '1'.
          string TextSeik1Dete = util.ConvS(seikTable.GetPV(1, false), false);
          if (TextSeik1Dete.Length == 10)
          {
            TextSeik1Dete = util.CutYMD8(TextSeik1Dete) + util.chokuc(util.ConvI(TextExtensions.Substr(TextSeik1Dete, 8, 2)));
          }
          if (TextSeik1Dete.Length != 9)
          {
            TextSeik1Dete = util.CutYMD8(TextSeik1Dete) + "1";
          }
          // The comparison is an ordinal string compare of two 9-character slots, so equality
          // needs the same date and the same shift character.
          if (string.Compare(AppGlobals.SeikPV1Date, TextSeik1Dete) == 0)
          {
            Result = true;
            done = true;
          }
          else
          {
            MakeMemoryCaleOnly = false;
          }
        }
        if (!done)
        {
          if (MakeMemoryCaleOnly)
          {
            Result = Seik2MemoryCalendar(util.ConvS(seikTable.GetPV(1, false), false));
          }
          else
          {
            Result = Cale2Seik(util.ConvS(seikTable.GetPV(1, false), false), false, false);
          }
        }
      }
      else
      {
        // No SKUBU=-1 row means no stored start date, so nothing can be rebuilt and Result stays
        // false.
        util.MsgS(MessageTranslator.TransMsg(31600), null);
      }

      seikTable.Free();

      return Result;
    }

    /// <summary>
    /// Entry point for moving the calendar start. It checks update rights, other users and open
    /// seik rows, lets the user confirm or edit the date when DoMsg is set, then runs _SeikKosin.
    /// After a successful run it deletes every plan through PlanItem.DeleteAllPlan.
    /// </summary>
    public bool SeikKosin(string SDate = "", bool DoMsg = true)
    {
      // With no date passed, the proposal is today shifted back by CaleSentouYoyuu through
      // util.CalcYYMMDD, in display format.
      if (TextExtensions.isNull(SDate))
      {
        SDate = util.ShowDateFormat(util.CalcYYMMDD(AppGlobals.Today19S, -CalendarConfig.CaleSentouYoyuu, ""));
      }
      if (AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.ecUpdate) == false)
      {
        util.MsgS(MessageTranslator.TransMsg(36443), null);
        return false;
      }
      // The bracketed title is passed to ExistAnotherUser; a true result cancels the whole move.
      if (util.ExistAnotherUser(true, ("[" + MessageTranslator.TransMsg(29472) + "]"), false))
      {
        return false;
      }
      // Refuses while any SKUBU=1 seik row has SDKAKU above 0 and its head row in HeadTbl has
      // DOSEIBAN 0 or 1.
      if (db.GetInt("Select count(s.CODE) from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl
                    + " h where SKUBU=1 and SDKAKU>0 and s.CODE=h.CODE and h.DOSEIBAN in(0,1) ") > 0)
      {
        util.MsgS(MessageTranslator.TransMsg(31602) + "\r\n"
                + MessageTranslator.TransMsg(31603) + "\r\n"
                + MessageTranslator.TransMsg(31604), null);
        return false;
      }
      if (DoMsg)
      {
        string Text = MessageTranslator.TransMsg(29430) + "\r\n";
        Text += MessageTranslator.TransMsg(34283) + "\r\n" + "\r\n";
        // The prompt gets an extra line only when PlanItem.Plans.CNList is non-empty; those plans
        // are the ones deleted after success.
        if ((PlanItem.Plans.CNList.Count) > 0)
        {
          Text += MessageTranslator.TransMsg(33208) + "\r\n" + "\r\n";
        }
        // The user edits SDate in place; cancelling returns false without touching data.
        bool Res = util.InputQuery(
                    MessageTranslator.TransMsg(29472),
                    Text + MessageTranslator.TransMsg(29431),
                    ref SDate, null, true);

        if (Res)
        {
          // SetDateFormatChk validates and normalizes SDate by ref. A start later than today,
          // compared as SetYMD19S strings, is refused.
          if (util.SetDateFormatChk(ref SDate, true) == false)
          {
            return false;
          }
          if ((string.Compare(util.SetYMD19S(SDate), util.SetYMD19S(AppGlobals.Today19S)) > 0))
          {
            util.MsgS(MessageTranslator.TransMsg(2419), null);
            return false;
          }
        }
        else
        {
          return false;
        }
      }

      // The plans are deleted only after _SeikKosin reports success, so a failed or rolled-back
      // move keeps them.
      bool result = _SeikKosin(SDate);
      if (result == true)
        PlanItem.DeleteAllPlan(false);

      return result;
    }

    /// <summary>
    /// Rebuilds the calendar from Sdate and remaps every seik row to the new points in one
    /// transaction, with all head rows locked. The order matters: the old calendar must be loaded
    /// and copied out (oldDates, oldBuckets, shift) before Cale2SeikWithHolidayChk overwrites
    /// memory. Any exception rolls back, clears the per-calendar values and returns false.
    /// </summary>
    public bool _SeikKosin(string Sdate)
    {
      bool Result;
      SeikTable seikTable;
      TSeikRc newRc = new TSeikRc(0);
      TSeikRc oldRc;
      int startPoint, shift;
      bool isUpper;
      string[] oldDates;
      decimal[] oldBuckets;
      // pointMap[w] is the new seik point that holds the date found at old wide index w, or 0 when
      // that date no longer exists. It is sized to the whole wide range plus one.
      int[] pointMap = new int[CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays + 1];
      int prevPoint;
      bool noOldCalendar = false;
      // Row writer used in the remap loop; a false result is turned into an exception so the catch
      // block rolls back.
      Func<TSeikRc, TSeikRc, bool> updateSeik = UpdSeikFuncR;
      // newLastDate and changedFromDate bound the slips whose seik values are rewritten at the
      // end: NDATE after changedFromDate and up to newLastDate.
      string newLastDate = "";
      string changedFromDate = "";

      try
      {
        Result = false;

        // Writes the '!!NotRead' marker at WideCaleP0, the same slot where a finished load writes
        // '!!ReadOK!'.
        util.SetDate(AppGlobals.WideCaleP0, "!!NotRead");
        AppStartup.Log.Write(1, MessageTranslator.TransMsg(31605), true);

        seikTable = new SeikTable();

        // The work runs only when util.DoingCancel returns false. DoingSet and DoingReset wrap it
        // with the dtCaleKousin flag, and the catch block also resets it.
        if (util.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtCaleKousin, false, false) == false)
        {
          util.DoingSet(AppGlobals.DoingType.dtCaleKousin, false);
          db.BeginTrans(MessageTranslator.TransMsg(31606), false);
          // Every head row is locked for the transaction, so no other session can change seik data
          // while points move.
          db.LockWithAllHead("", true, "", false);
          // If the stored calendar cannot be loaded there is nothing to remap, and the rebuild
          // alone decides the result.
          if (TempOldSeik2Cale() == false)
          {
            noOldCalendar = true;
          }

          // Snapshots of the old wide calendar, copied from index 0. With shift = old SaCaleP, old
          // seik point i sits at oldDates[i + shift]; for example, SaCaleP 40 puts old point 1 at
          // index 41.
          oldDates = new string[CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays + 1];
          util.CaleCopyTo(ref oldDates, 0);
          oldBuckets = new decimal[CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays + 1];
          util.CaleBucketCopyTo(ref oldBuckets, 0);

          // startPoint is Sdate's point in the old calendar, still in memory at this moment. Old
          // points before it are dropped by the remap.
          startPoint = util.CaleFindStartNr(Sdate, -1, out isUpper);
          // changedFromDate starts at the old last date. The remap lowers it to the earliest date
          // whose bucket type changes.
          changedFromDate = util.GetDate(AppGlobals.Maxb);
          shift = AppGlobals.SaCaleP;

          AppStartup.Counter.Start(MessageTranslator.TransMsg(31606), CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays + 1, "", true);

          // Rebuilds memory and the seik calendar rows from Sdate. On failure the pooled error is
          // returned through Err.Return and the transaction is rolled back, leaving Result false.
          if (Cale2SeikWithHolidayChk(Sdate, true, false) == false)
          {
            AppStartup.Err.Return();
            ((SqlBuilder)db).RBTrans(MessageTranslator.TransMsg(31606));
          }
          else
          {
            // The new last date is the upper bound of the slip rewrite below.
            newLastDate = util.GetDate(AppGlobals.Maxb);

            // When the old calendar had no last date, slips are rewritten from the date just
            // before today's new point.
            if (TextExtensions.isNull(changedFromDate))
            {
              changedFromDate = util.GetDate(AppGlobals.TodayPoint - 1);
            }

            // With no old calendar there is nothing to carry over. In speed-test mode the user may
            // also choose to skip the remap.
            if (noOldCalendar == true)
            {
              Result = true;
            }
            else if (AppStartup.Network.SpeedTestMode
                && util.MsgDlg(MessageTranslator.TransMsg(15413) + "\r\n" + MessageTranslator.TransMsg(15414), null))
            {
              Result = true;
            }
            else
            {
              for (int i = 0; i <= CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays; i++)
              {
                pointMap[i] = 0;
              }

              // Maps each old wide index, from Sdate's old point to the old last point, to the new
              // point with the same slot string. The linear search over new points 1..Maxb halts
              // at Maxb, so equality is checked again after it. Example: old index 45 holding date
              // D, found at new point 3, gives pointMap[45] = 3.
              for (int i = (startPoint + shift); i <= (AppGlobals.Maxb + shift); i++)
              {
                int j = 1;

                for (; (oldDates[i] != util.GetDateNonErr(j)) && (j < AppGlobals.Maxb); j++) ;

                if (oldDates[i] == util.GetDateNonErr(j))
                {
                  pointMap[i] = j;
                }
                else
                {
                  pointMap[i] = 0;
                }
              }

              // newRc is cleared once before the loop; each row then overwrites it from the row
              // just read.
              newRc.Clear(0);

              // Every seik row is read, including the calendar rows. Rows with SegmentCode2 below
              // 0 are left as they are.
              if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl, false, null))
              {
                AppStartup.Counter.Start("Copying " + AppStartup.SeikTbl, seikTable.RecordCount, "", true);
                TSeikRc workRc = new TSeikRc(0);
                do
                {
                  // Count_CancelExit advances the progress counter once per row and is the user's
                  // cancel point during a long copy.
                  AppStartup.Counter.Count_CancelExit();

                  if (seikTable.SegmentCode2 >= 0)
                  {
                    oldRc = seikTable.All;
                    // newRc takes oldRc's fields but gets the cleared workRc.PV buffer, so any new
                    // point not filled below ends at 0.
                    newRc = oldRc;
                    Array.Clear(workRc.PV, 0, workRc.PV.Length);
                    newRc.PV = workRc.PV;
                    // For each old point i from startPoint on, a mapped point copies the old
                    // value, unless its bucket type differs between the old and new calendars. In
                    // that case the point is zeroed and changedFromDate moves back to its date, so
                    // the slip rewrite refills it.
                    for (int i = startPoint; i <= AppGlobals.Maxb; i++)
                    {
                      if (pointMap[i + shift] != 0)
                      {
                        if (oldBuckets[i + shift] != util.GetCaleBucket(pointMap[i + shift]))
                        {
                          if (string.Compare(changedFromDate, util.GetDateNonErr(pointMap[i + shift])) > 0)
                          {
                            changedFromDate = util.GetDateNonErr(pointMap[i + shift]);
                          }
                          newRc.PV[pointMap[i + shift]] = 0;
                        }
                        else
                        {
                          newRc.PV[pointMap[i + shift]] = oldRc.PV[i];
                        }
                      }
                      else if (oldBuckets[i + shift] == util.ConvD(AppUtilities.TBucketType.Day)
                            && util.GetCaleBucket(pointMap[i + shift]) == util.ConvD(AppUtilities.TBucketType.Day))
                      {
                        // An unmapped old point is carried only when its old bucket and
                        // util.GetCaleBucket of its map entry both equal Day. Its value is added
                        // to the nearest earlier mapped point, not before startPoint. Example: old
                        // points 7 and 8 where 8's date is gone and 7 maps to 5 give new PV5 = old
                        // PV7 + old PV8.
                        prevPoint = i;
                        while ((pointMap[prevPoint + shift] == 0) && (prevPoint > startPoint))
                        {
                          prevPoint--;
                        }
                        // If no mapped point exists back to startPoint, the value is dropped.
                        if (pointMap[prevPoint + shift] != 0)
                        {
                          newRc.PV[pointMap[prevPoint + shift]] += oldRc.PV[i];
                        }
                      }
                    }
                    // TextReadWrite is forced true around the CaleFind calls below and restored to
                    // its saved value afterwards.
                    bool AttachToDate = AppGlobals.TextReadWrite;
                    AppGlobals.TextReadWrite = true;
                    // SKaku is an old point number. For plain rows (SKubu 0) with a value in
                    // 1..Maxb, it is carried through its old date to the new point that CaleFind
                    // gives, capped at Maxb. It becomes 0 when that date is before the new first
                    // point or the row is not plain. Example: old SKaku 10 whose date is now at
                    // new point 4 gives 4.
                    if ((oldRc.SKaku > 0) && (oldRc.SKaku <= AppGlobals.Maxb) && oldRc.SKubu == 0)
                    {
                      if (string.Compare(oldDates[oldRc.SKaku + shift], util.GetDateNonErr(1)) >= 0)
                      {
                        newRc.SKaku = util.Small(util.CaleFind(oldDates[oldRc.SKaku + shift], 1, out isUpper), AppGlobals.Maxb);
                      }
                      else
                      {
                        newRc.SKaku = 0;
                      }
                    }
                    else
                    {
                      newRc.SKaku = 0;
                    }

                    // SDKaku follows exactly the same rule as SKaku above.
                    if ((oldRc.SDKaku > 0) && (oldRc.SDKaku <= AppGlobals.Maxb) && oldRc.SKubu == 0)
                    {
                      if (string.Compare(oldDates[oldRc.SDKaku + shift], util.GetDateNonErr(1)) >= 0)
                      {
                        newRc.SDKaku = util.Small(util.CaleFind(oldDates[oldRc.SDKaku + shift], 1, out isUpper), AppGlobals.Maxb);
                      }
                      else
                      {
                        newRc.SDKaku = 0;
                      }
                    }
                    else
                    {
                      newRc.SDKaku = 0;
                    }
                    AppGlobals.TextReadWrite = AttachToDate;

                    // UpdSeikFuncR compares old and new PVs to build its update; a false result
                    // aborts the whole move through the catch block.
                    if (updateSeik(oldRc, newRc) == false) throw new InvalidOperationException("SeikPut Error");
                  }
                }
                while (seikTable.Next());
              }

              // With the Seiban option, plain rows whose head has DOSEIBAN 2 or 4 get SKAKU =
              // Maxb, whatever the remap produced.
              if (AppStartup.Opt.Seiban)
              {
                db.ExeSQLNoInputDate("update " + AppStartup.SeikTbl + " set SKAKU=" + AppGlobals.Maxb.ToString()
                          + " where SKUBU=0 and CODE in (Select CODE from " + AppStartup.HeadTbl + " where DOSEIBAN in(2,4) )");
              }
              Result = true;
            }
          }
        }

        // Each distinct slip code with NDATE after changedFromDate and up to newLastDate has its
        // seik values rewritten by AccountingFormatter. firstWrite is passed by ref so the
        // formatter can tell its first call.
        AccountingFormatter formatter = new AccountingFormatter(CalendarConfig);
        bool firstWrite = true;
        SlipTable slipTable = new SlipTable();
        if (slipTable.GetSQL(" select distinct CODE from " + AppStartup.SlipTbl + " where NDATE> " + db.QuoteValue(changedFromDate) + " and NDATE <= " + db.QuoteValue(newLastDate), false, null))
        {
          do
          {
            formatter.ReWriteSeikBySlipCode(slipTable.Code, ref firstWrite, false);
          }
          while (slipTable.Next());
        }

        // Seib records dated from SeikPV1Date to newLastDate are written again for the new
        // calendar.
        if (db.ExistsSQL("select SEIBAN from " + AppStartup.SeibTbl + " where NDATE>=" + db.QuoteValue(AppGlobals.SeikPV1Date) + " and NDATE<=" + db.QuoteValue(newLastDate)))
        {
          formatter.WriteSeibRecord("", AppGlobals.SeikPV1Date, newLastDate);
        }

        // The marker is reset to '!!NotRead' at the new WideCaleP0 before commit.
        util.SetDate(AppGlobals.WideCaleP0, "!!NotRead");

        // Commits the remap, the slip rewrite and the calendar rebuild together.
        db.EndTrans(MessageTranslator.TransMsg(31606));

        util.DoingReset(AppGlobals.DoingType.dtCaleKousin, false);

        seikTable.Free();
        AppStartup.Log.Write(1, MessageTranslator.TransMsg(31608), true);

        return Result;
      }
      catch (Exception e)
      {
        // Rollback covers the rebuild too. NewWideCaleCDays then drops per-calendar values that no
        // longer match the stored rows.
        db.RBTransErr(MessageTranslator.TransMsg(31606), e);
        util.NewWideCaleCDays();
        util.DoingReset(AppGlobals.DoingType.dtCaleKousin, false);
        return false;
      }
      finally
      {
        // The progress counter is stopped on every exit, including exceptions.
        AppStartup.Counter.Stop();
      }
    }

    /// <summary>
    /// Makes sure the start slot is a working one before the real rebuild. When holidays are
    /// excluded, it first builds a memory-only calendar that includes holidays, with CalendarRange
    /// set to '62, ' plus Maxb. It then checks util.KadouJikan of calendar 1 at the start slot. A
    /// value of 0 or less fails unless DoContinue is set, in which case the start moves back to the
    /// nearest earlier slot with a positive value.
    /// </summary>
    public bool Cale2SeikWithHolidayChk(string StartDate, bool FromSeikKoshin = false, bool DoContinue = false)
    {
      if (CalendarConfig.IncludeHoliday == false)
      {
        String SW = CalendarConfig.CalendarRange;
        try
        {
          // Cale2SeikRead is cleared first, so the trial build is not taken as a finished read.
          AppGlobals.Cale2SeikRead = false;

          CalendarConfig.IncludeHoliday = true;
          CalendarConfig.CalendarRange = "62, " + util.ConvS(CalendarConfig.Maxb, false);

          // ForMemoryChk true: dates and calendar values are filled, but SaveCaleRows writes no
          // seik row.
          Cale2Seik(StartDate, false, true);
          bool isUpper;
          int StPoint = util.CaleFind(StartDate, -1, out isUpper);
          if (util.KadouJikan(util.GetCDays(1, StPoint)) <= 0)
          {
            if (DoContinue == false)
            {
              AppStartup.Err.Pool(MessageTranslator.TransMsg(45901) + "\r\n"
              + MessageTranslator.TransMsg(45902) + "\r\n"
              + MessageTranslator.TransMsg(45903) + " = " + util.ShowDateFormat(StartDate));
              return false;
            }

            // Steps back one point at a time while calendar 1 shows no working time there.
            while (StPoint > 0 && util.KadouJikan(util.GetCDays(1, StPoint)) <= 0)
            {
              StPoint--;
            }
            // Reaching point 0 with no working time there fails with a pooled error.
            if (StPoint == 0 && util.KadouJikan(util.GetCDays(1, StPoint)) <= 0)
            {
              AppStartup.Err.Pool(MessageTranslator.TransMsg(45901) + "\r\n"
              + MessageTranslator.TransMsg(45904) + "\r\n"
              + MessageTranslator.TransMsg(45905));
              return false;
            }

            // The start becomes the slot text of the working point that was found.
            StartDate = util.GetDate(StPoint);
          }
        }
        finally
        {
          // Restores the saved range and sets IncludeHoliday back to false, its value on entry to
          // this branch, even when the check fails.
          CalendarConfig.CalendarRange = SW;
          CalendarConfig.IncludeHoliday = false;
        }
      }

      // The real rebuild runs with the original IncludeHoliday setting and the possibly adjusted
      // start.
      return Cale2Seik(StartDate, FromSeikKoshin, false);
    }

    /// <summary>
    /// Builds the wide calendar from CaleTbl around today and, unless ForMemoryChk, rewrites the
    /// seik calendar rows so that point 1 is PV1Date. Returns false on a bad date, missing months,
    /// a range that does not cover the configured past and future days, a start outside the range,
    /// or a declined prompt. Any false result with an open transaction is rolled back in finally.
    /// </summary>
    public bool Cale2Seik(string PV1Date, bool FromSeikKoshin = false, bool ForMemoryChk = false)
    {
      // State shared with CaleSeikState.BuildCaleRange and SaveCaleRows through the onRowUpdated
      // callback.
      CaleSeikState state = new CaleSeikState();
      state.memoryCheckOnly = ForMemoryChk;
      state.owner = this;
      state.startDate = PV1Date;
      bool Result = true;
      state.seikTable = new SeikTable();
      state.seikRow = new TSeikRc(0);
      state.caleTable = new CalendarTable();
      state.templateRow = default(TCaleRc);
      // caleRows is indexed by the CALES shift number, so 1..24 fit.
      state.caleRows = new TCaleRc[25];
      state.lastCaleNo = 1;
      state.firstCaleNo = 1;
      state.lastPoint = 0;
      state.powerPoint = 0;
      state.rangeIndex = 0;
      state.skakuValue = 1;
      state.includeHoliday = CalendarConfig.IncludeHoliday;
      bool futureExists, pastExists;
      string firstCaleDate = "";
      string lastCaleDate = "";
      // -9999 means the wide point of startDate has not been found yet; SaveCaleRows writes
      // nothing until it is.
      state.basePoint = -9999;
      state.endPoint = 0;
      state.currentPoint = 0;

      // With these offsets at 0, util's point accessors address wide indexes directly during the
      // build.
      AppGlobals.SaCaleP = 0;
      AppGlobals.WideCaleP0 = 0;
      AppGlobals.WideCaleP1 = 0;

      util.SetDate(AppGlobals.WideCaleP0, "!!NotRead");
      AppGlobals.NeedMCaleOpen = false;

      string pastDate, futureDate, today;
      bool isUpper;
      int shiftCount = 0;
      state.dayIndexes = new List<int>();

      // Same 9-character normalization as in SeikNewCale: a 10-character value becomes 8 digits
      // plus a chokuc character, and any other length except 9 gets shift '1'.
      if (state.startDate.Length == 10)
        state.startDate = util.CutYMD8(state.startDate) + util.chokuc(util.ConvI(TextExtensions.Substr(state.startDate, 8, 2)));
      if (state.startDate.Length != 9)
        state.startDate = util.CutYMD8(state.startDate) + "1";

      // Each finished month calls SaveCaleRows, which writes the seik rows for the points that
      // month covered.
      state.onRowUpdated = state.SaveCaleRows;
      Func<int, int, string, string, bool> buildRange = state.BuildCaleRange;

      try
      {
        // Every write is in one transaction named cCaleTenkai. Early returns inside the try leave
        // Result false, so finally rolls back.
        db.BeginTrans(AppGlobals.cCaleTenkai, false);

        // Clears per-calendar values and every date in the wide range, 0 to PastDays +
        // CaleAddCount + FutureDays.
        util.NewWideCaleCDays();
        for (int i = 0; i <= (CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays); i++)
        {
          util.SetDate(i, "");
        }

        // Today only needs to be 9 characters long: anything else becomes its 8-digit date plus
        // shift '1'.
        today = AppGlobals.Today19S;
        if (today.Length != 9)
        {
          today = util.CutYMD8(today) + "1";
        }
        if (util.IsDate(today, false, false) == false)
        {
          Result = false;
          return Result;
        }

        // firstCaleDate is the first day of the earliest month header (CALENO 0, CALES 0) with
        // shift '1'. The past scan runs only if today is after it.
        string minCaleName = db.GetStr("select MIN(CALENAME) from " + AppStartup.CaleTbl + " where CALENO=0 and CALES=0");
        if (TextExtensions.isNotNull(minCaleName))
        {
          decimal firstDay = db.GetDcm("select WDAYNUM1 from " + AppStartup.CaleTbl + " where CALENAME="
                  + db.QuoteValue(minCaleName) + " and CALENO=0 and CALES=0");
          firstCaleDate = util.CutYMD8(util.ConvS(firstDay, false)) + "1";
          if (string.Compare(today, firstCaleDate) > 0)
          {
            pastExists = true;
          }
          else
          {
            pastExists = false;
          }
        }
        else
        {
          pastExists = false;
        }

        // lastCaleDate is the last day of the latest month plus its highest shift from the
        // CALETYPE 2, CALENO 1 rows. Example: DAYN 30 and a top CALES of 3 give WDAYNUM30's date
        // plus chokuc(3).
        string maxCaleName = db.GetStr("select MAX(CALENAME) from " + AppStartup.CaleTbl + " where CALENO=0 and CALES=0");
        if (TextExtensions.isNotNull(maxCaleName))
        {
          int dayCount = db.GetInt("select DAYN from " + AppStartup.CaleTbl + " where CALENAME="
                  + db.QuoteValue(maxCaleName) + " and CALENO=0 and CALES=0");
          decimal lastDay = db.GetDcm("select WDAYNUM" + dayCount.ToString() + " from " + AppStartup.CaleTbl + " where CALENAME="
                  + db.QuoteValue(maxCaleName) + " and CALENO=0 and CALES=0");
          shiftCount = db.GetInt("Select max(CALES) from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(maxCaleName) + ")and(CALETYPE=2)and(CALENO=1)");
          lastCaleDate = util.CutYMD8(util.ConvS(lastDay, false)) + util.chokuc(shiftCount);
          if (string.Compare(lastCaleDate, today) > 0)
          {
            futureExists = true;
          }
          else
          {
            futureExists = false;
          }
        }
        else
        {
          futureExists = false;
        }

        // do/while(false) lets any stage leave with break and still reach EndTrans.
        do
        {
          // future range
          Result = true;
          // Counts slots after today, month by month, until CaleAddCount + CalendarRangeFutureDays
          // are counted or lastCaleDate is reached. futureDate ends as the last slot counted, and
          // the count starts at 1.
          state.rangeIndex = 1;
          state.rangeStart = util.CutYMD8(today) + "1";
          state.rangeEnd = TextExtensions.Substr(state.rangeStart, 0, 6);
          futureDate = today;

          while ((futureExists && (state.rangeIndex < AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays)) && Result)
          {
            // A month with no header ends the scan quietly; the shortfall is caught below by the
            // count checks.
            if (state.caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME="
                            + db.QuoteValue(state.rangeEnd) + ")and(CALENO=0)and(CALES=0)", false, null) == false)
            {
              break;
            }
            state.caleRow = state.caleTable.All;

            // Only the first month starts part-way: startIndex is the first day on or after today,
            // or DayN. Later months start at day 1.
            if (TextExtensions.isNotNull(state.rangeStart))
            {
              state.startIndex = 0;
              do
              {
                state.startIndex++;
              }
              while ((state.startIndex < state.caleRow.DayN) && (string.Compare(util.Decim2Cale(state.caleRow.WdayNum[state.startIndex]), state.rangeStart) < 0));
              state.rangeStart = "";
            }
            else
            {
              state.startIndex = 1;
            }

            // Shift rows (CALETYPE 2, CALENO 1) of the month are needed to know which shifts work
            // each day; without them the month is reported and the scan fails.
            bool reached = false;
            if (state.caleTable.GetSQL("Select * from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(state.rangeEnd) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES", false, null) == false)
            {
              util.MsgS(MessageTranslator.TransMsg(39176) + state.rangeEnd, null);
              Result = false;
            }
            else
            {
              // Rows are stored by their CALES value and read in ascending order, so skakuValue
              // ends as the highest shift number.
              do
              {
                state.caleRows[state.caleTable.CaleS] = state.caleTable.All;
              }
              while (state.caleTable.Next());
              state.skakuValue = state.caleTable.CaleS;

              for (int day = state.startIndex; day <= state.caleRow.DayN && !reached; day++)
              {
                for (int shift = 1; shift <= state.skakuValue; shift++)
                {
                  // A slot counts when holidays are included or that shift has a value above 0 on
                  // that day. Slots compare as 9-character strings, date first, then the shift
                  // character.
                  if (state.includeHoliday || state.caleRows[shift].WdayNum[day] > 0.0M)
                  {
                    string slot = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day])) + util.chokuc(shift).ToString();
                    // At lastCaleDate the scan stops. An exact hit is counted; a slot already past
                    // it sets futureDate to the previous day with the same shift.
                    if (string.Compare(slot, lastCaleDate) >= 0)
                    {
                      if (slot == lastCaleDate)
                      {
                        futureDate = slot;
                        state.rangeIndex++;
                      }
                      else
                      {
                        futureDate = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day - 1])) + util.chokuc(shift).ToString();
                      }
                      Result = true;
                      reached = true;
                      break;
                    }
                    // Only slots later than the last counted one advance the count, so a slot is
                    // never counted twice.
                    if (string.Compare(slot, futureDate) > 0)
                    {
                      state.rangeIndex++;
                      futureDate = slot;
                      if (state.rangeIndex >= AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays)
                      {
                        Result = true;
                        reached = true;
                        break;
                      }
                    }
                  }
                }
              }
            }
            if (reached)
            {
              break;
            }
            // Moves to the next month name through util.CalcYYMM.
            state.rangeEnd = util.CalcYYMM(state.rangeEnd, 1);
          }

          // A month whose shift rows are missing stops the build with message 31598.
          if (Result == false)
          {
            util.MsgS(MessageTranslator.TransMsg(31598), null);
            break;
          }

          // past range
          AppGlobals.LDateCalePoint = state.rangeIndex;
          // LDateCalePoint now holds only the future count; it becomes an absolute index once the
          // past count is known. The past scan mirrors the future one backwards from today,
          // counting up to CalendarRangePastDays slots and stopping at firstCaleDate.
          Result = true;
          state.rangeIndex = 0;
          state.rangeStart = util.CutYMD8(today) + "1";
          state.rangeEnd = TextExtensions.Substr(state.rangeStart, 0, 6);
          pastDate = today;

          while ((pastExists && (state.rangeIndex < CalendarConfig.CalendarRangePastDays)) && Result)
          {
            if (state.caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME="
                            + db.QuoteValue(state.rangeEnd) + ")and(CALENO=0)and(CALES=0)", false, null) == false)
            {
              break;
            }
            state.caleRow = state.caleTable.All;

            if (TextExtensions.isNotNull(state.rangeStart))
            {
              // First month: steps back from DayN to the last day on or before today, skipping
              // entries whose WdayNum is 0.
              state.startIndex = state.caleRow.DayN + 1;
              do
              {
                state.startIndex--;
              }
              while ((state.startIndex > 1) && ((string.Compare(util.Decim2Cale(state.caleRow.WdayNum[state.startIndex]), state.rangeStart) > 0) || (state.caleRow.WdayNum[state.startIndex] == 0.0M)));
              state.rangeStart = "";
            }
            else
            {
              state.startIndex = state.caleRow.DayN;
            }

            bool reached = false;
            if (state.caleTable.GetSQL("Select * from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(state.rangeEnd) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES desc", false, null) == false)
            {
              util.MsgS(MessageTranslator.TransMsg(39176) + state.rangeEnd, null);
              Result = false;
            }
            else
            {
              // Rows arrive in descending CALES order, so the highest shift number is read before
              // the loop stores them.
              state.skakuValue = state.caleTable.CaleS;
              do
              {
                state.caleRows[state.caleTable.CaleS] = state.caleTable.All;
              }
              while (state.caleTable.Next());

              for (int day = state.startIndex; day >= 1 && !reached; day--)
              {
                for (int shift = state.skakuValue; shift >= 1; shift--)
                {
                  // Day entries with WdayNum 0 are skipped; the header of a short month leaves its
                  // tail at 0.
                  if (state.caleRow.WdayNum[day] != 0.0M)
                  {
                    if (state.includeHoliday || state.caleRows[shift].WdayNum[day] > 0.0M)
                    {
                      string slot = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day])) + util.chokuc(shift).ToString();
                      // Reaching firstCaleDate stops the scan. An exact hit is counted; an earlier
                      // slot sets pastDate to the next day with the same shift.
                      if (string.Compare(slot, firstCaleDate) <= 0)
                      {
                        if (slot == firstCaleDate)
                        {
                          pastDate = slot;
                          state.rangeIndex++;
                        }
                        else
                        {
                          pastDate = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day + 1])) + util.chokuc(shift).ToString();
                        }
                        Result = true;
                        reached = true;
                        break;
                      }
                      if (string.Compare(slot, pastDate) < 0)
                      {
                        state.rangeIndex++;
                        pastDate = slot;
                        if (state.rangeIndex >= CalendarConfig.CalendarRangePastDays)
                        {
                          Result = true;
                          reached = true;
                          break;
                        }
                      }
                    }
                  }
                }
              }
            }
            if (reached)
            {
              break;
            }
            state.rangeEnd = util.CalcYYMM(state.rangeEnd, -1);
          }

          if (Result == false)
          {
            util.MsgS(MessageTranslator.TransMsg(31598), null);
            break;
          }

          // Both months that today plus or minus the configured day counts fall in must exist as
          // headers. The count query returns 0 when either is missing.
          string pastMonth = TextExtensions.Substr(util.CalcYYMMDD(AppGlobals.Today19S, -CalendarConfig.CalendarRangePastDays, ""), 0, 6);
          string futureMonth = TextExtensions.Substr(util.CalcYYMMDD(AppGlobals.Today19S, CalendarConfig.CalendarRangeFutureDays, ""), 0, 6);
          if (AppGlobals.NeedMCaleOpen == false
              && db.GetInt("select count(*) from " + AppStartup.CaleTbl + " where exists(select CALENAME from " + AppStartup.CaleTbl + " where CALENAME=" + db.QuoteValue(pastMonth) + " and CALENO=0 and CALES=0) and exists(select CALENAME from " + AppStartup.CaleTbl + " where CALENAME=" + db.QuoteValue(futureMonth) + " and CALENO=0 and CALES=0)") == 0)
          {
            AppGlobals.NeedMCaleOpen = true;
          }
          // A scan that counted fewer slots than configured also means the month calendar has to
          // be extended.
          if (state.rangeIndex < CalendarConfig.CalendarRangePastDays || AppGlobals.LDateCalePoint < CalendarConfig.CalendarRangeFutureDays)
          {
            AppGlobals.NeedMCaleOpen = true;
          }
          // With the range not covered, the build stops and names the month span to be filled.
          if (AppGlobals.NeedMCaleOpen)
          {
            util.MsgS(MessageTranslator.TransMsg(33881)
                    + "\r\n\r\n   " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(35638)
                    + "\r\n      " + MessageTranslator.TransMsg(35639) + "=" + CalendarConfig.CalendarRangePastDays.ToString()
                    + "\r\n      " + MessageTranslator.TransMsg(35640) + "=" + CalendarConfig.CalendarRangeFutureDays.ToString()
                    + "\r\n\r\n" + MessageTranslator.TransMsg(33885)
                    + "\r\n   " + MessageTranslator.TransMsg(28257) + pastMonth + " ～ " + futureMonth, null);
            Result = false;
            return Result;
          }

          // futureState -1: futureDate lies between the day before lastCaleDate and lastCaleDate,
          // so the range reaches the calendar's end and only a warning is shown. futureState -2:
          // futureDate is after lastCaleDate, which stops the build with NeedMCaleOpen set.
          string futureMessage = "";
          string dayBeforeLast = util.CalcYYMMDD(lastCaleDate, -1, "");
          int futureState = 0;
          if (string.Compare(dayBeforeLast, futureDate) <= 0 && string.Compare(futureDate, lastCaleDate) <= 0)
          {
            futureState = -1;
          }
          else if (string.Compare(lastCaleDate, futureDate) < 0)
          {
            futureState = -2;
          }
          if (futureState != 0)
          {
            if (futureState == -2)
            {
              futureMessage = MessageTranslator.TransMsg(33886);
            }
            else
            {
              futureMessage = MessageTranslator.TransMsg(33887);
            }
            futureMessage = futureMessage + "\r\n\r\n\r\n" + MessageTranslator.TransMsg(33888)
                          + "\r\n\r\n   " + MessageTranslator.TransMsg(33889) + "=" + util.ShowDateFormat(futureDate)
                          + "\r\n   " + MessageTranslator.TransMsg(33890) + "=" + util.ShowDateFormat(lastCaleDate)
                          + "\r\n\r\n" + MessageTranslator.TransMsg(36232);
            util.MsgS(futureMessage, null);
            if (futureState == -2)
            {
              AppGlobals.NeedMCaleOpen = true;
              Result = false;
              return Result;
            }
          }

          // pastState -1: pastDate is within the day before the requested start. pastState -2:
          // pastDate is later than the start, so the calendar does not reach back to it.
          string pastMessage = "";
          string dayBeforeStart = util.CalcYYMMDD(state.startDate, -1, "");
          int pastState = 0;
          if (string.Compare(dayBeforeStart, pastDate) <= 0 && string.Compare(pastDate, state.startDate) <= 0)
          {
            pastState = -1;
          }
          else if (string.Compare(state.startDate, pastDate) < 0)
          {
            pastState = -2;
          }
          if (pastState != 0)
          {
            string textOver = "";
            // Coming from SeikKosin, only the -1 case gets the extra text 43427; other callers
            // always get the longer explanation.
            if (FromSeikKoshin)
            {
              if (pastState != -2)
              {
                textOver = MessageTranslator.TransMsg(43427);
              }
            }
            else
            {
              textOver = MessageTranslator.TransMsg(43428) + "\r\n"
                       + "-------------------------------------------------------------------------------" + "\r\n"
                       + MessageTranslator.TransMsg(34286) + "\r\n"
                       + "-------------------------------------------------------------------------------";
            }
            if (pastState == -2)
            {
              pastMessage = MessageTranslator.TransMsg(43429);
            }
            else
            {
              pastMessage = MessageTranslator.TransMsg(43430);
            }
            pastMessage = pastMessage + "\r\n\r\n\r\n" + MessageTranslator.TransMsg(43431)
                        + "\r\n\r\n   " + MessageTranslator.TransMsg(43432) + "=" + util.ShowDateFormat(state.startDate)
                        + "\r\n   " + MessageTranslator.TransMsg(43433) + "=" + util.ShowDateFormat(pastDate)
                        + "\r\n\r\n" + textOver;
            // Coming from SeikKosin, a -2 goes to Err.Exit and a -1 needs the user's consent.
            // Other callers only see the message, and -2 fails.
            if (FromSeikKoshin)
            {
              if (pastState == -2)
              {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(43434) + "\r\n\r\n" + MessageTranslator.TransMsg(43435) + " = " + util.ShowDateFormat(pastDate));
              }
              if (util.MsgDlg(pastMessage, null) == false)
              {
                Result = false;
                return Result;
              }
            }
            else
            {
              util.MsgS(pastMessage, null);
              if (pastState == -2)
              {
                Result = false;
                return Result;
              }
            }
          }

          // FDateCalePoint is the past count, never below 0. Adding it turns LDateCalePoint into
          // the wide index of the last future slot; for example, 60 past and 130 future slots give
          // 60 and 190.
          AppGlobals.FDateCalePoint = util.Large(0, state.rangeIndex);
          AppGlobals.LDateCalePoint += AppGlobals.FDateCalePoint;

          // shiftCount is the highest shift number in futureDate's month, read from the CALETYPE
          // 2, CALENO 1 rows.
          shiftCount = db.GetInt("Select max(CALES) from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(TextExtensions.Substr(futureDate, 0, 6)) + ")and(CALETYPE=2)and(CALENO=1)");
          // The ninth character of the slot is read as a shift number: codes 65 and above lose 55,
          // others lose 48. So 'A' gives 10 and '3' gives 3.
          int shiftNo = System.Convert.ToInt32(System.Convert.ToChar(TextExtensions.Substr(futureDate, 8)));
          if (shiftNo >= 65)
          {
            shiftNo = shiftNo - 55;
          }
          else
          {
            shiftNo = shiftNo - 48;
          }
          string nextDate;
          // nextDate is the slot after futureDate. After the month's highest shift it is the next
          // day with shift 1; otherwise it is the same day with the next shift.
          if (shiftNo == shiftCount)
          {
            nextDate = util.CutYMD8(util.CalcYYMMDD(futureDate, 1, "")) + "1";
          }
          else
          {
            nextDate = util.CutYMD8(futureDate) + util.chokuc(shiftNo + 1);
          }
          // Fills wide points from 1 up to LDateCalePoint, starting at pastDate and bounded by
          // nextDate. Without memoryCheckOnly, SaveCaleRows runs after each month and writes the
          // seik rows once basePoint is known.
          Result = buildRange(0, AppGlobals.LDateCalePoint, pastDate, nextDate);

          // A memory check writes no seik row and sets only SaCaleP 1.
          if (state.memoryCheckOnly)
          {
            AppGlobals.SaCaleP = 1;
          }
          else
          {
            // Guards against a start point beyond the wide array.
            if (state.basePoint - 1 > AppUtilities.WideCale.Length)
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(46234) + "\r\n    " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(46235) + " = " + util.ShowDateFormat(state.startDate) + "\r\n");
            }

            // PV of the last point in the SKUBU=-1 row, read after BuildCaleRange's SaveCaleRows
            // calls have written it in this transaction, must not be before today. The start must
            // not be after today either.
            decimal lastPv = db.GetDcm("select PV" + CalendarConfig.Maxb.ToString() + " from " + AppStartup.SeikTbl + " where SKUBU=-1");
            string lastPvDate = util.ConvS(lastPv, false);
            if (lastPvDate.Length == 10)
              lastPvDate = util.CutYMD8(lastPvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(lastPvDate, 8, 2)));
            if (lastPvDate.Length != 9)
              lastPvDate = util.CutYMD8(lastPvDate) + "1";

            if (string.Compare(today, state.startDate) < 0 || string.Compare(lastPvDate, today) < 0)
            {
              string textError = MessageTranslator.TransMsg(33897) + "\r\n" + "\r\n"
                                 + "   " + MessageTranslator.TransMsg(4887) + "=" + util.ShowDateFormat(today) + "\r\n"
                                 + "   " + MessageTranslator.TransMsg(33778) + "=" + util.ShowDateFormat(state.startDate) + "-" + util.ShowDateFormat(lastPvDate) + "\r\n"
                                 + "\r\n";
              string textOver = "";
              if (FromSeikKoshin)
              {
                textOver = MessageTranslator.TransMsg(43436);
              }
              else
              {
                textOver = MessageTranslator.TransMsg(43428) + "\r\n"
                         + "-------------------------------------------------------------------------------" + "\r\n"
                         + MessageTranslator.TransMsg(34286) + "\r\n"
                         + "-------------------------------------------------------------------------------";
              }
              util.MsgS(textError + textOver, null);
              Result = false;
              return Result;
            }

            state.seikTable = new SeikTable();

            // With SaCaleP = basePoint - 1, seik point y reads wide index y + SaCaleP in the
            // checks below.
            AppGlobals.SaCaleP = state.basePoint - 1;

            string confirmText = "\r\n" + MessageTranslator.TransMsg(34287) + "\r\n\r\n"
                                + MessageTranslator.TransMsg(34607) + "\r\n\r\n"
                                + MessageTranslator.TransMsg(42101) + "\r\n"
                                + MessageTranslator.TransMsg(34608);

            // Compares every stored date with memory. On the first mismatch the user may agree to
            // a full rerun of Cale2Seik, after which this pass stops through reloaded.
            bool reloaded = false;
            if (state.seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + db.QuoteValue(" Cale") + " and SKUBU=-1 and BUMO="
                          + db.QuoteValue(" Cale") + " and NEXTBUMO="
                          + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
            {
              state.seikRow = state.seikTable.All;
              for (int y = 1; y <= AppGlobals.Maxb; y++)
              {
                if (util.Cale2Decim(util.GetDateNonErr(y)) != state.seikRow.PV[y])
                {
                  if (util.MsgDlg(MessageTranslator.TransMsg(34288) + confirmText, null) == false)
                  {
                    Result = false;
                    return Result;
                  }
                  // The rerun is a nested call that starts the whole build over for the same start
                  // date; if it fails, message 30378 is shown and false returned.
                  if (Cale2Seik(state.startDate, false, false) == false)
                  {
                    util.MsgS(MessageTranslator.TransMsg(30378), null);
                    Result = false;
                    return Result;
                  }
                  reloaded = true;
                  break;
                }
              }
            }
            else
            {
              util.MsgS(MessageTranslator.TransMsg(31594), null);
              Result = false;
              return Result;
            }
            // After a successful rerun the outer do/while is left, because the nested call has
            // already set every global.
            if (reloaded)
            {
              break;
            }

            // Same check for each calendar row. Calendar 1 must exist; later calendars without a
            // row take calendar 1's values.
            for (int y = 1; y <= CalendarConfig.CaleCnt && !reloaded; y++)
            {
              if (state.seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE ="
                            + db.QuoteValue(" Cale" + y.ToString()) + " and SKUBU=" + (-(y + 1)).ToString() + " and BUMO="
                            + db.QuoteValue(" Cale" + y.ToString()) + " and NEXTBUMO="
                            + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
              {
                state.seikRow = state.seikTable.All;
                for (int d = 1; d <= AppGlobals.Maxb; d++)
                {
                  if (util.GetCDays(y, d) != state.seikRow.PV[d])
                  {
                    if (util.MsgDlg(MessageTranslator.TransMsg(34289) + confirmText, null) == false)
                    {
                      Result = false;
                      return Result;
                    }
                    if (Cale2Seik(state.startDate, false, false) == false)
                    {
                      util.MsgS(MessageTranslator.TransMsg(30378), null);
                      Result = false;
                      return Result;
                    }
                    reloaded = true;
                    break;
                  }
                }
              }
              else
              {
                if (y == 1)
                {
                  util.MsgS(MessageTranslator.TransMsg(39179), null);
                  Result = false;
                  return Result;
                }
                else
                {
                  for (int d = 0; d <= AppGlobals.Maxb; d++)
                  {
                    util.SetCDays(y, d, util.GetCDays(1, d));
                  }
                }
              }
            }
            if (reloaded)
            {
              break;
            }

            // With SaCaleP 0, calendar 0 becomes a copy of calendar 1 over the whole wide range,
            // and the '!!ReadOK!' marker goes to wide index 0.
            AppGlobals.SaCaleP = 0;

            for (int d = 0; d <= (CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays); d++)
            {
              util.SetCDays(0, d, util.GetCDays(1, d));
            }
            util.SetDate(AppGlobals.WideCaleP0, "!!ReadOK!");

            if (Result == true)
            {
              AppGlobals.Cale2SeikRead = true;
            }

            // Final offsets: seik point y is wide index y + SaCaleP, so WideCaleP0 = -SaCaleP
            // addresses wide 0, WideCaleP1 wide 1 and WideCalePEnd wide LDateCalePoint. Example:
            // basePoint 61 gives SaCaleP 60, WideCaleP0 -60 and WideCaleP1 -59.
            AppGlobals.SaCaleP = state.basePoint - 1;

            AppGlobals.WideCaleP0 = -AppGlobals.SaCaleP;
            AppGlobals.WideCaleP1 = 1 - AppGlobals.SaCaleP;
            AppGlobals.WideCalePEnd = AppGlobals.LDateCalePoint - AppGlobals.SaCaleP;

            // SeikPV1Date records the start that the stored rows now use; SeikNewCale compares
            // against it.
            AppGlobals.SeikPV1Date = state.startDate;
            AppGlobals.TodayPoint = util.CaleFind(AppGlobals.Today19S, -1, out isUpper);
            // MaxNoukiP is TodayPoint + MaxNoukiB, capped at Maxb.
            AppGlobals.MaxNoukiP = util.Small(AppGlobals.Maxb, AppGlobals.TodayPoint + CalendarConfig.MaxNoukiB);
            // Bucket types are computed last, because they depend on the final SaCaleP and dates.
            Cale2SeikForBucket();
          }
        }
        while (false);

        db.EndTrans(AppGlobals.cCaleTenkai);
      }
      catch (Exception e)
      {
        Result = false;
        db.RBTransErr(AppGlobals.cCaleTenkai, e);
      }
      finally
      {
        // On failure with the transaction still open, rolls back and shows message 34290.
        // Otherwise stores the load time as the number that util.ConvD makes from the yMMddHHmmss
        // text.
        if (Result == false && db.InTrans())
        {
          ((SqlBuilder)db).RBTrans(AppGlobals.cCaleTenkai);
          util.MsgS(MessageTranslator.TransMsg(34290), null);
        }
        else
        {
          DateTime dtn = DateTime.Now;
          AppGlobals.MyMemoryCalendarReadTime = util.ConvD(util.FormatDateTime("yMMddHHmmss", dtn));
        }
        state.seikTable.Free();
        state.caleTable.Free();
      }

      return Result;
    }

    /// <summary>
    /// Loads the wide calendar for the seik rows as they stand: points 1..Maxb take the stored
    /// dates and calendar values, and only the slots before PV1 and after the last PV are built
    /// from CaleTbl. The FindStartPoint callback replaces SaveCaleRows, so no seik row is written;
    /// the transaction only frames the reads.
    /// </summary>
    public bool Seik2MemoryCalendar(string PV1Date)
    {
      MemoryCaleState state = new MemoryCaleState();
      state.owner = this;
      state.startDate = PV1Date;
      bool Result = true;
      SeikTable seikTable = new SeikTable();
      TSeikRc seikRc = new TSeikRc(0);
      state.caleTable = new CalendarTable();
      state.templateRow = default(TCaleRc);
      state.caleRows = new TCaleRc[25];
      state.calePassEnd = 1;
      state.calePass = 1;
      state.dayPoint = 0;
      state.powerPoint = 0;
      state.rangePoint = 0;
      state.caleCount = 1;
      state.includeHoliday = CalendarConfig.IncludeHoliday;
      bool futureExists, pastExists;
      string firstCaleDate = "";
      string lastCaleDate = "";
      state.basePoint = -9999;

      AppGlobals.SaCaleP = 0;
      AppGlobals.WideCaleP0 = 0;
      AppGlobals.WideCaleP1 = 0;

      util.SetDate(AppGlobals.WideCaleP0, "!!NotRead");
      AppGlobals.NeedMCaleOpen = false;

      string pastDate, futureDate, today;
      bool isUpper;
      int shiftCount = 0;
      state.dayOrder = new List<int>();

      if (state.startDate.Length == 10)
        state.startDate = util.CutYMD8(state.startDate) + util.chokuc(util.ConvI(TextExtensions.Substr(state.startDate, 8, 2)));
      if (state.startDate.Length != 9)
        state.startDate = util.CutYMD8(state.startDate) + "1";

      // The callback only looks for basePoint; BuildMemoryRange writes into util alone.
      state.onRowUpdated = state.FindStartPoint;
      Func<int, int, string, string, bool> buildRange = state.BuildMemoryRange;

      try
      {
        db.BeginTrans(AppGlobals.cCaleTenkai, false);
        util.NewWideCaleCDays();
        for (int i = 0; i <= (CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays); i++)
        {
          util.SetDate(i, "");
        }

        // firstPvDate and lastPvDate are the stored first and last slots, normalized to 9
        // characters as in SeikNewCale.
        decimal firstPv = db.GetDcm("select PV1 from " + AppStartup.SeikTbl + " where SKUBU=-1");
        string firstPvDate = util.ConvS(firstPv, false);
        if (firstPvDate.Length == 10)
        {
          firstPvDate = util.CutYMD8(firstPvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(firstPvDate, 8, 2)));
        }
        if (firstPvDate.Length != 9)
        {
          firstPvDate = util.CutYMD8(firstPvDate) + "1";
        }
        decimal lastPv = db.GetDcm("select PV" + AppGlobals.Maxb.ToString() + " from " + AppStartup.SeikTbl + " where SKUBU=-1");
        string lastPvDate = util.ConvS(lastPv, false);
        if (lastPvDate.Length == 10)
        {
          lastPvDate = util.CutYMD8(lastPvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(lastPvDate, 8, 2)));
        }
        if (lastPvDate.Length != 9)
        {
          lastPvDate = util.CutYMD8(lastPvDate) + "1";
        }

        // A last stored slot that is not a valid date ends the load with false.
        if (util.IsDate(lastPvDate, false, false) == false)
        {
          Result = false;
          return Result;
        }

        today = AppGlobals.Today19S;
        if (today.Length != 9)
        {
          today = util.CutYMD8(today) + "1";
        }
        if (util.IsDate(today, false, false) == false)
        {
          Result = false;
          return Result;
        }

        // firstCaleDate and lastCaleDate are found exactly as in Cale2Seik and limit both scans.
        string minCaleName = db.GetStr("select MIN(CALENAME) from " + AppStartup.CaleTbl + " where CALENO=0 and CALES=0");
        if (TextExtensions.isNotNull(minCaleName))
        {
          decimal firstDay = db.GetDcm("select WDAYNUM1 from " + AppStartup.CaleTbl + " where CALENAME="
                  + db.QuoteValue(minCaleName) + " and CALENO=0 and CALES=0");
          firstCaleDate = util.CutYMD8(util.ConvS(firstDay, false)) + "1";
          if (string.Compare(today, firstCaleDate) > 0)
          {
            pastExists = true;
          }
          else
          {
            pastExists = false;
          }
        }
        else
        {
          pastExists = false;
        }

        string maxCaleName = db.GetStr("select MAX(CALENAME) from " + AppStartup.CaleTbl + " where CALENO=0 and CALES=0");
        if (TextExtensions.isNotNull(maxCaleName))
        {
          int dayCount = db.GetInt("select DAYN from " + AppStartup.CaleTbl + " where CALENAME="
                  + db.QuoteValue(maxCaleName) + " and CALENO=0 and CALES=0");
          decimal lastDay = db.GetDcm("select WDAYNUM" + dayCount.ToString() + " from " + AppStartup.CaleTbl + " where CALENAME="
                  + db.QuoteValue(maxCaleName) + " and CALENO=0 and CALES=0");
          shiftCount = db.GetInt("Select max(CALES) from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(maxCaleName) + ")and(CALETYPE=2)and(CALENO=1)");
          lastCaleDate = util.CutYMD8(util.ConvS(lastDay, false)) + util.chokuc(shiftCount);
          if (string.Compare(lastCaleDate, today) > 0)
          {
            futureExists = true;
          }
          else
          {
            futureExists = false;
          }
        }
        else
        {
          futureExists = false;
        }

        do
        {
          // todayIndex is today's seik point: an exact match with Today19S if there is one.
          // Otherwise it is the first point in today's month where today is on or before it, or
          // where the next point is in another month or after today; failing that, the last point.
          // It stays 0 when the date row is missing.
          int todayIndex = 0;
          if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + db.QuoteValue(" Cale")
                        + " and SKUBU=-1 and BUMO=" + db.QuoteValue(" Cale") + " and NEXTBUMO="
                        + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
          {
            string pvDate = "";
            string nextPvDate = "";
            for (int pv = 1; pv <= AppGlobals.Maxb; pv++)
            {
              pvDate = util.ConvS(seikTable.GetPV(pv, false), false);
              if (pvDate.Length == 10)
              {
                pvDate = util.CutYMD8(pvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(pvDate, 8, 2)));
              }
              if (pvDate.Length != 9)
              {
                pvDate = util.CutYMD8(pvDate) + "1";
              }
              if (AppGlobals.Today19S == pvDate)
              {
                todayIndex = pv;
                break;
              }
            }
            if (todayIndex == 0)
            {
              for (int pv = 1; pv <= AppGlobals.Maxb; pv++)
              {
                pvDate = util.ConvS(seikTable.GetPV(pv, false), false);
                // nextPvDate is the neighbour used by the month test below; at the last point it
                // keeps the value from the step before.
                if (pv != AppGlobals.Maxb)
                {
                  nextPvDate = util.ConvS(seikTable.GetPV(pv + 1, false), false);
                }
                if (pvDate.Length == 10)
                {
                  pvDate = util.CutYMD8(pvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(pvDate, 8, 2)));
                  if (pv != AppGlobals.Maxb)
                  {
                    nextPvDate = util.CutYMD8(nextPvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(nextPvDate, 8, 2)));
                  }
                }
                if (pvDate.Length != 9)
                {
                  pvDate = util.CutYMD8(pvDate) + "1";
                  if (pv != AppGlobals.Maxb)
                  {
                    nextPvDate = util.CutYMD8(nextPvDate) + "1";
                  }
                }
                if (AppGlobals.Today19S == pvDate)
                {
                  todayIndex = pv;
                  break;
                }
                if (pv == AppGlobals.Maxb)
                {
                  todayIndex = pv;
                  break;
                }
                if (TextExtensions.Substr(AppGlobals.Today19S, 0, 6) == TextExtensions.Substr(pvDate, 0, 6))
                {
                  if (string.Compare(AppGlobals.Today19S, pvDate) <= 0
                      || TextExtensions.Substr(AppGlobals.Today19S, 0, 6) != TextExtensions.Substr(nextPvDate, 0, 6)
                      || string.Compare(AppGlobals.Today19S, nextPvDate) < 0)
                  {
                    todayIndex = pv;
                    break;
                  }
                }
              }
            }
          }
          // futureSpan is how many future slots are still needed beyond the last stored point.
          // pastSpan is the past part plus the stored points after today; together they make the
          // whole wide range. Example: Maxb 100, todayIndex 30, PastDays 60, CaleAddCount 10,
          // FutureDays 120 give futureSpan 50 and pastSpan 140, so the target is 190.
          int futureSpan = CalendarConfig.CalendarRangeFutureDays - (AppGlobals.Maxb - todayIndex);
          int pastSpan = CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + (AppGlobals.Maxb - todayIndex);

          // future range
          Result = true;
          // The future scan starts from lastPvDate and counts on from pastSpan, so rangePoint ends
          // as an absolute wide index.
          state.rangePoint = pastSpan;
          state.rangeStartDate = util.CutYMD8(lastPvDate) + "1";
          state.rangePrefix = TextExtensions.Substr(state.rangeStartDate, 0, 6);
          futureDate = lastPvDate;

          // Apart from its start and target, the loop works like the future scan in Cale2Seik.
          while ((futureExists && (state.rangePoint < pastSpan + futureSpan)) && Result)
          {
            if (state.caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME="
                            + db.QuoteValue(state.rangePrefix) + ")and(CALENO=0)and(CALES=0)", false, null) == false)
            {
              break;
            }
            state.caleRow = state.caleTable.All;

            if (TextExtensions.isNotNull(state.rangeStartDate))
            {
              state.firstDay = 0;
              do
              {
                state.firstDay++;
              }
              while ((state.firstDay < state.caleRow.DayN) && (string.Compare(util.Decim2Cale(state.caleRow.WdayNum[state.firstDay]), state.rangeStartDate) < 0));
              state.rangeStartDate = "";
            }
            else
            {
              state.firstDay = 1;
            }

            bool reached = false;
            if (state.caleTable.GetSQL("Select * from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(state.rangePrefix) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES", false, null) == false)
            {
              util.MsgS(MessageTranslator.TransMsg(39176) + state.rangePrefix, null);
              Result = false;
            }
            else
            {
              do
              {
                state.caleRows[state.caleTable.CaleS] = state.caleTable.All;
              }
              while (state.caleTable.Next());
              state.caleCount = state.caleTable.CaleS;

              for (int day = state.firstDay; day <= state.caleRow.DayN && !reached; day++)
              {
                for (int shift = 1; shift <= state.caleCount; shift++)
                {
                  if (state.includeHoliday || state.caleRows[shift].WdayNum[day] > 0.0M)
                  {
                    string slot = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day])) + util.chokuc(shift).ToString();
                    if (string.Compare(slot, lastCaleDate) >= 0)
                    {
                      if (slot == lastCaleDate)
                      {
                        futureDate = slot;
                        state.rangePoint++;
                      }
                      else
                      {
                        futureDate = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day - 1])) + util.chokuc(shift).ToString();
                      }
                      Result = true;
                      reached = true;
                      break;
                    }
                    if (string.Compare(slot, futureDate) > 0)
                    {
                      state.rangePoint++;
                      futureDate = slot;
                      if (state.rangePoint >= pastSpan + futureSpan)
                      {
                        Result = true;
                        reached = true;
                        break;
                      }
                    }
                  }
                }
              }
            }
            if (reached)
            {
              break;
            }
            state.rangePrefix = util.CalcYYMM(state.rangePrefix, 1);
          }

          if (Result == false)
          {
            util.MsgS(MessageTranslator.TransMsg(31598), null);
            break;
          }

          // past range
          AppGlobals.LDateCalePoint = state.rangePoint;
          // pastLimit is the number of past slots needed before PV1; the same example gives 60 +
          // 10 - 30 = 40.
          int pastLimit = CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount - todayIndex;
          Result = true;
          state.rangePoint = 0;
          state.rangeStartDate = util.CutYMD8(firstPvDate) + "1";
          state.rangePrefix = TextExtensions.Substr(state.rangeStartDate, 0, 6);
          pastDate = firstPvDate;

          // The past scan runs backwards from firstPvDate rather than from today.
          while ((pastExists && (state.rangePoint < pastLimit)) && Result)
          {
            if (state.caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME="
                            + db.QuoteValue(state.rangePrefix) + ")and(CALENO=0)and(CALES=0)", false, null) == false)
            {
              break;
            }
            state.caleRow = state.caleTable.All;

            if (TextExtensions.isNotNull(state.rangeStartDate))
            {
              state.firstDay = state.caleRow.DayN + 1;
              do
              {
                state.firstDay--;
              }
              while ((state.firstDay > 1) && ((string.Compare(util.Decim2Cale(state.caleRow.WdayNum[state.firstDay]), state.rangeStartDate) > 0) || (state.caleRow.WdayNum[state.firstDay] == 0.0M)));
              state.rangeStartDate = "";
            }
            else
            {
              state.firstDay = state.caleRow.DayN;
            }

            bool reached = false;
            if (state.caleTable.GetSQL("Select * from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(state.rangePrefix) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES desc", false, null) == false)
            {
              util.MsgS(MessageTranslator.TransMsg(39176) + state.rangePrefix, null);
              Result = false;
            }
            else
            {
              state.caleCount = state.caleTable.CaleS;
              do
              {
                state.caleRows[state.caleTable.CaleS] = state.caleTable.All;
              }
              while (state.caleTable.Next());

              for (int day = state.firstDay; day >= 1 && !reached; day--)
              {
                for (int shift = state.caleCount; shift >= 1; shift--)
                {
                  if (state.caleRow.WdayNum[day] != 0.0M)
                  {
                    if (state.includeHoliday || state.caleRows[shift].WdayNum[day] > 0.0M)
                    {
                      string slot = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day])) + util.chokuc(shift).ToString();
                      if (string.Compare(slot, firstCaleDate) <= 0)
                      {
                        if (slot == firstCaleDate)
                        {
                          pastDate = slot;
                          state.rangePoint++;
                        }
                        else
                        {
                          pastDate = util.CutYMD8(util.Decim2Cale(state.caleRow.WdayNum[day + 1])) + util.chokuc(shift).ToString();
                        }
                        Result = true;
                        reached = true;
                        break;
                      }
                      if (string.Compare(slot, pastDate) < 0)
                      {
                        state.rangePoint++;
                        pastDate = slot;
                        if (state.rangePoint >= pastLimit)
                        {
                          Result = true;
                          reached = true;
                          break;
                        }
                      }
                    }
                  }
                }
              }
            }
            if (reached)
            {
              break;
            }
            state.rangePrefix = util.CalcYYMM(state.rangePrefix, -1);
          }

          if (Result == false)
          {
            util.MsgS(MessageTranslator.TransMsg(31598), null);
            break;
          }

          string pastMonth = TextExtensions.Substr(util.CalcYYMMDD(AppGlobals.Today19S, -CalendarConfig.CalendarRangePastDays, ""), 0, 6);
          string futureMonth = TextExtensions.Substr(util.CalcYYMMDD(AppGlobals.Today19S, CalendarConfig.CalendarRangeFutureDays, ""), 0, 6);
          if (AppGlobals.NeedMCaleOpen == false
              && db.GetInt("select count(*) from " + AppStartup.CaleTbl + " where exists(select CALENAME from " + AppStartup.CaleTbl + " where CALENAME=" + db.QuoteValue(pastMonth) + " and CALENO=0 and CALES=0) and exists(select CALENAME from " + AppStartup.CaleTbl + " where CALENAME=" + db.QuoteValue(futureMonth) + " and CALENO=0 and CALES=0)") == 0)
          {
            AppGlobals.NeedMCaleOpen = true;
          }
          // Falling short of pastLimit, or ending the future part before the whole range, means
          // the month calendar has to be extended.
          if (state.rangePoint < pastLimit
              || AppGlobals.LDateCalePoint < CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays)
          {
            AppGlobals.NeedMCaleOpen = true;
          }
          if (AppGlobals.NeedMCaleOpen)
          {
            util.MsgS(MessageTranslator.TransMsg(33881)
                    + "\r\n\r\n   " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(35638)
                    + "\r\n      " + MessageTranslator.TransMsg(35639) + "=" + CalendarConfig.CalendarRangePastDays.ToString()
                    + "\r\n      " + MessageTranslator.TransMsg(35640) + "=" + CalendarConfig.CalendarRangeFutureDays.ToString()
                    + "\r\n\r\n" + MessageTranslator.TransMsg(33885)
                    + "\r\n   " + MessageTranslator.TransMsg(28257) + pastMonth + " ～ " + futureMonth, null);
            Result = false;
            return Result;
          }

          string futureMessage = "";
          string dayBeforeLast = util.CalcYYMMDD(lastCaleDate, -1, "");
          int futureState = 0;
          if (string.Compare(dayBeforeLast, futureDate) <= 0 && string.Compare(futureDate, lastCaleDate) <= 0)
          {
            futureState = -1;
          }
          else if (string.Compare(lastCaleDate, futureDate) < 0)
          {
            futureState = -2;
          }
          if (futureState != 0)
          {
            if (futureState == -2)
            {
              futureMessage = MessageTranslator.TransMsg(33886);
            }
            else
            {
              futureMessage = MessageTranslator.TransMsg(33887);
            }
            futureMessage = futureMessage + "\r\n\r\n\r\n" + MessageTranslator.TransMsg(33888)
                          + "\r\n\r\n   " + MessageTranslator.TransMsg(33889) + "=" + util.ShowDateFormat(futureDate)
                          + "\r\n   " + MessageTranslator.TransMsg(33890) + "=" + util.ShowDateFormat(lastCaleDate)
                          + "\r\n\r\n" + MessageTranslator.TransMsg(36232);
            util.MsgS(futureMessage, null);
            if (futureState == -2)
            {
              AppGlobals.NeedMCaleOpen = true;
              Result = false;
              return Result;
            }
          }

          string pastMessage = "";
          string dayBeforeStart = util.CalcYYMMDD(state.startDate, -1, "");
          int pastState = 0;
          if (string.Compare(dayBeforeStart, pastDate) <= 0 && string.Compare(pastDate, state.startDate) <= 0)
          {
            pastState = -1;
          }
          else if (string.Compare(state.startDate, pastDate) < 0)
          {
            pastState = -2;
          }
          if (pastState != 0)
          {
            // Unlike Cale2Seik there is no SeikKosin caller here, so the longer explanation is
            // always used and -2 always fails.
            string textOver = MessageTranslator.TransMsg(43428) + "\r\n"
                            + "-------------------------------------------------------------------------------" + "\r\n"
                            + MessageTranslator.TransMsg(34286) + "\r\n"
                            + "-------------------------------------------------------------------------------";
            if (pastState == -2)
            {
              pastMessage = MessageTranslator.TransMsg(43429);
            }
            else
            {
              pastMessage = MessageTranslator.TransMsg(43430);
            }
            pastMessage = pastMessage + "\r\n\r\n\r\n" + MessageTranslator.TransMsg(43431)
                        + "\r\n\r\n   " + MessageTranslator.TransMsg(43432) + "=" + util.ShowDateFormat(state.startDate)
                        + "\r\n   " + MessageTranslator.TransMsg(43433) + "=" + util.ShowDateFormat(pastDate)
                        + "\r\n\r\n" + textOver;
            util.MsgS(pastMessage, null);
            if (pastState == -2)
            {
              Result = false;
              return Result;
            }
          }

          // FDateCalePoint is the number of slots before PV1; they fill wide points
          // 1..FDateCalePoint, ending before firstPvDate.
          AppGlobals.FDateCalePoint = util.Large(0, state.rangePoint);

          Result = buildRange(0, AppGlobals.FDateCalePoint, pastDate, firstPvDate);

          if (Result)
          {
            // Stored dates go to wide FDateCalePoint + y. A missing date row or calendar-1 row
            // goes to Err.Exit.
            if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + db.QuoteValue(" Cale")
                          + " and SKUBU=-1 and BUMO=" + db.QuoteValue(" Cale") + " and NEXTBUMO=" + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
            {
              seikRc = seikTable.All;
              for (int y = 1; y <= AppGlobals.Maxb; y++)
              {
                util.SetDate(y + AppGlobals.FDateCalePoint, util.Decim2Cale(seikRc.PV[y]));
              }
            }
            else
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(31594));
            }

            // Calendar y's stored values sit at the same offset; calendars without a row copy
            // calendar 1.
            for (int y = 1; y <= CalendarConfig.CaleCnt; y++)
            {
              if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE =" + db.QuoteValue(" Cale" + y.ToString()) + " and SKUBU=" + (-(y + 1)).ToString() + " and BUMO=" + db.QuoteValue(" Cale" + y.ToString()) + " and NEXTBUMO=" + db.QuoteValue(AppGlobals.NotNextBumo), false, null))
              {
                seikRc = seikTable.All;
                for (int d = 1; d <= AppGlobals.Maxb; d++)
                {
                  util.SetCDays(y, d + AppGlobals.FDateCalePoint, seikRc.PV[d]);
                }
              }
              else if (y == 1)
              {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31595));
              }
              else
              {
                for (int d = 0; d <= AppGlobals.Maxb; d++)
                {
                  util.SetCDays(y, d + AppGlobals.FDateCalePoint, util.GetCDays(1, d + AppGlobals.FDateCalePoint));
                }
              }
            }

            // For each power calendar, walks stored points 1..Maxb month by month. The day row
            // (CALETYPE 1, CALENO 0) lists the month's days and the CALETYPE 3 row gives one value
            // per day. Each matching day sets one point and moves on; if either row is missing,
            // every point on the current date gets the fixed value 8.
            string powerDate = "";
            CalendarTable dayTable = new CalendarTable();
            for (int powerNo = 1; powerNo <= util.MaxPowerCaleNo; powerNo++)
            {
              int point = 1;
              int lastPoint = 0;
              while (point <= AppGlobals.Maxb)
              {
                // point == lastPoint means the last pass did not advance. With UsePowerCalendar
                // this goes to Err.Exit naming the month, and point is stepped on so the loop can
                // end.
                if (point != lastPoint)
                {
                  lastPoint = point;
                }
                else
                {
                  if (CalendarConfig.UsePowerCalendar)
                  {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(54946) + "\r\n"
                               + MessageTranslator.TransMsg(54947) + "\r\n"
                               + MessageTranslator.TransMsg(54948) + "\r\n"
                               + MessageTranslator.TransMsg(54949) + "=" + TextExtensions.Substr(powerDate, 0, 6));
                  }
                  point++;
                  lastPoint = point;
                }
                // powerDate is the 8-digit date of the current point; its first 6 characters name
                // the month row to read.
                powerDate = TextExtensions.Substr(util.GetDate(point + AppGlobals.FDateCalePoint), 0, 8);

                bool fillDefault;
                if (dayTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME="
                                + db.QuoteValue(TextExtensions.Substr(powerDate, 0, 6)) + ")and(CALETYPE=1)and(CALENO=0)", false, null) == false)
                {
                  fillDefault = true;
                }
                else
                {
                  TCaleRc dayRow = dayTable.All;
                  state.lastDay = dayRow.DayN;
                  if (state.caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME="
                                  + db.QuoteValue(TextExtensions.Substr(powerDate, 0, 6)) + ")and(CALETYPE=3)and(CALENO=" + powerNo.ToString() + ")", false, null) == false)
                  {
                    fillDefault = true;
                  }
                  else
                  {
                    fillDefault = false;
                    TCaleRc powerRow = state.caleTable.All;
                    // Only the day equal to powerDate matches, so one point is set for each pass.
                    for (int d = 1; d <= state.lastDay; d++)
                    {
                      if (powerDate == util.CutYMD8(util.Decim2Cale(dayRow.WdayNum[d])))
                      {
                        util.SetPowerDays(powerNo, point + AppGlobals.FDateCalePoint, powerRow.WdayNum[d]);
                        point++;
                        if (point > AppGlobals.Maxb)
                        {
                          break;
                        }
                      }
                    }
                  }
                }

                if (fillDefault)
                {
                  while ((point <= AppGlobals.Maxb)
                         && (TextExtensions.Substr(powerDate, 0, 6) == TextExtensions.Substr(util.GetDate(point + AppGlobals.FDateCalePoint), 0, 6))
                         && (string.Compare(TextExtensions.Substr(powerDate, 0, 8), TextExtensions.Substr(util.GetDate(point + AppGlobals.FDateCalePoint), 0, 8)) >= 0))
                  {
                    util.SetPowerDays(powerNo, point + AppGlobals.FDateCalePoint, 8M);
                    point++;
                  }
                }
              }
            }

            // afterLastPv is the slot after lastPvDate, decoded from its ninth character as in
            // Cale2Seik.
            shiftCount = db.GetInt("Select max(CALES) from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(TextExtensions.Substr(lastPvDate, 0, 6)) + ")and(CALETYPE=2)and(CALENO=1)");
            int shiftNo = System.Convert.ToInt32(System.Convert.ToChar(TextExtensions.Substr(lastPvDate, 8)));
            if (shiftNo >= 65)
            {
              shiftNo = shiftNo - 55;
            }
            else
            {
              shiftNo = shiftNo - 48;
            }
            string afterLastPv;
            if (shiftNo == shiftCount)
            {
              afterLastPv = util.CutYMD8(util.CalcYYMMDD(lastPvDate, 1, "")) + "1";
            }
            else
            {
              afterLastPv = util.CutYMD8(lastPvDate) + util.chokuc(shiftNo + 1);
            }

            // afterFuture is the slot after futureDate, worked out the same way.
            shiftCount = db.GetInt("Select max(CALES) from " + AppStartup.CaleTbl + " where (CALENAME=" + db.QuoteValue(TextExtensions.Substr(futureDate, 0, 6)) + ")and(CALETYPE=2)and(CALENO=1)");
            shiftNo = System.Convert.ToInt32(System.Convert.ToChar(TextExtensions.Substr(futureDate, 8)));
            if (shiftNo >= 65)
            {
              shiftNo = shiftNo - 55;
            }
            else
            {
              shiftNo = shiftNo - 48;
            }
            string afterFuture;
            if (shiftNo == shiftCount)
            {
              afterFuture = util.CutYMD8(util.CalcYYMMDD(futureDate, 1, "")) + "1";
            }
            else
            {
              afterFuture = util.CutYMD8(futureDate) + util.chokuc(shiftNo + 1);
            }
            // The future part fills the wide points after FDateCalePoint + Maxb, up to
            // LDateCalePoint.
            Result = buildRange(AppGlobals.FDateCalePoint + AppGlobals.Maxb, AppGlobals.LDateCalePoint, afterLastPv, afterFuture);
          }

          decimal maxPv = db.GetDcm("select PV" + CalendarConfig.Maxb.ToString() + " from " + AppStartup.SeikTbl + " where SKUBU=-1");
          string maxPvDate = util.ConvS(maxPv, false);
          if (maxPvDate.Length == 10)
            maxPvDate = util.CutYMD8(maxPvDate) + util.chokuc(util.ConvI(TextExtensions.Substr(maxPvDate, 8, 2)));
          if (maxPvDate.Length != 9)
            maxPvDate = util.CutYMD8(maxPvDate) + "1";

          // The stored range must still contain today, and the start date must not be after today.
          if (string.Compare(today, state.startDate) < 0 || string.Compare(maxPvDate, today) < 0)
          {
            string textError = MessageTranslator.TransMsg(33897) + "\r\n"
                               + "\r\n"
                               + "   " + MessageTranslator.TransMsg(4887) + "=" + util.ShowDateFormat(today) + "\r\n"
                               + "   " + MessageTranslator.TransMsg(33778) + "=" + util.ShowDateFormat(state.startDate) + "-" + util.ShowDateFormat(maxPvDate) + "\r\n"
                               + "\r\n";
            string textOver = MessageTranslator.TransMsg(43428) + "\r\n"
                            + "-------------------------------------------------------------------------------" + "\r\n"
                            + MessageTranslator.TransMsg(34286) + "\r\n"
                            + "-------------------------------------------------------------------------------";
            util.MsgS(textError + textOver, null);
            Result = false;
            return Result;
          }

          // The closing steps match Cale2Seik: calendar 0 copies calendar 1, the marker is set,
          // then offsets, TodayPoint, MaxNoukiP and bucket types follow.
          AppGlobals.SaCaleP = 0;
          for (int d = 0; d <= (CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + CalendarConfig.CalendarRangeFutureDays); d++)
          {
            util.SetCDays(0, d, util.GetCDays(1, d));
          }
          util.SetDate(AppGlobals.WideCaleP0, "!!ReadOK!");

          if (Result == true)
          {
            AppGlobals.Cale2SeikRead = true;
          }

          // basePoint was found by FindStartPoint during the BuildMemoryRange calls.
          AppGlobals.SaCaleP = state.basePoint - 1;

          AppGlobals.WideCaleP0 = -AppGlobals.SaCaleP;
          AppGlobals.WideCaleP1 = 1 - AppGlobals.SaCaleP;
          AppGlobals.WideCalePEnd = AppGlobals.LDateCalePoint - AppGlobals.SaCaleP;

          AppGlobals.SeikPV1Date = state.startDate;
          AppGlobals.TodayPoint = util.CaleFind(AppGlobals.Today19S, -1, out isUpper);
          AppGlobals.MaxNoukiP = util.Small(AppGlobals.Maxb, AppGlobals.TodayPoint + CalendarConfig.MaxNoukiB);
          Cale2SeikForBucket();
        }
        while (false);

        // Commits, though only util's memory changed here.
        db.EndTrans(AppGlobals.cCaleTenkai);
      }
      catch (Exception e)
      {
        Result = false;
        db.RBTransErr(AppGlobals.cCaleTenkai, e);
      }
      finally
      {
        if (Result == false && db.InTrans())
        {
          ((SqlBuilder)db).RBTrans(AppGlobals.cCaleTenkai);
          util.MsgS(MessageTranslator.TransMsg(34290), null);
        }
        else
        {
          DateTime dtn = DateTime.Now;
          AppGlobals.MyMemoryCalendarReadTime = util.ConvD(util.FormatDateTime("yMMddHHmmss", dtn));
        }
        seikTable.Free();
        state.caleTable.Free();
      }

      return Result;
    }

    /// <summary>
    /// Gives each seik point 1..Maxb a bucket type from how its date relates to its neighbours, and
    /// stores it with SetCaleBucket. The loop runs only when a SKUBU=-1 row exists. The bound
    /// checks treat util.GetDate(n) as reading wide index n + SaCaleP, so callers set SaCaleP
    /// first.
    /// </summary>
    public bool Cale2SeikForBucket()
    {
      bool Result = false;
      SeikTable seikTable = new SeikTable();
      int bucketCount = 0;
      string date, prevDate, next1, next2, next3, next4, next5, next6;
      bool week6 = false, week5 = false, week4 = false, season10 = false, season15 = false, halfYear = false, quarterFromJan = false, quarterFromApr = false, quarterFromJul = false;
      decimal bucket;

      // Used for any neighbour whose wide index would reach WideCale.Length, so no read goes past
      // the array. The comparisons then use its digits as that neighbour's year and month.
      const string cEharf = "111111111";

      bucket = 0;

      if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where SKUBU=(-1)", false, null))
      {
        for (int Num = 1; Num <= AppGlobals.Maxb; Num++)
        {
          // Day is the default for each point until a rule below picks another type.
          bucket = util.ConvD(AppUtilities.TBucketType.Day);
          date = util.GetDate(Num);
          prevDate = util.GetDate(Num - 1);

          if ((Num + 1 + AppGlobals.SaCaleP) < AppUtilities.WideCale.Length)
          {
            next1 = util.GetDate(Num + 1);
          }
          else
          {
            next1 = cEharf;
          }
          if ((Num + 2 + AppGlobals.SaCaleP) < AppUtilities.WideCale.Length)
          {
            next2 = util.GetDate(Num + 2);
          }
          else
          {
            next2 = cEharf;
          }
          if ((Num + 3 + AppGlobals.SaCaleP) < AppUtilities.WideCale.Length)
          {
            next3 = util.GetDate(Num + 3);
          }
          else
          {
            next3 = cEharf;
          }
          if ((Num + 4 + AppGlobals.SaCaleP) < AppUtilities.WideCale.Length)
          {
            next4 = util.GetDate(Num + 4);
          }
          else
          {
            next4 = cEharf;
          }
          if ((Num + 5 + AppGlobals.SaCaleP) < AppUtilities.WideCale.Length)
          {
            next5 = util.GetDate(Num + 5);
          }
          else
          {
            next5 = cEharf;
          }
          if ((Num + 6 + AppGlobals.SaCaleP) < AppUtilities.WideCale.Length)
          {
            next6 = util.GetDate(Num + 6);
          }
          else
          {
            next6 = cEharf;
          }

          // An open run keeps its bucket type for a fixed number of points without looking at
          // dates: 2 for a half year, 4 for quarters, then 6, 5 or 4 for weeks, 3 for Season10 and
          // 2 for Season15.
          if (halfYear == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Half);
            if (bucketCount == 2)
            {
              bucketCount = 0;
              halfYear = false;
            }
          }
          else if (quarterFromJan == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            if (bucketCount == 4)
            {
              bucketCount = 0;
              quarterFromJan = false;
            }
          }
          else if (quarterFromApr == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            if (bucketCount == 4)
            {
              bucketCount = 0;
              quarterFromApr = false;
            }
          }
          else if (quarterFromJul == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            if (bucketCount == 4)
            {
              bucketCount = 0;
              quarterFromJul = false;
            }
          }
          else if (week6 == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Week);
            if (bucketCount == 6)
            {
              bucketCount = 0;
              week6 = false;
            }
          }
          else if (week5 == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Week);
            if (bucketCount == 5)
            {
              bucketCount = 0;
              week5 = false;
            }
          }
          else if (week4 == true)
          {
            bucketCount++;
            bucket = util.ConvD(AppUtilities.TBucketType.Week);
            if (bucketCount == 4)
            {
              bucketCount = 0;
              week4 = false;
            }
          }
          else if (season10 == true)
          {
            // The three Season10 branches set the same type; the run ends at the third point.
            bucketCount++;
            if (bucketCount == 1)
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Season10);
            }
            else if (bucketCount == 2)
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Season10);
            }
            else if (bucketCount == 3)
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Season10);
            }

            if (bucketCount == 3)
            {
              bucketCount = 0;
              season10 = false;
            }
          }
          else if (season15 == true)
          {
            bucketCount++;
            if (bucketCount == 1)
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Season15);
            }
            else if (bucketCount == 2)
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Season15);
            }
            if (bucketCount == 2)
            {
              bucketCount = 0;
              season15 = false;
            }
          }
          else
          {
            // Otherwise the patterns are tested in order and the first match wins. Dates compare
            // by their first 4 characters (year) and first 6 (year and month). Year: a January
            // point alone in its year.
            if (TextExtensions.Substr(date, 4, 2) == "01" && TextExtensions.Substr(prevDate, 0, 4) != TextExtensions.Substr(date, 0, 4)
              && TextExtensions.Substr(date, 0, 4) != TextExtensions.Substr(next1, 0, 4))
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Year);
            }
            else if (TextExtensions.Substr(date, 4, 2) == "01" && TextExtensions.Substr(next1, 4, 2) == "07" && TextExtensions.Substr(date, 0, 4) == TextExtensions.Substr(next1, 0, 4))
            {
              // January followed by July in the same year opens a 2-point half-year run. A July
              // that ends its year is a single half.
              halfYear = true;
              bucketCount++;
              bucket = util.ConvD(AppUtilities.TBucketType.Half);
            }
            else if (TextExtensions.Substr(date, 4, 2) == "07" && TextExtensions.Substr(date, 0, 4) != TextExtensions.Substr(next1, 0, 4))
            {
              bucket = util.ConvD(AppUtilities.TBucketType.Half);
            }
            else if (TextExtensions.Substr(date, 4, 2) == "01" && TextExtensions.Substr(next1, 4, 2) == "04" && TextExtensions.Substr(date, 0, 4) == TextExtensions.Substr(next1, 0, 4))
            {
              // January followed by April opens a 4-point quarter run; for points Jan, Apr, Jul,
              // Oct the count goes 1, 2, 3, 4, all Quarter.
              quarterFromJan = true;
              bucketCount++;
              bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            }
            else if (TextExtensions.Substr(date, 4, 2) == "04" && TextExtensions.In(TextExtensions.Substr(next1, 4, 2), "07") && TextExtensions.Substr(date, 0, 4) == TextExtensions.Substr(next1, 0, 4))
            {
              // April followed by July starts at count 2, so April, July and October finish the
              // run at 4.
              quarterFromApr = true;
              bucketCount = 2;
              bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            }
            else if (TextExtensions.Substr(date, 4, 2) == "07" && TextExtensions.In(TextExtensions.Substr(next1, 4, 2), "10") && TextExtensions.Substr(date, 0, 4) == TextExtensions.Substr(next1, 0, 4))
            {
              // July followed by October starts at count 3, so the run ends at October.
              quarterFromJul = true;
              bucketCount = 3;
              bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            }
            else if (TextExtensions.Substr(date, 4, 2) == "10" && TextExtensions.Substr(date, 0, 4) != TextExtensions.Substr(next1, 0, 4))
            {
              // An October that ends its year is a single quarter.
              bucket = util.ConvD(AppUtilities.TBucketType.Quarter);
            }
            else if (TextExtensions.Substr(prevDate, 0, 6) != TextExtensions.Substr(date, 0, 6) && TextExtensions.Substr(date, 0, 6) != TextExtensions.Substr(next1, 0, 6))
            {
              // A point alone in its month is a Month bucket.
              bucket = util.ConvD(AppUtilities.TBucketType.Month);
            }
            else if (TextExtensions.Substr(prevDate, 0, 6) != TextExtensions.Substr(date, 0, 6) && TextExtensions.Substr(date, 0, 6) == TextExtensions.Substr(next1, 0, 6)
                 && TextExtensions.Substr(next1, 0, 6) == TextExtensions.Substr(next2, 0, 6) && TextExtensions.Substr(next2, 0, 6) == TextExtensions.Substr(next3, 0, 6)
                 && TextExtensions.Substr(next3, 0, 6) == TextExtensions.Substr(next4, 0, 6) && TextExtensions.Substr(next4, 0, 6) == TextExtensions.Substr(next5, 0, 6)
                 && TextExtensions.Substr(next5, 0, 6) != TextExtensions.Substr(next6, 0, 6))
            {
              // A point that opens its month with exactly 6 points in that month starts a 6-point
              // Week run.
              week6 = true;
              bucketCount = 1;
              bucket = util.ConvD(AppUtilities.TBucketType.Week);
            }
            else if (TextExtensions.Substr(prevDate, 0, 6) != TextExtensions.Substr(date, 0, 6) && TextExtensions.Substr(date, 0, 6) == TextExtensions.Substr(next1, 0, 6)
                 && TextExtensions.Substr(next1, 0, 6) == TextExtensions.Substr(next2, 0, 6) && TextExtensions.Substr(next2, 0, 6) == TextExtensions.Substr(next3, 0, 6)
                 && TextExtensions.Substr(next3, 0, 6) == TextExtensions.Substr(next4, 0, 6) && TextExtensions.Substr(next4, 0, 6) != TextExtensions.Substr(next5, 0, 6))
            {
              // Exactly 5 points in the month give a 5-point Week run.
              week5 = true;
              bucketCount = 1;
              bucket = util.ConvD(AppUtilities.TBucketType.Week);
            }
            else if (TextExtensions.Substr(prevDate, 0, 6) != TextExtensions.Substr(date, 0, 6) && TextExtensions.Substr(date, 0, 6) == TextExtensions.Substr(next1, 0, 6)
                 && TextExtensions.Substr(next1, 0, 6) == TextExtensions.Substr(next2, 0, 6) && TextExtensions.Substr(next2, 0, 6) == TextExtensions.Substr(next3, 0, 6)
                 && TextExtensions.Substr(next3, 0, 6) != TextExtensions.Substr(next4, 0, 6))
            {
              // Exactly 4 points in the month give a 4-point Week run. Example: the first 4 points
              // share a year-month and the 5th does not.
              week4 = true;
              bucketCount = 1;
              bucket = util.ConvD(AppUtilities.TBucketType.Week);
            }
            else if (TextExtensions.Substr(prevDate, 0, 6) != TextExtensions.Substr(date, 0, 6) && TextExtensions.Substr(date, 0, 6) == TextExtensions.Substr(next1, 0, 6)
                 && TextExtensions.Substr(next1, 0, 6) == TextExtensions.Substr(next2, 0, 6) && TextExtensions.Substr(next2, 0, 6) != TextExtensions.Substr(next3, 0, 6))
            {
              // Exactly 3 points in the month give Season10, and exactly 2 give Season15 below.
              season10 = true;
              bucketCount = 1;
              bucket = util.ConvD(AppUtilities.TBucketType.Season10);
            }
            else if (TextExtensions.Substr(prevDate, 0, 6) != TextExtensions.Substr(date, 0, 6) && TextExtensions.Substr(date, 0, 6) == TextExtensions.Substr(next1, 0, 6)
                 && TextExtensions.Substr(next1, 0, 6) != TextExtensions.Substr(next2, 0, 6))
            {
              season15 = true;
              bucketCount = 1;
              bucket = util.ConvD(AppUtilities.TBucketType.Season15);
            }
            else
            {
              // A point in a month with more than 6 points, or one that does not open its month,
              // stays Day.
              bucket = util.ConvD(AppUtilities.TBucketType.Day);
            }
          }
          util.SetCaleBucket(Num, bucket);
        }
      }
      return Result;
    }

    /// <summary>
    /// Writes ioh over its seik row, keyed by CODE, SKUBU, BUMO and NEXTBUMO. Only PV columns that
    /// differ from iog are listed, while SKAKU and SDKAKU are always set. Returns true when the
    /// update reports 0 or more; an exception is pooled through Err.Pool and returns false.
    /// </summary>
    private bool UpdSeikFuncR(TSeikRc iog, TSeikRc ioh)
    {
      bool Result;
      string setPart = "";
      string sql = "";

      Result = false;
      for (int i = 1; i <= AppGlobals.Maxb; i++)
      {
        if (iog.PV[i] != ioh.PV[i])
        {
          // ParenthesizeNumber formats each changed value for the SET list, e.g. ',PV12=' followed
          // by the formatted number.
          setPart = setPart + ",PV" + i.ToString() + "=" + db.ParenthesizeNumber(ioh.PV[i]);
        }
      }
      // SKAKU and SDKAKU go first, so the statement is never left without a column to set.
      setPart = "SKAKU=" + ioh.SKaku.ToString() + ",SDKAKU=" + ioh.SDKaku.ToString() + setPart;
      if (TextExtensions.isNotNull(setPart))
      {
        sql = "update " + AppStartup.SeikTbl + " Set " + setPart + " where CODE=" + db.QuoteValue(ioh.Code) + " and SKUBU=" + ioh.SKubu.ToString() + " and BUMO=" + db.QuoteValue(ioh.Bumo) + " and NEXTBUMO=" + db.QuoteValue(ioh.NextBumo);
        try
        {
          Result = 0 <= db.ExeSQLNoInputDate(sql);
          if (Result == false)
          {
            util.MsgS("SeikPut Error Count=0" + "\r\n" + sql, null);
          }
        }
        catch
        {
          // The failing statement is kept in the pooled message, and Result stays false.
          AppStartup.Err.Pool("SeikPut Error\r\n" + sql);
        }
      }
      else
      {
        Result = true;
      }
      return Result;
    }

    /// <summary>
    /// Working state for one Cale2Seik run, shared between its scans, BuildCaleRange and the
    /// SaveCaleRows callback. Points are wide-calendar indexes unless noted. basePoint is the wide
    /// index of startDate, or -9999 until it is found.
    /// </summary>
    private sealed class CaleSeikState
    {
      public bool memoryCheckOnly;
      public int basePoint;
      public SeikCalendarSync owner;
      /// <summary>
      /// Wide index of the last slot that BuildCaleRange has filled.
      /// </summary>
      public int lastPoint;
      public string startDate;
      /// <summary>
      /// basePoint + Maxb; SaveCaleRows stops once currentPoint passes it.
      /// </summary>
      public int endPoint;
      /// <summary>
      /// Seik point already written; the next save starts at currentPoint + 1.
      /// </summary>
      public int currentPoint;
      public SeikTable seikTable;
      public TSeikRc seikRow;
      /// <summary>
      /// Highest shift number of the current month; every row written also stores it in SKaku.
      /// </summary>
      public int skakuValue;
      /// <summary>
      /// Calendars in the current pass; SaveCaleRows writes calendars firstCaleNo..lastCaleNo-1.
      /// </summary>
      public int firstCaleNo;
      public int lastCaleNo;
      public int rangeIndex;
      public int startIndex;
      public string rangeStart;
      public string rangeEnd;
      /// <summary>
      /// Shift order for the current month, starting with the first shift written on or after
      /// fromDate.
      /// </summary>
      public List<int> dayIndexes;
      public CalendarTable caleTable;
      public int maxDays;
      /// <summary>
      /// Called after each month; Cale2Seik sets it to SaveCaleRows.
      /// </summary>
      public Action onRowUpdated;
      public TCaleRc caleRow;
      /// <summary>
      /// Shift rows of the current month, indexed by CALES.
      /// </summary>
      public TCaleRc[] caleRows;
      public bool includeHoliday;
      public TCaleRc templateRow;
      /// <summary>
      /// Last wide point given a power value for the current power calendar.
      /// </summary>
      public int powerPoint;

      /// <summary>
      /// Writes the part of the seik calendar rows that the month just built covers. It does
      /// nothing for a memory check, or until startDate appears in memory. The first time the start
      /// appears, basePoint is found by searching back from lastPoint and endPoint is set to
      /// basePoint + Maxb. SaCaleP is set so seik point p reads wide p + basePoint - 1, then set
      /// back to 0.
      /// </summary>
      internal void SaveCaleRows()
      {
        if (memoryCheckOnly)
        {
          return;
        }
        if (basePoint == -9999 && string.Compare(owner.util.GetDateNonErr(lastPoint), startDate) >= 0)
        {
          for (int point = lastPoint; point >= 1; point--)
          {
            if (string.Compare(owner.util.GetDateNonErr(point), startDate) == 0)
            {
              basePoint = point;
              endPoint = basePoint + AppGlobals.Maxb;
              break;
            }
          }
        }
        // Nothing is written before the start is found or after the last seik point has been
        // written.
        if (basePoint == -9999 || currentPoint > endPoint)
        {
          return;
        }
        AppGlobals.SaCaleP = basePoint - 1;
        if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where SKUBU=-1", false, null))
        {
          seikRow = seikTable.All;
        }
        else
        {
          seikRow.Clear(0);
        }
        // Only points after currentPoint are rewritten, as Cale2Decim values of the slot dates.
        // PV0 is zeroed and SKaku takes the current shift count.
        for (int point = currentPoint + 1; point <= AppGlobals.Maxb; point++)
        {
          seikRow.PV[point] = owner.util.Cale2Decim(owner.util.GetDateNonErr(point));
        }
        seikRow.PV[0] = 0;
        seikRow.SKaku = skakuValue;
        // A row whose Code is null or empty gets its key fields and is inserted; otherwise it is
        // Put and Posted.
        if (TextExtensions.isNull(seikRow.Code))
        {
          seikRow.SKubu = -1;
          seikRow.Code = " Cale";
          seikRow.Bumo = seikRow.Code;
          seikTable.Insert(seikRow);
        }
        else
        {
          seikTable.Put(seikRow, 0);
          seikTable.Post(true, false, true);
        }
        // Calendar caleNo goes to the row with SKUBU -(caleNo+1) and code ' Cale' plus the number.
        // Its values come from util.GetCDays(caleNo - (firstCaleNo - 1), point); for example,
        // caleNo 2 is SKUBU -3, code ' Cale2'.
        for (int caleNo = firstCaleNo; caleNo < lastCaleNo; caleNo++)
        {
          if (seikTable.GetSQL("select * from " + AppStartup.SeikTbl + " where SKUBU=" + (-(caleNo + 1)).ToString(), false, null))
          {
            seikRow = seikTable.All;
          }
          else
          {
            seikRow.Clear(0);
          }
          for (int point = currentPoint + 1; point <= AppGlobals.Maxb; point++)
          {
            seikRow.PV[point] = owner.util.GetCDays(caleNo - (firstCaleNo - 1), point);
          }
          seikRow.SKaku = skakuValue;
          if (TextExtensions.isNull(seikRow.Code))
          {
            seikRow.SKubu = -(caleNo + 1);
            seikRow.Code = " Cale" + caleNo.ToString();
            seikRow.Bumo = seikRow.Code;
            seikTable.Insert(seikRow);
          }
          else
          {
            seikTable.Put(seikRow, 0);
            seikTable.Post(true, false, true);
          }
        }
        // SaCaleP goes back to 0 so the build keeps addressing wide indexes directly.
        AppGlobals.SaCaleP = 0;
        // The seik point of lastPoint is lastPoint - (basePoint - 1). Example: basePoint 61 and
        // lastPoint 90 give 30, so the next save starts at seik point 31.
        currentPoint = lastPoint - basePoint + 1;
      }

      /// <summary>
      /// Fills the wide points after fromPoint, month by month from fromDate's month, with slot
      /// dates, per-calendar values and power values. It stops when the date at rangeIndex reaches
      /// toDate, when toPoint is reached, or when a month is missing, and runs onRowUpdated after
      /// each month. Returns false only for a missing month header.
      /// </summary>
      internal bool BuildCaleRange(int fromPoint, int toPoint, string fromDate, string toDate)
      {
        bool result = true;
        rangeIndex = fromPoint;
        startIndex = 0;
        lastPoint = 0;
        skakuValue = 1;
        bool firstMonth = true;
        // rangeTotal is the size of the whole wide range; it caps the point counters in the
        // calendar and power passes.
        int rangeTotal = owner.CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + owner.CalendarConfig.CalendarRangeFutureDays;

        while ((string.Compare(owner.util.GetDateNonErr(rangeIndex), toDate) < 0 && rangeIndex < toPoint) && result)
        {
          rangeStart = owner.util.CutYMD8(fromDate) + "1";
          rangeEnd = TextExtensions.Substr(fromDate, 0, 6);
          dayIndexes.Clear();
          if (caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangeEnd) + ")and(CALENO=0)and(CALES=0)", false, null) == false)
          {
            owner.util.MsgS(MessageTranslator.TransMsg(31596) + rangeEnd, null);
            // Every point from rangeIndex to toPoint is marked '     N/A', and the callback still
            // runs so the points built so far are saved.
            for (int point = rangeIndex; point <= toPoint; point++)
            {
              owner.util.SetDate(point, "     N/A");
            }
            result = false;
            firstCaleNo = 1;
            lastCaleNo = 1;
            maxDays = 31;
            onRowUpdated();
          }
          else
          {
            caleRow = caleTable.All;
            // A header whose last listed day has WdayNum 0 goes to Err.Exit.
            if (caleRow.WdayNum[caleRow.DayN] == 0.0M)
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(39175) + rangeEnd + "\r\n" + MessageTranslator.TransMsg(35709));
            }
            // Shift rows come back in ascending CALES order, so skakuValue ends as the month's
            // highest shift number.
            if (caleTable.GetSQL("Select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangeEnd) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES", false, null))
            {
              do
              {
                caleRows[caleTable.CaleS] = caleTable.All;
              }
              while (caleTable.Next());
              skakuValue = caleTable.CaleS;
              firstMonth = true;
            }
            else
            {
              owner.util.MsgS(MessageTranslator.TransMsg(39176) + rangeEnd, null);
              // Without shift rows, caleRows[1] is cleared and skakuValue keeps its earlier value.
              caleRows[1].Clear();
            }
            // Date pass: each slot that qualifies (day on or after rangeStart, working or
            // includeHoliday, at or after fromDate) gets the next point, up to toPoint. startIndex
            // becomes the first such day.
            startIndex = 0;
            lastPoint = rangeIndex;
            maxDays = caleRow.DayN;
            for (int day = 1; day <= maxDays; day++)
            {
              if (lastPoint < toPoint && string.Compare(owner.util.Decim2Cale(caleRow.WdayNum[day]), rangeStart) >= 0)
              {
                if (startIndex == 0)
                {
                  startIndex = day;
                }
                for (int shift = 1; shift <= skakuValue; shift++)
                {
                  if (lastPoint < toPoint)
                  {
                    if (includeHoliday || caleRows[shift].WdayNum[day] != 0.0M)
                    {
                      string slot = owner.util.CutYMD8(owner.util.Decim2Cale(caleRow.WdayNum[day])) + owner.util.chokuc(shift).ToString();
                      if (string.Compare(slot, fromDate) >= 0)
                      {
                        // The first slot written fixes the shift order: that shift up to
                        // skakuValue, then the lower ones. Example: 3 shifts with the first slot
                        // on shift 2 give [2, 3, 1].
                        if (firstMonth)
                        {
                          for (int order = shift; order <= skakuValue; order++)
                          {
                            dayIndexes.Add(order);
                          }
                          for (int order = 1; order <= skakuValue; order++)
                          {
                            if (dayIndexes.Contains(order) == false)
                            {
                              dayIndexes.Add(order);
                            }
                          }
                          firstMonth = false;
                        }
                        lastPoint++;
                        owner.util.SetDate(lastPoint, slot);
                      }
                    }
                  }
                }
              }
            }
            // A month with no qualifying day leaves startIndex 0 and skips the value passes.
            if (startIndex != 0)
            {
              firstCaleNo = 1;
              lastCaleNo = 1;
              while (true)
              {
                // Calendar pass over calendars firstCaleNo..CaleCnt and each shift in dayIndexes;
                // the CALETYPE 2 row with that CALENO and CALES gives one value per day, and a
                // missing row goes to Err.Exit. The loop stops at CaleCnt + 1 and leaves it in
                // lastCaleNo, so the outer while runs once.
                for (int caleNo = firstCaleNo; caleNo < firstCaleNo + owner.CalendarConfig.CaleCnt + 1; caleNo++)
                {
                  lastCaleNo = caleNo;
                  if (caleNo > owner.CalendarConfig.CaleCnt)
                  {
                    break;
                  }
                  for (int index = 0; index < dayIndexes.Count; index++)
                  {
                    int shift = dayIndexes[index];
                    if (caleNo == 1 && skakuValue == 0)
                    {
                      templateRow = caleRows[shift];
                    }
                    else if (caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangeEnd) + ")and(CALETYPE=2)and(CALENO=" + caleNo.ToString() + ")and(CALES=" + shift.ToString() + ")", false, null) == false)
                    {
                      templateRow.Clear();
                      AppStartup.Err.Exit(MessageTranslator.TransMsg(43933) + "\r\n    " + MessageTranslator.TransMsg(43934) + " : "
                        + MessageTranslator.TransMsg(3211) + "=" + rangeEnd + ", "
                        + MessageTranslator.TransMsg(44407) + "=" + MessageTranslator.TransMsg(44318) + ", "
                        + MessageTranslator.TransMsg(3190) + "=" + caleNo.ToString() + ", "
                        + MessageTranslator.TransMsg(3212) + "=" + shift.ToString() + "\r\n\r\n" + MessageTranslator.TransMsg(45395));
                    }
                    else
                    {
                      templateRow = caleTable.All;
                    }
                    // For each day the shift's value goes to lastPoint + shift, where lastPoint is
                    // the point before that day's first slot. Example: two working shifts and
                    // rangeIndex 10 fill 11 and 12 on day 1, then 13 and 14 on day 2.
                    lastPoint = rangeIndex;
                    for (int day = startIndex; day <= maxDays; day++)
                    {
                      if (lastPoint + shift <= toPoint)
                      {
                        if (includeHoliday || caleRows[shift].WdayNum[day] != 0.0M)
                        {
                          owner.util.SetCDays(caleNo - (firstCaleNo - 1), lastPoint + shift, templateRow.WdayNum[day]);
                        }
                      }
                      for (int other = 0; other < dayIndexes.Count; other++)
                      {
                        int otherShift = dayIndexes[other];
                        // lastPoint then advances by the day's qualifying slots over all shifts,
                        // capped at rangeTotal.
                        if (lastPoint < rangeTotal)
                        {
                          if (includeHoliday || caleRows[otherShift].WdayNum[day] != 0.0M)
                          {
                            if (string.Compare(owner.util.CutYMD8(owner.util.Decim2Cale(caleRow.WdayNum[day])) + owner.util.chokuc(otherShift).ToString(), fromDate) >= 0)
                            {
                              lastPoint++;
                            }
                          }
                        }
                      }
                    }
                  }
                }
                // Power calendars get one value per day that works in shift 1, or every day with
                // includeHoliday, on points after rangeIndex. The value comes from the CALETYPE 3
                // row, or is the fixed 8 when there is none.
                for (int powerNo = 1; powerNo <= owner.util.MaxPowerCaleNo; powerNo++)
                {
                  powerPoint = rangeIndex;
                  if (caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangeEnd) + ")and(CALETYPE=3)and(CALENO=" + powerNo.ToString() + ")", false, null) == false)
                  {
                    for (int day = startIndex; day <= maxDays; day++)
                    {
                      if (powerPoint < rangeTotal)
                      {
                        if (includeHoliday || caleRows[1].WdayNum[day] != 0.0M)
                        {
                          powerPoint++;
                          owner.util.SetPowerDays(powerNo, powerPoint, 8M);
                        }
                      }
                    }
                  }
                  else
                  {
                    // caleRow is reused for the power row, so it no longer holds the month header
                    // after this.
                    caleRow = caleTable.All;
                    for (int day = startIndex; day <= maxDays; day++)
                    {
                      if (powerPoint < rangeTotal)
                      {
                        if (includeHoliday || caleRows[1].WdayNum[day] != 0.0M)
                        {
                          powerPoint++;
                          owner.util.SetPowerDays(powerNo, powerPoint, caleRow.WdayNum[day]);
                        }
                      }
                    }
                  }
                }
                onRowUpdated();
                // lastCaleNo is CaleCnt + 1 after the calendar pass, so the loop ends here.
                if (lastCaleNo >= owner.CalendarConfig.CaleCnt + 1)
                {
                  break;
                }
                firstCaleNo = lastCaleNo;
              }
              // The next month continues after the last point counted by the calendar pass.
              rangeIndex = lastPoint;
            }
            // fromDate for the next month ends in day '00', which sorts before every real day of
            // that month, so the whole month qualifies.
            fromDate = owner.util.CalcYYMM(fromDate, 1) + "00 ";
          }
        }
        return result;
      }
    }

    /// <summary>
    /// State for one Seik2MemoryCalendar run. Each field has the same role as in CaleSeikState:
    /// rangePoint for rangeIndex, firstDay for startIndex, dayPoint for lastPoint, caleCount for
    /// skakuValue, calePass and calePassEnd for firstCaleNo and lastCaleNo. There are no seik-row
    /// fields.
    /// </summary>
    private sealed class MemoryCaleState
    {
      public int basePoint;
      public SeikCalendarSync owner;
      public int dayPoint;
      public string startDate;
      public int rangePoint;
      public int firstDay;
      public int caleCount;
      public string rangeStartDate;
      public string rangePrefix;
      public List<int> dayOrder;
      public CalendarTable caleTable;
      public int calePass;
      public int calePassEnd;
      public int lastDay;
      public Action onRowUpdated;
      public TCaleRc caleRow;
      public TCaleRc[] caleRows;
      public bool includeHoliday;
      public TCaleRc templateRow;
      public int powerPoint;

      /// <summary>
      /// Callback after each month. It records basePoint, the wide index whose date equals
      /// startDate, once the last filled point has reached that date, and writes nothing; without a
      /// match basePoint stays -9999.
      /// </summary>
      internal void FindStartPoint()
      {
        if (basePoint == -9999 && string.Compare(owner.util.GetDateNonErr(dayPoint), startDate) >= 0)
        {
          for (int point = dayPoint; point >= 1; point--)
          {
            if (string.Compare(owner.util.GetDateNonErr(point), startDate) == 0)
            {
              basePoint = point;
              return;
            }
          }
        }
      }

      /// <summary>
      /// Performs the same month-by-month fill as CaleSeikState.BuildCaleRange; the only difference
      /// is that onRowUpdated here just looks for basePoint.
      /// </summary>
      internal bool BuildMemoryRange(int fromPoint, int toPoint, string fromDate, string toDate)
      {
        bool result = true;
        rangePoint = fromPoint;
        firstDay = 0;
        dayPoint = 0;
        caleCount = 1;
        bool firstMonth = true;
        int rangeTotal = owner.CalendarConfig.CalendarRangePastDays + AppGlobals.CaleAddCount + owner.CalendarConfig.CalendarRangeFutureDays;

        while ((string.Compare(owner.util.GetDateNonErr(rangePoint), toDate) < 0 && rangePoint < toPoint) && result)
        {
          rangeStartDate = owner.util.CutYMD8(fromDate) + "1";
          rangePrefix = TextExtensions.Substr(fromDate, 0, 6);
          dayOrder.Clear();
          // A missing header marks the rest of the range '     N/A' and fails, as in
          // BuildCaleRange.
          if (caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangePrefix) + ")and(CALENO=0)and(CALES=0)", false, null) == false)
          {
            owner.util.MsgS(MessageTranslator.TransMsg(31596) + rangePrefix, null);
            for (int point = rangePoint; point <= toPoint; point++)
            {
              owner.util.SetDate(point, "     N/A");
            }
            result = false;
            calePass = 1;
            calePassEnd = 1;
            lastDay = 31;
            onRowUpdated();
          }
          else
          {
            caleRow = caleTable.All;
            if (caleRow.WdayNum[caleRow.DayN] == 0.0M)
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(39175) + rangePrefix + "\r\n" + MessageTranslator.TransMsg(35709));
            }
            if (caleTable.GetSQL("Select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangePrefix) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES", false, null))
            {
              do
              {
                caleRows[caleTable.CaleS] = caleTable.All;
              }
              while (caleTable.Next());
              caleCount = caleTable.CaleS;
              firstMonth = true;
            }
            else
            {
              owner.util.MsgS(MessageTranslator.TransMsg(39176) + rangePrefix, null);
              caleRows[1].Clear();
            }
            firstDay = 0;
            dayPoint = rangePoint;
            lastDay = caleRow.DayN;
            for (int day = 1; day <= lastDay; day++)
            {
              // Slot dates are written exactly as in BuildCaleRange's date pass.
              if (dayPoint < toPoint && string.Compare(owner.util.Decim2Cale(caleRow.WdayNum[day]), rangeStartDate) >= 0)
              {
                if (firstDay == 0)
                {
                  firstDay = day;
                }
                for (int shift = 1; shift <= caleCount; shift++)
                {
                  if (dayPoint < toPoint)
                  {
                    if (includeHoliday || caleRows[shift].WdayNum[day] != 0.0M)
                    {
                      string slot = owner.util.CutYMD8(owner.util.Decim2Cale(caleRow.WdayNum[day])) + owner.util.chokuc(shift).ToString();
                      if (string.Compare(slot, fromDate) >= 0)
                      {
                        // The shift order starts at the first written shift, then wraps to the
                        // lower ones.
                        if (firstMonth)
                        {
                          for (int order = shift; order <= caleCount; order++)
                          {
                            dayOrder.Add(order);
                          }
                          for (int order = 1; order <= caleCount; order++)
                          {
                            if (dayOrder.Contains(order) == false)
                            {
                              dayOrder.Add(order);
                            }
                          }
                          firstMonth = false;
                        }
                        dayPoint++;
                        owner.util.SetDate(dayPoint, slot);
                      }
                    }
                  }
                }
              }
            }
            if (firstDay != 0)
            {
              calePass = 1;
              calePassEnd = 1;
              while (true)
              {
                for (int caleNo = calePass; caleNo < calePass + owner.CalendarConfig.CaleCnt + 1; caleNo++)
                {
                  calePassEnd = caleNo;
                  if (caleNo > owner.CalendarConfig.CaleCnt)
                  {
                    break;
                  }
                  for (int index = 0; index < dayOrder.Count; index++)
                  {
                    int shift = dayOrder[index];
                    if (caleNo == 1 && caleCount == 0)
                    {
                      templateRow = caleRows[shift];
                    }
                    else if (caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangePrefix) + ")and(CALETYPE=2)and(CALENO=" + caleNo.ToString() + ")and(CALES=" + shift.ToString() + ")", false, null) == false)
                    {
                      templateRow.Clear();
                      AppStartup.Err.Exit(MessageTranslator.TransMsg(43933) + "\r\n    " + MessageTranslator.TransMsg(43934) + " : "
                        + MessageTranslator.TransMsg(3211) + "=" + rangePrefix + ", "
                        + MessageTranslator.TransMsg(44407) + "=" + MessageTranslator.TransMsg(44318) + ", "
                        + MessageTranslator.TransMsg(3190) + "=" + caleNo.ToString() + ", "
                        + MessageTranslator.TransMsg(3212) + "=" + shift.ToString() + "\r\n\r\n" + MessageTranslator.TransMsg(45395));
                    }
                    else
                    {
                      templateRow = caleTable.All;
                    }
                    // Each shift's value lands at dayPoint + shift, with dayPoint counting the
                    // day's qualifying slots.
                    dayPoint = rangePoint;
                    for (int day = firstDay; day <= lastDay; day++)
                    {
                      if (dayPoint + shift <= toPoint)
                      {
                        if (includeHoliday || caleRows[shift].WdayNum[day] != 0.0M)
                        {
                          owner.util.SetCDays(caleNo - (calePass - 1), dayPoint + shift, templateRow.WdayNum[day]);
                        }
                      }
                      for (int other = 0; other < dayOrder.Count; other++)
                      {
                        int otherShift = dayOrder[other];
                        if (dayPoint < rangeTotal)
                        {
                          if (includeHoliday || caleRows[otherShift].WdayNum[day] != 0.0M)
                          {
                            if (string.Compare(owner.util.CutYMD8(owner.util.Decim2Cale(caleRow.WdayNum[day])) + owner.util.chokuc(otherShift).ToString(), fromDate) >= 0)
                            {
                              dayPoint++;
                            }
                          }
                        }
                      }
                    }
                  }
                }
                // Power values use the CALETYPE 3 row or the fixed 8, one per day that works in
                // shift 1.
                for (int powerNo = 1; powerNo <= owner.util.MaxPowerCaleNo; powerNo++)
                {
                  powerPoint = rangePoint;
                  if (caleTable.GetSQL("select * from " + AppStartup.CaleTbl + " where (CALENAME=" + owner.db.QuoteValue(rangePrefix) + ")and(CALETYPE=3)and(CALENO=" + powerNo.ToString() + ")", false, null) == false)
                  {
                    for (int day = firstDay; day <= lastDay; day++)
                    {
                      if (powerPoint < rangeTotal)
                      {
                        if (includeHoliday || caleRows[1].WdayNum[day] != 0.0M)
                        {
                          powerPoint++;
                          owner.util.SetPowerDays(powerNo, powerPoint, 8M);
                        }
                      }
                    }
                  }
                  else
                  {
                    caleRow = caleTable.All;
                    for (int day = firstDay; day <= lastDay; day++)
                    {
                      if (powerPoint < rangeTotal)
                      {
                        if (includeHoliday || caleRows[1].WdayNum[day] != 0.0M)
                        {
                          powerPoint++;
                          owner.util.SetPowerDays(powerNo, powerPoint, caleRow.WdayNum[day]);
                        }
                      }
                    }
                  }
                }
                // Only FindStartPoint runs here, so nothing is written to SeikTbl.
                onRowUpdated();
                if (calePassEnd >= owner.CalendarConfig.CaleCnt + 1)
                {
                  break;
                }
                calePass = calePassEnd;
              }
              // The next month starts after the last point counted.
              rangePoint = dayPoint;
            }
            // Day '00' makes the whole next month qualify, as in BuildCaleRange.
            fromDate = owner.util.CalcYYMM(fromDate, 1) + "00 ";
          }
        }
        return result;
      }
    }
  }
}
