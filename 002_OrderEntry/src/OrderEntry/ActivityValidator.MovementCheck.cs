/*
 * Validates one movement row before it is saved by running a long, ordered series of checks on the
 * row's fields, the entry mode (New, Modi or MinusJitu), the option switches and the item and
 * section records held by Actions. Failed checks go either to AppStartup.Err.Exit or to
 * AppStartup.Err.Pool. Some checks ask the user a question, and IkkatuBtnClick lets them go ahead
 * without the dialog. Along the way the method fills defaults into both Data and NewRc (Hokan,
 * Bumo, AccountClass) and can insert missing rows into the Zaik, Tank and Jika tables. It reads
 * OrgRc in Modi mode and AkaMotoRc in MinusJitu mode, so the caller must set those records before
 * calling it.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO.Ports;
using System.ServiceModel;
using System.ServiceModel.Description;
using AlneNix;

namespace OrderEntry {
  public partial class ActivityValidator{
    /// <summary>
    /// Returns true once every check has run; returns false only at a few explicit early exits. The
    /// order of the checks matters because later steps use values filled in earlier: Data.Hokan is
    /// defaulted before the Zaik lookup, and Data.Bumo and Data.AccountClass are defaulted partway
    /// through.
    /// </summary>
    public bool NewCheck(DataRowEditor Data, TDMode DMode)
    {
      string Msg, Omsg;
      // Starts empty because it is passed by ref to FindOneZaikHokan, and C# requires a ref
      // argument to be definitely assigned first.
      string ZHokan = "";
      int BumoR, NewID;
      decimal ChkActData, Sum_actJitu, Sum_actJitu0;
      // Must be assigned before it is passed by ref to IsTargetToChkActLimit further down.
      ChkActData = 0;
      // For rows read from a text import, every message is prefixed with the translated row number
      // (AppGlobals.TextReadRowNum) so the user can find the failing line. For screen entry the
      // prefix is empty.
      if(AppGlobals.TextReadWrite){
        Msg = MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum.ToString() + MessageTranslator.TransMsg(29672) + ": ";
      }else {
        Msg = "";
      }
      // Identity checks, in order: code missing, vendor given but no name found for it, and the
      // code/Bumo pair not found. Because they are chained with else-if, only the first failure is
      // reported.
      if(TextExtensions.isNull(Data.Code)){
        AppStartup.Err.Exit(Msg + MessageTranslator.TransMsg(62));
      }else if(TextExtensions.isNotNull(Data.Vendor) && TextExtensions.isNull(Database.GetDesName(Data.Vendor))){
        AppStartup.Err.Exit(Msg + MessageTranslator.TransMsg(39104) + Data.Code);
      }else if(!Actions.UAct_ItemData.FindCodeBumoH(Data.Code, Data.Bumo, false)){
        AppStartup.Err.Exit(Msg + MessageTranslator.TransMsg(30489) + Data.Code + MessageTranslator.TransMsg(145)+Data.Bumo);
      }
      Actions.RirekiOyaMode = Actions.UAct_ItemData.DoRirekiOya;
      // Imported new rows take the Seiban and Rireki flags from the item. Later checks on
      // Data.DoSeiban and Data.DoRirekiKo then see the item's values.
      if(DMode == TDMode.New && AppGlobals.TextReadWrite){
        Data.DoSeiban = Actions.UAct_ItemData.DoSeiban;
        Data.DoRirekiOya = Actions.UAct_ItemData.DoRirekiOya;
        Data.DoRirekiKo = Actions.UAct_ItemData.DoRirekiKo;
      }
      // An empty Hokan is filled from an existing Zaik row for the code. The value is written to
      // both Data and NewRc so that the checked row and the saved record agree. If no Zaik row is
      // found, the step exits with the order, branch and portion in the message.
      if(TextExtensions.isNullBumo(Data.Hokan)){
        if(Actions.UAct_ZaikData.FindOneZaikHokan(Data.Code, ref ZHokan, 9)){
          Data.Hokan = ZHokan;
          NewRc.Hokan = ZHokan;
        }else {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(38512) + Msg + MessageTranslator.TransMsg(352) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3)+ Data.Portion);
        }
      }
      if(!Database.CheckHokan(Data.Hokan)){
        AppStartup.Err.Exit(MessageTranslator.TransMsg(6228) + MessageTranslator.TransMsg(5433) + Database.QuoteValue(Data.Hokan));
      }
      // If no Zaik row exists for the code/Hokan pair, AutoAddNouba allows one to be inserted with
      // GENKA taken from the code and Bumo. The user is asked first, except in batch mode, where
      // the insert is only logged through MsgIkkatu. Declining cancels the entry; with the option
      // off the missing row is an error.
      if(!Actions.UAct_ZaikData.FindZaik(Data.Code, Data.Hokan, 9)){
        if(Options.AutoAddNouba){
          if(IkkatuBtnClick || Helper.MsgDlg(MessageTranslator.TransMsg(8740) + "\r\n"+MessageTranslator.TransMsg(1612) + Data.Code + MessageTranslator.TransMsg(11) + Data.Hokan, (Icon)null)){
            Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + Database.DateUserStr(false) + ") values (" + Database.QuoteValue(Data.Code) + "," + Database.QuoteValue(Data.Hokan) + "," + Database.MojiIns(Database.GetGenkaFromCodeBumo(Data.Code, Data.Bumo)) + Database.DateUserVal(false) + ")", true);
            if(IkkatuBtnClick){
              Helper.MsgIkkatu(Footer, IkkatuBtnClick, MessageTranslator.TransMsg(20262)+Data.Code + ":"+Data.Hokan);
            }
          }else {
            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
          }
        }else {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(8741) + Data.Code + ":"+Data.Hokan);
        }
      }
      // Zero-price checks apply only to account classes whose first character is in
      // ZaikInKubuSetch. The first check covers vendors whose GetGku is 0 and items outside
      // SikyuuSet. The second covers vendors whose GetGku is 1 when both price and time are zero.
      if(TextExtensions.In(Helper.Character(Data.AccountClass), AppGlobals.ZaikInKubuSetch)){
        if(Options.NoInputShagaiPrice0 && Data.APrice == 0 && Database.GetGku(Data.Vendor) == 0 && !TextExtensions.In(Actions.UAct_ItemData.DoMultiplicity, AppGlobals.SikyuuSet)){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(19994));
        }
        if(Options.NoInputShanaiTime0 && Data.APrice == 0 && Data.ATime == 0 && Database.GetGku(Data.Vendor) == 1){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(19996));
        }
      }
      if(AppStartup.Opt.Rireki){
        // The date is required when the item's KigenKubu needs one, the class is not B, D, G or F,
        // and GDate is empty. The inner condition reduces to RequiresExpDateKoutei or BatchNumber
        // equal to 0. For example, with the option off, BatchNumber 3 passes and BatchNumber 0 is
        // pooled.
        if(TextExtensions.In(Actions.UAct_ItemData.KigenKubu, AppGlobals.NeedKigenSet) && !TextExtensions.In(Helper.Character(Data.AccountClass), new string[] {"B","D","G","F"}) && TextExtensions.isNull(Data.GDate)){
          if(Options.RequiresExpDateKoutei || !Options.RequiresExpDateKoutei && Data.BatchNumber == 0){
            AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(23554)+"\r\n"+MessageTranslator.TransMsg(6)+Data.POrder+MessageTranslator.TransMsg(2)+Data.ProcessBranch+MessageTranslator.TransMsg(3)+Data.Portion+MessageTranslator.TransMsg(118)+Data.Code);
          }
        }
        
        // Items whose DoRirekiKo is 1 may not be entered with account class B.
        if(Actions.UAct_ItemData.DoRirekiKo == 1 && TextExtensions.In(Helper.Character(Data.AccountClass), new string[] {"B"})){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(39890)+"\r\n"+MessageTranslator.TransMsg(39912)+"\r\n\r\n"+MessageTranslator.TransMsg(6)+Data.POrder+MessageTranslator.TransMsg(2)+Data.ProcessBranch+MessageTranslator.TransMsg(3)+Data.Portion+MessageTranslator.TransMsg(118)+Data.Code);
        }
      }
      // A row where both UnitPrice and OriginalUnitPrice are zero is rejected.
      if(Data.UnitPrice == 0 && Data.OriginalUnitPrice == 0){
        AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(30466));
      }
      if(DMode == TDMode.MinusJitu){
        // A minus entry must have the opposite sign to its source row and must not exceed it by
        // more than Gosa. For example, with AkaMotoRc.Jitu 10 and UnitPrice -12: the product -120
        // is not above 0, but 10-12 = -2 is below -Gosa, so the entry exits. UnitPrice -10 gives 0
        // and passes.
        if(AkaMotoRc.Jitu * Data.UnitPrice > 0 || AkaMotoRc.Jitu0 * Data.OriginalUnitPrice > 0 || Math.Abs(AkaMotoRc.Jitu)-Math.Abs(Data.UnitPrice) < -Options.Gosa || Math.Abs(AkaMotoRc.Jitu0) - Math.Abs(Data.OriginalUnitPrice) < -Options.Gosa){
          AppStartup.Err.Exit(MessageTranslator.TransMsg(36921));
        }
      }
      if(DMode == TDMode.Modi)
      {
        // With NoInputModiWhenAkaExist set, a modify is blocked if any other portion (BUN differs)
        // of the same order, branch, KBan and AKUBU already has a negative JITU or JITU0.
        if (Options.NoInputModiWhenAkaExist && 0 < Database.GetInt("Select Count(*) from " + AppStartup.SActTbl + " where " + Database.MakePOrderEKStr(OrgRc.POrder, OrgRc.PEda, OrgRc.KBan) + " and AKUBU=" + Database.QuoteValue(OrgRc.AKubu) + " and BUN<>" + Helper.ConvS(OrgRc.Bun) + " and (JITU<0 or JITU0<0) "))
        {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(39006) + "\r\n" + Helper.MakeSetteiMsg(MessageTranslator.TransMsg(39007), AppStartup.Pipeline.NoInputModiWhenAkaExist));
        }
      }
      if(Data.AccountClass == "Q"){
        // && binds tighter than ||, so this branch runs when DoSeiban is in fbs_SeibanSet, or when
        // DoRirekiKo is 1 and the mode is not New.
        if(TextExtensions.In(Data.DoSeiban, AppGlobals.fbs_SeibanSet) || TextExtensions.In(Data.DoRirekiKo, new int[]{1}) && DMode != TDMode.New){
          // A Q minus entry must carry UnitPrice 0. Its OriginalUnitPrice must not drive the
          // running JITU0 total of the order's Q rows below zero. For example, Q0 5 plus an entry
          // of -7 gives -2, which exits and shows 5 as the most that may be reversed, together
          // with the sum of existing negative rows.
          if(DMode == TDMode.MinusJitu){
            if(Data.UnitPrice != 0){
              AppStartup.Err.Exit(MessageTranslator.TransMsg(39010)+"\r\n"+Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion));
            }
            decimal Q0 = Database.GetDcm("Select Sum(JITU0) from "+AppStartup.SActTbl+" where "+Database.MakePOrderEKStr(Data.POrder, Data.ProcessBranch, Data.BatchNumber) + " and AKUBU=" + Database.QuoteValue("Q"));
            if(Q0+Data.OriginalUnitPrice < 0){
              decimal Q0t = Database.GetDcm("Select Sum(JITU0) from "+AppStartup.SActTbl+" where "+Database.MakePOrderEKStr(Data.POrder, Data.ProcessBranch, Data.BatchNumber) + " and AKUBU=" + Database.QuoteValue("Q") + " and JITU0<0");
              AppStartup.Err.Exit(MessageTranslator.TransMsg(46318)+"\r\n"+ Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion)+"\r\n"+MessageTranslator.TransMsg(37393)+Helper.ConvS(-Q0)+"\r\n"+MessageTranslator.TransMsg(39012)+Helper.ConvS(Q0t));
            }
            // For Seiban rows at batch 0, the slip's KVOL0-HVOL is the remaining room. For
            // example, room 4 with an entry of -6 gives -2 and exits.
            if(TextExtensions.In(Data.DoSeiban, AppGlobals.fbs_SeibanSet) && Data.BatchNumber == 0){
              decimal V0 = Database.GetDcm("Select KVOL0-HVOL from "+AppStartup.SlipTbl+" where "+Database.MakePOrderEKStr(Data.POrder, Data.ProcessBranch, Data.BatchNumber));
              if(V0 + Data.OriginalUnitPrice  < 0){
                AppStartup.Err.Exit(MessageTranslator.TransMsg(41611)+"\r\n"+ Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion) + "\r\n" + MessageTranslator.TransMsg(37393) + Helper.ConvS(-V0));
              }
            }
          }else if(Math.Abs(Data.UnitPrice-Data.OriginalUnitPrice) > Options.Gosa){
            // Outside minus mode, the two prices may not differ by more than Gosa. The one
            // exception is a negative OriginalUnitPrice in Modi when exactly one row of the order
            // has a positive JITU0.
            if(!(Data.OriginalUnitPrice < 0 && DMode == TDMode.Modi && 1 == Database.GetInt("Select Count(*) from "+AppStartup.SActTbl+" where " + Database.MakePOrderEKStr(Data.POrder, Data.ProcessBranch, Data.BatchNumber) + " and JITU0>0"))){
              AppStartup.Err.Exit(MessageTranslator.TransMsg(38775)+"\r\n"+Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion));
            }
          }
          // Q rows in this branch must carry no FuryouVol.
          if(Data.FuryouVol != 0){
            AppStartup.Err.Exit(MessageTranslator.TransMsg(38776) + "\r\n" + Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion));
          }
          // A new Q row with a negative OriginalUnitPrice needs a yes/no confirmation; answering
          // no cancels the entry.
          if (DMode == TDMode.New && Data.OriginalUnitPrice < 0)
          {
            string Msg2 = MessageTranslator.TransMsg(46670) + "\r\n" + MessageTranslator.TransMsg(52) + "\r\n" + MessageTranslator.TransMsg(46671);
            if (!Helper.MsgDlgSwYesNo(!IkkatuBtnClick, Msg2))
            {
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
            }
          }
        }else if(DMode == TDMode.Modi){
          // Q rows outside the Seiban/Rireki branch may be modified only if Jitu, Jitu0 and
          // FuryouVol all stay within Gosa of the stored row.
          if(Math.Abs(OrgRc.Jitu-Data.UnitPrice) > Options.Gosa || Math.Abs(OrgRc.Jitu0-Data.OriginalUnitPrice) >Options.Gosa || Math.Abs(OrgRc.FuryouVol-Data.FuryouVol) > Options.Gosa){
            AppStartup.Err.Exit(MessageTranslator.TransMsg(38777) + "\r\n" + Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion));
          }
        }else {
          // In New or MinusJitu mode, class Q is rejected outright when the Seiban/Rireki
          // condition above does not hold.
          AppStartup.Err.Exit(MessageTranslator.TransMsg(38778) + "\r\n" + Database.MakeCodePOrderEKBMsg(Data.Code, Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion));
        }
      }
      // A stored Q row may not be switched to another account class.
      if(DMode == TDMode.Modi && OrgRc.AKubu == "Q" && OrgRc.AKubu != Data.AccountClass){
        AppStartup.Err.Exit(MessageTranslator.TransMsg(38779) + "\r\n" + Database.MakeCodePOrderEKBMsg(OrgRc.Code, OrgRc.POrder, OrgRc.PEda, OrgRc.KBan, OrgRc.Bun));
      }
      // IsTargetToChkActLimit decides whether the limit applies and returns the limit through
      // ChkActData, which is shown as a percentage. Each total is this entry's value plus the sums
      // of every other portion of the same order and branch. NotEqOrNull excludes the current
      // Portion so that, in Modi, the row is not counted twice.
      if(Actions.IsTargetToChkActLimit(ref ChkActData, Data.Code, Data.Bumo, DMode)){
        Sum_actJitu = Data.UnitPrice + Database.GetDcm("Select sum(JITU)  from " + AppStartup.SActTbl + " where PORDER=" + Database.QuoteValue(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and " + Database.NotEqOrNull("BUN", Data.Portion.ToString()));
        Sum_actJitu0 = Data.OriginalUnitPrice + Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.QuoteValue(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and " + Database.NotEqOrNull("BUN", Data.Portion.ToString()));
        // Only results 1 and -1 are acted on; any other result lets the row through. With
        // ActLimitCancelInput set, result 1 is pooled while -1 exits and returns false. With the
        // option off, both results ask the user and cancel on no.
        switch(Actions.ChkActLimit(ChkActData, Sum_actJitu, Sum_actJitu0)){
          case 1:
            if(Options.ActLimitCancelInput){
              Omsg = Msg + MessageTranslator.TransMsg(30470)+"\r\n"+MessageTranslator.TransMsg(30471)+"\r\n"+MessageTranslator.TransMsg(16940)+Helper.ConvS(ChkActData)+"%";
              AppStartup.Err.Pool(Omsg);
            }else{
              Omsg = Msg + MessageTranslator.TransMsg(30472) + "\r\n" + MessageTranslator.TransMsg(2189) + "\r\n" + MessageTranslator.TransMsg(16940) + Helper.ConvS(ChkActData) + "%";
              if(!Helper.MsgDlgSwYesNo(!IkkatuBtnClick, Omsg)){
                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
              }
            }
            break;
          case -1:
            if(Options.ActLimitCancelInput){
              Omsg = Msg + MessageTranslator.TransMsg(30470) + "\r\n" + MessageTranslator.TransMsg(30473) + "\r\n" + MessageTranslator.TransMsg(16940) + Helper.ConvS(ChkActData) + "%";
              AppStartup.Err.Exit(Omsg);
              return false;
            }
            Omsg = Msg + MessageTranslator.TransMsg(30474) + "\r\n" + MessageTranslator.TransMsg(2189) + "\r\n" + MessageTranslator.TransMsg(16940) + Helper.ConvS(ChkActData) + "%";
            if(!Helper.MsgDlgSwYesNo(!IkkatuBtnClick, Omsg)){
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));
            }
            break;
        }
      }
      // An empty Bumo defaults to the item's main Bumo and is copied to NewRc; a given Bumo must
      // be a known section.
      if(TextExtensions.isNullBumo(Data.Bumo)){
        Data.Bumo = Database.GetMainBumo(Data.Code);
        NewRc.Bumo = Data.Bumo;
      }else if(!Actions.UAct_SectData.FindBumo(Data.Bumo)){
        AppStartup.Err.Exit(Msg + MessageTranslator.TransMsg(6229) + MessageTranslator.TransMsg(5433) + Data.Bumo);
        return false;
      }
      // The class for these checks combines AccountClass and AccountClass2 through GetAKubu. A
      // vendor is required unless that combined class is B or U.
      string AkuCharForUCheck = Helper.GetAKubu(Data.AccountClass, Data.AccountClass2);
      if(TextExtensions.isNullBumo(Data.Vendor) && AkuCharForUCheck != "B" && AkuCharForUCheck != "U"){
        AppStartup.Err.Exit(Msg + MessageTranslator.TransMsg(6230));
        return false;
      }
      // A vendor that is given must exist as a section.
      if(TextExtensions.isNotNullBumo(Data.Vendor) && !Actions.UAct_SectData.FindBumo(Data.Vendor)){
        AppStartup.Err.Exit(Msg + MessageTranslator.TransMsg(6231) + MessageTranslator.TransMsg(8745) + Data.Vendor);
        return false;
      }
      // An empty AccountClass takes the item's DefaultAKu, copied to NewRc. If it is still empty,
      // that is pooled. The class-based checks earlier in this method ran on the value as it was
      // before this default was applied.
      if(TextExtensions.isNull(Data.AccountClass)){
        Data.AccountClass = Actions.UAct_ItemData.DefaultAKu;
        NewRc.AKubu = Data.AccountClass;
        if(TextExtensions.isNull(Data.AccountClass)){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(350) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3) + Data.Portion);
        }
      }
      // The first character of the class must be in ExceptKubuSet, unless the class is exactly A.
      if(!TextExtensions.In(Helper.Character(Data.AccountClass), AppGlobals.ExceptKubuSet) && Data.AccountClass != "A"){
        AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(351) + Data.AccountClass + MessageTranslator.TransMsg(6) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3)+Data.Portion);
      }
      // The combined class must be one the current input allows. The message lists the allowed
      // values through CommaText.
      if(!TextExtensions.In(Helper.Character(AkuCharForUCheck), ssCanInputAKubu)){
        AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(30453) + "\r\n" + MessageTranslator.TransMsg(6) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3)+Data.Portion+"\r\n"+MessageTranslator.TransMsg(30454) + TextExtensions.CommaText(ssCanInputAKubu));
      }
      // Class T with DoRirekiOya 1 or 2 may not carry a negative OriginalUnitPrice.
      if(Data.AccountClass == "T" && TextExtensions.In(Actions.UAct_ItemData.DoRirekiOya, new int[]{1,2}) && Data.OriginalUnitPrice<0){
        AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(8746) + Data.Code);
      }
      if(TextExtensions.In(Helper.Character(Data.AccountClass), new string[] {"T","Z"}) && Actions.UAct_ItemData.DoRirekiKo == 1 && Data.OriginalUnitPrice < 0){
        // For T or Z items whose DoRirekiKo is 1, a negative OriginalUnitPrice is pooled on a new
        // row, or on a modify that turns a stored positive Jitu0 negative.
        if(DMode == TDMode.New || (DMode == TDMode.Modi && OrgRc.Jitu0 > 0)){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(10871) + Data.Code);
        }
      }
      // Class U may not be used for items whose DoRirekiKo is 1.
      if(Data.AccountClass == "U" && Actions.UAct_ItemData.DoRirekiKo == 1){
        AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(18269) + MessageTranslator.TransMsg(118) + Data.Code);
      }
      // A class B row is paired with the row at Portion minus BDefBun in the same order, branch
      // and batch; for example, Portion 12 with BDefBun 10 looks up portion 2. When that row
      // exists, code and Hokan must match it.
      if(Data.AccountClass == "B" && dSActData.FindPOrderPEdaKBanBunA(Data.POrder, Data.ProcessBranch, Data.BatchNumber, Data.Portion-Options.BDefBun)){
        if(Data.Code != dSActData.Code){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(8748) + Data.Code + MessageTranslator.TransMsg(8749) + dSActData.Code);
        }
        if(Data.Hokan != dSActData.Hokan){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(10872) + Data.Hokan + MessageTranslator.TransMsg(10873) + dSActData.Hokan);
        }
      }
      // Portion 0 is allowed only for class Q.
      if(Data.Portion == 0 && Data.AccountClass != "Q"){
        AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(353) + "\r\n" + MessageTranslator.TransMsg(354));
      }
      // Items whose LotCount is 1 need a lot name. It may be omitted only when BatchNumber is
      // non-zero and CanOmitLotNameOnKoutei is set.
      if(TextExtensions.isNull(Data.LotName) && Actions.UAct_ItemData.LotCount == 1){
        if(Data.BatchNumber == 0 || !Options.CanOmitLotNameOnKoutei){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(355) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3)+Data.Portion);
        }
      }
      if(DMode == TDMode.MinusJitu && Data.BatchNumber == 0){
        if(Data.DoRirekiKo == 1 || TextExtensions.In(Data.DoSeiban, AppGlobals.fbs_SeibanSet) ){
          decimal HikiZan = AkaMotoRc.GetHikiZan();
          // The amount being reversed is -OriginalUnitPrice and must not exceed the source's
          // HikiZan by more than Gosa. For example, HikiZan 3 with OriginalUnitPrice -5 gives -2,
          // which exits with -3 shown as the limit.
          if(HikiZan - (-Data.OriginalUnitPrice) < -Options.Gosa){
            AppStartup.Err.Exit(MessageTranslator.TransMsg(37391) + "\r\n" + MessageTranslator.TransMsg(37392)+"\r\n"+MessageTranslator.TransMsg(37393)+"-"+Helper.ConvD(HikiZan).ToString());
          }
        }
      }
      // The dates are compared as strings, so the order is correct only if FDate and the option
      // dates share one fixed-width format. The prior-prior-month check always runs; the
      // prior-month and next-month checks depend on their options.
      if(string.Compare(Data.FDate, Options.ZengetuStartDate)<0){
        AppStartup.Err.Pool(AppGlobals.MsgDoNotInputPriorPriorMonth + "\r\n" + MessageTranslator.TransMsg(352) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3) + Data.Portion + MessageTranslator.TransMsg(8750) + Data.FDate);
      }
      if(Options.NoInputLastMonthJitu && string.Compare(Data.FDate, Options.TogetuStartDate)<0){
        AppStartup.Err.Pool(Msg + AppGlobals.MsgDoNotInputPriorMonth + "\r\n" + MessageTranslator.TransMsg(352) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3) + Data.Portion + MessageTranslator.TransMsg(8750) + Data.FDate);
      }
      if(Options.NoInputNextMonthJitu && string.Compare(Data.FDate, Options.TogetuEndDate)>0){
        AppStartup.Err.Pool(Msg + AppGlobals.MsgDoNotInputNextMonth + "\r\n" + MessageTranslator.TransMsg(352) + Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3) + Data.Portion + MessageTranslator.TransMsg(8750) + Data.FDate);
      }
      if(TextExtensions.In(DMode, new object[] {TDMode.New, TDMode.Modi})){
        // FTime is checked and normalised through a copy. It is written back only when the format
        // check passes, so bad input is reported unchanged.
        string WkFTime = Data.FTime;
        if(!Helper.SetTimeFormatChk(ref WkFTime)){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(46456) + "\r\n"+ MessageTranslator.TransMsg(352)+ Data.POrder + MessageTranslator.TransMsg(2) + Data.ProcessBranch + MessageTranslator.TransMsg(3) + Data.Portion + MessageTranslator.TransMsg(46457) + Data.FTime);
        }else{
          Data.FTime = WkFTime;
        }
      }
      // Approval limit for screen entry with a vendor. The limit comes from the first matching
      // authority, tested from level 3 down; without any of them it is Helper.Large of 0 and
      // DSyougaku. A limit of 99999 skips the check.
      if(!AppGlobals.TextReadWrite && Options.DSyouninSonota && TextExtensions.isNotNullBumo(Data.Vendor)){
        BumoR = Database.GetGku(Data.Vendor);
        int GokeiLimit = 0;
        if(AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcApproveAuthority3)){
          GokeiLimit = Options.DApproveLimit3;
        }else if(AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcApproveAuthority2)){
          GokeiLimit = Options.DApproveLimit2;
        }else if(AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcApproveAuthority1)){
          GokeiLimit = Options.DApproveLimit1;
        }else{
          GokeiLimit = Helper.Large(GokeiLimit, Options.DSyougaku);
        }
        if(GokeiLimit != 99999){
          // The check applies to GetGku 0 vendors on non-5 items when DSyounin is set, to
          // DoMultiplicity 5 items when DSyouninSikyu is set, and to GetGku 1 vendors when
          // DSyouninSyanai is set.
          if( (Options.DSyounin && BumoR == 0 && Actions.UAct_ItemData.DoMultiplicity != 5)
          || (Options.DSyouninSikyu && Actions.UAct_ItemData.DoMultiplicity == 5)
          || (Options.DSyouninSyanai && BumoR == 1)
          ){
            decimal Gokei = 0;
            // DoMultiplicity 5 items with no KounyuuGaku are valued at STumiPrice times
            // OriginalUnitPrice. Otherwise the amount is KounyuuGaku plus VMTime times Rate,
            // scaled by CRate, where a negative CRate divides. For example, CRate -4 gives W1
            // 0.25, so (100 + 2*50) * 0.25 = 50.
            if(Actions.UAct_ItemData.DoMultiplicity == 5 && Data.KounyuuGaku == 0){
              Gokei = Math.Abs(Actions.UAct_ItemData.STumiPrice * Data.OriginalUnitPrice);
            }else{
              decimal W1 = 1;
              if(Data.CRate < 0){
                W1 = -1 / Data.CRate;
              }else {
                W1 = Data.CRate;
              }
              Gokei = Math.Abs((Data.KounyuuGaku + Data.VMTime * Data.Rate) * W1);
              // In Modi, the stored row's amount, computed the same way, is combined through
              // Helper.Large. Lowering the row then still weighs the old value against the limit.
              if(DMode == TDMode.Modi){
                if(OrgRc.CRate < 0){
                  W1 = -1 / OrgRc.CRate;
                }else{
                  W1 = OrgRc.CRate;
                }
                Gokei = Helper.Large(Gokei, Math.Abs((OrgRc.KounyuuGaku + OrgRc.VMTime * OrgRc.Rate) * W1));
              }
            }
            if (Gokei > GokeiLimit){
              AppStartup.Err.Exit(Helper.MakeSetteiMsg(MessageTranslator.TransMsg(44233)+"\r\n"+MessageTranslator.TransMsg(46319) +"\r\n", AppStartup.Pipeline.DSyouninSonota));
            }
          }
        }
      }
      if(Options.SonotaHanei && TextExtensions.isNotNullBumo(Data.Vendor)){
        BumoR = Database.GetGku(Data.Vendor);
        // The Tank check runs when a price is given, or for GetGku 0 vendors on items outside
        // SikyuuSet, and only when no Tank row exists for the code/vendor pair and the vendor is
        // not GetGku 1.
        if(Data.APrice != 0 || BumoR == 0 && !TextExtensions.In(Actions.UAct_ItemData.DoMultiplicity, AppGlobals.SikyuuSet)){
          if(0 == Database.GetInt("Select count(TID) from "+AppStartup.TankTbl+" where CODE=" + Database.QuoteValue(Data.Code) + " and VENDOR=" + Database.QuoteValue(Data.Vendor)) && BumoR != 1){
            // UseItemVendorTank values: 0 accepts the row if the item's own vendor differs and has
            // a Tank row, otherwise pools; 2 pools; 3 inserts a Tank row with the next TID after
            // confirmation, or pools if declined. Any other value does nothing.
            switch(Options.UseItemVendorTank){
              case 0 :
                if(Data.Vendor != Actions.UAct_ItemData.Vendor && 0 != Database.GetInt("Select count(TID) from "+AppStartup.TankTbl+" where CODE=" + Database.QuoteValue(Data.Code) + " and VENDOR=" + Database.QuoteValue(Actions.UAct_ItemData.Vendor))){
                }else{
                AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(12628) + "\r\n" + MessageTranslator.TransMsg(1612) + Data.Code+MessageTranslator.TransMsg(247)+Data.Vendor+MessageTranslator.TransMsg(12629)+Actions.UAct_ItemData.Vendor);
                }
                break;
              case 2 :
                AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(11266) + MessageTranslator.TransMsg(1612) + Data.Code + MessageTranslator.TransMsg(247) + Data.Vendor);
                break;
              case 3 :
                if(IkkatuBtnClick || Helper.MsgDlg(MessageTranslator.TransMsg(11265) + MessageTranslator.TransMsg(1612) + Data.Code + MessageTranslator.TransMsg(247) + Data.Vendor, (Icon)null)){
                  NewID = CommonHelpers.GetNextID_fromTbl_or_Cont(AppStartup.TankTbl);
                  Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.TankTbl + "(CODE,VENDOR,TID" + Database.DateUserStr(false) + ") values (" + Database.QuoteValue(Data.Code) + "," + Database.QuoteValue(Data.Vendor) + "," + NewID + Database.DateUserVal(false) + ")",true);
                }else {
                  AppStartup.Err.Pool(MessageTranslator.TransMsg(17815));
                }
                break;
            }
          }
        }
        // Runs for every vendor when SonotaHanei is set, whichever Tank branch was taken.
        WManNullChk(BumoR, Data.WMan);
        // For batch 0 rows with a GetGku 1 vendor, a Jika row for code, vendor and WCode is looked
        // up and copied into JikaMentRc when found.
        if(Data.BatchNumber == 0 && BumoR == 1){
          if(Data.ATime + Data.ADTime != 0 || !TextExtensions.In(Actions.UAct_ItemData.DoMultiplicity, AppGlobals.SikyuuSet)){
            if(JikaData.FindJika(Data.Code, Data.Vendor, Data.WCode)){
              JikaMentRc = JikaData.All;
            }else {
              // UseItemVendorKout follows the same pattern as the Tank option. Case 3 inserts a
              // Jika row and fills only Code, Vendor and WCode into JikaMentRc; declining returns
              // false at once.
              switch(Options.UseItemVendorKout){
                case 0 :
                  if(Data.Vendor != Actions.UAct_ItemData.Vendor && JikaData.FindJika(Data.Code, Actions.UAct_ItemData.Vendor, Data.WCode)){
                    JikaMentRc = JikaData.All;
                  }else {
                    AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(12963) +"\r\n" + MessageTranslator.TransMsg(1612) + Data.Code+MessageTranslator.TransMsg(247)+Data.Vendor+MessageTranslator.TransMsg(12629)+Actions.UAct_ItemData.Vendor);
                  }
                break;
                case 2 :
                  AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(12964) + MessageTranslator.TransMsg(1612) + Data.Code + MessageTranslator.TransMsg(13928) + Data.Vendor);
                  break;
                case 3 :
                  if(IkkatuBtnClick || Helper.MsgDlg(MessageTranslator.TransMsg(12962) + MessageTranslator.TransMsg(1612) + Data.Code + MessageTranslator.TransMsg(13928) + Data.Vendor, (Icon)null)){
                    Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.JikaTbl + "(CODE,VENDOR,WCODE" + Database.DateUserStr(false) + ") values (" + Database.QuoteValue(Data.Code) + "," + Database.QuoteValue(Data.Vendor) + "," + Database.QuoteValue(Data.WCode) + Database.DateUserVal(false) + ")",true);
                    JikaMentRc.Code = Data.Code;
                    JikaMentRc.Vendor = Data.Vendor;
                    JikaMentRc.WCode = Data.WCode;
                  }else{
                    return false;
                  }
                  break;
              }
            }
          }
        }
      }
      // Final guard that the combined class is in ExceptKubuSet, reported in fixed English text.
      if(TextExtensions.NotIn(AkuCharForUCheck, AppGlobals.ExceptKubuSet)){
        AppStartup.Err.Pool(Msg + "!!!!!------Something wrong! The value of 'AKUBU' is not in ExceptKubuSet-----!!!!!   AKubu=" + AkuCharForUCheck);
      }
      if(Data.AccountClass == "D"){
        // Jitu_K is the M total minus the D and K totals of JITU0 for the order and branch. For
        // example, M 10, D 3 and K 2 give 5. An entry of 7 against a stored Jitu0 of 1 gives 7-1-5
        // = 1; that is above Gosa, so it is pooled with 6 shown as the most allowed.
        decimal Jitu_Mi = Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.QuoteValue(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and AKUBU=" + Database.QuoteValue("M"));
        decimal Jitu_D = Jitu_Mi - Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.QuoteValue(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and AKUBU=" + Database.QuoteValue("D"));
        decimal Jitu_K = Jitu_D - Database.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + Database.QuoteValue(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and AKUBU=" + Database.QuoteValue("K"));
        if(Data.OriginalUnitPrice - OrgRc.Jitu0 - Jitu_K > Options.Gosa){
          AppStartup.Err.Pool(Msg + MessageTranslator.TransMsg(30465) + "\r\n" + MessageTranslator.TransMsg(12532) + Helper.ConvS(Jitu_K + OrgRc.Jitu0));
        }
      }
      // Applies when the vendor section's Sime is between 1 and 31 and its LASTSIMEDATE is on or
      // after FDate. New and minus entries are always pooled; modifies are pooled only when
      // HenkouAriChkForSiharai finds a change between OrgRc and NewRc.
      if(Actions.UAct_SectData.Sime > 0 && Actions.UAct_SectData.Sime <= 31 && string.Compare(Database.GetStr("select LASTSIMEDATE from " + AppStartup.SectTbl + " where BUMO=" +Database.QuoteValue(Data.Vendor)), Data.FDate) >= 0){
        string SimeMsg = "";
        if(TextExtensions.In(DMode, new object[] {TDMode.New, TDMode.MinusJitu}) || (DMode == TDMode.Modi && Actions.HenkouAriChkForSiharai(OrgRc, NewRc))){
          switch(DMode){
            case TDMode.New:
              SimeMsg = MessageTranslator.TransMsg(44137);
              break;
            case TDMode.Modi:
              SimeMsg = MessageTranslator.TransMsg(44138);
              break;
            case TDMode.MinusJitu:
              SimeMsg = MessageTranslator.TransMsg(44139);
              break;
          }
          AppStartup.Err.Pool(SimeMsg);
        }
      }
      // Called last, after every Pool call, before the method reports success.
      SharedState.ErrF.Return();
      return true;
    }
  }
}
