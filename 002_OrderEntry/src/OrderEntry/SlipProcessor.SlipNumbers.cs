/*
 * Processes pending rows of the denp table (no PORDER, KBAN=0) in up to three passes over
 * ctx.Slip, all run by MakeDenpNum. When TokkyuuCancelMode is set, a first pass runs only if
 * settings.MakeTokkyuuCancelDenp is off: it splits rows whose KVOL differs from CVOL. A second
 * pass then matches every EMA<0 row against existing slip-table rows by PORDER, uses up the slips'
 * quantity and books any leftover into the seik table. The final pass walks the selected rows and
 * either takes over an existing slip's order under UseSameOrder or calls AssignOrder. A
 * DenpContext carries the current row (Denp), the row as read (Target), the result set and the
 * counter, and the AssignOrder and CheckSeibanVolume delegates share that state.
 */
using System;
using System.Linq;
using System.Data;
using AlneNix;

namespace OrderEntry
{
  public partial class SlipProcessor
  {
    /// <summary>
    /// Returns false if Ui.DoingCancel refuses to start or if the progress counter is cancelled in
    /// any pass. A cancel jumps to _Exit with Result false, so the last order numbers are not saved
    /// to settings. WhereSQL is a filter fragment that gets narrowed before use.
    /// </summary>
    public bool MakeDenpNum(string WhereSQL, bool TokkyuuCancelMode, bool DoTrans = true)
    {
      // ctx is the state shared with the delegates bound below. Its Denp, Target and Slip must
      // point at the current row before AssignOrder or CheckSeibanVolume is invoked.
      DenpContext ctx = new DenpContext();
      ctx.Owner = this;
      ctx.Slip = new DenpyoTable();
      // NewDenp only receives rows inserted by the splits. It is opened after the in-progress
      // check and freed in finally.
      DenpyoTable NewDenp = new DenpyoTable();

      ctx.Denp = new TDenpRc();
      ctx.Target = new TDenpRc();
      TDenpRc NewDenpArr, SplitDenpArr;

      // Slip reads slip-table rows for matching in passes two and three. ctx.Slip iterates the
      // denp table itself, so the two must not be confused.
      DataRowEditor Slip = new DataRowEditor();
      bool Result = true;
      bool ok;

      string Metsu = "";
      string Sql2;
      // LKVol is the quantity of the current denp row still to place, LargerKVol totals what the
      // scanned slips already account for, and DuoruRou is the amount already used on the current
      // slip.
      decimal LKVol, Vol, TJitu, TJituM, ALLTJitu, ALLTJituM, DuoruRou, LargerKVol;

      ALLTJituM = 0;
      ctx.Counter = 0;

      // Both delegates are bound to ctx, so they act on whatever ctx.Denp and ctx.Target hold when
      // called rather than taking the row as an argument.
      System.Action AssignOrder = new System.Action(ctx.AssignOrder);
      System.Action<DataRowEditor, TDenpRc> CheckSeibanVolume = new System.Action<DataRowEditor, TDenpRc>(ctx.CheckSeibanVolume);

      try
      {
        // A true result from DoingCancel means the operation must not start. Result becomes false
        // and no table is touched, though finally still frees the three tables.
        if (Ui.DoingCancel(AppGlobals.DoingAllForMakeSlip, AppGlobals.DoingType.dtMakeSlip, false, false))
          Result = false;
        else
        {
          // Marks the make-slip operation as in progress. It is cleared near the end only when
          // MultiSetPOrder is set or the denp table is left empty.
          Ui.DoingSet(AppGlobals.DoingType.dtMakeSlip, false);

          NewDenp.Open();

          if (TokkyuuCancelMode)
            Metsu = MessageTranslator.TransMsg(29896);
          else
            Metsu = MessageTranslator.TransMsg(29897);
          AppStartup.Log.Write(0, Metsu + MessageTranslator.TransMsg(14335), true);

          // Every later query appends this filter, so all three passes only see rows with a null
          // PORDER and KBAN=0.
          WhereSQL = Database.PlusAnd(WhereSQL) + Database.IsNull("PORDER", false) + "and KBAN=0";

          // Pass one runs only in cancel mode with MakeTokkyuuCancelDenp off. It rebalances rows
          // whose requested KVOL and CVOL differ.
          if (TokkyuuCancelMode && !settings.MakeTokkyuuCancelDenp)
          {
            string sql2;
            // NotEqOrNull picks rows where KVOL and CVOL differ or one is null. CVOL>0 further
            // limits the pass to rows with some CVOL already set.
            sql2 = "Select * from " + AppStartup.DenpTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("KVOL", "CVOL") + " and CVOL>0";
            sql2 += " and " + WhereSQL + " Order by NDATE,CODE,BUMO,NEXTBUMO,VENDOR";

            if (ctx.Slip.GetSQL(sql2, false, null))
            {
              AppStartup.Counter.Start(Metsu, ctx.Slip.RecordCount, "", true);

              do
              {
                AppStartup.Counter.Count();
                // Only rows whose code and bumo give a kuriage item of 1 are split. Other rows are
                // left unchanged.
                if (1 == Database.GetKuriageItem(ctx.Slip.Code, ctx.Slip.Bumo))
                {
                  ctx.Denp = ctx.Slip.All;
                  ctx.Target = ctx.Denp;
                  decimal NCVol = 0;
                  AppStartup.Counter.CMsg1(ctx.Denp.Code, false);
                  if (AppStartup.Counter.Canceled)
                  {
                    Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29899), false);
                    Result = false;
                    goto _Exit;
                  }
                  // NCVol sums slip-table KVOL for the same code, date, bumo and next bumo that is
                  // either fully actualized (TJITU>0 and KVOL=TJITU) or linked. It is then moved
                  // from the kept row to the new row.
                  NCVol = Database.GetDcm("Select Sum(KVOL) from " + AppStartup.SlipTbl + " where CODE=" + Database.MojiIns(ctx.Denp.Code)
                             + " and NDATE=" + Database.MojiIns(ctx.Denp.NDate) + " and BUMO=" + Database.MojiIns(ctx.Denp.Bumo)
                             + " and NEXTBUMO=" + Database.MojiIns(ctx.Denp.NextBumo) + " and HAND=0 and DOSEIBAN IN(0,1) and ((TJITU>0 and KVOL=TJITU) or LINKSLIP=1)");

                  // The row is split in two. The new row gets a fresh DID and KVol - CVol + NCVol,
                  // and the kept row gets CVol - NCVol, so their KVol totals equal the original.
                  // For example, KVol 10, CVol 4 and NCVol 3 give a new row of 9 and a kept row of
                  // 1.
                  NewDenpArr = ctx.Denp;
                  NewDenpArr.DID = Ids.GetMaxID(AppStartup.DenpTbl);
                  NewDenpArr.KVol = ctx.Denp.KVol - ctx.Denp.CVol;
                  NewDenpArr.KVol += NCVol;

                  if (NewDenpArr.KVol != 0)
                  {
                    // The new part starts with no CVol, EMA -1 and an empty vendor, so later
                    // passes treat it as unassigned.
                    NewDenpArr.CVol = 0;
                    NewDenpArr.Ema = -1;
                    NewDenpArr.Vendor = "";
                    NewDenp.Insert(NewDenpArr);
                  }

                  ctx.Denp.KVol = ctx.Denp.CVol;
                  ctx.Denp.KVol -= NCVol;

                  // A positive remainder keeps EMA 1 with CVol equal to it. A negative one becomes
                  // EMA -1 with CVol 0, so pass two picks it up. A zero remainder deletes the
                  // original row.
                  if (ctx.Denp.KVol != 0)
                  {
                    if (ctx.Denp.KVol > 0)
                    {
                      ctx.Denp.Ema = 1;
                      ctx.Denp.CVol = ctx.Denp.KVol;
                    }
                    else
                    {
                      ctx.Denp.Ema = -1;
                      ctx.Denp.CVol = 0;
                    }
                    // Saving differs by database. Oracle writes through PutDenp using Target as
                    // the row as read, while other databases set the fields on ctx.Slip's current
                    // row and Post it.
                    if (Database.DBType == TDBType.OracleType)
                      Database.PutDenp(ctx.Target, ctx.Denp);
                    else
                    {
                      ctx.Slip.All_SetOnly = ctx.Denp;
                      ctx.Slip.Post(true, false, true);
                    }
                  }
                  else
                  {
                    Database.DelDenp(ctx.Target);
                  }
                }
              } while (ctx.Slip.Next());
            }
          }

          // Pass two places each negative (EMA<0) row onto existing slip orders, oldest NDATE
          // first and then by KVOL.
          if (TokkyuuCancelMode)
          {
            string Sql3;

            Sql3 = "Select * from " + AppStartup.DenpTbl + " where EMA<0 and " + WhereSQL + " Order by NDATE,KVOL,CODE,BUMO,NEXTBUMO,VENDOR";
            if (ctx.Slip.GetSQL(Sql3, false, null))
            {
              AppStartup.Counter.Start(MessageTranslator.TransMsg(29900), ctx.Slip.RecordCount, "", true);
              do
              {
                AppStartup.Counter.Count();
                ctx.Denp = ctx.Slip.All;
                ctx.Target = ctx.Denp;

                AppStartup.Counter.CMsg1(ctx.Denp.Code, false);
                if (AppStartup.Counter.Canceled)
                {
                  Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29901), false);
                  Result = false;
                  goto _Exit;
                }

                // The row is stored as EMA -11 before matching starts. Target is updated to the
                // same value so later PutDenp calls see what is now stored.
                ctx.Denp.Ema = -11;
                if (Database.DBType == TDBType.OracleType)
                  Database.PutDenp(ctx.Target, ctx.Denp);
                else
                {
                  ctx.Slip.All_SetOnly = ctx.Denp;
                  ctx.Slip.Post(true, false, true);
                }

                ctx.Target.Ema = -11;
                // The slip filter matches code, date, bumo and next bumo, and keeps only positive
                // KVOL, non-hand and non-KBAN rows. The query below adds DOSEIBAN 0/1 and unlinked
                // slips, ordered by PORDER.
                Sql2 = " where CODE=" + Database.MojiIns(ctx.Denp.Code) +
                        " and NDATE=" + Database.MojiIns(ctx.Denp.NDate) +
                        " and BUMO=" + Database.MojiIns(ctx.Denp.Bumo) +
                        " and NEXTBUMO=" + Database.MojiIns(ctx.Denp.NextBumo) + " and KVOL>0 and HAND=0 and KBAN=0";

                if (Slip.GetSQL("Select * from " + AppStartup.SlipTbl + Sql2 + " and DOSEIBAN IN(0,1) and LINKSLIP = 0 order by PORDER", false, null))
                {
                  // LKVol starts as the row's KVol (normally negative here) and moves toward zero
                  // as slips absorb it. The loop stops once it reaches zero or no slip rows
                  // remain.
                  LKVol = ctx.Denp.KVol;
                  int KuriageItem;
                  LargerKVol = 0;

                  do
                  {
                    KuriageItem = Database.GetKuriageItem(ctx.Denp.Code, ctx.Denp.Bumo);
                    // A slip with a JCode takes its actual quantities as the maximum over every
                    // slip row of the same PORDER and PEDA. Otherwise the slip's own
                    // ActualQuantity values are used.
                    if (TextExtensions.isNotNull(Slip.JCode))
                    {
                      TJitu = Database.GetDcm("Select max(TJITU) from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Slip.POrder) + " and PEDA=" + Slip.ProcessBranch + " and DOSEIBAN IN(0,1) ");
                      TJituM = Database.GetDcm("Select max(TJITUM) from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Slip.POrder) + " and PEDA=" + Slip.ProcessBranch + " and DOSEIBAN IN(0,1) ");
                    }
                    else
                    {
                      TJitu = Slip.ActualQuantity;
                      TJituM = Slip.ActualQuantityM;
                    }

                    // ALLTJitu and ALLTJituM are kept only for the SysNote text appended when a
                    // row is placed.
                    ALLTJitu = Ui.Large(0, TJitu);
                    ALLTJituM = Ui.Large(0, TJituM);
                    // In kuriage mode, a fully actualized slip (ActualQuantity equals KeyVolume)
                    // absorbs nothing directly. Its actuals are only added to LargerKVol.
                    if (settings.MakeTokkyuuCancelDenp == false && KuriageItem == 1)
                    {
                      if (Slip.ActualQuantity == Slip.KeyVolume)
                      {
                        LargerKVol += Ui.Large(TJitu, TJituM);
                        // In a do-while, continue jumps to the loop condition, so the next slip is
                        // read while LKVol is non-zero. The book-in below runs only on the last
                        // slip row, with a remainder above Gosa but no larger than LargerKVol, and
                        // while EMA is still -1 or lower.
                        if ((Slip.CurrentIndex < Slip.Table.Rows.Count - 1) || LKVol == 0 || Math.Abs(LKVol) <= settings.Gosa || Math.Abs(LKVol) > LargerKVol || ctx.Denp.Ema > -1)
                        {
                          continue;
                        }
                        else
                        {
                          // The remainder, made positive, is added to the seik quantity of kind 0
                          // for the period CaleFind gives for NDate. It is also added to kind 1
                          // when DoSeiban is in f0_SeibanSet. The denp row is then deleted and
                          // LKVol is cleared, which ends the loop.
                          LKVol = Math.Abs(LKVol);

                          int DuorN = Ui.CaleFind(ctx.Denp.NDate, 0, out ok);
                          Vol = Database.GetSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 0, DuorN);
                          Database.PutSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 0, DuorN, Vol + LKVol);

                          if (TextExtensions.In(ctx.Slip.DoSeiban, AppGlobals.f0_SeibanSet))
                          {
                            Vol = Database.GetSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 1, DuorN);
                            Database.PutSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 1, DuorN, Vol + LKVol);
                          }

                          Database.UpDateInputDate(AppStartup.SeikTbl, "where CODE=" + Database.MojiIns(ctx.Denp.Code) + " and BUMO=" + Database.MojiIns(ctx.Denp.Bumo)
                              + " and NEXTBUMO=" + Database.MojiIns(ctx.Denp.NextBumo) + " and SKUBU in (0,1)");

                          AppStartup.Err.Log(MessageTranslator.TransMsg(46938) + "\r\n" +
                                     MessageTranslator.TransMsg(1612) + ctx.Denp.Code + " " + MessageTranslator.TransMsg(5433) + ctx.Denp.Bumo + " " + MessageTranslator.TransMsg(35692) + Ui.ShowDateFormat(ctx.Denp.NDate) + " " + MessageTranslator.TransMsg(20138) + Ui.ConvS(LKVol, false));

                          LKVol = 0;
                          Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where DID=" + ctx.Target.DID);
                          continue;
                        }
                      }
                      else
                      {
                        // A slip that is not fully actualized counts as having no actuals in
                        // kuriage mode.
                        TJitu = 0;
                        TJituM = 0;
                      }
                    }

                    // DuoruRou is the part of the slip already used. In kuriage mode it is instead
                    // the absolute KVOL already placed on this PORDER/PEDA by EMA -1 or 3 denp
                    // rows.
                    DuoruRou = Ui.Large(TJitu, TJituM);
                    if (settings.MakeTokkyuuCancelDenp == false && KuriageItem == 1)
                    {
                      DuoruRou = Database.GetDcm("Select sum(ABS(KVOL)) from " + AppStartup.DenpTbl + " where PORDER=" + Database.MojiIns(Slip.POrder) + " and PEDA=" + Slip.ProcessBranch + " and EMA in(-1,3)");
                    }
                    LargerKVol += DuoruRou;
                    ctx.Denp.PSumi = Slip.PSumi;
                    // The slip can take the whole remainder when KeyVolume - DuoruRou + LKVol is
                    // not negative, or is within Gosa. For example, KeyVolume 10, DuoruRou 2 and
                    // LKVol -5 give 3, so the row moves onto this slip in full.
                    if (Slip.KeyVolume - DuoruRou + LKVol >= 0 || Math.Abs(Slip.KeyVolume - DuoruRou + LKVol) < settings.Gosa)
                    {
                      ctx.Denp.POrder = Slip.POrder;
                      ctx.Denp.PEda = Slip.ProcessBranch;
                      ctx.Denp.Vendor = Slip.Vendor;
                      ctx.Denp.Price = Slip.Price;
                      ctx.Denp.DTime = Slip.DTime;
                      ctx.Denp.STime = Slip.STime;
                      ctx.Denp.Hokan = Slip.Hokan;
                      if (TextExtensions.In(ctx.Denp.DoFukusuu, AppGlobals.SikyuuSet))
                        ctx.Denp.DesName = Database.GetDesName(Slip.Bumo);
                      else
                        ctx.Denp.DesName = Database.GetDesName(Slip.Vendor);

                      ctx.Denp.VCode = Slip.VCode;
                      ctx.Denp.JCode = Slip.JCode;
                      // CVol becomes the slip quantity plus the row's KVol. With KeyVolume 10 and
                      // KVol -5 that is 5.
                      ctx.Denp.CVol = Slip.KeyVolume + ctx.Denp.KVol;
                      ctx.Denp.Ema = -1;
                      ctx.Denp.Note = Slip.Note;
                      if (ALLTJitu > 0)
                        ctx.Denp.SysNote = Ui.CutStr(ctx.Denp.SysNote + MessageTranslator.TransMsg(20650) + Ui.ConvS(ALLTJitu, false), 1000);
                      if (ALLTJituM > 0)
                        ctx.Denp.SysNote = Ui.CutStr(ctx.Denp.SysNote + MessageTranslator.TransMsg(20651) + Ui.ConvS(ALLTJituM, false), 1000);
                      if (!settings.MakeTokkyuuCancelDenp && KuriageItem == 1)
                      {
                        MakeDenpNum_DenpKuriage(ref ctx.Denp, Database.GetDKaku(ctx.Denp.Code, ctx.Denp.Bumo), ALLTJituM);
                      }
                      // A linked slip must not end with a negative KVol after the kuriage
                      // adjustment. If it does, Err.Exit reports the code, order, branch and date.
                      if (Slip.LinkSlip != 0 && ctx.Denp.KVol < 0)
                      {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(34809) + "\r\n" +
                            MessageTranslator.TransMsg(32502) + "\r\n" +
                            MessageTranslator.TransMsg(1612) + Slip.Code + MessageTranslator.TransMsg(6) + Slip.POrder + MessageTranslator.TransMsg(2) + Slip.ProcessBranch + MessageTranslator.TransMsg(291) + Ui.ShowDateFormat(Slip.NDate) +
                            "\r\n\r\n" +
                            MessageTranslator.TransMsg(34810));
                      }
                      CheckSeibanVolume(Slip, ctx.Denp);

                      // A zero KVol after adjustment means nothing is left to place, so the stored
                      // row is deleted instead of saved.
                      if (ctx.Denp.KVol != 0)
                      {
                        if (Database.DBType == TDBType.OracleType)
                          Database.PutDenp(ctx.Target, ctx.Denp);
                        else
                        {
                          ctx.Slip.All_SetOnly = ctx.Denp;
                          ctx.Slip.Post(true, false, true);
                        }
                        ctx.Counter++;
                      }
                      else
                      {
                        Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where DID=" + ctx.Target.DID);
                      }

                      // Next is called only to report that more matching slip rows exist. LKVol is
                      // cleared right after, so the loop condition stops before calling Next
                      // again.
                      if (Slip.Next())
                        AppStartup.Err.Log(MessageTranslator.TransMsg(38992), Database.MakeCodePOrderEMsg(ctx.Denp.Code, ctx.Denp.POrder, ctx.Denp.PEda) + MessageTranslator.TransMsg(169) + Ui.ShowDateFormat(ctx.Denp.NDate));

                      LKVol = 0;
                    }
                    else
                    {
                      // Otherwise the slip absorbs only its free quantity, -(KeyVolume -
                      // DuoruRou), as a new row. For example, KeyVolume 10, DuoruRou 2 and LKVol
                      // -12 give a split of -8 and leave -4.
                      SplitDenpArr = ctx.Denp;
                      SplitDenpArr.KVol = -(Slip.KeyVolume - DuoruRou);
                      if (SplitDenpArr.KVol != 0)
                      {
                        SplitDenpArr.POrder = Slip.POrder;
                        SplitDenpArr.PEda = Slip.ProcessBranch;
                        SplitDenpArr.Vendor = Slip.Vendor;
                        SplitDenpArr.Price = Slip.Price;
                        SplitDenpArr.DTime = Slip.DTime;
                        SplitDenpArr.STime = Slip.STime;
                        SplitDenpArr.Hokan = Slip.Hokan;
                        if (TextExtensions.In(SplitDenpArr.DoFukusuu, AppGlobals.SikyuuSet))
                          SplitDenpArr.DesName = Database.GetDesName(Slip.Bumo);
                        else
                          SplitDenpArr.DesName = Database.GetDesName(Slip.Vendor);

                        SplitDenpArr.VCode = Slip.VCode;
                        SplitDenpArr.JCode = Slip.JCode;
                        SplitDenpArr.CVol = DuoruRou;
                        SplitDenpArr.Ema = -1;
                        SplitDenpArr.Note = Slip.Note;
                        if (ALLTJitu > 0)
                          SplitDenpArr.SysNote = Ui.CutStr(SplitDenpArr.SysNote + MessageTranslator.TransMsg(20650) + Ui.ConvS(ALLTJitu, false), 1000);
                        if (ALLTJituM > 0)
                          SplitDenpArr.SysNote = Ui.CutStr(SplitDenpArr.SysNote + MessageTranslator.TransMsg(20651) + Ui.ConvS(ALLTJituM, false), 1000);

                        SplitDenpArr.DID = Ids.GetMaxID(AppStartup.DenpTbl);
                        // LKVol is reduced before MakeDenpNum_DenpKuriage may change the split's
                        // KVol, so the remainder follows the unadjusted split amount.
                        LKVol -= SplitDenpArr.KVol;
                        if (!settings.MakeTokkyuuCancelDenp && KuriageItem == 1)
                        {
                          MakeDenpNum_DenpKuriage(ref SplitDenpArr, Database.GetDKaku(SplitDenpArr.Code, SplitDenpArr.Bumo), ALLTJituM);

                          if (Slip.LinkSlip != 0 && SplitDenpArr.KVol < 0)
                          {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(34809) + "\r\n" +
                                MessageTranslator.TransMsg(32502) + "\r\n" +
                                MessageTranslator.TransMsg(1612) + Slip.Code + MessageTranslator.TransMsg(6) + Slip.POrder + MessageTranslator.TransMsg(2) + Slip.ProcessBranch + MessageTranslator.TransMsg(291) + Ui.ShowDateFormat(Slip.NDate) +
                                "\r\n\r\n" +
                                MessageTranslator.TransMsg(34810));
                          }
                        }
                        CheckSeibanVolume(Slip, SplitDenpArr);

                        if (SplitDenpArr.KVol != 0)
                        {
                          NewDenp.Insert(SplitDenpArr);
                          ctx.Counter++;
                        }

                        // The original row keeps only the remainder and the reduced CVol, stays at
                        // EMA -11 and is stored again before the next slip is tried.
                        ctx.Denp.KVol = LKVol;
                        ctx.Denp.CVol -= SplitDenpArr.CVol;

                        ctx.Denp.Ema = -11;
                        if (Database.DBType == TDBType.OracleType)
                          Database.PutDenp(ctx.Target, ctx.Denp);
                        else
                        {
                          ctx.Slip.All_SetOnly = ctx.Denp;
                          ctx.Slip.Post(true, false, true);
                        }

                      }

                      // This is the same seik book-in as the fully actualized branch. It covers a
                      // remainder that is still open on the last slip row when all scanned slips
                      // together account for at least that much.
                      if (Slip.CurrentIndex >= Slip.Table.Rows.Count - 1 && LKVol != 0 && Math.Abs(LKVol) > settings.Gosa && Math.Abs(LKVol) <= LargerKVol && ctx.Denp.Ema <= -1)
                      {
                        LKVol = Math.Abs(LKVol);

                        int DuorN = Ui.CaleFind(ctx.Denp.NDate, 0, out ok);
                        Vol = Database.GetSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 0, DuorN);
                        Database.PutSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 0, DuorN, Vol + LKVol);

