/*
 * Records, changes and deletes RAct rows against their receipt row and keeps stock, allocation and
 * the receipt totals in step with them. Seiki picks the path by TDMode. Deletion runs DelAct.
 * Modification runs NewActCheck, then DelAct to reverse the old row (Records.OrgRc), then
 * re-inserts the row and runs NewAct for the new values (Records.NewRc). Other modes run
 * NewActCheck and then NewAct. JizennSet is a separate pre-check, and the toolbar helpers read the
 * account letter from the last character of the checked button's name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
   public partial class ReceiptEntryForm : DataEntryForm {

      /// <summary>
      /// Applies one new or changed row. Stock is adjusted first with direction 1. Then the row is
      /// inserted (New and MinusJitu only), the allocation is updated, TJITU, TJITUM and HVOL on
      /// the receipt row are changed by SQL, and finally ReceData is updated in memory and saved.
      /// It returns false only when the stock step fails or the allocation dialog is cancelled.
      /// </summary>
      public bool NewAct(ReceiptTableAccess ReceData, TRActRc Nrc, RActTable RActData, TDMode DMode) {
         string hvolSet, akubu, whereClause;
         // The effective account letter combines AKubu and AKubu2, and every branch below tests
         // this value rather than Nrc.AKubu.
         akubu = UiMessages.GetAKubu(Nrc.AKubu, Nrc.AKubu2);
         // Stock is changed before anything is written for the row, so a failure here leaves the
         // RAct and receipt tables untouched.
         if (false == (Records.ZaikMentJ_New(itemResolver, Nrc, 1, Footer, batchMode, true, ReceData))) {
            return false;
         }
         // Modi rows are not inserted here, because Seiki inserts them itself before it calls
         // NewAct.
         if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu)) {
            // A MinusJitu row starts without SkyOrder, takes its Bun from GetMaxBunRAct1 for the
            // same order and branch, and appends a note that names the SOrder, SlipNumber and
            // Portion of the row it is based on.
            if (DMode == TDMode.MinusJitu) {
               Nrc.SkyOrder = "";
               Nrc.Bun = SqlHelper.GetMaxBunRAct1(Nrc.SOrder, Nrc.SEda);
               Nrc.SysNote = UiMessages.BetweenAddStr("\r\n", Nrc.SysNote, MessageTranslator.TransMsg(46561) + RActData.SOrder + " " + MessageTranslator.TransMsg(56) + UiMessages.ConvS(RActData.SlipNumber) + " " + MessageTranslator.TransMsg(8773) + UiMessages.ConvS(RActData.Portion));
            }
            RActData.Insert(Nrc, DMode, true, true);
         }
         SubReceiptRecord = Records.RActBlnk;
         // The receipt row is found by SORDER (quoted through MojiIns) and by the numeric SEDA,
         // and every UPDATE below reuses this clause.
         whereClause = " where SORDER=" + SqlHelper.MojiIns(Nrc.SOrder) + " and SEDA=" + Nrc.SEda.ToString();
         // Allocation runs only when the Seiban option is on and the receipt's DoSeiban value is
         // in fbjs_SeibanSet; X rows never allocate.
         if (true == AppStartup.Opt.Seiban && true == TextExtensions.In(ReceData.DoSeiban, AppGlobals.fbjs_SeibanSet) && "X" != akubu) {
            // The allocator and its two tables are created on first use and kept in fields, so
            // DelAct later works on the same instances.
            if (TextExtensions.isNull(allocator))
               allocator = new AllocationManager(SystemSettings);
            if (TextExtensions.isNull(SeibanTable))
               SeibanTable = new SalesLinkLedger();
            if (TextExtensions.isNull(SeibanSaver))
               SeibanSaver = new SeibanTable();
            // When Jitu0 exceeds Jitu the row is allocated; otherwise the allocation is released.
            // A Cancel answer in the dialog returns false before any receipt-table UPDATE.
            if (Nrc.Jitu0 > Nrc.Jitu) {
               DialogButton result;
               allocator.HikiateFromRAct(SeibanTable, SeibanSaver, RActData, out result, false, false);
               if (DialogButton.Cancel == result)
                  return false;
            } else {
               if (TextExtensions.isNull(allocator))
                  allocator = new AllocationManager(SystemSettings);
               allocator.KaijyoFromRAct(SeibanTable, SeibanSaver, RActData, false);
            }
            // HVOL is lowered by Jitu minus Jitu0. With Jitu 10 and Jitu0 4, KakkoF receives 6, so
            // the fragment reduces HVOL by 6. Without allocation the fragment stays empty.
            RActData.HVolume = Nrc.Jitu0;
            hvolSet = "HVOL=HVOL-" + SqlHelper.KakkoF(Nrc.Jitu - Nrc.Jitu0);
         } else
            hvolSet = "";
         // For letters in jSeikiHaneiSet, New and MinusJitu add Jitu to TJITU. Modi skips TJITU
         // because DelAct has already adjusted ActualQuantity by old and new Jitu, so only HVOL
         // changes, and only when there is a fragment.
         if (TextExtensions.In(akubu, AppGlobals.jSeikiHaneiSet)) {
            if (DMode != TDMode.Modi) {
               SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set TJITU=TJITU+" + SqlHelper.KakkoF(Nrc.Jitu) + SqlHelper.CommaPlus(hvolSet) + SqlHelper.SetInputDate(false) + whereClause);
            } else {
               if (TextExtensions.isNotNull(hvolSet)) {
                  SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set " + hvolSet + SqlHelper.SetInputDate(false) + whereClause);
               }
            }
         } else if ("V" == akubu) {
            // V rows add Jitu to TJITUM in every mode, since DelAct only subtracts the old Jitu
            // from ActualQuantityM.
            SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set TJITUM=TJITUM+" + SqlHelper.KakkoF(Nrc.Jitu) + SqlHelper.CommaPlus(hvolSet) + SqlHelper.SetInputDate(false) + whereClause);
         }
         if (SystemSettings.DoTJituCheckJ == true) { CheckJituBalance(Nrc); }
         ReceData.KariVol = 0;
         // A P receipt drops back to V when the new total would stay under CaseVolume. For
         // example, ActualQuantity 30 plus Jitu 10 is 40, which is below 50, so PSumi becomes V.
         if (TextExtensions.In(ReceData.PSumi, "P") && (ReceData.ActualQuantity + Nrc.Jitu) < ReceData.CaseVolume) {
            ReceData.PSumi = "V";
         }
         // The in-memory receipt changes (KariVol, PSumi) are saved only after the SQL updates
         // above.
         ReceData.Update(false, "", false, true);
         UiMessages.MsgF(Footer, MessageTranslator.TransMsg(352) + Nrc.SOrder + MessageTranslator.TransMsg(2) + Nrc.SEda.ToString() + MessageTranslator.TransMsg(1612) + Nrc.Code + MessageTranslator.TransMsg(15) + UiMessages.ConvS(Nrc.Jitu));
         return true;
      }

      /// <summary>
      /// Reverses the effect of the old row Orc. It checks the dates and totals, adjusts ReceData
      /// in memory, reverses the stock with direction -1, reverses the allocation and deletes the
      /// RAct row. In Modi mode Nrc supplies the values that are added back. It returns false when
      /// the receipt or stock row is missing, when stock reversal fails or when allocation is
      /// cancelled.
      /// </summary>
      public bool DelAct(ReceiptTableAccess ReceData, TRActRc Orc, TRActRc Nrc, RActTable RActData, TDMode DMode) {
         // For a delete, Nrc is blanked so that no new quantity takes part in the totals below.
         if (TDMode.Del == DMode)
            Nrc = Records.RActBlnk;
         // Date checks compare FDate against the configured period bounds. Each failure is handed
         // to Err.Pool, and the method goes on afterwards.
         if (Orc.FDate.CompareTo(SystemSettings.ZengetuStartDate) < 0) AppStartup.Err.Pool(UiMessages.RemoveKuten(AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780) + Orc.FDate));
         if (SystemSettings.NoInputLastMonthJitu && Orc.FDate.CompareTo(SystemSettings.TogetuStartDate) < 0) AppStartup.Err.Pool(UiMessages.RemoveKuten(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780) + Orc.FDate));
         if (SystemSettings.NoInputNextMonthJitu && Orc.FDate.CompareTo(SystemSettings.TogetuEndDate) > 0) AppStartup.Err.Pool(UiMessages.RemoveKuten(AppGlobals.MsgDoNotDelNextMonth + "\r\n" + MessageTranslator.TransMsg(8780) + Orc.FDate));

         // Orc.AKubu is overwritten with the combined letter, and the later checks and the X test
         // use this value.
         Orc.AKubu = UiMessages.GetAKubu(Orc.AKubu, Orc.AKubu2);
         // An empty SelectedCodes array means there is no restriction on which letters may be
         // deleted.
         if (SelectedCodes.Length != 0) {
            if (TextExtensions.NotIn(Orc.AKubu, SelectedCodes)) {
               AppStartup.Err.Pool(MessageTranslator.TransMsg(30453) + "\r\n" + MessageTranslator.TransMsg(30454) + TextExtensions.CommaText(AkubuEditor.EditDbCmb0));
            }
         }
         // This call also loads the receipt fields that the checks below read; if no receipt is
         // found, the method stops with a message.
         if (true == ReceData.FindSOrderEdaA(Orc.SOrder, Orc.SEda)) {
            if (ReceData.PSumi == "P") {
               ReceData.PSumi = "V";
               ReceData.KariVol = 0;
            }
            decimal jitu0Sum;
            jitu0Sum = 0;

            if (TextExtensions.In(UiMessages.Character(Orc.AKubu), AppGlobals.jSeikiHaneiSet)) {
               switch (DMode) {
               case TDMode.Del:
                  // The remaining total may go below zero by at most Gosa. With ActualQuantity 5,
                  // Jitu 8 and Gosa 0.01, the result is -3, which is below -0.01, so an error is
                  // pooled.
                  if ((ReceData.ActualQuantity - Orc.Jitu) < -(SystemSettings.Gosa)) {
                     AppStartup.Err.Pool(MessageTranslator.TransMsg(36315) + "\r\n" + MessageTranslator.TransMsg(8254) + Orc.SOrder + MessageTranslator.TransMsg(2) + Orc.SEda.ToString() + MessageTranslator.TransMsg(3) + Orc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(36316) + UiMessages.ConvS(Orc.Jitu) + " " + MessageTranslator.TransMsg(36317) + UiMessages.ConvS(ReceData.ActualQuantity));
                  }
                  if ((ReceData.ActualQuantity - Orc.Jitu) > ReceData.KeyVolume) {
                     AppStartup.Err.Pool(MessageTranslator.TransMsg(36318) + "\r\n" + MessageTranslator.TransMsg(8254) + Orc.SOrder + MessageTranslator.TransMsg(2) + Orc.SEda.ToString() + MessageTranslator.TransMsg(3) + Orc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(36319) + UiMessages.ConvS(ReceData.ActualQuantity - Orc.Jitu) + " " + MessageTranslator.TransMsg(12363) + UiMessages.ConvS(ReceData.KeyVolume));
                  }
                  // The sum of JITU0 over every row of the order and branch must stay non-negative
                  // once this row's Jitu0 is removed.
                  jitu0Sum = SqlHelper.GetDcm(" select sum(JITU0) from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(Orc.SOrder, Orc.SEda, ""));
                  if ((jitu0Sum - Orc.Jitu0) < 0) {
                     AppStartup.Err.Pool(MessageTranslator.TransMsg(36378) + "\r\n" + MessageTranslator.TransMsg(8254) + Orc.SOrder + MessageTranslator.TransMsg(2) + Orc.SEda.ToString() + MessageTranslator.TransMsg(3) + Orc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(36372) + UiMessages.ConvS(jitu0Sum) + " " + MessageTranslator.TransMsg(30494) + UiMessages.ConvS(Orc.Jitu0));
                  }
                  break;

               default:
                  // In Modi mode the sum is taken for Nrc's keys and the new Jitu0 is added back.
                  // A sum of 5, less an old value of 5, plus a new value of 2 gives 2, which
                  // passes.
                  jitu0Sum = SqlHelper.GetDcm(" select sum(JITU0) from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(Nrc.SOrder, Nrc.SEda, ""));
                  if ((jitu0Sum - Orc.Jitu0 + Nrc.Jitu0) < 0) {
                     AppStartup.Err.Pool(MessageTranslator.TransMsg(36371) + "\r\n" + MessageTranslator.TransMsg(8254) + Nrc.SOrder + MessageTranslator.TransMsg(2) + Nrc.SEda.ToString() + MessageTranslator.TransMsg(3) + Nrc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(36372) + UiMessages.ConvS(jitu0Sum));
                  }
                  break;
               }
            } else if ("V" == UiMessages.Character(Orc.AKubu)) {
               if (TDMode.Del == DMode) {
                  if ((ReceData.ActualQuantityM - Orc.Jitu) < -(SystemSettings.Gosa)) {
                     AppStartup.Err.Pool(MessageTranslator.TransMsg(36479) + "\r\n" + MessageTranslator.TransMsg(352) + Orc.SOrder + MessageTranslator.TransMsg(2) + Orc.SEda.ToString() + MessageTranslator.TransMsg(3) + Orc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(36163) + UiMessages.ConvS(Orc.Jitu) + " " + MessageTranslator.TransMsg(36165) + UiMessages.ConvS(ReceData.ActualQuantityM));
                  }
               }
            }

            // The in-memory total moves by the difference. For example, 100 - 10 + 12 = 102 for a
            // change, or 100 - 10 = 90 for a delete.
            if (TextExtensions.In(Orc.AKubu, AppGlobals.jSeikiHaneiSet)) {
               if (TDMode.Del == DMode)
                  ReceData.ActualQuantity = ReceData.ActualQuantity - Orc.Jitu;
               else
                  ReceData.ActualQuantity = ReceData.ActualQuantity - Orc.Jitu + Nrc.Jitu;
            } else if (Orc.AKubu == "V") {
               ReceData.ActualQuantityM = ReceData.ActualQuantityM - Orc.Jitu;
            }
            ReceData.KariVol = 0;
         } else {
            UiMessages.MsgS(AppGlobals.NoTarget + Orc.SOrder, null, null);
            return false;
         }
         // Stock is reversed using Records.OrgRc with direction -1, and the last flag tells
         // ZaikMentJ_New whether this is a delete.
         if (Records.ZaikData.FindZaik(Orc.Code, Orc.Hokan, 9)) {
            if (!Records.ZaikMentJ_New(itemResolver, Records.OrgRc, -1, Footer, batchMode, TDMode.Del == DMode, ReceData))
               return false;
         } else {
            UiMessages.MsgS(AppGlobals.NoTarget + Orc.Code + ":" + Orc.Hokan, null, null);
            return false;
         }
         // UnitPrice and OriginalUnitPrice are borrowed to pass Orc.Jitu0 and Orc.Jitu to the
         // allocator. They must be restored on every exit, which happens on the cancel path and
         // after the branch.
         if (true == AppStartup.Opt.Seiban && true == TextExtensions.In(ReceData.DoSeiban, AppGlobals.fbjs_SeibanSet) && Orc.AKubu != "X") {
            decimal savedJitu, savedJitu0, allocated;
            allocated = 0;
            savedJitu = RActData.UnitPrice;
            savedJitu0 = RActData.OriginalUnitPrice;
            RActData.OriginalUnitPrice = Orc.Jitu;
            RActData.UnitPrice = Orc.Jitu0;
            // On Cancel, the stock reversal is undone by calling ZaikMentJ_New again with
            // direction 1 before returning false.
            if (Orc.Jitu0 < Orc.Jitu) {
               DialogButton result;
               Decimal allocatedNow = allocator.HikiateFromRAct(SeibanTable, SeibanSaver, RActData, out result, false, false);
               if (result == DialogButton.Cancel) {
                  RActData.UnitPrice = savedJitu;
                  RActData.OriginalUnitPrice = savedJitu0;
                  Records.ZaikMentJ_New(itemResolver, Records.OrgRc, 1, Footer, batchMode, TDMode.Del == DMode, ReceData);
                  return false;
               }
               // Only a delete subtracts the amount allocated just now from the HVolume increase.
               if (TDMode.Del == DMode)
                  allocated = allocatedNow;
            } else {
               allocator.KaijyoFromRAct(SeibanTable, SeibanSaver, RActData, false);
            }
            RActData.HVolume = 0;
            // HVolume increases by Jitu - Jitu0 - allocated. Jitu 10, Jitu0 4 and 3 allocated on a
            // delete gives +3.
            ReceData.HVolume = ReceData.HVolume + (Orc.Jitu - Orc.Jitu0 - allocated);
            RActData.UnitPrice = savedJitu;
            RActData.OriginalUnitPrice = savedJitu0;
         }

         // For Seiban receipts, the linked SEIBAN and BEDA are looked up and ChkSeibanFinished is
         // run for them.
         if (ReceData.DoSeiban != 0) {
            SalesLinkLedger linkS = new SalesLinkLedger();
            if (linkS.GetSQL("select SEIBAN,BEDA from " + AppStartup.LnkSTbl + " where " + SqlHelper.MakeSOrderEStr(Orc.SOrder, Orc.SEda, ""))) {
               SqlHelper.ChkSeibanFinished(linkS.Seiban, linkS.BEda);
            }
         }

         // The row is deleted and the receipt saved only when SameOrderJ matches Orc with the row
         // being edited; otherwise an error is pooled and no delete is done.
         if (true == Records.SameOrderJ(Orc, RActData)) {
            SqlHelper.ExeSQL("delete from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, RActData.Portion));
            ReceData.Post(true, false, false);
            // On a delete, the balance check and the log entry use Orc. A Modi is checked later in
            // NewAct.
            if (TDMode.Del == DMode) {
               if (SystemSettings.DoTJituCheckJ)
                  CheckJituBalance(Orc);
            }
            if (TDMode.Del == DMode)
               RActData.InsertLogATrn(Orc, Orc, DMode, false);
         } else {
            AppStartup.Err.Pool(MessageTranslator.TransMsg(506) + "\r\n" + MessageTranslator.TransMsg(12398));
         }

         UiMessages.MsgF(Footer, MessageTranslator.TransMsg(352) + Orc.SOrder + MessageTranslator.TransMsg(2) + Orc.SEda.ToString() + MessageTranslator.TransMsg(118) + Orc.Code + MessageTranslator.TransMsg(15) + UiMessages.ConvS(Orc.Jitu));
         SharedState.ErrF.Return(null);
         return true;
      }

      /// <summary>
      /// Compares TJITU on the receipt row with the sum of JITU over the rows whose AKUBU is in
      /// jSeikiHaneiKubu. The check passes when the difference is below Gosa; for example, 100
      /// against 99.995 with Gosa 0.01 passes. On failure it calls Err.Exit with both values.
      /// </summary>
      private bool CheckJituBalance(TRActRc rc) {
         bool cc;
         Decimal receTJitu, actSum;
         receTJitu = SqlHelper.GetDcm("Select TJITU from " + AppStartup.ReceTbl + " where SORDER=" + SqlHelper.MojiIns(rc.SOrder) + " and SEDA=" + rc.SEda.ToString());
         actSum = SqlHelper.GetDcm("Select Sum(JITU) from " + AppStartup.RActTbl + " where SORDER=" + SqlHelper.MojiIns(rc.SOrder) + " and SEDA=" + rc.SEda.ToString() + " and (AKUBU in(" + AppGlobals.jSeikiHaneiKubu + " )  )");
         cc = (Math.Abs(receTJitu - actSum) < SystemSettings.Gosa);
         if (!cc) {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(38515) + "\r\n" + MessageTranslator.TransMsg(6) + rc.SOrder + MessageTranslator.TransMsg(2) + rc.SEda.ToString() + " " + MessageTranslator.TransMsg(11270) + UiMessages.ConvS(receTJitu) + MessageTranslator.TransMsg(30483) + UiMessages.ConvS(actSum) + "\r\n" + MessageTranslator.TransMsg(12436) + "\r\n\r\n" + MessageTranslator.TransMsg(12437) + MessageTranslator.TransMsg(12438));
         }
         return cc;
      }

      /// <summary>
      /// Copies the whole current record from the data object into the caller's variable.
      /// </summary>
      public void SetMotoRcR(ReceiptTableAccess RActData, ref TReceRc ReceRc) {
         ReceRc = RActData.All;
      }

      /// <summary>
      /// Copies the row into the caller's record and enables the register button, whose caption
      /// follows BarMode.
      /// </summary>
      public void SetMentRcR(RActTable RActData, ref TRActRc RActRc) {
         RActRc = RActData.All;
         BtnTouroku00.Enabled = true;
         ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
      }

      protected void CancelKariUVol(ref TRActRc Rc) {
         Rc = Records.RActBlnk;
      }

      /// <summary>
      /// The modify, delete and MinusJitu buttons share one function code, and each account-letter
      /// button has its own.
      /// </summary>
      protected override void MakeObjFuncList() {
         base.MakeObjFuncList();
         PermissionChecker.SetObjFunc(BtnModi000.Name, Fields.fcJInpt_Modi);
         PermissionChecker.SetObjFunc(BtnDel000.Name, Fields.fcJInpt_Modi);
         PermissionChecker.SetObjFunc(BtnMinusJitu000.Name, Fields.fcJInpt_Modi);

         PermissionChecker.SetObjFunc(BtnAKubu_S.Name, Fields.fcJInpt_S);
         PermissionChecker.SetObjFunc(BtnAKubu_V.Name, Fields.fcJInpt_V);
         PermissionChecker.SetObjFunc(BtnAKubu_X.Name, Fields.fcJInpt_X);
         PermissionChecker.SetObjFunc(BtnAKubu_R.Name, Fields.fcJInpt_R);
         PermissionChecker.SetObjFunc(BtnAKubu_P.Name, Fields.fcJInpt_P);
         PermissionChecker.SetObjFunc(BtnAKubu_Y.Name, Fields.fcJInpt_Y);
      }

      /// <summary>
      /// A button counts as an account-letter button when its upper-cased name contains BTNAKUBU_.
      /// </summary>
      private bool IsAKubuButton(MacroButton button){
         return 0 <= TextExtensions.Pos(button.Name.ToUpper(), "BTNAKUBU_",false);
      }

      /// <summary>
      /// The key is the final character of the name, so BtnAKubu_V yields V.
      /// </summary>
      private string GetAKubuKey(MacroButton button){
         string s = button.Name;
         return TextExtensions.Substr(s, s.Length - 1, 1);
      }

      /// <summary>
      /// Rebuilds SelectedCodes from scratch by passing every MacroButton on both toolbars to
      /// AddCheckedCode, PlanOnBar first.
      /// </summary>
      public void SetCanInptAKubu() {
         Action<MacroButton> a = AddCheckedCode;
         SelectedCodes = new string[] { };
         foreach (var item in PlanOnBar.Items) {
            if (item is MacroButton) a((MacroButton)item);
         }

         foreach (var item in LeftToolBar.Items) {
            if (item is MacroButton) a((MacroButton)item);
         }
      }

      /// <summary>
      /// Maps the six button letters to TAkubu values; any other string gives err.
      /// </summary>
      public TAkubu GetAKTYpe(string ak) {
         if(ak == "S")return TAkubu.出荷;
         if(ak == "V")return TAkubu.仮出荷;
         if(ak == "X")return TAkubu.検収;
         if(ak == "R")return TAkubu.計画外;
         if(ak == "P")return TAkubu.売掛;
         if(ak == "Y")return TAkubu.未検収在庫;
         return TAkubu.err ;
      }

      public bool isSeikiMode(TAkubu ak){
         return TextExtensions.In(ak, TAkubu.出荷, TAkubu.仮出荷, TAkubu.検収);
      }

      public bool isExceptMode(string dAKubu){
         return TextExtensions.In(dAKubu, AppGlobals.jExceptKubuSet);
      }

      /// <summary>
      /// Returns the letter of the first checked MacroButton. LeftToolBar is searched only when
      /// PlanOnBar has none, and the result is empty when neither has one.
      /// </summary>
      public string GetAkubuFromBar() {
         string akubu = "";
         Action<SingleButtonToolBar> act = bar => {
            foreach (var item in bar.Items) {
               if (item is MacroButton && TextExtensions.isNull(akubu) && ((MacroButton)item).Checked) akubu = GetAKubuKey((MacroButton)item);
            }
         };
         act(PlanOnBar);
         if(TextExtensions.isNull(akubu)){
            act(LeftToolBar);
         }
         return akubu;
      }

      /// <summary>
      /// Validates a row before Seiki runs. It returns false when required data is missing, when an
      /// unchanged interactive Modi is submitted, or when the user declines the date prompt.
      /// Otherwise it returns the input-date check result. FDateFstMsg is cleared after the first
      /// accepted date prompt, so the caller is not asked again.
      /// </summary>
      public bool JizennSet(TDMode DMode, TAkubu AKType, RActTable RActData, ReceiptTableAccess ReceData, ref bool FDateFstMsg) {
         bool cc = true;
         TItemMemoryRc itemRc;
         // Apart from deletes, an inactive row or an empty SOrder or Code stops here. Text mode
         // sends the message to Err.Exit; otherwise a message box is shown.
         if (TextExtensions.NotIn(DMode, TDMode.Del)) {
            if (!RActData.Active || TextExtensions.isNull(RActData.SOrder) || TextExtensions.isNull(RActData.Code)) {
               string msg = MessageTranslator.TransMsg(9343);
               if (!isSeikiMode(AKType)) msg += "\r\n" + MessageTranslator.TransMsg(9327);
               if (AppGlobals.TextReadWrite)
                  AppStartup.Err.Exit(msg);
               else
                  UiMessages.MsgS(msg, null, null);
               return false;
            }
         }

         // An interactive Modi on a row that is not marked Modified returns false without any
         // message.
         if (DMode == TDMode.Modi && !AppGlobals.TextReadWrite && RActData.DbState != DataRowState.Modified) {
            return false;
         }

         // When APrice is zero, the CODE validation is run again. akubuSetDone stays true only for
         // that call, and the finally block resets it even if the validation throws.
         if (!AppGlobals.TextReadWrite && TextExtensions.In(DMode, TDMode.New, TDMode.Modi) && RActData.APrice == 0 && SystemSettings.ReTakeBaikZero) {
            string validationMsg = "";
            try {
               akubuSetDone = true;
               EachValidatingChk(RActData, "CODE", RActData.Code, ref validationMsg);
            } finally {
               akubuSetDone = false;
            }
         }
         // With BaikZeroAlert set, text mode always cancels on a zero price; interactive mode
         // cancels unless the user confirms.
         if (TextExtensions.In(DMode, TDMode.New, TDMode.Modi) && RActData.APrice == 0 && SystemSettings.BaikZeroAlert) {
            if (AppGlobals.TextReadWrite || !UiMessages.MsgDlg(MessageTranslator.TransMsg(39423))) {
               string cancelMsg = MessageTranslator.TransMsg(39439);
               if (AppGlobals.TextReadWrite) { cancelMsg = MessageTranslator.TransMsg(39440); }
               AppStartup.Err.CancelProc(cancelMsg);
            }
         }
         // A MinusJitu needs an existing row whose JITU is at least the absolute UnitPrice. A
         // stored value of 5 with UnitPrice -8 fails; a missing or DBNull value fails with a
         // different message.
         if (DMode == TDMode.MinusJitu) {
            object jitu = SqlHelper.GetDcmEx(" select JITU from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEBStr(RActData.SOrder, RActData.SlipNumber, RActData.Portion));
            if ((null != jitu) && (!(jitu is System.DBNull))) {
               if (UiMessages.ConvD(jitu) < Math.Abs(RActData.UnitPrice)) {
                  AppStartup.Err.Exit(MessageTranslator.TransMsg(36918) + "\r\n" + SqlHelper.MakeCodeSOrderEBMsg(RActData.Code, RActData.SOrder, RActData.SlipNumber, RActData.Portion));
               }
            } else {
               AppStartup.Err.Exit(MessageTranslator.TransMsg(38501) + "\r\n" + SqlHelper.MakeCodeSOrderEBMsg(RActData.Code, RActData.SOrder, RActData.SlipNumber, RActData.Portion));
            }
         }
         // New and MinusJitu clear OrgRc so that no old values reach the later checks.
         if (TextExtensions.NotIn(DMode, TDMode.Del, TDMode.Modi)) {
            Records.OrgRc.Clear();
         }
         if (true == SystemSettings.WriteLogInpRireRAct) {
            string modeText = ModeStr(DMode);
            string logText = "[" + Name + "]  " + modeText + MessageTranslator.TransMsg(19528) + RActData.SOrder + MessageTranslator.TransMsg(2) + RActData.SlipNumber.ToString() + MessageTranslator.TransMsg(3) + RActData.Portion.ToString() + MessageTranslator.TransMsg(118) + RActData.Code + MessageTranslator.TransMsg(8509) + RActData.AccountClass + MessageTranslator.TransMsg(32721) + RActData.UnitPrice.ToString() + MessageTranslator.TransMsg(32722) + RActData.OriginalUnitPrice.ToString();
            AppStartup.Log.Write(1, logText, true);
         }
         itemRc = new TItemMemoryRc();
         SqlHelper.GetItemRc(RActData.Code, "", ref itemRc, "", true);
         // Stock and allocation checks apply only to positive OriginalUnitPrice on items whose
         // DoSeiban is in fbs_SeibanSet.
         if (RActData.OriginalUnitPrice > 0 && TextExtensions.In(itemRc.DoSeiban, AppGlobals.fbs_SeibanSet)) {
            // Modifying or deleting an R row first loads its link records and passes the old
            // record and the new one to MentExceptRAct; a delete passes Jitu0 as 0.
            if (RActData.AccountClass == "R" && TextExtensions.In(DMode, TDMode.Modi, TDMode.Del)) {
               LoadLnkARecords(Records.OrgRc);
               TRActRc newRc = SubRActData.All;
               if (TDMode.Del == DMode)
                  newRc.Jitu0 = 0;
               allocator.MentExceptRAct(Records.OrgRc, newRc);
            }
            if (TextExtensions.In(RActData.AccountClass, "S", "V", "R")
               && false == Records.ZaikData.FindZaik(RActData.Code, RActData.Hokan, 9)) {
               AppStartup.Err.Exit(MessageTranslator.TransMsg(34049));
            }
         }
         if (DMode != TDMode.Del) {
            // For Modi, the key in the form must still match the key of the loaded original row.
            if (TextExtensions.NotIn(DMode, TDMode.New, TDMode.MinusJitu)) {
               if (Records.OrgRc.SOrder != RActData.SOrder || Records.OrgRc.SEda != RActData.SlipNumber || Records.OrgRc.Bun != RActData.Portion) {
                  Err.Pool(MessageTranslator.TransMsg(365) + "\r\n" + MessageTranslator.TransMsg(366));
               }
            }
            // Blank IDate and FDate default to Today19S, and a blank FTime defaults to the current
            // time as HH:mm.
            if (TextExtensions.isNull(RActData.IDate))
               RActData.IDate = AppGlobals.Today19S;
            if (TextExtensions.isNull(RActData.FDate))
               RActData.FDate = AppGlobals.Today19S;
            if (TextExtensions.isNull(RActData.FTime))
               RActData.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
            // The stored InputDate must equal the form's value, so a row changed elsewhere since
            // loading is rejected. New, MinusJitu and text mode skip this check.
            cc = TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu) || AppGlobals.TextReadWrite || Records.OrgRc.InputDate == RActData.InputDate;
            if (!cc) {
               AppStartup.Err.Pool(MessageTranslator.TransMsg(17739) + "\r\n" + MessageTranslator.TransMsg(17740) + "\r\nrc=" + Records.OrgRc.InputDate.ToString() + " dt=" + RActData.InputDate.ToString());
            }
            // The single & operators evaluate every operand. The prompt appears for interactive
            // New or Modi when FDate is not today, and only while FDateFstMsg is still true.
            if (!AppGlobals.TextReadWrite & FDateFstMsg & RActData.FDate != AppGlobals.Today19S & TextExtensions.In(DMode, TDMode.New, TDMode.Modi)) {
               if (UiMessages.MsgDlg(MessageTranslator.TransMsg(17547) + "\r\n" + MessageTranslator.TransMsg(52) + "\r\n" + MessageTranslator.TransMsg(17548) + UiMessages.ShowDateFormat(RActData.FDate)))
                  FDateFstMsg = false;
               else
                  return false;
            }
         }
         // Unlike DelAct, the period checks here go to Err.Exit and are not pooled.
         if (SystemSettings.NoInputLastMonthJitu && RActData.FDate.CompareTo(SystemSettings.TogetuStartDate) < 0)
            AppStartup.Err.Exit(MessageTranslator.TransMsg(32723) + "\r\n" + MessageTranslator.TransMsg(8780) + RActData.FDate);
         if (SystemSettings.NoInputNextMonthJitu && RActData.FDate.CompareTo(SystemSettings.TogetuEndDate) > 0)
            AppStartup.Err.Exit(MessageTranslator.TransMsg(32724) + "\r\n" + MessageTranslator.TransMsg(8780) + RActData.FDate);

         itemResolver.SetItem(RActData.Code, RActData.Hokan, ref Records.ItemRc);
         // Required fields and date formats are checked for everything except text-mode deletes.
         // The list comes from SubDh when it is set, otherwise from the JINPT field definitions.
         if (!AppGlobals.TextReadWrite || TextExtensions.NotIn(DMode, TDMode.Del)) {
            List<string> list = new List<string>();
            if (TextExtensions.isNull(SubDh)) UiMessages.GetFieldRequiredOfEfld(ref list, "JINPT", 1);
            else list = SubDh.RequiredList;
            RActData.ChkRequiredFldAndDateFormat(true, list);
         }

         SharedState.ErrF.Return(null);
         return cc;
      }

      /// <summary>
      /// Seiki 入力・修正・削除
      /// </summary>
      public void Seiki(TDMode DMode, RActTable RActData, ReceiptTableAccess ReceData) {
         // Deletion runs DelAct and then removes the link records only when DelAct
         // succeeds.
         if (DMode == TDMode.Del) {
            // This path reads Records.ReceData, not the ReceData parameter.
            bool cc = DelAct(Records.ReceData, Records.OrgRc, Records.NewRc, RActData, TDMode.Del);
            if (cc)
               DeleteLnkA(RActData, false);
            return;
         }
         // For Modi, the old row is reversed only after NewActCheck accepts the new one. The new
         // row is then inserted with WAtrn 0 and Keiri 1 changed to 2, and NewAct applies its
         // quantities.
         RActData.MakeUserFldList(RActData);
         if (DMode == TDMode.Modi) {
            SetMentRcR(RActData, ref Records.NewRc);
            if (NewActCheck(ReceData, ref Records.NewRc, 0, false, DMode)) {
               if (DelAct(Records.ReceData, Records.OrgRc, Records.NewRc, RActData, TDMode.Modi)) {
                  if (1 == Records.NewRc.Keiri)
                     Records.NewRc.Keiri = 2;
                  Records.NewRc.WAtrn = 0;
                  RActData.Insert(Records.NewRc, TDMode.Modi, true, true);
                  NewAct(ReceData, Records.NewRc, RActData, DMode);
               }
            }
         } else {
            // New, MinusJitu and any other mode are checked with NewActCheck (flag 1) and then
            // applied by NewAct; NewAct's result is not used.
            SetMentRcR(RActData, ref Records.NewRc);
            if (NewActCheck(ReceData, ref Records.NewRc, 1, false, DMode)) {
               NewAct(ReceData, Records.NewRc, RActData, DMode);
            }
         }
      }
   }
}
