/*
 * Moves an item's allocation quantities to a replacement code from a change point onward, and
 * gives related helpers for stock series and minimum stock. SetChng is the entry point. It looks
 * up the change record and calls Kirikae_At_Code when a parts group is being switched. It then
 * checks that the replacement item fits, adds the per-period quantities to the replacement's
 * type-6 record and zeroes the source's tail. For items with NoKanri 9 it goes on to
 * PropagateHikiToChildren. These methods share memoryStore.SeikMemory, PendingItems, IsReady and
 * GyakutenRc with the rest of the class, so the order of writes to memory matters.
 */
using System;
using System.Globalization;
using AlneNix;

namespace OrderEntry
{
    public partial class MrpPlanner
    {
        /// <summary>
        /// Switches the parts table from the old change group to the new one at the resolved change
        /// date, then queues every affected parent level in PendingItems. The change date comes
        /// back through ChngRc, which is passed by ref so ResolveChangeDate can set it.
        /// </summary>
        public void Kirikae_At_Code(int CurrLevel
            , AlneNix.TItemMemoryRc MainItemRc
            , ref AlneNix.CodeChangeRecord ChngRc
            , AlneNix.TSeikRc SeikRc
            , AlneNix.TSeikRc ZenkRc
            , AlneNix.TSeikRc SusumiRc
            , AlneNix.TSeikRc HikiRc
            , AlneNix.TSeikRc NeedRc
            , AlneNix.TSeikRc jSusumiRc
            , AlneNix.TSeikRc SonoRc
            , decimal zz)
        {
            int ii;

            // The method goes on only when the resolved period index lies in 0 to Maxb-1. A
            // negative result or one at or past Maxb leaves the parts table untouched.
            ii = ResolveChangeDate(MainItemRc, ref ChngRc, SeikRc, ZenkRc, SusumiRc, HikiRc, NeedRc, jSusumiRc, SonoRc, zz);
            if (ii < 0 || ii >= AlneNix.AppGlobals.Maxb)
            {
                return;
            }

            //前日を終了日で切り替える
            string StrYesterday = Calendar.CalcYYMMDD(ChngRc.CDate, -1, "");

            //親部品構成表に書く
            if (database.ExeSQL("update " + AppStartup.PrtsTbl + " set EDATE=" + database.QuoteValue(StrYesterday) + database.SetInputDate(false) + " where CHGGRP=" + database.QuoteValue(ChngRc.OldGrp))
                + database.ExeSQL("update " + AppStartup.PrtsTbl + " set SDATE=" + database.QuoteValue(ChngRc.CDate) + database.SetInputDate(false) + " where CHGGRP=" + database.QuoteValue(ChngRc.NewGrp)) > 0)
            {
                // The two update counts are added rather than joined with ||, so both updates
                // always run. This block is entered when either update touched at least one row.
                CalcAccess.WriteValChangededTime("XPRTS", null);
                // Parts memory is reloaded right after the table change, so the parent query below
                // and later structure lookups see the new EDATE and SDATE values.
                memoryStore.PrtsMemory.ReadMemoryPrts(false, false);
                DataRowEditor OyakIndexs = new DataRowEditor();
                // Collects the distinct OYAK values of every child item listed under either the
                // old or the new group. Each value becomes one pending entry for later processing.
                // The do/while handles the first row before calling Next, so GetSQL returning true
                // is taken to mean a current row exists.
                if (OyakIndexs.GetSQL("select distinct OYAK from " + AppStartup.HeadTbl + " h, " + AppStartup.PrtsTbl + " p where (p.CHGGRP=" + database.QuoteValue(ChngRc.OldGrp) + " or p.CHGGRP=" + database.QuoteValue(ChngRc.NewGrp) + ") and p.KCODE=h.CODE", false, null))
                {
                    do
                    {
                        // All entries built in one call share the same level, groups and dates,
                        // differing only in Kubu. The Contains test keeps an equal entry from
                        // being queued twice when the method runs again for the same change.
                        ChangeGroup OyakIndex = new ChangeGroup();
                        OyakIndex.Seq = CurrLevel;
                        OyakIndex.Kubu = OyakIndexs.ParentFlag;
                        OyakIndex.Code2 = ChngRc.OldGrp;
                        OyakIndex.Bumo2 = ChngRc.NewGrp;
                        OyakIndex.NextBumo2 = StrYesterday;
                        OyakIndex.Hokan = ChngRc.CDate;
                        if (!PendingItems.Contains(OyakIndex))
                        {
                            PendingItems.Add(OyakIndex);
                        }
                    } while (OyakIndexs.Next());
                }

                // Sets IsReady when any child of the two groups has a smaller OYAK than the
                // changing item's own head row. Example: the item has OYAK 5 and a child in the
                // new group has OYAK 3, so the count is at least 1 and IsReady becomes true.
                if (database.GetInt("select count(h1.CODE) from " + AppStartup.HeadTbl + " h1," + AppStartup.HeadTbl + " h2," + AppStartup.PrtsTbl + " p where (p.CHGGRP=" + database.QuoteValue(ChngRc.OldGrp) + " or p.CHGGRP=" + database.QuoteValue(ChngRc.NewGrp) + ") and p.KCODE=h1.CODE and h2.CODE=" + database.QuoteValue(ChngRc.Code) + " and h1.OYAK<h2.OYAK") > 0)
                {
                    IsReady = true;
                }
            }
        }


