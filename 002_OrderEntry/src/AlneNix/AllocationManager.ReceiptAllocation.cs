/*
 * Moves volumes between receipt records, seiban records and the link tables that join them.
 * MentLnkA applies the difference between an original and an edited link record to the link row
 * and to the matching S or P source table. _HikiateFromRece, reached through HikiateFromRAct and
 * the first HikiateFromRece, spreads a record's open volume in up to three passes: over seibans
 * already linked to the order, then over open seibans with the same code, then onto the order's
 * own level-0 seiban. The second HikiateFromRece places volume on one named seiban inside a
 * transaction, and the Kaijyo and Delete methods forward to _KaijyoFromRece.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
   public partial class AllocationManager
   {
      public void MentLnkA(ActLinkRecord OrgRc, ActLinkRecord NewRc, TDMode dMode)
      {
         // Any change in order, branch, split or source between the two records makes the method
         // return without writing anything, e.g. IEda going from 1 to 2.
         if (OrgRc.IPOrder != NewRc.IPOrder || OrgRc.IEda != NewRc.IEda || OrgRc.IBun != NewRc.IBun || OrgRc.FromPS != NewRc.FromPS)
         {
            return;
         }
         // Deltas rather than totals are written, so the SQL adds to whatever the row holds: Jitu
         // 10 → 14 gives Sa = 4, and Jitu0 5 → 3 gives Sa0 = -2.
         decimal Sa = NewRc.Jitu - OrgRc.Jitu;
         decimal Sa0 = NewRc.Jitu0 - OrgRc.Jitu0;
         // A new Jitu0 of zero deletes the link row by RAID instead of updating it, so Sa is then
         // written nowhere.
         if (NewRc.Jitu0 == 0)
         {
            Database.ExeSQL("delete from " + AppStartup.LnkATbl + " where RAID=" + NewRc.RAID.ToString());
         }
         else
         {
            Database.ExeSQL("update " + AppStartup.LnkATbl + " set JITU=JITU+" + Database.KakkoF(Sa) + ",JITU0=JITU0+" + Database.KakkoF(Sa0) + Database.SetInputDate() + " where RAID=" + NewRc.RAID.ToString());
         }

         // TUVOL moves by Sa0 in both branches, so with Sa0 = -2 it drops by 2 even when the link
         // row was deleted; S rows are matched through MakePOrderEKBStr with a zero third
         // argument, P rows by PORDER, PEDA and BUN.
         if (NewRc.FromPS == "S")
         {
            Database.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Sa0) + Database.SetInputDate() + " where " + Database.MakePOrderEKBStr(NewRc.IPOrder, NewRc.IEda, 0, NewRc.IBun, ""));
         }
         else
         {
            Database.ExeSQL("update " + AppStartup.PActTbl + " set TUVOL=TUVOL+" + Database.KakkoF(Sa0) + Database.SetInputDate() + " where PORDER=" + Database.MojiIns(NewRc.IPOrder) + " and PEDA=" + NewRc.IEda.ToString() + " and BUN=" + NewRc.IBun.ToString());
         }
      }

      public void MentExceptRAct(TRActRc OrgRc, TRActRc NewRc)
      {
         SalesLinkLedger ls = new SalesLinkLedger();
         SeibanTable bd = new SeibanTable();

         // The drop in Jitu0 is passed by reference, e.g. original 8 and new 5 give 3; CancelProc
         // with message 41011 runs if the call leaves it below zero.
         decimal HikiatenaKaijyoVol = OrgRc.Jitu0 - NewRc.Jitu0;
         this.MentHikiAteExceptRAct_New(NewRc, ref HikiatenaKaijyoVol);
         if (HikiatenaKaijyoVol < 0)
         {
            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(41011));
         }
      }

      /// <summary>
      /// Maps RActTable fields onto _HikiateFromRece: UnitPrice fills dHVol, OriginalUnitPrice
      /// fills dKVol, FDate fills dNDate, and the mode is fixed to HikiateAuto.
      /// </summary>
      public decimal HikiateFromRAct(SalesLinkLedger LnkSData, SeibanTable bd, RActTable RActData, out DialogButton ans, bool DoPost, bool NeedHikiateNokori)
      {
         return this._HikiateFromRece(LnkSData, bd, RActData, RActData.UnitPrice, RActData.OriginalUnitPrice, RActData.FDate, RActData.Code, RActData.SOrder, RActData.SlipNumber, out ans, TMakeSeibanMode.HikiateAuto, DoPost, NeedHikiateNokori);
      }

      /// <summary>
      /// Receipt variant: HVolume and KeyVolume supply the two volumes, NDate the date, and
      /// NeedHikiateNokori keeps its default of true.
      /// </summary>
      public decimal HikiateFromRece(SalesLinkLedger LnkSData, SeibanTable bd, ReceiptTableAccess ReceData, out DialogButton ans, TMakeSeibanMode MakeSeibanMode, bool DoPost)
      {
         return this._HikiateFromRece(LnkSData, bd, ReceData, ReceData.HVolume, ReceData.KeyVolume, ReceData.NDate, ReceData.Code, ReceData.SOrder, ReceData.SlipNumber, out ans, MakeSeibanMode, DoPost);
      }

      // RActData.FDate = ReceData.NDate
      public decimal _HikiateFromRece(SalesLinkLedger LnkSData, SeibanTable bd, DataRowEditor ReceData, decimal dHVol, decimal dKVol, string dNDate, string dCode, string dSOrder, int dSEda, out DialogButton ans, TMakeSeibanMode MakeSeibanMode, bool DoPost, bool NeedHikiateNokori = true)
      {
         // ans stays Yes unless the SeibanKakunin dialog near the end is shown.
         ans = DialogButton.Yes;
         // Nothing is open when dHVol has reached dKVol, so 0 is returned with no reads or writes.
         if (dHVol >= dKVol)
         {
            return 0;
         }

         // HikiaterRc is the template for every link S row inserted in the code-matching pass;
         // only Seiban, BEda and HVol change per row.
         var HikiaterRc = new LinkSRow();
         HikiaterRc.SOrder = dSOrder;
         HikiaterRc.SEda = dSEda;

         decimal CurSeihinSinP = 0;

         if ((ReceData is ReceiptTableAccess))
         {
            CurSeihinSinP = Database.GetDcm(" select SUM(JITU-JITU0) from " + AppStartup.RActTbl + " where  " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "") + "and AKUBU in(" + Database.MojiIns("S") + ", " + Database.MojiIns("V") + " ) ");
         }

         // Example: dKVol 100, dHVol 30 and an RAct sum of 20 give SinKVol 50, the amount still to
         // place; it only decreases below.
         decimal SinKVol = dKVol - dHVol - CurSeihinSinP;

         // SinKVolSave keeps the starting amount so the placed total, SinKVolSave - SinKVol, can
         // be added to ReceData.HVolume at the end.
         decimal SinKVolSave = SinKVol;

         decimal HikiateVol;

         // By default seiban rows at HLEVEL 3 are excluded; the Proj modes replace this filter
         // with HLEVEL=3 only.
         string LinkSWhere = " and " + AppStartup.LedgerDb.NotEqOrNull("HLEVEL", "3") + " ";

         System.Collections.Generic.List<string> PSKey = new System.Collections.Generic.List<string>();
         string LinkSSql = "";
         // For RAct input, the link A rows of this order, branch and portion are followed to their
         // P link rows to collect the SEIBAN/BEDA pairs they point at.
         if (ReceData is RActTable)
         {
            var LnkPData = new DataRowEditor();
            string PsWhere = "";
            var LnkAData = new LnkATable();
            if (LnkAData.GetSQL("select * from " + AppStartup.LnkATbl + " where " + Database.MakeSOrderEBStr(ReceData.SOrder, ReceData.SlipNumber, ReceData.Portion, ""), false))
            {
               do
               {
                  if (LnkPData.GetSQL("select SEIBAN,BEDA from " + AppStartup.LnkPTbl + " where " + Database.MakePOrderEStr(LnkAData.iPOrder, LnkAData.iEda), false))
                  {
                     PsWhere = Database.PlusOr(PsWhere) + "( ls.SEIBAN = " + Database.MojiIns(LnkPData.Seiban) + " and ls.BEDA= " + LnkPData.BEda.ToString() + " ) ";
                     if (!PSKey.Contains(LnkPData.Seiban + LnkPData.BEda.ToString())) PSKey.Add(LnkPData.Seiban + LnkPData.BEda.ToString());
                  }
               }
               while (LnkAData.Next());
            }
            // Into Order By
            string _Odr = "";
            if (TextExtensions.isNotNull(PsWhere))
            {
               // Link S rows whose seiban matches a collected pair sort as 1 and the rest as 2, so
               // those seibans receive volume first; with no pairs there is no order by clause.
               _Odr = " order by (case when " + PsWhere + " then 1 else 2 end)";
            }
            LinkSSql = "select ls.* from " + AppStartup.LnkSTbl + " ls where " + Database.MakeSOrderEStr(dSOrder, dSEda, "") + _Odr;
         }

         if (TextExtensions.In(MakeSeibanMode, TMakeSeibanMode.ProjAuto, TMakeSeibanMode.ProjHikiate))
         {
            LinkSWhere = " and HLEVEL=3 ";
         }

         // 既存引当
         if ((ReceData is ReceiptTableAccess) && LnkSData.GetSQL("select * from " + AppStartup.LnkSTbl + " where " + Database.MakeSOrderEStr(dSOrder, dSEda, ""), false) || ReceData is RActTable && LnkSData.GetSQL(LinkSSql, false))
         {
            // First pass over the order's existing link S rows; a seiban that is missing or
            // filtered out by LinkSWhere is skipped and SinKVol is unchanged.
            do
            {
               if (bd.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(LnkSData.Seiban, LnkSData.BEda) + LinkSWhere, false))
               {
                  // BBBLog captures the row before any edit so MentSeibSeik receives both old and
                  // new values.
                  TSeibRc BBBLog = bd.All;
                  if (TextExtensions.In(MakeSeibanMode, TMakeSeibanMode.SeibanAuto, TMakeSeibanMode.SeibanKakunin))
                  {
                     if (bd.HLevel == 0)
                     {
                        // Key 50, HVol 40, SinKVol 25 gives the candidate 50 + 25 - 10 = 65, which
                        // is passed to Util.Large together with the current 50.
                        bd.KeyVolume = Util.Large(bd.KeyVolume, bd.KeyVolume + SinKVol - (bd.KeyVolume - bd.HVolume));
                     }
                  }
                  if (TextExtensions.isNull(bd.SOrder))
                  {
                     bd.SOrder = dSOrder;
                     bd.SlipNumber = dSEda;
                  }

                  HikiateVol = bd.KeyVolume - bd.HVolume;

                  // When the free room strictly exceeds the need, all of SinKVol goes here and the
                  // loop stops; otherwise the seiban is filled to KeyVolume and the loop
                  // continues, e.g. room 10 and need 25 leave 15.
                  if (HikiateVol > SinKVol)
                  {
                     bd.HVolume += SinKVol;

                     bd.Post(true, false, true);

                     MentSeibSeik(BBBLog, bd.All);

                     LnkSData.HVolume += SinKVol;
                     LnkSData.Post(true, false, true);
                     SinKVol = 0;
                     break;
                  }
                  else
                  {
                     bd.HVolume = bd.KeyVolume;
                     bd.Post(true, false, true);

                     MentSeibSeik(BBBLog, bd.All);
                     LnkSData.HVolume += HikiateVol;
                     LnkSData.Post(true, false, true);
                     SinKVol = SinKVol - HikiateVol;
                  }
               }

            }
            while (LnkSData.Next());

         }

         // Second pass, receipts only: open seibans of the same code with HVOL<KVOL, oldest NDATE
         // first; the NDATE limit is dropped when HikiateAfterNDateRece is set, and NAIJI must
         // match RStatus when the record has that field.
         if ((ReceData is ReceiptTableAccess) && SinKVol > 0)
         {
            string NDateWhere = " and NDATE<=" + Database.MojiIns(dNDate);
            if (ConfigSettings.HikiateAfterNDateRece) NDateWhere = "";
            string StatusWhere = "";
            if (ReceData.FieldExist("RSTATUS") == true)
            {
               StatusWhere = " and NAIJI=" + ReceData.RStatus.ToString();
            }

            if (bd.GetSQL("select * from " + AppStartup.SeibTbl + " where CODE=" + Database.MojiIns(dCode) + NDateWhere + " and HVOL<KVOL and " + Database.IsNull("FDATE", false) + StatusWhere + LinkSWhere + " order by NDATE,SEIBAN,BEDA", false))
            {
               do
               {
                  HikiaterRc.Seiban = bd.Seiban;
                  HikiaterRc.BEda = bd.BEda;
                  // A seiban with no order yet is stamped with this record's order, branch, Cust,
                  // Nouba and HDate.
                  if (TextExtensions.isNull(bd.SOrder))
                  {
                     bd.SOrder = dSOrder;
                     bd.SlipNumber = dSEda;
                     bd.Cust = ReceData.Cust;
                     bd.Nouba = ReceData.Nouba;
                     bd.HDate = ReceData.HDate;
                  }
                  HikiateVol = bd.KeyVolume - bd.HVolume;
                  if (HikiateVol >= SinKVol)
                  {
                     bd.HVolume += SinKVol;
                     bd.Post(true, false, true);
                     HikiaterRc.HVol = SinKVol;
                     // This pass inserts a new link S row for each seiban it touches, with HVol
                     // set to the amount placed there.
                     LnkSData.Insert(HikiaterRc);
                     SinKVol = 0;
                     break;
                  }
                  else
                  {
                     bd.HVolume = bd.KeyVolume;
                     bd.Post(true, false, true);
                     HikiaterRc.HVol = HikiateVol;
                     LnkSData.Insert(HikiaterRc);
                     SinKVol = SinKVol - HikiateVol;
                  }
               }
               while (bd.Next());
            }
         }

         if (SinKVol > 0)
         {
            // Third pass, RAct input outside the Proj modes: the remainder is added to both
            // HVolume and KeyVolume of the order's HLEVEL 0 seiban, and the link S row is raised
            // by the same amount with a direct UPDATE.
            if ((ReceData is RActTable) && TextExtensions.NotIn(MakeSeibanMode, TMakeSeibanMode.ProjAuto, TMakeSeibanMode.ProjHikiate))
            {
               if (bd.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(dSOrder, dSEda) + " and HLEVEL=0", false))
               {
                  TSeibRc BBBLog = bd.All;
                  bd.HVolume += SinKVol;
                  bd.KeyVolume += SinKVol;
                  TSeibRc BBBLog2 = bd.All;
                  // MentSeibSeik runs before Post here, while the first pass posts first.
                  MentSeibSeik(BBBLog, BBBLog2);
                  bd.Post(true, false, true);

                  // LnkS
                  Database.ExeSQL("Update " + AppStartup.LnkSTbl + " set HVOL=HVOL+" + Database.KakkoF(SinKVol) + Database.SetInputDate() + " where " + Database.MakeSOrderEStr(dSOrder, dSEda) + " and " + Database.MakeSeibEStr(bd.Seiban, bd.BEda));

                  SinKVol = 0;
               }

               // If no level-0 row was found, the remainder triggers CancelProc with messages
               // 41549 and 33683 when NeedHikiateNokori is true, and is otherwise just returned.
               if (SinKVol > 0)
               {
                  if (NeedHikiateNokori)
                  {
                     AppStartup.Err.CancelProc(MessageTranslator.TransMsg(41549) + "\r\n" + MessageTranslator.TransMsg(33683) + SinKVol.ToString());
                  }
               }
            }

            // In SeibanKakunin the user sees the unplaced amount and picks Yes, Cancel or Jikkou;
            // Cancel calls CancelProc and returns before ReceData is touched.
            if (TextExtensions.In(MakeSeibanMode, TMakeSeibanMode.SeibanKakunin))
            {
               ans = Util.MsgBtns(MessageTranslator.TransMsg(33682) + "\r\n" + Database.MakeCodeSOrderEMsg(dCode, dSOrder, dSEda) + MessageTranslator.TransMsg(33683) + SinKVol.ToString() + "\r\n\r\n" + MessageTranslator.TransMsg(37917) + "\r\n" + MessageTranslator.TransMsg(33685) + "\r\n" + MessageTranslator.TransMsg(33686), new DialogButton[] { DialogButton.Yes, DialogButton.Cancel, DialogButton.Jikkou });
               if (ans == DialogButton.Cancel)
               {
                  AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34615) + "\r\n" + MessageTranslator.TransMsg(690));
                  return SinKVol;
               }

            }
         }

         // Only what was placed is added: SinKVolSave 50 with 15 left adds 35.
         ReceData.HVolume += (SinKVolSave - SinKVol);

         if (DoPost)
         {
            // Update runs only when DoPost is set and some volume was placed.
            if (SinKVolSave != SinKVol)
            {
               ReceData.Update(true, "", false, true);
            }
         }
         return SinKVol;
      }

      /// <summary>
      /// Places a record's open volume on one given seiban; HikiateVol of -1 uses as much as the
      /// seiban's free room allows, any other value forces that amount, and the return value is
      /// what stayed unplaced.
      /// </summary>
      public decimal HikiateFromRece(DataRowEditor ReceData, string Seiban, int BEda, bool DoPost, decimal HikiateVol = -1, bool NoMsg = false)
      {
         // A record with nothing open shows message 37918 with its order and branch and returns 0.
         if (ReceData.HVolume >= ReceData.KeyVolume)
         {
            Util.MsgS(MessageTranslator.TransMsg(37918) + "\r\nSOrder=" + ReceData.SOrder + " SEda=" + ReceData.SlipNumber.ToString());
            return 0;
         }

         var ls = new SalesLinkLedger();
         var bd = new SeibanTable();

         LinkSRow LinkRc = default(LinkSRow);
         // Reuses the existing link S row for this seiban and record if there is one; otherwise
         // LinkRc starts from default with the four key fields set.
         if (ls.GetSQL("select * from " + AppStartup.LnkSTbl + " where " + Database.BetweenAnd(
            Database.MakeSeibEStr(Seiban, BEda), Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber))))
         {
            LinkRc = ls.All;
         }
         else
         {
            LinkRc.SOrder = ReceData.SOrder;
            LinkRc.SEda = ReceData.SlipNumber;
            LinkRc.Seiban = Seiban;
            LinkRc.BEda = BEda;
         }

         // Same open volume as in _HikiateFromRece: KeyVolume minus HVolume minus the RAct
         // JITU-JITU0 sum for AKUBU S or V.
         decimal SinKVol = (ReceData.KeyVolume - ReceData.HVolume) - Database.GetDcm(" select SUM(JITU-JITU0) from " + AppStartup.RActTbl + " where  " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "") + " and AKUBU in(" + Database.MojiIns("S") + ", " + Database.MojiIns("V") + " ) ");

         decimal SeibKVol = SinKVol;
         decimal PlusSeibVol = 0;

         try
         {
            // Every return inside the try ends the transaction with the same message 14820 used to
            // begin it; an exception is rolled back through RBTransErr and falls through to the
            // final return.
            Database.BeginTrans(MessageTranslator.TransMsg(14820), true);
            Database.LockWithCode(ReceData.Code);

            // 配置を引当。
            if (bd.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(Seiban, BEda)))
            {
               // RStatus and the seiban's InternalNote must both be zero or both nonzero; a
               // mismatch shows 39779 or 39780 and returns the full open volume with nothing
               // written.
               if (ReceData.RStatus == 0 && bd.InternalNote != 0)
               {
                  Util.MsgS(MessageTranslator.TransMsg(39779));
                  Database.EndTrans(MessageTranslator.TransMsg(14820));
                  return SinKVol;
               }
               if (ReceData.RStatus != 0 && bd.InternalNote == 0)
               {
                  Util.MsgS(MessageTranslator.TransMsg(39780));
                  Database.EndTrans(MessageTranslator.TransMsg(14820));
                  return SinKVol;
               }
               if (TextExtensions.isNull(bd.SOrder))
               {
                  bd.SOrder = LinkRc.SOrder;
                  bd.SlipNumber = LinkRc.SEda;
                  bd.Cust = ReceData.Cust;
                  bd.Nouba = ReceData.Nouba;
                  bd.HDate = ReceData.HDate;
               }

               // With HikiateVol given, e.g. 12, SeibKVol, PlusSeibVol and SinKVol all become 12,
               // so 12 is added to HVolume without checking the seiban's free room.
               if (HikiateVol == -1)
               {
                  PlusSeibVol = bd.KeyVolume - bd.HVolume;
               }
               else
               {
                  SeibKVol = HikiateVol;
                  PlusSeibVol = HikiateVol;
                  SinKVol = HikiateVol;
               }

               // Default case: free room 8 and open 20 fill the seiban to KeyVolume, add 8 to the
               // link and leave 12.
               if (PlusSeibVol >= SinKVol)
               {
                  bd.HVolume += SinKVol;
                  bd.Post(true, false, true);

                  LinkRc.HVol += SinKVol;
                  SinKVol = 0;
               }
               else
               {
                  bd.HVolume = bd.KeyVolume;
                  bd.Post(true, false, true);

                  LinkRc.HVol += PlusSeibVol;
                  SinKVol = SinKVol - PlusSeibVol;
               }

               // リンク
               if (ls.ExistRecord)
               {
                  ls.All = LinkRc;
                  ls.Post(true, false, true);

               }
               else
               {
                  ls.Insert(LinkRc);
               }
               // A leftover is reported only in the default -1 mode and when NoMsg is false.
               if (SinKVol > 0 && HikiateVol == -1 && !NoMsg)
               {
                  Util.MsgS(MessageTranslator.TransMsg(33682) + "\r\n" + Database.MakeCodeSOrderEMsg(ReceData.Code, ReceData.SOrder, ReceData.SlipNumber) + MessageTranslator.TransMsg(33683) + SinKVol.ToString() + "\r\n" + MessageTranslator.TransMsg(38043));
               }

            }
            // If the seiban lookup failed, SeibKVol equals SinKVol and this adds zero.
            ReceData.HVolume += (SeibKVol - SinKVol);
            if (DoPost)
            {
               ReceData.Update(true, "", false, true);
            }
            Database.EndTrans(MessageTranslator.TransMsg(14820));
            return SinKVol;
         }
         catch (System.Exception ex)
         {
            Database.RBTransErr(MessageTranslator.TransMsg(14820), ex);
         }

         return SinKVol;
      }

      public void KaijyoFromRAct(SalesLinkLedger ls, SeibanTable bd, RActTable RActData, bool DoPost)
      {
         // Forwards UnitPrice and OriginalUnitPrice as the two volumes, with TDMode.Kaijyo fixed.
         this._KaijyoFromRece(ls, bd, RActData.UnitPrice, RActData.OriginalUnitPrice, RActData.SOrder, RActData.SlipNumber, RActData, DoPost, TDMode.Kaijyo);
      }

      public void KaijyoFromRece(SalesLinkLedger ls, SeibanTable bd, decimal OrgVol, decimal NewVol, ReceiptTableAccess ReceData, bool DoPost, TDMode DMode)
      {
         this._KaijyoFromRece(ls, bd, OrgVol, NewVol, ReceData.SOrder, ReceData.SlipNumber, ReceData, DoPost, DMode);
      }

      public void DeleteFromRece(SalesLinkLedger ls, SeibanTable bd, decimal OrgVol, decimal NewVol, ReceiptTableAccess ReceData, bool DoPost, TDMode DMode)
      {
         // Makes the same call as KaijyoFromRece with the same arguments.
         this._KaijyoFromRece(ls, bd, OrgVol, NewVol, ReceData.SOrder, ReceData.SlipNumber, ReceData, DoPost, DMode);
      }
   }
}
