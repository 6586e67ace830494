/*
 * Creates LnkA link records that tie a receipt actual row (RActTable) to rows of the S or P actual
 * tables. Each link's Jitu0 is added to the source row's KARIUVOL, and the remainder queries here
 * only pick rows where JITU0 exceeds TUVOL+KARIUVOL, so a linked amount shrinks what later queries
 * can see. MakeLnkAFromIPOrder links one source row named by order, branch and portion, and can
 * then pass the links to MentHikiateFromLnkA. SetiPorderToLnkA walks every source row with a
 * positive remainder for the item code and HOKAN. It spends two running budgets, taken from
 * UnitPrice and OriginalUnitPrice, either in query order or limited by per-SEIBAN quantities.
 */
using OrderEntry;
using AlneNix;
using System.Windows.Forms;
using System.Data.OracleClient;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
namespace OrderEntry
{
	public partial class ReceiptEntryForm: DataEntryForm
	{
    /// <summary>
    /// Links rd to the single S or P actual row matching iporder/ieda/ibun and rd.Code, inserts one
    /// LnkA record, charges its Jitu0 to that row, and optionally runs MentHikiateFromLnkA over all
    /// links of rd's order, slip and portion.
    /// </summary>
    public void MakeLnkAFromIPOrder(RActTable rd,string iporder,int ieda,int ibun,string fromps,  TDMode dMode,bool DoHikiate )
   {
    DataRowEditor uHMn=new DataRowEditor();
    LnkATable jLnkA=new LnkATable();
    string acttbl=AppStartup.SActTbl;
    string wheresam="";
    // A null fromps falls back to "S", so the S table and its KBAN=0 filter are used.
    if(TextExtensions.isNull(fromps)){
		fromps="S";
    }
    if(fromps=="P")
	 acttbl=AppStartup.PActTbl;
    if(fromps=="S") wheresam=" and KBAN=0";
    // The WHERE clause is built by string concatenation, with only the code passed through
    // MojiIns.
    if(uHMn.GetSQL("select * from " +acttbl + " where " + SqlHelper.MakePOrderEBStr(iporder,ieda,ibun,"") + " and CODE=" + SqlHelper.MojiIns(rd.Code)+ wheresam, false)){
      // The remainder is OriginalUnitPrice minus TotalVolume minus KariUVol, e.g. 10-3-2 = 5; if
      // rd asks for 7 the message is only pooled, and the link is still written below.
      if(rd.OriginalUnitPrice>uHMn.OriginalUnitPrice-uHMn.TotalVolume-uHMn.KariUVol){
      	AppStartup.Err.Pool(MessageTranslator.TransMsg(8510) + "\r\n"+SqlHelper.MakeCodePOrderEBMsg(rd.Code,iporder,ieda,ibun)+"  "+ MessageTranslator.TransMsg(11569)+(uHMn.OriginalUnitPrice-uHMn.TotalVolume-uHMn.KariUVol).ToString()+"\r\n" +MessageTranslator.TransMsg(8512));

      }
      ActLinkRecord wrec;
      wrec=new ActLinkRecord();
      wrec.SOrder=rd.SOrder;
      wrec.SEda=rd.SlipNumber;
      wrec.Bun=rd.Portion;
      wrec.IPOrder=iporder;
      wrec.IEda=ieda;
      wrec.IBun=ibun;
      // Jitu is UiMessages.Small of rd.UnitPrice and that remainder, while Jitu0 below compares
      // against the source row's full OriginalUnitPrice, not its remainder.
      wrec.Jitu = UiMessages.Small(rd.UnitPrice,uHMn.OriginalUnitPrice-uHMn.TotalVolume-uHMn.KariUVol);
      wrec.Jitu0 = UiMessages.Small(rd.OriginalUnitPrice,uHMn.OriginalUnitPrice);
      wrec.FromPS=fromps;
      wrec.LotName=uHMn.LotName;
      wrec.Hokan=uHMn.Hokan;
      // The new RAID comes from CommonLib.GetMaxID on the LnkA table just before the insert.
      wrec.RAID=CommonLib.GetMaxID(AppStartup.LnkATbl);
      jLnkA.Insert(wrec);
      // Must follow the insert so the source row's KARIUVOL grows by the Jitu0 that was just
      // linked.
      UpdateActualQuantity( rd,wrec);
    }else{
      // No matching source row: Err.Exit is called with the code, order, branch, portion and
      // fromps in the message, and no link is written.
      AppStartup.Err.Exit(MessageTranslator.TransMsg(8505) + "\r\n"+MessageTranslator.TransMsg(1612)+ rd.Code + "  "+ MessageTranslator.TransMsg(352)+iporder + "  "+ MessageTranslator.TransMsg(56)+ieda.ToString() + "  "+MessageTranslator.TransMsg(8773)+ibun.ToString() + "  "+MessageTranslator.TransMsg(16862)+fromps+"");
    }
    if(DoHikiate){
       	// Reloads every LnkA row for rd's order, slip and portion, including ones made earlier,
       	// before handing them to MentHikiateFromLnkA.
       	if(jLnkA.GetSQL("select * from "+(AppStartup.LnkATbl) +" where "+SqlHelper.MakeSOrderEBStr(rd.SOrder,rd.SlipNumber,rd.Portion,""), false)){
          MentHikiateFromLnkA(rd,jLnkA,dMode);
   		 }

    }
  }
  /// <summary>
  /// Adds rr.Jitu0 to KARIUVOL of the source row named by the link; S rows are matched with a 0 in
  /// the extra key slot, P rows also by RAct.Code, and any other FromPS updates nothing.
  /// </summary>
  void UpdateActualQuantity(RActTable RAct,ActLinkRecord rr){
   if(rr.FromPS=="S"){
    SqlHelper.ExeSQL("update "+AppStartup.SActTbl +" set KARIUVOL=KARIUVOL+"+SqlHelper.KakkoF(rr.Jitu0) + SqlHelper.SetInputDate(false)+" where "+SqlHelper.MakePOrderEKBStr(rr.IPOrder,rr.IEda,0,rr.IBun,""));
    return;
    }if(rr.FromPS=="P"){
     SqlHelper.ExeSQL("update "+AppStartup.PActTbl +" set KARIUVOL=KARIUVOL+"+SqlHelper.KakkoF(rr.Jitu0) + SqlHelper.SetInputDate(false)+" where "+SqlHelper.MakePOrderECodeBStr(rr.IPOrder,rr.IEda,RAct.Code,rr.IBun,""));
    }
  }
  