        /// <summary>
        /// Moves HikiRc from MainItemRc to the replacement code from the start point SP onward.
        /// HikiRc is passed by ref and its PV tail is zeroed, so the caller sees the moved
        /// quantities removed. Gyaku is set to 4 only when the replacement's parent flag does not
        /// exceed the main item's.
        /// </summary>
        public void SetChng(int CurrLevel
            , AlneNix.TItemMemoryRc MainItemRc
            , AlneNix.TSeikRc SeikRc
            , AlneNix.TSeikRc ZenkRc
            , AlneNix.TSeikRc SusumiRc
            , ref AlneNix.TSeikRc HikiRc
            , AlneNix.TSeikRc NeedRc
            , AlneNix.TSeikRc jSusumiRc
            , AlneNix.TSeikRc SonoRc
            , decimal zz
            , ref int Gyaku)
        {
            if (EasyMRP)
            {
                return;
            }

            int jj;
            AlneNix.TItemMemoryRc ItemRc;
            AlneNix.CodeChangeRecord ChngRc;
            AlneNix.TSeikRc ImSkRc = new AlneNix.TSeikRc(0);
            int Dfk;
            ItemRc = new AlneNix.TItemMemoryRc();

            if (AlneNix.TextExtensions.isNull(HikiRc.Code))
            {
                return;
            }
            // A return value of 0 means no change record matches this item, Bumo and NextBumo, so
            // nothing is moved.
            if (LotMemory.GetChngRc(MainItemRc.Code, HikiRc.Bumo, HikiRc.NextBumo, MainItemRc.DoMultiple, out ChngRc) == 0)
            {
                return;
            }
            // Group switching runs only when both group names are present and Fixed is below 3.
            // The code-replacement steps below still run when this test fails.
            if (AlneNix.TextExtensions.isNotNull(ChngRc.OldGrp) && AlneNix.TextExtensions.isNotNull(ChngRc.NewGrp) && ChngRc.Fixed < 3)
            {
                Kirikae_At_Code(CurrLevel, MainItemRc, ref ChngRc, SeikRc, ZenkRc, SusumiRc, HikiRc, NeedRc, jSusumiRc, SonoRc, zz);
            }

            if (AlneNix.TextExtensions.isNull(ChngRc.NewCode))
            {
                return;
            }
            // When UkemiFMRP is off, the change record is cleared and the event is journalled
            // before the replacement code is resolved.
            if (!UkemiFMRP)
            {
                ChngRc.Clear();
                this.WriteJrnl(true, 94, AlneNix.MessageTranslator.TransMsg(29951), new string[]{AlneNix.MessageTranslator.TransMsg(1612), MainItemRc.Code}, 1);
            }

            Dfk = database.GetDoFukusuu(ChngRc.NewCode);
            string WBumo, WHokan, WNextBumo;
            // Picks the Bumo, Hokan and NextBumo used to look up the replacement item. If both
            // items use next-Bumo handling, they are derived from the replacement's own rules. If
            // the main item is in BunkHikiSet, HikiRc's values are reused. Otherwise blanks and
            // NotNextBumo are used.
            if (AlneNix.TextExtensions.In(Dfk, AppGlobals.NextBumoSet) && AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NextBumoSet))
            {
                database.GetHikiBumoHokan(ChngRc.NewCode, Dfk, HikiRc.NextBumo, out WBumo, out WHokan);
                WNextBumo = HikiRc.NextBumo;
            }
            else if (AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.BunkHikiSet))
            {
                WBumo = HikiRc.Bumo;
                WHokan = HikiRc.Hokan;
                WNextBumo = HikiRc.NextBumo;
            }
            else
            {
                WBumo = "";
                WHokan = "";
                WNextBumo = AppGlobals.NotNextBumo;

            }