                        if (TextExtensions.In(ctx.Slip.DoSeiban, AppGlobals.f0_SeibanSet))
                        {
                          Vol = Database.GetSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 1, DuorN);
                          Database.PutSeik(ctx.Denp.Code, ctx.Denp.Bumo, ctx.Denp.NextBumo, 1, DuorN, Vol + LKVol);
                        }

                        Database.UpDateInputDate(AppStartup.SeikTbl, "where CODE=" + Database.MojiIns(ctx.Denp.Code) + " and BUMO=" + Database.MojiIns(ctx.Denp.Bumo)
                            + " and NEXTBUMO=" + Database.MojiIns(ctx.Denp.NextBumo) + " and SKUBU in (0,1)");

                        AppStartup.Err.Log(MessageTranslator.TransMsg(46938) + "\r\n" +
                                MessageTranslator.TransMsg(1612) + ctx.Denp.Code + " " + MessageTranslator.TransMsg(5433) + ctx.Denp.Bumo + " " + MessageTranslator.TransMsg(35692) + Ui.ShowDateFormat(ctx.Denp.NDate) + " " + MessageTranslator.TransMsg(20138) + Ui.ConvS(LKVol, false));


                        LKVol = 0;
                        Database.ExeSQL("delete from " + AppStartup.DenpTbl + " where DID=" + ctx.Target.DID);
                      }
                    }
                  } while (LKVol != 0 && Slip.Next());
                  // Any remainder above Gosa left after all slips is unplaced quantity and stops
                  // the run through Err.Exit.
                  if (Math.Abs(LKVol) > settings.Gosa && ctx.Denp.Ema <= -1)
                  {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34811) + "\r\n" + MessageTranslator.TransMsg(34812) + "\r\n"
                    + MessageTranslator.TransMsg(1612) + ctx.Denp.Code + MessageTranslator.TransMsg(145) + ctx.Denp.Bumo + MessageTranslator.TransMsg(291) + Ui.ShowDateFormat(ctx.Denp.NDate)
                    + MessageTranslator.TransMsg(34813) + Ui.ConvS(LKVol, false));
                  }
                }
                else
                {
                  // With no matching slip rows, the row is only reported. It stays stored as EMA
                  // -11.
                  Ui.MsgSW(true, MessageTranslator.TransMsg(46362) + "\r\n"
                + MessageTranslator.TransMsg(46363) + "\r\n"
                + ctx.Denp.Code + " " + ctx.Denp.Bumo + " " + ctx.Denp.NDate + " " + Ui.ConvS(ctx.Denp.KVol, false), null);
                }
              } while (ctx.Slip.Next());
            }
          }


          // In cancel mode the final pass handles only positive rows, so those set to -11 above
          // are skipped.
          if (TokkyuuCancelMode)
            WhereSQL += " and EMA>0";

          if (settings.DenpNumOrderByVendor)
            Sql2 = "VENDOR,";
          else
            Sql2 = "";

          // The optional VENDOR prefix in the sort groups rows per vendor before CODE, NDATE,
          // HOKAN and BUMO when DenpNumOrderByVendor is set.
          if (ctx.Slip.GetSQL("select * from " + AppStartup.DenpTbl + Database.PlusWhere(WhereSQL) + " order by " + Sql2 + "CODE,NDATE,HOKAN,BUMO", false, null))
          {
            AppStartup.Counter.Start(Metsu, ctx.Slip.RecordCount, "", true);
            do
            {
              AppStartup.Counter.Count();
              ctx.Denp = ctx.Slip.All;
              ctx.Target = ctx.Denp;

              AppStartup.Counter.CMsg1(ctx.Denp.Code, false);
              if (AppStartup.Counter.Canceled)
              {
                Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29898), false);
                Result = false;
                goto _Exit;
              }

              // SameOrderSql tests whether an undelivered slip (null DDATE) exists for the same
              // code, bumo and date. It is used only when UseSameOrder is 2.
              string SameOrderSql = " select CODE from " + AppStartup.SlipTbl + " where CODE= " + Database.MojiIns(ctx.Denp.Code) +
                       " and BUMO= " + Database.MojiIns(ctx.Denp.Bumo) + "and NDATE=" + Database.MojiIns(ctx.Denp.NDate) + " and " + Database.IsNull("DDATE", false);

              // A row still at EMA -1 is reported, set to -11 and passed on to AssignOrder.
              if (ctx.Denp.Ema == -1)
              {
                Ui.MsgSW(true, MessageTranslator.TransMsg(46362) + "\r\n" + MessageTranslator.TransMsg(46363)
                + "\r\n" + ctx.Denp.Code + " " + ctx.Denp.Bumo + " " + ctx.Denp.NDate + " " + Ui.ConvS(ctx.Denp.KVol, false), null);
                ctx.Denp.Ema = -11;

                if (Database.DBType == TDBType.OracleType)
                  Database.PutDenp(ctx.Target, ctx.Denp);
                else
                {
                  // Non-Oracle edits in this pass only set fields on the current row. The single
                  // Post after the loop writes them.
                  ctx.Slip.All_SetOnly = ctx.Denp;
                }
                ctx.Target.Ema = -11;

                if (!(ctx.Denp.Ema == 1 && TokkyuuCancelMode) || (settings.UseSameOrder != 0 && ctx.Denp.DoRirekiOya != 2))
                {
                  AssignOrder();
                }
              }
              else
              {
                if (ctx.Denp.Ema == 1)
                {
                  // && binds before ||, so mode 1 always tries to reuse an order, while mode 2
                  // tries only when SameOrderSql finds an undelivered slip.
                  if (settings.UseSameOrder == 1 || settings.UseSameOrder == 2 && Database.ExistsSQL(SameOrderSql))
                  {
                    if (ctx.Denp.DoRirekiOya != 2)
                    {
                      string Sql3 = "";
                      Sql2 = " where CODE=" + Database.MojiIns(ctx.Denp.Code) + "and NDATE=" + Database.MojiIns(ctx.Denp.NDate);
                      Sql2 += " and BUMO=" + Database.MojiIns(ctx.Denp.Bumo) + " and NEXTBUMO=" + Database.MojiIns(ctx.Denp.NextBumo) + " and KBAN=0";
                      // In cancel mode with a vendor, the search first uses the vendor and then
                      // falls back to Sql3 without it. Outside cancel mode the vendor must match,
                      // with nulls compared as equal.
                      if (TokkyuuCancelMode && TextExtensions.In(settings.UseSameOrder, new int[] { 1, 2 }) && TextExtensions.isNotNullBumo(ctx.Denp.Vendor))
                      {
                        Sql3 = Sql2;
                        Sql2 += " and VENDOR=" + Database.MojiIns(ctx.Denp.Vendor);
                      }

                      if (!TokkyuuCancelMode)
                      {
                        Sql2 += " and " + Database.EqChkNull("VENDOR", ctx.Denp.Vendor);
                      }
                      if (Slip.GetSQLw("select * from " + AppStartup.SlipTbl + Sql2 + " and LINKSLIP = 0 order by PORDER") || (TextExtensions.isNotNull(Sql3) && Slip.GetSQLw("select * from " + AppStartup.SlipTbl + Sql3 + " and LINKSLIP = 0 order by PORDER")))
                      {
                        do
                        {
                          // A slip is reusable only if no KBAN=0 denp row already carries its
                          // PORDER and PEDA. Mode 2 also requires the slip to be undelivered.
                          if (Database.GetInt("Select Count(DID) from " + AppStartup.DenpTbl + " where PORDER=" + Database.MojiIns(Slip.POrder) + " and PEDA=" + Slip.ProcessBranch + " and KBAN=0") == 0)
                          {
                            if (settings.UseSameOrder != 2 || !TextExtensions.isNotNull(Slip.DDate))
                            {
                              // The first reusable slip gives the row its order, with CVol as slip
                              // quantity plus KVol. A second reusable slip is logged as a conflict
                              // and ends the scan.
                              if (TextExtensions.isNull(ctx.Denp.POrder))
                              {
                                ctx.Denp.POrder = Slip.POrder;
                                ctx.Denp.PEda = Slip.ProcessBranch;
                                ctx.Denp.Vendor = Slip.Vendor;
                                ctx.Denp.Price = Slip.Price;
                                ctx.Denp.DTime = Slip.DTime;
                                ctx.Denp.STime = Slip.STime;
                                ctx.Denp.Hokan = Slip.Hokan;
                                ctx.Denp.VCode = Slip.VCode;
                                ctx.Denp.JCode = Slip.JCode;
                                ctx.Denp.CVol = Slip.KeyVolume + ctx.Denp.KVol;
                                ctx.Denp.PSumi = "";
                                ctx.Denp.Note = Slip.Note;

                                if (Database.DBType == TDBType.OracleType)
                                  Database.PutDenp(ctx.Target, ctx.Denp);
                                else
                                {
                                  ctx.Slip.All_SetOnly = ctx.Denp;
                                }

                                ctx.Counter++;
                              }
                              else
                              {
                                AppStartup.Err.Log(MessageTranslator.TransMsg(41344) + "\r\n" +
                                                        MessageTranslator.TransMsg(10822) + "\r\n" + Database.MakeCodePOrderEMsg(ctx.Denp.Code, ctx.Denp.POrder, ctx.Denp.PEda) +
                                                        MessageTranslator.TransMsg(169) + Ui.ShowDateFormat(ctx.Denp.NDate));
                                break;
                              }
                            }
                          }
                        } while (Slip.Next());

                        // Outside cancel mode a row that found no reusable slip still gets a new
                        // order. In cancel mode its CVOL is set equal to KVOL instead.
                        if (TextExtensions.isNull(ctx.Denp.POrder) && !TokkyuuCancelMode && !(ctx.Denp.Ema == 1 && TokkyuuCancelMode && (settings.UseSameOrder == 0 || ctx.Denp.DoRirekiOya == 2)))
                        {
                          AssignOrder();
                        }
                        else if (TextExtensions.isNull(ctx.Denp.POrder) && TokkyuuCancelMode)
                        {
                          Database.ExeSQLNoInputDate("update " + AppStartup.DenpTbl + " set CVOL=KVOL where DID=" + ctx.Denp.DID);
                        }
                        continue;
                      }

                      // With no candidate slips at all, the same split between cancel mode and
                      // normal mode applies.
                      if (TokkyuuCancelMode)
                      {
                        Database.ExeSQLNoInputDate("update " + AppStartup.DenpTbl + " set CVOL=KVOL where DID=" + ctx.Denp.DID);
                        continue;
                      }
                      if (!(ctx.Denp.Ema == 1 && TokkyuuCancelMode && (settings.UseSameOrder == 0 || ctx.Denp.DoRirekiOya == 2)))
                      {
                        AssignOrder();
                      }
                      continue;
                    }
                  }
                }

                // Rows not handled by the same-order path reach AssignOrder here, except positive
                // rows in cancel mode when UseSameOrder is 0 or DoRirekiOya is 2.
                if (!(ctx.Denp.Ema == 1 && TokkyuuCancelMode) || (settings.UseSameOrder != 0 && ctx.Denp.DoRirekiOya != 2))
                {
                  if (ctx.Denp.Ema == 1 && !TokkyuuCancelMode)
                  {
                    // Outside cancel mode, a positive row whose single seik entry (SKUBU=0) has
                    // SDKAKU before the row's period is set to EMA 0 before AssignOrder.
                    int DuorN = Ui.CaleFind(ctx.Denp.NDate, 0, out ok);
                    DataRow[] rows = seikQuery.Table.Select(" CODE = " + Database.MojiInsS(ctx.Denp.Code) + " and BUMO=" + Database.MojiInsS(ctx.Denp.Bumo) + " and NEXTBUMO=" + Database.MojiInsS(ctx.Denp.NextBumo) + " and SKUBU=0");
                    if (rows.Length == 1 && Ui.ConvI(rows[0]["SDKAKU"]) < DuorN)
                    {
                      ctx.Denp.Ema = 0;
                    }
                  }

                  AssignOrder();
                }
              }
            } while (ctx.Slip.Next());
            if (Database.DBType != TDBType.OracleType)
              ctx.Slip.Post(true, false, true);
          }

          // The in-progress mark stays set unless MultiSetPOrder is on or no denp rows remain.
          if (settings.MultiSetPOrder || Database.GetInt("Select Count(DID) from " + AppStartup.DenpTbl) == 0)
          {
            Ui.DoingReset(AppGlobals.DoingType.dtMakeSlip, false);
          }
        }

      _Exit:;
        // Cancelled runs arrive with Result false and skip this. Only non-negative last numbers
        // are copied into settings.
        if (Result)
        {
          if (!settings.MultiSetPOrder)
          {
            if (AppGlobals.LastNumOrderSlip >= 0)
              settings.LastNumOrderSlip = AppGlobals.LastNumOrderSlip;
            if (AppGlobals.LastNumOrderWork >= 0)
              settings.LastNumOrderWork = AppGlobals.LastNumOrderWork;
            if (AppGlobals.LastNumOrderGaic >= 0)
              settings.LastNumOrderGaic = AppGlobals.LastNumOrderGaic;
            if (AppGlobals.LastNumOrderCons >= 0)
              settings.LastNumOrderCons = AppGlobals.LastNumOrderCons;
          }
          AppStartup.Log.Write(0, Metsu + ctx.Counter.ToString() + MessageTranslator.TransMsg(2450), true);
        }
      }
      catch (Exception e)
      {
        // The error is recorded on the make-slip mark. Result is left as it was.
        Ui.DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29899), false);
        AppStartup.Err.InCatch(e, false, false);
      }
      finally
      {
        // The three tables are freed on every path, including the early gate and cancels.
        ctx.Slip.Free();
        NewDenp.Free();
        Slip.Free();
      }
      return Result;
    }
  }
}
