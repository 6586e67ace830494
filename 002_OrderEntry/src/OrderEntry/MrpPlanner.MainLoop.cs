/*
 * Runs the main MRP pass, walking item rows from the head table ordered by OYAK, MAINBUMO and
 * CODE, and computing each item's plan in the in-memory Seik store. Whenever ItemMem.ParentFlag
 * differs from the current Level, the finished level is closed first: change groups, Sakitori,
 * flatting, SetSeisan and MakeHikikei. Then the new level is adopted. For each item it reads the
 * Seik records and derives the starting stock ZaikSum. It then calls SetChng, Oiage, CalcSeik and
 * BunkPlan in that order and stores the result. Gyaku carries the status between steps: a nonzero
 * value from most steps ends the method at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using System.Windows.Forms;
using System.Drawing.Imaging;

using AlneNix;

namespace OrderEntry {
  public partial class MrpPlanner {

//************************************************ MAIN MRP計算
//************************************************ MAIN MRP計算

//************************************************ MAIN MRP計算
    public void MainLoop(int FMRPFixLevel, TItemMemoryRc StopItem, ref int Gyaku, string SiteiCode = "") {

      SetMaxDiviCount();

      // Storage place chosen for the current item's stock. It is set at the start of the stock
      // calculation and also filters the SeibanSet order query further down.
      string tmpS5 = "";

      string PlantQuery;
      int Level;
      decimal ZaikSum;
      // Starting stock of the current item. It is declared outside the loop, so ClaseUp records
      // whatever value it holds when an item ends.
      ZaikSum = 0;

      TItemMemoryRc ItemMem;
      // One record reused for every row. It is re-read only when HikikeiQ.Code differs from the
      // code it already holds.
      ItemMem = new TItemMemoryRc();

      // The records read at ClaseUp must be definitely assigned on every path, including the goto
      // jumps taken before ReadSeikData fills them, so they start as TSeikRc(0).
      TSeikRc ZaikRec = new TSeikRc(0);
      TSeikRc PsRec = new TSeikRc(0);
      TSeikRc ReceiptRc, KaiAkRec, UkemiRec, ReceiptDetRc, KotAkRec, FukuAkRec;
      TSeikRc KoteiRec = new TSeikRc(0);
      TSeikRc MAkRec, PdRec, StockRec;
      TSeikRc MinusRec = new TSeikRc(0);
      TSeikRc KigenStockRec = new TSeikRc(0);
      TSeikRc DAkRec = new TSeikRc(0);
      TSeikRc KigenMinusRec = new TSeikRc(0);
      TSeikRc FAkRec = new TSeikRc(0);
      TSeikRc ExtraRec = new TSeikRc(0);

      // OyakItemQ holds per-place stock rows read through Categolize, and SumZaikQ holds per-code
      // stock totals used when the item has no storage place.
      StockEntity OyakItemQ = new StockEntity();
      StockEntity SumZaikQ = new StockEntity(); //安全在庫を含む倉庫全てを合計したテーブルを参照
      StockEntity ZaikQ = new StockEntity();

      // Categolize: the stock of an item at a storage place, read from OyakItemQ below (in mode 1
      // a missing stock row of a real place is added); see ZaikEnsurer.
      ZaikEnsurer zaikEnsurer = new ZaikEnsurer();
      // The ensurer reads from OyakItemQ and writes through its own StockEntity.
      zaikEnsurer.Owner = this;
      zaikEnsurer.ZaikReader = OyakItemQ;
      zaikEnsurer.ZaikWriter = new StockEntity();
      // The lambda captures the variable ItemMem, not its current object. It therefore sees the
      // record that GetItemRc last placed there, and sets ItemRec and GenkaKey before every call.
      Func<string, string, int, decimal> Categolize = (code, hokan, mode) => {
        zaikEnsurer.ItemRec = ItemMem;
        zaikEnsurer.GenkaKey = hokan;
        return zaikEnsurer.EnsureZaik(code, hokan, mode);
      };

      Func<string, string, int, decimal> MakeRecover;
      // Sums GAKT-GAKR over transaction rows of this code and place with WORK0 below 3, and passes
      // that sum together with the Categolize stock to Calendar.Small. p3 is forwarded as the
      // Categolize mode.
      MakeRecover = (p1, p2, p3) => {
        return Calendar.Small(database.GetDcm("select sum(GAKT-GAKR) from " + AppStartup.TranTbl + " where CODE=" + database.QuoteValue(p1) + " and HOKAN=" + database.QuoteValue(p2) + " and WORK0<3"), Categolize(p1, p2, p3));
      };

      AppStartup.Log.Write(1, MessageTranslator.TransMsg(2540), true);

      // With a plant set, head rows of that plant and rows marked "ALL" are both taken.
      if (TextExtensions.isNotNull(Options.PlantID)) {
        PlantQuery = " (PLANTID=" + database.QuoteValue(Options.PlantID) + " or PLANTID=" + database.QuoteValue("ALL") + ")";
      } else {
        PlantQuery = "";
      }

      // Limits all three queries to one code. The fragment ends in " and ", so it must stand
      // before another condition. A set code also skips ApplyChangeGroups below.
      string SiteiQuery = "";
      if (TextExtensions.isNotNull(SiteiCode)) {
        SiteiQuery = " n.CODE=" + database.QuoteValue(SiteiCode) + " and ";
      }
      HeadRecordTable HikikeiQ = new HeadRecordTable();     // 引当経路を求める元の品項目
      // When no head row matches, a message is shown and the method returns. The exception is the
      // seiban case with SKUBU 15 rows present: the method then falls through to its end without
      // any calculation or message.
      if (!HikikeiQ.GetSQL("Select n.CODE,n.MAINBUMO From " + AppStartup.HeadTbl + " n where " + SiteiQuery + database.BetweenAnd(WhereStrNoSeiban("n"), PlantQuery) + " Order By n.OYAK,n.MAINBUMO,n.CODE")) {
        if (!(AppStartup.Sessions.Bought(AppStartup.FileLib.OptSeiban) && Options.DoSeibanTenkai && database.GetInt("select count(CODE) from " + AppStartup.SeikTbl + " where SKUBU=15") > 0)) {
          Calendar.MsgS(MessageTranslator.TransMsg(7984), null);
          return;
        }
      } else {
        OyakItemQ.GetSQL("Select z.CODE,z.HOKAN,z.ZAIK as ZAIK,z.MINASIZAIK as MINASIZAIK,JYOGAI From " + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n where " + SiteiQuery + " z.CODE=n.CODE and " + WhereStrNoSeiban("n") + " Order By z.CODE,z.HOKAN");
        // Totals only count places with JYOGAI 0, for items whose DOFUKUSUU is 0, 1 or 2.
        SumZaikQ.GetSQL("Select z.CODE,sum(z.ZAIK) as ZAIKSUM,sum(z.MINASIZAIK) as MINASIZAIKSUM From " + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n where " + SiteiQuery + " z.CODE=n.CODE and n.DOFUKUSUU in (0,1,2) and z.JYOGAI=0 and " + WhereStrNoSeiban("n") + " Group By z.CODE Order By z.CODE");

        // Sizes the progress counter from the item table, skipping NOKANRI 9. Count() below only
        // advances for items with Seik data.
        ItemCount = database.GetInt("Select Count(n.CODE) From " + AppStartup.ItemTbl + " n Where " + SiteiQuery + AppStartup.LedgerDb.NotEqOrNull("n.NOKANRI", "9"));
        AppStartup.Counter.Start("Now Calculating...", ItemCount, "", true);

        AppStartup.Log.Write(1, MessageTranslator.TransMsg(4951), "Count=" + ItemCount.ToString(), true);

        // Starting at -1 makes the first row always trigger the level block. That first pass runs
        // ApplyChangeGroups, Sakitori and MakeHikikei with level -1 before any item is calculated.
        Level = -1;
        AllFlatTaishouAri = false;
        Bumos = "";
        ItemMem.FixLevel = 0;
        PvMemory.FukaOrgValList.Clear();

        // Outside the parallel flatting mode, the fixed load is summed once before the loop
        // starts.
        if (Options.DoFlat && !ttDoFlatPar) {
          PvMemory.SumLoadFixed(FMRPFixLevel, TodayPoint, FlatLastPoint, 1);
        }

        // Records and ZaikSum per Code+Bumo+NextBumo key. Only the first visit of a key is kept,
        // and CalcAllStockSeries consumes both lists at the end.
        SortedList<string, List<TSeikRc>> StockTaisyoRecAry = new SortedList<string, List<TSeikRc>>();
        SortedList<string, decimal> StockTaisyoGosaAry = new SortedList<string, decimal>();

        do {
          CachedText = "";
          AppStartup.Log.Write(3, "Code=" + HikikeiQ.Code, true);
          if (ItemMem.Code != HikikeiQ.Code) {
            database.GetItemRc(HikikeiQ.Code, HikikeiQ.MainBumo, ref ItemMem);
            // If the read returns a different code, the record was not found and the program exits
            // with the code and main place in the message.
            if (ItemMem.Code != HikikeiQ.Code) {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(36417) + "\r\n" + MessageTranslator.TransMsg(1612) + HikikeiQ.Code + MessageTranslator.TransMsg(13693) + HikikeiQ.MainBumo);
            }
          }

          // An item is calculated when NoKanri is 0 or 2. It also passes when DoMultiple is set,
          // ttNoSeachDoKanri is off and the NOKANRI lookup returns anything other than -91919. Any
          // other item jumps to ClaseUp without calculation.
          if (!((ItemMem.NoKanri == 0 || ItemMem.NoKanri == 2)
            || (ItemMem.DoMultiple != 0 && !ttNoSeachDoKanri
            && database.GetIntEx("select NOKANRI from " + AppStartup.ItemTbl + " where CODE=" + database.QuoteValue(ItemMem.Code) + " and NOKANRI in(0,2)") != -91919))) {
            goto ClaseUp;
          }

          //***************************今回の計算範囲に入っているかのチェック
          if ((StopItem.ParentFlag != 0 && ItemMem.ParentFlag >= StopItem.ParentFlag)
            || (StopItem.FixLevel != 99 && ItemMem.FixLevel >= StopItem.FixLevel)
            || (TextExtensions.isNotNull(StopItem.Code) && ItemMem.Code == StopItem.Code)
            || (TextExtensions.isNotNullBumo(StopItem.Bumo) && ItemMem.MainBumo == StopItem.Bumo)) {
            // A stop condition is met when any of these is active: ParentFlag at or above its
            // limit, FixLevel at or above it unless the limit is 99, the same code, or the same
            // main place. Setting Gyaku to 99 and breaking out of the loop still runs the final
            // processing after it.
            Calendar.MsgEnd(MessageTranslator.TransMsg(2543) + "\r\n"
              + "  " + MessageTranslator.TransMsg(2544) + Calendar.Kakko(StopItem.ParentFlag) + "\t=" + ItemMem.ParentFlag.ToString() + "\r\n"
              + "  " + MessageTranslator.TransMsg(2545) + Calendar.Kakko(StopItem.FixLevel) + "\t=" + ItemMem.FixLevel.ToString() + "\r\n"
              + "  " + MessageTranslator.TransMsg(1612) + Calendar.Kakko(StopItem.Code) + "\t=" + ItemMem.Code + "\r\n"
              + "  " + MessageTranslator.TransMsg(1359) + Calendar.Kakko(StopItem.Bumo) + "\t=" + ItemMem.MainBumo, null);
            Gyaku = 99;
            break;
          }

          if (TextExtensions.In(ItemMem.DoSeiban, AppGlobals.bs_SeibanSet) && ItemMem.MinZaik > Options.Gosa) {
            WriteJrnl(true, 64, AppGlobals.bs_SeibanMSG + MessageTranslator.TransMsg(42031),
              new string[] { MessageTranslator.TransMsg(1612), ItemMem.Code, MessageTranslator.TransMsg(20141), ItemMem.Name }, 1);
          }

          if (TextExtensions.In(ItemMem.DoSeiban, AppGlobals.bs_SeibanSet) && ItemMem.ChangeKaku == 1) {
            WriteJrnl(true, 63, AppGlobals.bs_SeibanMSG + MessageTranslator.TransMsg(42032),
              new string[] { MessageTranslator.TransMsg(1612), ItemMem.Code, MessageTranslator.TransMsg(20141), ItemMem.Name }, 1);
            // The seiban warning is written once, and ChangeKaku is reset only on this in-memory
            // record.
            ItemMem.ChangeKaku = 0;
          }

          // A changed ParentFlag means every item of the previous Level has been calculated. The
          // end-of-level steps below use the old Level, so Level is only overwritten after them.
          if (Level != ItemMem.ParentFlag) {
            if (TextExtensions.isNull(SiteiCode)) {
              ApplyChangeGroups(FMRPFixLevel, Level, StopItem, ref Gyaku, Level);
            }
            // 987 from ApplyChangeGroups ends the whole run.
            if (Gyaku == 987) { return; }
            //先取りを行う
            Sakitori(Level);
            if (Options.DoFlat) {
              // Flatting runs only when Bumos holds places for this level. Bumos is then emptied
              // so the next level starts fresh.
              if (TextExtensions.isNotNull(Bumos)) {
                AppStartup.Counter.CMsg("Calculating Load ...");
                if (!ttDoFlatPar) {
                  AppStartup.Log.Write(1, "Calculating Load Start", true);
                  PvMemory.SumLoad(FMRPFixLevel, Level, TodayPoint, FlatLastPoint, 1);
                }
                AppStartup.Log.Write(1, "Flatting Start Level=" + Level.ToString(), true);
                FlatProc(Level, FMRPFixLevel);
                AllFlatTaishouAri = true;
                AppStartup.Log.Write(1, "Flatting End", true);
              }
              Bumos = "";
            }
            if (Options.DoSetSeisan) {
              // Skipped for the initial level -1.
              if (Level >= 0) {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(23241) + Level.ToString(), true);
                SetSeisan(Level);
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(23242), true);
              }
            }

            if (Level >= 1) {
              RapTime.Lap(MessageTranslator.TransMsg(16822));
            }

            // Builds the allocation routes for the finished level. Any nonzero result returns
            // before the next level starts.
            Gyaku = MakeHikikei(Level, "");
            AppStartup.Counter.CMsg2("");

            if (Gyaku != 0) { return; }

            if (Level >= 0) {
              RapTime.Lap("Level " + Level.ToString());
            }


            Level = ItemMem.ParentFlag;
            // 255 marks the final level in the log and progress display.
            if (Level == 255) {
              AppStartup.Log.Write(1, "Level=Final", true);
              AppStartup.Counter.CMsg("Final");
            } else {
              AppStartup.Log.Write(1, "Level=" + Level.ToString(), true);
              AppStartup.Counter.CMsg("Level " + Level.ToString());
            }
            Application.DoEvents();

          }

          // Cancelling from the counter, or an external clear of __Continue, returns without the
          // final level processing.
          if (AppStartup.Counter.Canceled || !__Continue) {
            __Continue = false;
            return;
          }

          //SeibanSet のアイテムは計算した在庫に対して引当てる形なので、一旦所要品をメモリに記録しない
          if (TextExtensions.In(ItemMem.DoSeiban, AppGlobals.bs_SeibanSet)) { continue; }

          // Placed before UkemiRetry so that repeated reads for the same item do not repeat it.
          BunkHiki(ItemMem);
UkemiRetry:
          if (!ReadSeikData(ref ItemMem, out ZaikRec, out PsRec, out ReceiptRc, out KaiAkRec,
            out UkemiRec, out ReceiptDetRc, out KotAkRec, out FukuAkRec, out KoteiRec, out MAkRec, out PdRec,
            FMRPFixLevel, out FAkRec, out ExtraRec)) {
            goto ClaseUp;
          }

          if (AnySeikAri) {
            int j;
            j = memoryStore.SeikMemory.AllRcList.Count;

            AppStartup.Counter.Count();


            if (ttDispCode) {
              AppStartup.Counter.CMsg1(ItemMem.Code, true);
            }

            // The Kigen records are filled from KaiAkRec and KotAkRec and reduced by
            // MinusKigenZaik. That reduction only happens for items with DoRirekiKo 1 and a
            // nonzero KigenKubu. DAkRec is cleared first so stale values from an earlier item are
            // not reused.
            if (OptRireki && !EasyMRP && Options.KigenHanei) {
              DAkRec.Clear(0);
              KaiAkRec.CopySeikTo(ref KigenStockRec);
              KotAkRec.CopySeikTo(ref KigenMinusRec);

              if (ItemMem.DoRirekiKo == 1 && ItemMem.KigenKubu != 0) {
                MinusKigenZaik(ItemMem, KaiAkRec.NextBumo, KaiAkRec.Hokan, ref KigenStockRec, ref KigenMinusRec, ref DAkRec);
              }
            }

            // Example: Furyou 20 gives Furyou1 = 1/(1-0.2) = 1.25 and Furyou09 = 0.8. Furyou 100
            // is excluded because it would divide by zero. Furyou 0 already yields 1.
            if (ItemMem.Furyou != 100.0M && ItemMem.Furyou != 0.0M) {
              Furyou1 = 1.0M / (1.0M - ItemMem.Furyou / 100.0M);
              Furyou09 = 1.0M - ItemMem.Furyou / 100.0M;
            } else {
              Furyou1 = 1.0M;
              Furyou09 = 1.0M;
            }

            tmpS5 = TextExtensions.isNotNullBumo(ZaikRec.Hokan) ? ZaikRec.Hokan : "";
            // Multi-allocation items take the stock of ZaikRec's place, or of KaiAkRec's place
            // when ZaikRec has none. Categolize mode 1 is used here.
            if (TextExtensions.In(ItemMem.DoMultiple, AppGlobals.MultiHikiSet)) {
              if (TextExtensions.isNotNullBumo(ZaikRec.Hokan)) {
                tmpS5 = ZaikRec.Hokan;
              } else {
                tmpS5 = KaiAkRec.Hokan;
              }
              ZaikSum = MakeRecover(ZaikRec.Code, tmpS5, 1);
              if (!TextExtensions.In(ItemMem.DoMultiple, AppGlobals.BunkHikiSet)
                && TextExtensions.In(ItemMem.PickKu, AppGlobals.PickKoSet)
                ) {
                // When the next place differs, its stock is added. Each open order row then
                // subtracts Calendar.Small of its UnitPrice and of Calendar.Large(HVolume, 0)
                // against the running ZaikSum. When the places are equal, only a journal entry is
                // written.
                if (tmpS5 != KaiAkRec.NextBumo) {
                  ZaikSum += MakeRecover(ZaikRec.Code, KaiAkRec.NextBumo, 1);
                  ActTable2 NonHandKotei = new ActTable2();
                  string HokanStr;
                  HokanStr = "";
                  HokanStr = " and sa.HOKAN = " + database.QuoteValue(KaiAkRec.NextBumo);
                  if (NonHandKotei.GetSQL(" select Sum(sa.JITU0- sa.TUVOL-sa.KARIUVOL) as JITU,sl.HVOL -sum(sa.TUVOL+sa.KARIUVOL) as HVOL from " + AppStartup.SActTbl + " sa," + AppStartup.SlipTbl + " sl where AKUBU IN (" + database.QuoteValue("J") + "," + database.QuoteValue("K") + "," + database.QuoteValue("Q") + ") and sa.DOSEIBAN<>0 and sa.DOSEIBAN<>1 and sa.CODE = " + database.QuoteValue(ItemMem.Code) + HokanStr + " and  sl.PORDER = sa.PORDER and sl.PEDA = sa.PEDA and sl.KBAN = sa.KBAN group by sl.PORDER,sl.PEDA,sl.HVOL,sl.TJITU ")) {

                    do {
                      ZaikSum -= Calendar.Small(NonHandKotei.UnitPrice, Calendar.Small(Calendar.Large(NonHandKotei.HVolume, 0.0M), ZaikSum));
                    } while (NonHandKotei.Next());
                  }
                } else {
                  WriteJrnl(true, 62, MessageTranslator.TransMsg(46971),
                    new string[] { MessageTranslator.TransMsg(1612), ZaikRec.Code, MessageTranslator.TransMsg(1359), ZaikRec.Bumo, MessageTranslator.TransMsg(20165), ZaikRec.NextBumo }, 1);
                }
              }

              // Example: ZaikRec.Recover 100, PsRec.Recover 0 and Furyou 20 add Zf45(80). The
              // Recover amounts of KaiAkRec and KotAkRec are then subtracted.
              ZaikSum = ZaikSum + Calendar.Zf45((ZaikRec.Recover + PsRec.Recover) * Furyou09)
                - KaiAkRec.Recover - KotAkRec.Recover;

            } else if (TextExtensions.isNotNullBumo(ZaikRec.Hokan)) {
              // A single storage place reads its stock through MakeRecover with Categolize mode 0.
              ZaikSum = MakeRecover(ZaikRec.Code, ZaikRec.Hokan, 0)
                + Calendar.Zf45((ZaikRec.Recover + PsRec.Recover) * Furyou09)
                - KaiAkRec.Recover - KotAkRec.Recover;
            } else if (SumZaikQ.LFindCode(ItemMem.Code)) {
              // With no place, the summed stock of all included places is used. The MINASIZAIK
              // total is added only for MinasiKubu 3 to 6.
              ZaikSum = Calendar.Zf45(SumZaikQ.GetDcm("ZAIKSUM"))
                + Calendar.Zf45((ZaikRec.Recover + PsRec.Recover) * Furyou09)
                - KaiAkRec.Recover - KotAkRec.Recover;
              if (3 <= ItemMem.MinasiKubu && ItemMem.MinasiKubu <= 6) {
                ZaikSum += Calendar.Zf45(SumZaikQ.GetDcm("MINASIZAIKSUM"));
              }
            } else {
              // With no stock rows at all, only the Recover terms remain and the missing stock is
              // journaled.
              ZaikSum = Calendar.Zf45((ZaikRec.Recover + PsRec.Recover) * Furyou09)
                - KaiAkRec.Recover - KotAkRec.Recover;
              WriteJrnl(true, 61, MessageTranslator.TransMsg(13695),
                new string[] { MessageTranslator.TransMsg(1612), ItemMem.Code }, 1);
            }

            //安全在庫、隔離在庫として引き当ててある計画オーダがあるのなら、考慮する(必要所要計算のみ)
            if (TextExtensions.In(ItemMem.DoSeiban, AppGlobals.f0_SeibanSet) && Options.CalcZaikSeibanToFmrp) {
              ActTable2 SeibanSetKotei = new ActTable2();
              string HokanStr;
              HokanStr = "";
              // The place filter applies only to items that are not multi-allocation and have a
              // place in tmpS5. Otherwise orders of every place are deducted.
              if (TextExtensions.isNotNull(tmpS5) && TextExtensions.NotIn(ItemMem.DoMultiple, AppGlobals.MultiHikiSet)) {
                HokanStr = " and sa.HOKAN = " + database.QuoteValue(tmpS5);
              }
              if (SeibanSetKotei.GetSQL(" select Sum(sa.JITU0- sa.TUVOL-sa.KARIUVOL) as JITU,sl.HVOL -sum(sa.TUVOL+sa.KARIUVOL) as HVOL from " + AppStartup.SActTbl + " sa," + AppStartup.SlipTbl + " sl where AKUBU IN (" + database.QuoteValue("J") + "," + database.QuoteValue("K") + "," + database.QuoteValue("Q") + ") and sa.DOSEIBAN<>0 and sa.DOSEIBAN<>1 and sa.CODE = " + database.QuoteValue(ItemMem.Code) + HokanStr + " and  sl.PORDER = sa.PORDER and sl.PEDA = sa.PEDA and sl.KBAN = sa.KBAN group by sl.PORDER,sl.PEDA,sl.HVOL,sl.TJITU ")) {
                do {
                  ZaikSum -= Calendar.Small(SeibanSetKotei.UnitPrice, Calendar.Small(Calendar.Large(SeibanSetKotei.HVolume, 0.0M), ZaikSum));
                } while (SeibanSetKotei.Next());
              }
            }

            //――――――――――――――――――――――――――――――――――
            FixKikan = -1;
            if (UkemiFMRP) {
              if (AppGlobals.FixKigenKikan > 0) {
                FixKikan = AppGlobals.FixKigenKikan;
              }
              // Example: j of 10 with Maxb 12 clears PV[10] through PV[12]. When j equals Maxb,
              // the guard skips the loop and nothing is cleared.
              j = Calendar.Large(FixKikan, ZaikRec.SelectKaku(ItemMem.FixedPeriod));
              j = Calendar.Large(TodayPoint, j + 1);
              if (j < AppGlobals.Maxb) {
                for (int EndP = j; EndP <= AppGlobals.Maxb; EndP++) {
                  ZaikRec.PV[EndP] = 0;
                }
              }
            }

            BumoCnRc.CaleN = GetCaleNo(ItemMem.Code, KaiAkRec.Code, KaiAkRec.Bumo, ZaikRec.Bumo, KaiAkRec.NextBumo, ZaikRec.NextBumo, ItemMem.DoMultiple, 5, 1);

            // The order matters: SetChng may change KaiAkRec by ref, Oiage builds StockRec and
            // MinusRec from it, and CalcSeik consumes both. A nonzero Gyaku after SetChng or
            // CalcSeik returns at once.
            SetChng(Level, ItemMem, ZaikRec, UkemiRec, KoteiRec, ref KaiAkRec,
              KotAkRec, PdRec, FukuAkRec, ZaikSum, ref Gyaku);
            if (Gyaku != 0) { return; }

            Oiage(ItemMem, ZaikRec, out StockRec, out MinusRec, KotAkRec,
              KaiAkRec, PdRec, FukuAkRec, 0);

            CalcSeik(ItemMem, ref ZaikRec, StockRec, MinusRec, UkemiRec, KoteiRec,
              KaiAkRec, KotAkRec, PsRec, KigenStockRec, KigenMinusRec, DAkRec, FAkRec,
              Furyou09, ZaikSum, ref Gyaku);

            if (Gyaku != 0) { return; }

            if (UkemiFMRP) {
              LogPrint(ItemMem, ZaikRec, ReceiptRc, ReceiptDetRc);
            }

            // Bunked decides below whether the later periods keep the newly calculated values.
            Bunked = BunkPlan(ItemMem, UkemiFMRP, ref ZaikRec);

            ZaikRec.PV[0] = 0;

            // For multi-allocation items the stored record takes KaiAkRec's place. This also
            // changes the key that ClaseUp records.
            if (TextExtensions.In(ItemMem.DoMultiple, AppGlobals.MultiHikiSet)) {
              if (TextExtensions.isNotNullBumo(KaiAkRec.Bumo)) {
                ZaikRec.Bumo = KaiAkRec.Bumo;
              }
            }
            if (SeikAri) {
              // Example: BunkStart 5 and Maxb 10 restore PV[6..10] from the stored record. Only
              // periods up to the fixed period keep the new values.
              if (Bunked) {
                int BunkStart;
                BunkStart = ZaikRec.SelectKaku(ItemMem.FixedPeriod);
                TSeikRc aZaikRec;
                memoryStore.SeikMemory.GetSeikMemory0(ZaikRec.Code, ZaikRec.Bumo, ZaikRec.NextBumo, ZaikRec.SKubu, out aZaikRec);
                for (int BunkIdx = BunkStart + 1; BunkIdx <= AppGlobals.Maxb; BunkIdx++) {
                  ZaikRec.PV[BunkIdx] = aZaikRec.PV[BunkIdx];

                }
                memoryStore.SeikMemory.PutSeikMemory(ZaikRec);
              } else {
                memoryStore.SeikMemory.PutSeikMemory(ZaikRec);
              }
            } else if (!Bunked) {
              try {
                memoryStore.SeikMemory.AddSeikMemory(ZaikRec);
              } catch (Exception) {
                Calendar.MsgS(MessageTranslator.TransMsg(43710) + "\r\n\r\n"
                  + MessageTranslator.TransMsg(46297) + "\r\n"
                  + MessageTranslator.TransMsg(46298) + "\r\n\r\n"
                  + "    " + MessageTranslator.TransMsg(1612) + ZaikRec.Code + MessageTranslator.TransMsg(149) + database.GetName(ZaikRec.Code) + MessageTranslator.TransMsg(145) + ZaikRec.Bumo + MessageTranslator.TransMsg(21107) + ZaikRec.SKubu.ToString() + MessageTranslator.TransMsg(13128) + ZaikRec.NextBumo + "\r\n\r\n"
                  + "    " + MessageTranslator.TransMsg(37375) + "\r\n"
                  + "        " + MessageTranslator.TransMsg(43711) + " : " + MessageTranslator.TransMsg(44025) + "\r\n"
                  + "        " + MessageTranslator.TransMsg(43713) + " : " + MessageTranslator.TransMsg(44026) + "\r\n"
                  + "        " + MessageTranslator.TransMsg(43714), null);
                memoryStore.SeikMemoryClearMemory();
              }
            }

          } //Anyseikari

// Reached by every item that was not skipped by continue, break or return.
ClaseUp:

          if (Options.DoCalcStock) {
            // Uses the record fields as they are at this point, which for skipped items are the
            // values from the last ReadSeikData.
            if (!StockTaisyoRecAry.ContainsKey(ZaikRec.Code + ZaikRec.Bumo + ZaikRec.NextBumo)) {
              StockTaisyoRecAry.Add(ZaikRec.Code + ZaikRec.Bumo + ZaikRec.NextBumo, new List<TSeikRc>() { MinusRec, KoteiRec, PsRec, DAkRec });
              StockTaisyoGosaAry.Add(ZaikRec.Code + ZaikRec.Bumo + ZaikRec.NextBumo, ZaikSum);
            }
          }

          // While mEOF2 is false, the same item goes back to ReadSeikData instead of moving to the
          // next row.
          if (!memoryStore.SeikMemory.mEOF2) { goto UkemiRetry; }
        } while (HikikeiQ.Next());

        // With a plant set, only the route building for the last level runs here. The busy-check
        // branch is skipped.
        if (TextExtensions.isNotNull(Options.PlantID)) {
          Gyaku = MakeHikikei(Level, "");
          AppStartup.Counter.CMsg("");
          AppStartup.Counter.CMsg2("");

          if (Gyaku != 0) { return; }
        } else if (IsBusy) {
          TSeikRc PlanRec = new TSeikRc(0);
          TSeikRc ZenPlanRec = new TSeikRc(0);
          TSeikRc PlanKazanRec = new TSeikRc(0);
          ItemTable ChkItemQ = new ItemTable();
          SlipTable SDataQ = new SlipTable();

          if (ChkItemQ.GetSQL("select h.CODE,i.BUMO,i.NEXTBUMO,h.NAME,i.PKET from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i where i.CODE=h.CODE and h.OYAK>=" + Level.ToString())) {
            do {
              // An item is checked only when all needed records exist: kinds 0 and 1, plus kind 22
              // when UseOrgSusumiData is on.
              if ((Options.UseOrgSusumiData && !memoryStore.SeikMemory.GetSeikMemoryInLoop0(ChkItemQ.Code, ChkItemQ.Bumo, ChkItemQ.NextBumo, 22, out PlanKazanRec))
                || !memoryStore.SeikMemory.GetSeikMemoryInLoop0(ChkItemQ.Code, ChkItemQ.Bumo, ChkItemQ.NextBumo, 0, out PlanRec)
                || !memoryStore.SeikMemory.GetSeikMemoryInLoop0(ChkItemQ.Code, ChkItemQ.Bumo, ChkItemQ.NextBumo, 1, out ZenPlanRec)) {
              } else {
                // Walks the periods backwards from SKaku down to TodayPoint.
                for (int iKiKan = PlanRec.SKaku; iKiKan >= TodayPoint; iKiKan += -1) {
                  if (Options.UseOrgSusumiData) {
                    // Example: Plan 50, previous plan 80 and record-22 value 20 give a drop of 30,
                    // which exceeds 20. The plan becomes 70, and 20 is added to the stock series.
                    if (PlanRec.PV[iKiKan] < ZenPlanRec.PV[iKiKan]
                      && PlanKazanRec.PV[iKiKan] > 0
                      && Math.Abs(PlanRec.PV[iKiKan] - ZenPlanRec.PV[iKiKan]) > PlanKazanRec.PV[iKiKan]) {
                      PlanRec.PV[iKiKan] = PlanRec.PV[iKiKan] + PlanKazanRec.PV[iKiKan];
                      WriteJrnl(true, 40, MessageTranslator.TransMsg(41343),
                        new string[] { MessageTranslator.TransMsg(1612), PlanRec.Code, MessageTranslator.TransMsg(20141), ChkItemQ.Name, MessageTranslator.TransMsg(5433), PlanRec.Bumo, MessageTranslator.TransMsg(24347), HenkouBi(iKiKan), MessageTranslator.TransMsg(41341), Calendar.FloatToStrP(PlanRec.PV[iKiKan] - PlanKazanRec.PV[iKiKan], ChkItemQ.PieceDigits), MessageTranslator.TransMsg(41342), Calendar.FloatToStrP(PlanRec.PV[iKiKan], ChkItemQ.PieceDigits) }, 1);
                      memoryStore.SeikMemory.PutSeikMemory(PlanRec);
                      AddCalcStock(ChkItemQ.Code, ChkItemQ.Bumo, ChkItemQ.NextBumo, iKiKan, PlanKazanRec.PV[iKiKan]);
                    }
                  } else {
                    // Compares against the summed TJITU of slips with HAND 0 and KBAN 0 for that
                    // date. Example: plan 40 and slips 60 raise the plan to 60, and Kazan 20 goes
                    // to AddCalcStock.
                    if (SDataQ.GetSQL("select sum(s.TJITU) as TJITU from " + AppStartup.SlipTbl + " s where s.CODE=" + database.QuoteValue(PlanRec.Code) + " and s.NDATE=" + database.QuoteValue(Calendar.GetDate(iKiKan)) + " and s.BUMO=" + database.QuoteValue(PlanRec.Bumo) + " and s.NEXTBUMO=" + database.QuoteValue(PlanRec.NextBumo) + " and s.HAND=0 and s.KBAN=0")
                      && PlanRec.PV[iKiKan] < SDataQ.ActualQuantity) {
                      decimal Kazan = SDataQ.ActualQuantity - PlanRec.PV[iKiKan];

                      WriteJrnl(true, 40, MessageTranslator.TransMsg(41343),
                        new string[] { MessageTranslator.TransMsg(1612), PlanRec.Code, MessageTranslator.TransMsg(20141), ChkItemQ.Name, MessageTranslator.TransMsg(5433), PlanRec.Bumo, MessageTranslator.TransMsg(24347), HenkouBi(iKiKan), MessageTranslator.TransMsg(41341), Calendar.FloatToStrP(PlanRec.PV[iKiKan], ChkItemQ.PieceDigits), MessageTranslator.TransMsg(41342), Calendar.FloatToStrP(SDataQ.ActualQuantity, ChkItemQ.PieceDigits) }, 1);
                      PlanRec.PV[iKiKan] = SDataQ.ActualQuantity;
                      memoryStore.SeikMemory.PutSeikMemory(PlanRec);
                      AddCalcStock(ChkItemQ.Code, ChkItemQ.Bumo, ChkItemQ.NextBumo, iKiKan, Kazan);
                    }
                  }
                }
              }
            } while (ChkItemQ.Next());
          }
        }

        // Closes the last Level with the same steps as the level-change block. Here Bumos alone
        // decides whether flatting runs.
        if (TextExtensions.isNull(SiteiCode)) {
          ApplyChangeGroups(FMRPFixLevel, Level, StopItem, ref Gyaku, Level);
        }
        //先取りを行う
        Sakitori(Level);
        if (TextExtensions.isNotNull(Bumos)) {
          if (!ttDoFlatPar) {
            AppStartup.Counter.CMsg("Calculating Load ...");
            AppStartup.Log.Write(1, "Calculating Load Start", true);
            PvMemory.SumLoad(FMRPFixLevel, Level, TodayPoint, FlatLastPoint, 1);
          }

          AppStartup.Log.Write(1, "Flatting Start Level=" + Level.ToString(), true);
          FlatProc(Level, FMRPFixLevel);
          AllFlatTaishouAri = true;
          AppStartup.Log.Write(1, "Flatting End", true);
        }

        if (Options.DoSetSeisan) {
          if (Level >= 0) {
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(23241) + Level.ToString(), true);
            SetSeisan(Level);
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(23242), true);
          }
        }

        // Builds the stock series from the records and ZaikSum values collected at ClaseUp.
        if (Options.DoCalcStock) {
          CalcAllStockSeries(StockTaisyoRecAry, StockTaisyoGosaAry);
        }
      }
    }

  }
}