  /// <summary>
  /// Spreads RActData over the open S and P actual rows for its code and HOKAN, writing one LnkA
  /// record per row used; dREID, when above zero, copies that RHik row into each new link and is
  /// stored as its REID.
  /// </summary>
  public void SetiPorderToLnkA(RActTable RActData,int dREID=0)
  {
   string aktype=GetAKTYpe(RActData.AccountClass).ToString();
   // lnkA0_max0 is the running budget for Jitu and lnkA0_max the running budget for Jitu0; each
   // link subtracts from them.
   decimal lnkA0_max0=RActData.UnitPrice;
   decimal lnkA0_max=RActData.OriginalUnitPrice;
   LnkATable jLnkA=new LnkATable();
   RHikTable jRHik=new RHikTable();
   // Only account classes S, V and R are linked; any other class returns without writing.
   if(TextExtensions.In(RActData.AccountClass,"S","V","R")){
    string mainmmbusql="";
    string wtable="";
    string wcol ="";
    string wcol0="";
    string wcol0dt="";
    string oordstr="";
    // The helper returns the leading SQL and, through out parameters, the extra table, columns,
    // P-side filter and ORDER BY that the union below splices in.
    mainmmbusql=SqlHelper.MakeWithKuRirePActHikiateOrderBySActFDate(out wtable,out wcol,out wcol0,out wcol0dt,out oordstr,RActData.Code);
    // Both branches expose ZAN as JITU0-(TUVOL+KARIUVOL) and only keep rows where it is positive;
    // S rows get an empty IPORDER and IEDA 0.
    mainmmbusql+=SqlHelper.MakeUnionSQLStr("union all",new string[]{"(select 'S' as FROMPS,a.PORDER,a.PEDA,a.BUN,(a.JITU0)-(a.TUVOL+a.KARIUVOL) as ZAN,a.FDATE,a.FTIME,a.GDATE,a.LOTNAME,"+SqlHelper.MojiIns_Cast("")+" as IPORDER,0 as IEDA\r\n" +wcol+" from "+AppStartup.SActTbl+" a \r\n Where (a.JITU0)>(a.TUVOL+a.KARIUVOL) and a.KBAN=0  and (a.AKUBU=N'I' or a.AKUBU=N'J' or a.AKUBU=N'K' or a.AKUBU=N'L' or a.AKUBU=N'T' or a.AKUBU=N'Z' or a.AKUBU=N'Q')\r\n and  a.CODE=" + SqlHelper.MojiIns(RActData.Code)+ " and  (a.DORIREKIKO<>0 or a.DOSEIBAN in(1,2,4) ) and a. HOKAN=" + SqlHelper.MojiIns(RActData.Hokan)+")","(select 'P' as FROMPS,a.PORDER,a.PEDA,a.BUN, (a.JITU0)-(a.TUVOL+a.KARIUVOL) as ZAN,a.FDATE,a.FTIME,a.GDATE,a.LOTNAME,a.IPORDER,a.IEDA\r\n" +wcol0+"from "+wtable+AppStartup.PActTbl+" a \r\n where (a.JITU0)>(a.TUVOL+a.KARIUVOL) and  a.CODE=" + SqlHelper.MojiIns(RActData.Code)+ " and  (a.DORIREKIKO<>0 or a.DOSEIBAN in(1,2,4) )\r\n and a. HOKAN=" + SqlHelper.MojiIns(RActData.Hokan)+"\r\n"+wcol0dt+")"},oordstr);
    int doseiban=Records.ItemRc.DoSeiban;
    if(TextExtensions.In(RActData.AccountClass,"S","V")){
      // For S and V the DOSEIBAN flag is read from the receipt header and overrides the item's own
      // setting.
      doseiban=SqlHelper.GetInt("select DOSEIBAN from "+AppStartup.ReceTbl+" where "+SqlHelper.MakeSOrderEStr(RActData.SOrder,RActData.SlipNumber,""));
    }
    // The history-driven path runs only when no SEIBAN mode applies and the item's DoRirekiKo is
    // nonzero.
    if(doseiban==0 && Records.ItemRc.DoRirekiKo!=0){
      DataRowEditor jPOrders=new DataRowEditor();
      bool found=jPOrders.GetSQL(mainmmbusql, false);
      // The loop also runs when no source row was found but the Jitu0 budget is already zero or
      // negative.
      if(found|| ((Records.ItemRc.DoRirekiKo!=0) && (lnkA0_max<=0))){
       do {
        // Stops early once the relevant budget is used up; CheckRece below takes Records.ItemRc by
        // ref, so DoRirekiKo is read anew on each pass.
        if(lnkA0_max<=0 && Records.ItemRc.DoRirekiKo==0
            ||((lnkA0_max0<=0) &&TextExtensions.In(Records.ItemRc.DoRirekiKo,1,2))  ) break;
        // Starts an empty LnkA row each pass, so the RHik copy and the Put below fill a fresh
        // record.
        jLnkA.GetNoData();         
        jLnkA.AddRow(true);
        if(dREID>0){
      	 if(jRHik.GetSQL("select * from "+AppStartup.RHikTbl+" where REID="+dREID.ToString(), false)){
          SqlHelper.CopyDt2Dt(jRHik,jLnkA,null,false,null, true,true);
      	 }
        }
        ActLinkRecord wrec;
        wrec=new ActLinkRecord();
        wrec.SOrder=RActData.SOrder;
        wrec.SEda=RActData.SlipNumber;
        wrec.Bun=RActData.Portion;
        wrec.IPOrder=jPOrders.POrder;
        wrec.IEda=jPOrders.ProcessBranch;
        wrec.IBun=jPOrders.Portion;
        wrec.FromPS=jPOrders.fromPS;
        wrec.LotName=jPOrders.LotName;
        wrec.Hokan=RActData.Hokan;
        // If the Jitu0 budget covers this row's whole Balance, the row is linked in full;
        // otherwise the remaining budget becomes Jitu0.
        if(found &&(lnkA0_max>=jPOrders.Balance)){
         if(jRHik.ExistRecord){
           // RHik's KeyVolume minus ActualQuantity caps Jitu.
           if(RActData.UnitPrice<RActData.OriginalUnitPrice && lnkA0_max==jPOrders.Balance && lnkA0_max0<lnkA0_max) {
           wrec.Jitu=UiMessages.Small(UiMessages.Small(RActData.UnitPrice,jRHik.KeyVolume - jRHik.ActualQuantity),lnkA0_max0);
           } else {
            wrec.Jitu=UiMessages.Small(UiMessages.Small(RActData.UnitPrice,jRHik.KeyVolume - jRHik.ActualQuantity),jPOrders.Balance);

           }
         }else{
           wrec.Jitu=jPOrders.Balance;
         }
         wrec.Jitu0=jPOrders.Balance;
        }else{
         if(jRHik.ExistRecord){
            wrec.Jitu=UiMessages.Small(UiMessages.Small(RActData.UnitPrice,jRHik.KeyVolume - jRHik.ActualQuantity),lnkA0_max0);
            if(found&&TextExtensions.In(Records.ItemRc.DoRirekiKo,1,2) && wrec.Jitu>jPOrders.Balance){wrec.Jitu=jPOrders.Balance;}
         }else{
            wrec.Jitu=lnkA0_max0;
         }
          // Example: OriginalUnitPrice 10 with balances 4 then 8 gives Jitu0 4 (budget 6 left),
          // then Jitu0 6, since 6 is below 8.
          wrec.Jitu0=lnkA0_max;
        }
        // Jitu is what reduces the Jitu budget only when Jitu0 is not positive and DoRirekiKo is 1
        // or 2.
        if(wrec.Jitu0<=0 && wrec.Jitu>0 && TextExtensions.In(Records.ItemRc.DoRirekiKo,1,2) ){lnkA0_max0=UiMessages.Large(lnkA0_max0-wrec.Jitu,0);
            }else{lnkA0_max0=UiMessages.Large(lnkA0_max0-wrec.Jitu0,0);
            }
        lnkA0_max-=wrec.Jitu0;
       
        // When the Jitu0 budget lands exactly on zero and prices are equal, any Jitu budget left
        // is folded into this last link.
        if(lnkA0_max==0 && lnkA0_max0>0 && RActData.UnitPrice==RActData.OriginalUnitPrice) {
         	wrec.Jitu+=lnkA0_max0;
         	lnkA0_max0=0;
        }
         string aStr="";
        // Any change CheckRece makes to APrice is undone before CheckRAct runs.
        decimal m_zei=RActData.APrice;
        itemResolver.CheckRece(false,RActData,SelectedDMode,"JITU0",ref CurrentId,ref aStr, ref Records.ItemRc, ref Records.SectRc,ref Records.CustRc,ref Records.NoubaRc,ref Records.CurrRc,true,new TReceRc(),false,false,new TRActRc ());
        RActData.APrice=m_zei;
        itemResolver.CheckRAct(RActData,(ReceiptTableAccess)this.MainData,thisTaxRate,Records.ItemRc,Records.CustRc,"");
        
        wrec.RAID=CommonLib.GetMaxID(AppStartup.LnkATbl);
        wrec.REID=dREID;
        jLnkA.Put(wrec);
        // The record is posted before UpdateActualQuantity, so the link exists before KARIUVOL is
        // raised.
        jLnkA.Post(true, false,true);
        UpdateActualQuantity( RActData,wrec);

       } while (jPOrders.Next());
      }
     }
     // Runs after the history path rather than instead of it, whenever doseiban is in
     // fbs_SeibanSet.
     if(TextExtensions.In(doseiban,AppGlobals.fbs_SeibanSet)){
       DataRowEditor jSs=new DataRowEditor();
       // mZanPs tracks quantity per SEIBAN+BEDA across all source rows; mZanPs0 holds the amount
       // allowed per POrder+branch+fromPS key.
       SortedList<string,decimal> mZanPs=new SortedList<string, decimal>();
       SortedList<string,decimal> mZanPs0=new SortedList<string, decimal>();//seiban 0
       decimal spsvol=0;
       DataRowEditor jPO=new DataRowEditor();
       string posqtystr="(s.TUVOL + s.KARIUVOL)";
       if(jPO.GetSQL(mainmmbusql, false)){
        int posted=0;
        do{
        // Only a negative Jitu0 budget stops the walk; zero continues so later rows can still be
        // posted.
        if(lnkA0_max<0) break;

         if(mZanPs0.ContainsKey(jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS)){
          mZanPs0[jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS]+=0;
         }else{
          // First sight of a key: loads the LnkP/LnkS SEIBAN rows for this order and slip, by
          // POrder, then by iPOrder; if neither matches, continue skips the row with its key left
          // at 0.
          mZanPs0.Add(jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS,0);
          DataRowEditor jPOSs=new DataRowEditor();
          if(!jPOSs.GetSQL("select p.PORDER,p.PEDA,p.HVOL,s.SEIBAN,s.BEDA, s.HVOL as SHVOL from "+AppStartup.LnkPTbl+" p,"+AppStartup.LnkSTbl+" s where "+SqlHelper.MakeSOrderEStr(RActData.SOrder,RActData.SlipNumber,"")+" and "+SqlHelper.MakePOrderEStr(jPO.POrder,jPO.ProcessBranch,"")+" and p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA order by s.SEIBAN,s.BEDA ",false)){
           if(!jPOSs.GetSQL("select p.PORDER,p.PEDA,p.HVOL,s.SEIBAN,s.BEDA, s.HVOL as SHVOL from "+AppStartup.LnkPTbl+" p,"+AppStartup.LnkSTbl+" s where "+SqlHelper.MakeSOrderEStr(RActData.SOrder,RActData.SlipNumber,"")+" and "+SqlHelper.MakePOrderEStr(jPO.iPOrder,jPO.iEda,"")+" and p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA order by s.SEIBAN,s.BEDA ",false)) continue;
          }
          // spsvol totals the open S and P remainders tied to this purchase order, bounding what
          // the SEIBAN rows can hand out.
          spsvol=SqlHelper.GetDcm(" select SUM((s.JITU0)-(s.TUVOL+s.KARIUVOL)) from "+AppStartup.SActTbl+" s  Where (s.JITU0)>(s.TUVOL+s.KARIUVOL) and s.KBAN=0  and (s.AKUBU=N'I' or s.AKUBU=N'J' or s.AKUBU=N'K' or s.AKUBU=N'L' or s.AKUBU=N'T' or s.AKUBU=N'Z' or s.AKUBU=N'Q') and  s.CODE=" + SqlHelper.MojiIns(RActData.Code)+ " and  (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) ) and s. HOKAN=" + SqlHelper.MojiIns(RActData.Hokan)+ " and "+SqlHelper.MakePOrderEStr(jPOSs.POrder ,jPOSs.ProcessBranch,"s"));
          spsvol+=SqlHelper.GetDcm(" select SUM((s.JITU0)-(s.TUVOL + s.KARIUVOL)) from "+AppStartup.PActTbl+" s   where (s.JITU0)>"+posqtystr+" and  s.CODE=" + SqlHelper.MojiIns(RActData.Code)+ " and  (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) ) and s. HOKAN=" + SqlHelper.MojiIns(RActData.Hokan)+ " and ("+SqlHelper.MakePOrderEStr(jPOSs.POrder ,jPOSs.ProcessBranch,"s") +" or "+SqlHelper.MakePOrderEStr(jPO.POrder ,jPO.ProcessBranch,"") +")");
          // Amount already linked to this purchase order for receipt rows of the same account
          // class.
          decimal tyotatsusu=SqlHelper.GetDcm(" select SUM(l.JITU0) from "+AppStartup.LnkATbl+" l left join "+AppStartup.RActTbl+" r on l.SORDER=r.SORDER and l.SEDA=r.SEDA and l.BUN=r.BUN  where "+SqlHelper.MakeSOrderEStr(RActData.SOrder,RActData.SlipNumber,"l.")+" and "+SqlHelper.MakeIPOrderEStr(jPOSs.POrder,jPOSs.ProcessBranch,"l.")+" and r.AKUBU= "+SqlHelper.MojiIns(RActData.AccountClass) );
          decimal pzan=0;
          do{
           // Per SEIBAN row, pzan is the lesser HVOL less what is already linked, capped by spsvol
           // and not below zero.
           pzan=UiMessages.Large(UiMessages.Small(UiMessages.Small(jPOSs.HVolume,jPOSs.GetDcm ("SHVOL"))-tyotatsusu,spsvol),0);
           if(!mZanPs.ContainsKey(jPOSs.Seiban+jPOSs.BEda.ToString())){
            // A SEIBAN seen earlier caps pzan by what is left in mZanPs and lowers that entry.
            mZanPs.Add(jPOSs.Seiban+jPOSs.BEda.ToString(),jPOSs.GetDcm ("SHVOL")-pzan);
           }else{
            pzan= UiMessages.Small(pzan,mZanPs[jPOSs.Seiban+jPOSs.BEda.ToString()]);
            mZanPs[jPOSs.Seiban+jPOSs.BEda.ToString()]-=pzan;
           }
           // Consumes already-linked quantity SEIBAN by SEIBAN, so later rows only lose what
           // earlier rows could not absorb.
           tyotatsusu=UiMessages.Large(tyotatsusu-UiMessages.Small(jPOSs.HVolume,jPOSs.GetDcm ("SHVOL")),0);
           spsvol=spsvol-pzan;
           mZanPs0[jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS]+=pzan;
          }while(jPOSs.Next());
         }
         
        jLnkA.GetNoData();
        jLnkA.AddRow(true);
        if(dREID>0){
      	 if(jRHik.GetSQL("select * from "+AppStartup.RHikTbl+" where REID="+dREID.ToString(), false)){
          SqlHelper.CopyDt2Dt(jRHik,jLnkA,null,false,null, true,true);
      	 }
        }
        ActLinkRecord wrec;
        wrec=new ActLinkRecord();
        wrec.SOrder=RActData.SOrder;
        wrec.SEda=RActData.SlipNumber;
        wrec.IPOrder=jPO.POrder;
        wrec.IEda=jPO.ProcessBranch;
        wrec.IBun=jPO.Portion;
        wrec.FromPS=jPO.fromPS;
        wrec.LotName=jPO.LotName;
        wrec.Hokan=RActData.Hokan;
        // Both amounts are limited by the row's Balance, the key's allowed amount and the matching
        // running budget.
        wrec.Jitu0 = UiMessages.Small  (UiMessages.Small(jPO.Balance,mZanPs0[jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS]),lnkA0_max);
        wrec.Jitu = UiMessages.Small(UiMessages.Small(jPO.Balance,mZanPs0[jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS]),lnkA0_max0);
        // The first link is always written, even at zero; after that, all-zero links are skipped.
        if(posted<=0
          ||((wrec.Jitu!=(decimal)0)||(wrec.Jitu0!=(decimal)0))){
        mZanPs0[jPO.POrder+jPO.ProcessBranch.ToString() +jPO.fromPS]-=wrec.Jitu0;
        lnkA0_max-=wrec.Jitu0;
        lnkA0_max0=UiMessages.Large(lnkA0_max0-wrec.Jitu,0);
        wrec.Bun=RActData.Portion;
        // Leftover Jitu budget is folded in whenever Jitu0 reaches zero, with no price equality
        // check here.
        if(lnkA0_max==0 && lnkA0_max0>0) {
         	wrec.Jitu+=lnkA0_max0;
         	lnkA0_max0=0;
        }
        string aStr="";
        itemResolver.CheckRece(false,RActData,SelectedDMode,"JITU0",ref CurrentId,ref aStr,ref Records.ItemRc, ref Records.SectRc,ref Records.CustRc,ref Records.NoubaRc,ref Records.CurrRc,true,new TReceRc(),false,false,new TRActRc ());

        itemResolver.CheckRAct(RActData,(ReceiptTableAccess)this.MainData,thisTaxRate,Records.ItemRc,Records.CustRc,"");
        wrec.RAID=CommonLib.GetMaxID(AppStartup.LnkATbl);
        wrec.REID=dREID;


        jLnkA.Put(wrec);
        jLnkA.Post(true, false,true);
        // Counts written links so only the first may be zero.
        posted++;
        UpdateActualQuantity( RActData,wrec);
      }
       } while (jPO.Next());
       }
      }
    }
  }
 }
}