            // The move is dropped with a journal entry when the replacement item cannot be loaded
            // for WBumo.
            if (!database.GetItemRc(ChngRc.NewCode, WBumo, ref ItemRc, "", true))
            {
                this.WriteJrnl(true, 91, AlneNix.MessageTranslator.TransMsg(29952), new string[] {
					AlneNix.MessageTranslator.TransMsg(1612),
					ChngRc.NewCode,
					AlneNix.MessageTranslator.TransMsg(5433),
					SeikRc.Bumo}, 1);
                return;
            }
            // A replacement whose ParentFlag is less than or equal to the main item's cannot be
            // taken into this pass. Example: main 3 and replacement 3 set Gyaku to 4, record both
            // codes and levels in GyakutenRc, and leave HikiRc unchanged.
            if (ItemRc.ParentFlag <= MainItemRc.ParentFlag)
            {
                Gyaku = 4;
                GyakutenRc.OyaCode = MainItemRc.Code;
                GyakutenRc.OyaOyak = MainItemRc.ParentFlag;
                GyakutenRc.KoCode = ChngRc.Code;
                GyakutenRc.KoOyak = ItemRc.ParentFlag;
                return;
            }


            // For a multi-Hiki replacement whose change record has the default all-Bumo key, the
            // record is narrowed to SeikRc's Bumo and NextBumo, and CDate and Fixed are reset.
            if (AlneNix.TextExtensions.In(Dfk, AppGlobals.MultiHikiSet) && AlneNix.TextExtensions.isDefaultAllBumo(ChngRc.Bumo, false))
            {
                ChngRc.Bumo = SeikRc.Bumo;
                ChngRc.NextBumo = SeikRc.NextBumo;
                ChngRc.CDate = "";
                ChngRc.Fixed = 0;
                // A row is inserted only when none exists for the same CODE, BUMO and NEXTBUMO, so
                // repeated runs add no duplicates. Change memory is updated in both cases.
                if (database.GetInt("select count (CODE) FROM " + AppStartup.ChngTbl + " WHERE CODE=" + database.QuoteValue(ChngRc.Code) + " and BUMO=" + database.QuoteValue(ChngRc.Bumo) + " and NEXTBUMO=" + database.QuoteValue(ChngRc.NextBumo)) == 0)
                {
                    database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ChngTbl + "(CODE,BUMO,NEXTBUMO,NEWCODE,CDATE" + database.DateUserStr(false) + ") values(" + database.QuoteValue(ChngRc.Code) + "," + database.QuoteValue(ChngRc.Bumo) + "," + database.QuoteValue(ChngRc.NextBumo) + "," + database.QuoteValue(ChngRc.NewCode) + "," + database.QuoteValue(ChngRc.CDate) + database.DateUserVal(false) + ")", true);
                }
                memoryStore.ChngMemory.PutChngMemory(ChngRc, MainItemRc.DoMultiple);
            }

            // Only journals a mismatch when the two items' DoMultiple values fall into different
            // handling sets. The move still goes ahead.
            if (AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NotMultiHikiSet) && (!AlneNix.TextExtensions.In(Dfk, AppGlobals.NotMultiHikiSet))
            || (AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.BunkHikiSet) && !AlneNix.TextExtensions.In(Dfk, AppGlobals.BunkHikiSet))
            || (AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NextBumoSet) && !AlneNix.TextExtensions.In(Dfk, AppGlobals.NextBumoSet)))
            {
                this.WriteJrnl(true, 93, AlneNix.MessageTranslator.TransMsg(21625), new string[] {
					AlneNix.MessageTranslator.TransMsg(21626),
					ChngRc.Code,
					AlneNix.MessageTranslator.TransMsg(21627),
					MainItemRc.DoMultiple.ToString(),
					AlneNix.MessageTranslator.TransMsg(21628),
					ChngRc.NewCode,
					AlneNix.MessageTranslator.TransMsg(21627),
					Dfk.ToString()}, 1);

            }

            // Compares the Bumo derived for the lookup with the Bumo of the loaded replacement
            // record and journals any difference. Processing continues either way.
            if (AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.BunkHikiSet) && AlneNix.TextExtensions.In(Dfk, AppGlobals.NotNextBumoSet))
            {
                if (WBumo != ItemRc.Bumo)
                {
                    this.WriteJrnl(true, 5, AlneNix.MessageTranslator.TransMsg(44020), new string[] {
						AlneNix.MessageTranslator.TransMsg(21601),
						ChngRc.NewCode,
						AlneNix.MessageTranslator.TransMsg(5433),
						ItemRc.Bumo,
						AlneNix.MessageTranslator.TransMsg(21602),
						MainItemRc.Code,
						AlneNix.MessageTranslator.TransMsg(5433),
						WBumo}, 1);
                }
            }
            else if (AlneNix.TextExtensions.In(MainItemRc.DoMultiple, AppGlobals.NotNextBumoSet) && AlneNix.TextExtensions.In(Dfk, AppGlobals.NextBumoSet) && WBumo != ItemRc.Bumo)
            {
                this.WriteJrnl(true, 50, AlneNix.MessageTranslator.TransMsg(21603) + AppGlobals.NextBumoMsg + AlneNix.MessageTranslator.TransMsg(21604) + AppGlobals.NotNextBumoMsg + AlneNix.MessageTranslator.TransMsg(21605) + AppGlobals.NotNextBumo + AlneNix.MessageTranslator.TransMsg(14614), new string[] {
					AlneNix.MessageTranslator.TransMsg(21601),
					ChngRc.NewCode,
					AlneNix.MessageTranslator.TransMsg(5433),
					ItemRc.Bumo,
					AlneNix.MessageTranslator.TransMsg(21602),
					MainItemRc.Code,
					AlneNix.MessageTranslator.TransMsg(5433),
					WBumo}, 1);

            }

            // jj is the combined lead time converted to an int. Journal 92 fires when the decimal
            // total exceeds jj.
            jj = Convert.ToInt32(Calendar.ConvI(MainItemRc.Lead + MainItemRc.Lead2));
            // Start stock on the changing item is cleared, with a journal entry, before the
            // quantities are moved.
            if (MainItemRc.StartStock > 0)
            {
                MainItemRc.StartStock = 0;
                this.WriteJrnl(true, 56, AlneNix.MessageTranslator.TransMsg(29953), new string[] {
					AlneNix.MessageTranslator.TransMsg(1612),
					MainItemRc.Code}, 1);
            }
            if (MainItemRc.Lead + MainItemRc.Lead2 > jj)
            {
                this.WriteJrnl(true, 92, AlneNix.MessageTranslator.TransMsg(29954), new string[] {
					AlneNix.MessageTranslator.TransMsg(1612),
					MainItemRc.Code,
					AlneNix.MessageTranslator.TransMsg(20150),
					jj.ToString()}, 1);
            }


            int SP;
            // SP is the first period moved. With an SDate it is derived from the calendar point
            // for that date together with TodayPoint; otherwise it is TodayPoint.
            if (AlneNix.TextExtensions.isNotNull(ChngRc.SDate))
            {
                int sdp;
                bool Err;
                sdp = Calendar.CaleFindNr(ChngRc.SDate, -1, out Err);
                if (!Err)
                {
                    return;
                }
                SP = Calendar.Large(sdp, TodayPoint);
            }
            else
            {
                SP = TodayPoint;
            }

            // CDate is compared as a string, so the comparison depends on CDate and Today19S
            // sharing one sortable format. An empty or not-yet-past CDate replaces SP with the
            // resolved change point, and a negative result stops the move.
            if (AlneNix.TextExtensions.isNull(ChngRc.CDate) || string.Compare(ChngRc.CDate, AppGlobals.Today19S) >= 0)
            {
                SP = ResolveChangeDate(MainItemRc, ref ChngRc, SeikRc, ZenkRc, SusumiRc, HikiRc, NeedRc, jSusumiRc, SonoRc, zz);
                if (SP < 0)
                {
                    return;
                }
            }


            AlneNix.TSeikRc ZZSeikRc=new AlneNix.TSeikRc(0);
            // If the replacement already has a type-6 record for this Bumo and NextBumo, the net
            // quantity is added to it. Otherwise a new record is built.
            if (memoryStore.SeikMemory.GetSeikMemory0(ChngRc.NewCode, ItemRc.Bumo, WNextBumo, 6, out ZZSeikRc))
            {
                // Each period from SP to Maxb inclusive gets Need + Hiki - jSusumi - Sono.
                // Example: 10 + 4 - 2 - 1 adds 11 to that period. Each PV array therefore needs
                // Maxb+1 entries.
                for (int i = SP; i <= AppGlobals.Maxb; i++)
                {
                    ZZSeikRc.PV[i] = ZZSeikRc.PV[i] + NeedRc.PV[i] + HikiRc.PV[i] - jSusumiRc.PV[i] - SonoRc.PV[i];

                }
                memoryStore.SeikMemory.PutSeikMemory(ZZSeikRc);
            }
            else
            {
                for (int i = SP; i <= AppGlobals.Maxb; i++)
                {
                    ZZSeikRc.PV[i] = NeedRc.PV[i] + HikiRc.PV[i] - jSusumiRc.PV[i] - SonoRc.PV[i];
                }
                ZZSeikRc.Code = ChngRc.NewCode;
                ZZSeikRc.SKubu = 6;
                ZZSeikRc.Bumo = ItemRc.Bumo;
                ZZSeikRc.NextBumo = WNextBumo;
                ZZSeikRc.Hokan = WHokan;

				// A new record for an item with NoKanri 9 is built but not stored. Its quantities
				// are passed to children further down instead.
				if (ItemRc.NoKanri != 9)
				{
						memoryStore.SeikMemory.AddSeikMemory(ZZSeikRc);
				}
            }
            // A copy of the source record, with periods from SP zeroed, is written back to memory
            // so the stored source no longer holds the moved quantities.
            HikiRc.CopySeikTo(ref ImSkRc);
            for (int i = SP; i <= AppGlobals.Maxb; i++)
            {
                ImSkRc.PV[i] = 0;
            }
			memoryStore.SeikMemory.PutSeikMemory(ImSkRc);


            //切り替え元のPVについて
            for (int i = SP; i <= AppGlobals.Maxb; i++)
            {
                HikiRc.PV[i] = 0;
            }
            // For NoKanri 9 replacements, the new record is pushed down to the replacement's
            // children.
            if (ItemRc.NoKanri == 9)
            {
                this.PropagateHikiToChildren(ItemRc, ZZSeikRc, ZenkRc, SusumiRc);
            }
        }


        /// <summary>
        /// Builds type-6 allocation records for each child of a NoKanri 9 parent and writes them
        /// with WriteHikiDataMemory. Children flagged DoSeiban 2 or HcTenKanri 1 are skipped or get
        /// zero quantities. The SusumiRc parameter is reloaded for every child and does not keep
        /// the caller's value.
        /// </summary>
        private void PropagateHikiToChildren(AlneNix.TItemMemoryRc OyaItemRc
            , AlneNix.TSeikRc OyaSeikRc
            , AlneNix.TSeikRc ZenkRc
            , AlneNix.TSeikRc SusumiRc)
        {
            if (OyaItemRc.NoKanri != 9)
            {
                return;
            }
            AlneNix.TPrtsMemoryRc PrtsRc;
            string PrtsKey;
            decimal Siyou, Ritu;
            // Returns without changes when the parent has no child rows for its Bumo. Otherwise
            // the first child is in PrtsRc, and NextPrtsLK moves to each following one.
            if (!Sequencer.SearchPrtsLK(0, OyaItemRc.Code, OyaSeikRc.Bumo, "", out PrtsRc, out Siyou, out Ritu, out PrtsKey, 0, 1, true))
            {
                return;
            }
            AlneNix.TItemMemoryRc KoItemRc = new AlneNix.TItemMemoryRc();
            AlneNix.TItemMemoryRc KoBumoItemRc = new AlneNix.TItemMemoryRc();
            AlneNix.TSeikRc KoHikiRc = new AlneNix.TSeikRc(0);
            do
            {
                // A child that cannot be loaded is journalled and skipped. Inside a do/while,
                // continue still evaluates NextPrtsLK, so the loop moves on to the next child.
                if (!database.GetItemRc(PrtsRc.KCode, "", ref KoItemRc, "", true))
                {
                    this.WriteJrnl(true, 73, AlneNix.MessageTranslator.TransMsg(29966), new string[] {
						AlneNix.MessageTranslator.TransMsg(1612),
						PrtsRc.KCode}, 1);
                    continue;
                }
                if (KoItemRc.DoSeiban == 2)
                {
                    continue;
                }

                // KoHikiRc is reused across children, so it is cleared before each child to keep
                // one child's values out of the next.
                KoHikiRc.Clear(0);
                AlneNix.TSeikRc MemRc;
                // Next-Bumo children key their record by the parent's Bumo as NextBumo. Their own
                // Bumo and Hokan are derived from that parent Bumo.
                if (AlneNix.TextExtensions.In(KoItemRc.DoMultiple, AppGlobals.NextBumoSet))
                {
                    KoHikiRc.Code = PrtsRc.KCode;
                    KoHikiRc.SKubu = 6;
                    database.GetHikiBumoHokan(PrtsRc.KCode, KoItemRc.DoMultiple, OyaSeikRc.Bumo, out KoHikiRc.Bumo, out KoHikiRc.Hokan);
                    database.GetItemRc(PrtsRc.KCode, KoHikiRc.Bumo, ref KoBumoItemRc, AlneNix.MessageTranslator.TransMsg(756), true);
                    KoHikiRc.NextBumo = OyaSeikRc.Bumo;
                    // A child Bumo that is itself NoKanri 9 gets no record here.
                    if (KoBumoItemRc.NoKanri != 9)
                    {
                        if (BufferTwo.GetDataMemoryInLoop0(PrtsRc.KCode, KoHikiRc.Bumo, OyaSeikRc.Bumo, 6, out MemRc))
                        {
                            MemRc.CopySeikTo(ref KoHikiRc);
                        }
                        else
                        {
                            MemRc.Clear(0);
                        }
                        // The parent's type-2 record feeds the calculation. When absent, a cleared
                        // record is used so missing data counts as zero.
                        if (!BufferFour.GetDataMemoryInLoop0(OyaSeikRc.Code, OyaSeikRc.Bumo, OyaSeikRc.NextBumo, 2, out SusumiRc))
                        {
                            SusumiRc.Clear(0);
                        }
                        OiageJibunKouki_MakeHiki(OyaItemRc, PrtsRc, OyaSeikRc, ref KoHikiRc, SusumiRc, ZenkRc, Siyou, Ritu, KoBumoItemRc.DoMultiple, KoBumoItemRc.HikiLotS);
                        // HcTenKanri 1 zeroes every period from 0, not just from SP, though the
                        // record is still written.
                        if (KoBumoItemRc.HcTenKanri == 1)
                        {
                            for (int i = 0; i <= AppGlobals.Maxb; i++)
                            {
                                KoHikiRc.PV[i] = 0;
                            }
                        }
                        WriteHikiDataMemory(KoHikiRc, PrtsRc.KCode, KoHikiRc.Bumo, OyaSeikRc.Bumo, KoBumoItemRc.FixLevel);
                    }
                }
                else
                {
                    // Other children use their main Bumo with NotNextBumo, and HcTenKanri 1 skips
                    // them entirely.
                    KoHikiRc.Code = PrtsRc.KCode;
                    KoHikiRc.SKubu = 6;
                    KoHikiRc.Bumo = KoItemRc.MainBumo;
                    database.GetItemRc(PrtsRc.KCode, KoHikiRc.Bumo, ref KoBumoItemRc, AlneNix.MessageTranslator.TransMsg(756), true);
                    if (KoBumoItemRc.HcTenKanri != 1)
                    {
                        if (AlneNix.TextExtensions.In(KoItemRc.DoMultiple, AppGlobals.MultiHikiSet) && AlneNix.TextExtensions.isNullBumo(KoHikiRc.Hokan))
                        {
                            KoHikiRc.Hokan = database.GetHikiHokan(KoHikiRc.Code, KoHikiRc.Bumo, KoBumoItemRc.Hokan, OyaSeikRc.Code, OyaSeikRc.Bumo, KoItemRc.DoMultiple, 0, "", -9);
                        }
                        // An existing record seeds KoHikiRc so the new quantities build on it.
                        // Otherwise MemRc becomes a copy with an empty Code.
                        if (BufferTwo.GetDataMemoryInLoop0(PrtsRc.KCode, KoHikiRc.Bumo, AppGlobals.NotNextBumo, 6, out MemRc))
                        {
                            MemRc.CopySeikTo(ref KoHikiRc);
                        }
                        else
                        {
                            KoHikiRc.CopySeikTo(ref MemRc);
                            MemRc.Code = "";
                        }
                        if (!BufferFour.GetDataMemoryInLoop0(OyaSeikRc.Code, OyaSeikRc.Bumo, OyaSeikRc.NextBumo, 2, out SusumiRc))
                        {
                            SusumiRc.Clear(0);
                        }
                        OiageJibunKouki_MakeHiki(OyaItemRc, PrtsRc, OyaSeikRc, ref KoHikiRc, SusumiRc, ZenkRc, Siyou, Ritu, KoBumoItemRc.DoMultiple, KoBumoItemRc.HikiLotS);
                        // A child left without a usable Bumo is journalled, but its record is
                        // still written.
                        if (AlneNix.TextExtensions.isNullBumo(KoHikiRc.Bumo))
                        {
                            this.WriteJrnl(true, 71, AlneNix.MessageTranslator.TransMsg(44021), new string[] {
								AlneNix.MessageTranslator.TransMsg(1612),
								KoHikiRc.Code}, 1);
                        }
                        WriteHikiDataMemory(KoHikiRc, PrtsRc.KCode, KoHikiRc.Bumo, AppGlobals.NotNextBumo, KoBumoItemRc.FixLevel);
                    }
                }
            } while (Sequencer.NextPrtsLK(0, out PrtsRc, out Siyou, out Ritu, out PrtsKey, 0, 1));
        }


        /// <summary>
        /// Writes dZaikMin to TEMPZAIKMIN only when the flag ttWriteZaikMin is set and the value is
        /// below the item's current ZaikMin. Example: ZaikMin 50 with dZaikMin 30 writes 30, while
        /// 60 writes nothing.
        /// </summary>
        public void WriteZaikMin(AlneNix.TItemMemoryRc MainItemRc, string dCode, decimal dZaikMin)
        {
            if (MainItemRc.ZaikMin > dZaikMin && ttWriteZaikMin)
            {
                database.ExeSQLNoInputDate("update " + AppStartup.ItemTbl + " Set TEMPZAIKMIN=" + database.ParenthesizeNumber(dZaikMin) + " where CODE=" + database.QuoteValue(dCode));
            }
        }


        /// <summary>
        /// Builds a type-9 running stock series for CSeikRc's key from StartZaik and stores it in
        /// SeikMemory. Periods before TodayPoint are left at zero.
        /// </summary>
        private void CalcStockSeries(AlneNix.TSeikRc CSeikRc
            , AlneNix.TSeikRc ZenkRc
            , AlneNix.TSeikRc jSusumiRc
            , AlneNix.TSeikRc SonoRc
            , AlneNix.TSeikRc SusumiRc
            , decimal Ritu
            , decimal StartZaik)
        {
            AlneNix.TSeikRc Ss = new AlneNix.TSeikRc(0);
            Ss.Code = CSeikRc.Code;
            Ss.Bumo = CSeikRc.Bumo;
            Ss.NextBumo = CSeikRc.NextBumo;
            Ss.SKubu = 9;
            if (AlneNix.TextExtensions.isNotNull(CSeikRc.Hokan))
            {
                Ss.Hokan = CSeikRc.Hokan;
            }
            decimal ZZgs = StartZaik;
            string WHenkouBi = "";
            AlneNix.TItemMemoryRc ItemRc = new AlneNix.TItemMemoryRc();
            database.GetItemRc(CSeikRc.Code, CSeikRc.Bumo, ref ItemRc, "", true);
            // Each period adds the adjusted supply term, subtracts ZenkRc and adds SusumiRc, then
            // stores the running total. Each value therefore carries all earlier periods.
            for (int j = TodayPoint; j <= AppGlobals.Maxb; j++)
            {
                // With CalcZaikWithoutFuryo set, the supply term is scaled by Ritu before Zf45.
                // Otherwise Ritu is not used.
                if (Options.CalcZaikWithoutFuryo)
                {
                    ZZgs = ZZgs + Calendar.Zf45((CSeikRc.PV[j] - jSusumiRc.PV[j] + SonoRc.PV[j]) * Ritu) - ZenkRc.PV[j] + SusumiRc.PV[j];
                }
                else
                {
                    ZZgs = ZZgs + Calendar.Zf45(CSeikRc.PV[j] - jSusumiRc.PV[j] + SonoRc.PV[j]) - ZenkRc.PV[j] + SusumiRc.PV[j];
                }
                Ss.PV[j] = ZZgs;
                // The excess warning fires only at TodayPoint or when the balance changed from the
                // previous period. Example: MaxZaik 50 and balances 60, 60, 55 journal the first
                // and third. Short-circuiting keeps PV[j-1] unread at TodayPoint.
                if (ItemRc.MaxZaik > 0)
                {
                    if (j == TodayPoint || Ss.PV[j] != Ss.PV[j - 1])
                    {
                        if (Ss.PV[j] > ItemRc.MaxZaik)
                        {
                            WHenkouBi = HenkouBi(j);
                            this.WriteJrnl(false, 97, AlneNix.MessageTranslator.TransMsg(42848), new string[] {
								AlneNix.MessageTranslator.TransMsg(1612),
								CSeikRc.Code,
								AlneNix.MessageTranslator.TransMsg(20141),
								ItemRc.Name,
								AlneNix.MessageTranslator.TransMsg(5433),
								CSeikRc.Bumo,
								AlneNix.MessageTranslator.TransMsg(42849),
								WHenkouBi}, 1);
                        }
                    }
                }
            }
            // The series is written once, after all periods are filled.
            memoryStore.SeikMemory.PutSeikMemory(Ss);
        }


        /// <summary>
        /// Reads and writes the Ratio member directly; it keeps no separate value.
        /// </summary>
        private decimal ZaikValue
        {
            get
            {
                return this.Ratio;
            }
            set
            {
                this.Ratio = value;
            }
        }
    }
}
