/*
 * Splits a requested quantity for one HAct record across candidate stock rows. For each piece it
 * adds the taken amount to the KARIUVOL column of the SAct or PAct row it draws from, and writes
 * the piece to the HAct table. Hikiate first decides whether to act at all. For linked
 * parent/child slips it then tries the matching PAct row directly. Otherwise it walks a union of
 * SAct and PAct rows, narrowed to dHokan first and widened on a second pass. Afterwards it
 * reconciles JITU rounding drift and, for some MINASIKUBU values, recomputes shortage fields per
 * HOKAN through SetShortageStock.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.IO.IsolatedStorage;
using System.ServiceModel;
using Microsoft.SqlServer.Server;

namespace AlneNix{
public partial class StockAllocator {
/// <summary>
/// Returns false only at the pick-source check below. Otherwise it returns true unless a written or
/// returned record ends without an iPOrder. HActrc is mutated and, in MakeMode, carries the last
/// unwritten piece back to the caller. HikiateJituZan and HikiateJitu0Zan are running totals that
/// shrink by every piece taken here.
/// </summary>
public bool Hikiate(ref THActRc HActrc, string dHokan, bool MakeMode, bool dSlipMode, 
                    int dOyak, string dOyaFDate, int dOyaPickKu, ref decimal HikiateJituZan,
                    ref decimal HikiateJitu0Zan, int HikiSameCodeRcCountZan,
                    int dDoFukusuu = 0 ){
	bool Result;
	decimal HikiJitu;
	decimal HikiJitu0;
	decimal RemainingJitu;
	decimal RemainingHikiJitu;
	bool DoInsert;
	ActTable2 VListsql;
	ActTable wkHActData;
	StockEntity wkAct_ZaikData;
	HikiTable wkHikiateData;
	decimal hAmountTotal;
	decimal hRemainingReq;
	string SQLStr;
	int hDoSeiban;
	string hBackupPIO = "";
	int hBackupEda = 0;
	string hBackupFromPS = "";
	int hHikiateBan = 0;
	decimal hFlashHikiate = 0;
	string hPickKind9 = "";
	string wkStr;
	string wkAndYogai="";
	string wkPickKind;
	int iPickKu;
	
	Result = true;
	// PICKKU of the Hiki row is only looked up when the parent pick kind is in PickOyaSet;
	// otherwise zero is used, which keeps the later PickKoByPoSet tests false unless zero is in
	// that set.
	if(TextExtensions.In(dOyaPickKu,AppGlobals.PickOyaSet)){
		iPickKu = Sql.GetInt("Select PICKKU from "+AppStartup.HikiTbl+" where HID="+Util.ConvS(HActrc.HID,false));
	}
	else{ 
		iPickKu = (0);
	}
	// Nothing is allocated unless slip mode is on, Rireki or Seiban is enabled, and Jitu0 is not
	// within Gosa of zero. The inner test lets a keshikomi-style child record through anyway when
	// it still has a quantity and its pick kind is in PickKoByPoSet.
	if(dSlipMode==false || (AppStartup.Opt.Rireki==false&&AppStartup.Opt.Seiban==false) || 
	    (Math.Abs(HActrc.Jitu0) < Settings.Gosa)){
		if(!(AppStartup.Opt.Rireki==true && Settings.RirekiHikiateByKeshikomi==true 
              && HActrc.DoRirekiKo==1 && HActrc.DoSeiban==0
              && ((Math.Abs(HActrc.Jitu) >= Settings.Gosa
                || Math.Abs(HActrc.Jitu0) >= Settings.Gosa)
              && TextExtensions.In(iPickKu,AppGlobals.PickKoByPoSet)) )){
			return Result;
		}
	}
	
	// A child line of a parent pick first looks for its own PAct row (same HID, order, branch and
	// code) that still has JITU0 above TUVOL.
	if(TextExtensions.In(dOyaPickKu,AppGlobals.PickOyaSet) 
            && TextExtensions.In(iPickKu,AppGlobals.PickKoByPoSet)){
		PActBusiness wP_ActData = new PActBusiness();
		PActBusiness bgg =  wP_ActData;
		if(bgg.GetSQL("Select JITU0,TUVOL,KARIUVOL,BUN,HOKAN from "+AppStartup.PActTbl
		       +" where "+Sql.MakeHIDPOrderECodeStr(HActrc.HID,HActrc.POrder
		             ,HActrc.PEda,HActrc.Code,"")+" and (JITU0-TUVOL>0)"
                     +" and FROMHR="+Sql.QuoteValue("H")
                       ,false,null))
		{
			// The record is linked to that PAct row. The backup fields below rely on these values
			// if the code falls through to normal allocation.
			HActrc.iPOrder = HActrc.POrder;
			HActrc.iEda = HActrc.PEda;
			HActrc.iBun = wP_ActData.Portion;
			HActrc.fromPS = "P";
			HActrc.Hokan = wP_ActData.Hokan;
			
			decimal iMyKariUVol = Sql.GetMyKariUVolOfNow(HActrc.HID,HActrc.POrder,HActrc.PEda,HActrc.Code);
			
			// The stricter branch applies when the parent slip is flagged DORIREKIOYA=1.
			if(HActrc.DoRirekiKo==1
			    && 1==Sql.GetInt("Select DORIREKIOYA from "+AppStartup.SlipTbl
				     +" where PORDER="+Sql.QuoteValue(HActrc.POrder)
				     +" and PEDA="+HActrc.PEda.ToString())){ 
				// 係関係取引
				decimal HikiJitu0Old = HActrc.Jitu0;
				if(iMyKariUVol < HActrc.Jitu0){
					// Tops the current KARIUVOL up toward Jitu0, limited by what GetHikiZan
					// reports as left on the row. Jitu0 becomes what is already held plus the
					// top-up, and only a positive top-up is written back to PActTbl.
					decimal TsumuF = Util.Large(0,Util.Small(
						   HActrc.Jitu0-iMyKariUVol,Sql.GetHikiZan(wP_ActData)));
					HActrc.Jitu0 = iMyKariUVol + TsumuF;
					if(TsumuF > 0){
						Sql.ExeSQL("update "+AppStartup.PActTbl+" set KARIUVOL=KARIUVOL+"
		                  +Sql.ParenthesizeNumber(TsumuF)+Sql.SetInputDate(false)
		                  +" where "+Sql.MakePOrderECodeBStr(
		                         HActrc.POrder,HActrc.PEda,HActrc.Code
		                         ,wP_ActData.Portion,"")
		                  +" and FROMHR="+Sql.QuoteValue("H"));
					}
					
					bool ToNormalHikiate = false;
					// If the record could not be fully covered, it may go on to normal allocation.
					// Jitu0 is restored to the original request and the PAct link is cleared. The
					// partial amount already held is remembered in the hBackup fields, so the loop
					// below can recognise that same row and not count it twice.
					if(HikiJitu0Old > HActrc.Jitu0){
						if(Settings.RirekiHikiateByKeshikomi==false 
							|| TextExtensions.In(HActrc.DoSeiban,AppGlobals.fbs_SeibanSet)
							|| HikiSameCodeRcCountZan<=0){
								// 残きく場合は通常引当へ行く
							if(HActrc.Jitu0 > 0){
								hBackupPIO = HActrc.iPOrder;
								hBackupEda = HActrc.iEda;
								hHikiateBan = HActrc.iBun;
								hBackupFromPS = HActrc.fromPS;
								hFlashHikiate = HActrc.Jitu0;
							}
							HActrc.Jitu0 = HikiJitu0Old;
							HActrc.iPOrder = "";
							HActrc.iEda = 0;
							HActrc.iBun = 0;
							HActrc.fromPS = "";
							HActrc.Hokan = "";
							ToNormalHikiate = true;
						}
					}
					
					// Fully covered, or partial coverage that must not fall through: the totals
					// are reduced and the method ends here.
					if(!ToNormalHikiate){
						HikiateJituZan = HikiateJituZan - HActrc.Jitu;
						HikiateJitu0Zan = HikiateJitu0Zan - HActrc.Jitu0;
						return Result;
					}
				}
				else{ // 指定登録分が全部使用済み
					HikiateJituZan = HikiateJituZan - HActrc.Jitu;
					HikiateJitu0Zan = HikiateJitu0Zan - HActrc.Jitu0;
					return Result;
				}
			}
			else{
				// Same top-up as above without the fall-through option; the method always returns
				// after it.
				if(iMyKariUVol < HActrc.Jitu0){
					decimal TsumuF = Util.Large(0,Util.Small(
					        HActrc.Jitu0-iMyKariUVol,Sql.GetHikiZan(wP_ActData)));
					HActrc.Jitu0 = iMyKariUVol + TsumuF;
					if(TsumuF>0){
						Sql.ExeSQL("update "+AppStartup.PActTbl+" set KARIUVOL=KARIUVOL+"
		                  +Sql.ParenthesizeNumber(TsumuF)+Sql.SetInputDate(false)
		                  +" where "+Sql.MakePOrderECodeBStr(
		                      HActrc.POrder,HActrc.PEda,HActrc.Code
		                      ,wP_ActData.Portion,"")
		                  +" and FROMHR="+Sql.QuoteValue("H"));
					}
				}
				
				return Result;
			}
		}
		else if(0>=Sql.GetInt("select count(p.CODE) from "+AppStartup.PActTbl+" p,"+AppStartup.SlipTbl
		+" s where p.CODE="+Sql.QuoteValue(HActrc.Code)
		+" and p.HOKAN="+Sql.QuoteValue(dHokan)
		+" and p.JITU0>(p.TUVOL+p.KARIUVOL) and p.DORIREKIKO=1"
		+" and s.PORDER="+Sql.QuoteValue(HActrc.POrder)
		+" and s.PEDA="+HActrc.PEda.ToString()
		+" and s.DORIREKIOYA=1"
		+" and p.FROMHR="+Sql.QuoteValue("H"))
		&& 0>=Sql.GetInt("select count(s.CODE) from "+AppStartup.SActTbl+" a,"+AppStartup.SlipTbl
		+" s where a.CODE="+Sql.QuoteValue(HActrc.Code)
		+" and a.HOKAN="+Sql.QuoteValue(dHokan)
		+" and a.JITU0>(a.TUVOL+a.KARIUVOL) and a.DORIREKIKO=1"
		+" and s.PORDER="+Sql.QuoteValue(HActrc.POrder)
		+" and s.PEDA="+HActrc.PEda.ToString()
		+" and s.DORIREKIOYA=1")){
			// Reached when no other DORIREKIKO row under a DORIREKIOYA parent slip has free
			// quantity. It totals what is still free on SAct rows of the linked iPOrder/iEda in
			// this HOKAN.
			decimal SyukaMokuZan = Sql.GetDcm("Select Sum(JITU0-TUVOL-KARIUVOL) from "+AppStartup.SActTbl
			                      +" where "+Sql.MakePOrderEKStr(
			                            HActrc.iPOrder,HActrc.iEda,0,"")
			                      +" and HOKAN="+Sql.QuoteValue(dHokan)
			                      +" and AKUBU in("+AppGlobals.SeibanHikiateKubu+")"
			                      +" and JITU0>0");
			// When Jitu0 exceeds that free total, allocation proceeds only if this HOKAN is the
			// pick source computed by GetPickMoto for the Hiki row; otherwise the method returns
			// false.
			if(!(HActrc.Jitu0<=SyukaMokuZan)){
				bool IsPickMoto = false;
 				if(TextExtensions.NotIn(HActrc.DoSeiban,AppGlobals.temp_fbs_SeibanSet)){
					HikiTable wkHikiateData1 = new HikiTable();
					HikiTable beg =  wkHikiateData1;
					if(beg.GetSQL("Select CODE,BUMO,HOKAN,DOFUKUSUU,HAND from "
			               +AppStartup.HikiTbl+" where HID="+Util.ConvS(HActrc.HID,false)
			               ,false,null))
					{
						string pickMoto=Sql.GetStr("Select HOKAN from "+AppStartup.ItemTbl
						+" where CODE="+Sql.QuoteValue(wkHikiateData1.Code)
	                            +" and BUMO="+Sql.QuoteValue(wkHikiateData1.Bumo));
	                    string compMoto=Sql.GetStr("Select BUMO from "+AppStartup.SlipTbl
	                        +" where "+Sql.MakePOrderEKStr(HActrc.POrder,HActrc.PEda,0,""));
	                        
						if(Sql.GetPickMoto(wkHikiateData1.Code,wkHikiateData1.Bumo,
						     pickMoto,compMoto,wkHikiateData1.DoMultiplicity,wkHikiateData1.Hand) 
							   == wkHikiateData1.Hokan){
							IsPickMoto = true;
						}
					}
				}
				if(!IsPickMoto){
					return false;
				}
			}
		}
	}

	VListsql = new ActTable2();
	wkAct_ZaikData = new StockEntity();
	wkHikiateData = new HikiTable();
	try{
		hAmountTotal = 0;
		HikiJitu = HActrc.Jitu;
		HikiJitu0 = HActrc.Jitu0;
		RemainingJitu = HActrc.Jitu0;
		RemainingHikiJitu = HActrc.Jitu;
		// Without MakeMode the first piece overwrites the existing HAct record through Put, and
		// later pieces are inserted as new records.
		DoInsert = !MakeMode;
		
		// First-pass filter on the requested HOKAN; cleared to widen the search on a second pass.
		if(TextExtensions.isNotNull(dHokan)){
			wkStr = " and HOKAN="+Sql.QuoteValue(dHokan);
		}
		else
			wkStr = ("");
		hDoSeiban = Sql.GetInt("Select DOSEIBAN from "+AppStartup.HikiTbl
		                    +" where HID="+HActrc.HID.ToString());
		// Keeps only candidate rows whose GDATE is on or after the parent date, or is null.
		if(TextExtensions.isNotNull(dOyaFDate)){
			wkPickKind = " and ((GDATE>=" + Sql.QuoteValue(dOyaFDate)+")or"
		              + Sql.IsNull("GDATE",false) + ")";
		}
		else{ 
			wkPickKind = ("");
		}
		string wkAndPOrder = "";		
		string wkAndCOrder = "";
		// Seiban-type records draw only from the row already linked in iPOrder/iEda; others draw
		// from any row flagged DORIREKIKO=1.
		if(TextExtensions.In(hDoSeiban,AppGlobals.temp_fbs_SeibanSet)){
			wkAndPOrder = " and PORDER=" + Sql.QuoteValue(HActrc.iPOrder)
			     + " and PEDA=" + Util.ConvI(HActrc.iEda)+ " ";
			wkAndCOrder = " and IPORDER=" + Sql.QuoteValue(HActrc.iPOrder)
			     + " and IEDA=" + Util.ConvI(HActrc.iEda)+ " ";
		}
		else{
			wkAndPOrder = " and DORIREKIKO=1 ";
			wkAndCOrder = wkAndPOrder;
		}
		// Runs at most twice: a retry needs a non-empty wkStr and then empties it, so the second
		// pass always breaks.
		while(true){
			int iYogai=0;
			wkAndYogai = "";
			// True only on the widened pass. It restricts candidates to HOKANs whose JYOGAI
			// matches that of dHokan.
			if(TextExtensions.isNull(wkStr) && TextExtensions.isNotNull(dHokan)){
				iYogai = Sql.GetInt("select JYOGAI from "+AppStartup.ZaikTbl
				+" where CODE="+Sql.QuoteValue(HActrc.Code)+" and HOKAN="+Sql.QuoteValue(dHokan));
				wkAndYogai = " and exists(select z.CODE from "+AppStartup.ZaikTbl
				+" z where z.CODE=a.CODE and z.HOKAN=a.HOKAN and z.JYOGAI="+iYogai.ToString()+")";
			}
			string wkWhereHokanEqual = "";
			string wkHikiateFDateOrderStrLeftJoinS = "";
			string wkHikiateFDateOrderStrSubQuery = "";
			string wkHikiateFDateOrderStrOrderBy = "";
			string wkHikiateFDateOrderStrLeftJoinP = "";
			// SAct rows are tagged FROMPS 'S' and PAct rows 'P'. PAct rows get fixed AKUBU, RATE
			// and CRATE values, so both halves fit one union. The ordering clauses come from
			// MakeWithKuRirePActHikiateOrderBySActFDate.
			SQLStr = Sql.MakeWithKuRirePActHikiateOrderBySActFDate(out wkWhereHokanEqual
			      ,out wkHikiateFDateOrderStrLeftJoinS, out wkHikiateFDateOrderStrLeftJoinP
			      ,out wkHikiateFDateOrderStrSubQuery, out wkHikiateFDateOrderStrOrderBy
			      ,HActrc.Code)
				+Sql.MakeUnionSQLStr("Union all",new string []{
		
					"(Select a.PORDER,a.PEDA,a.CODE,a.BUN,a.HOKAN,a.JITU0,a.HVOL,"
					+"a.TUVOL,a.KARIUVOL,a.APRICE,a.ADTIME,a.ATIME,a.FDATE,a.FTIME,"+Sql.MojiIns_Cast("S")
					+" as FROMPS,a.AKUBU,a.RATE,a.CRATE,"
					+Sql.NullFuncNumStrAs("a.GDATE","999999999","GDATE",false)+"\r\n"
					+ wkHikiateFDateOrderStrLeftJoinS +" From "+AppStartup.SActTbl+" a\r\n"
					+" Where a.CODE="+Sql.QuoteValue(HActrc.Code)+" and a.KBAN=0"
					+" and a.JITU0>=(a.TUVOL+a.KARIUVOL) "
					+wkAndPOrder+wkStr+wkPickKind
					+Sql.AndPlus(Sql.MakeKubu(Settings.SikaJituKubu,"a"))
					+Sql.AndPlus(Sql.MakeNotKubuHojyo(Settings.SikaJituKubuHojyo,"a"))
					+wkAndYogai+")\r\n"
	        
					,"(Select a.PORDER,a.PEDA,a.CODE,a.BUN,a.HOKAN,a.JITU0,0 as HVOL"
					+",a.TUVOL,a.KARIUVOL,a.HPRICE,0,0,a.FDATE,"+Sql.MojiIns_Cast("000")+","
					+Sql.MojiIns_Cast("P")+" as FROMPS,"+Sql.MojiIns_Cast("O")
					+" as AKUBU,0 as RATE,0 as CRATE,"
					+Sql.NullFuncNumStrAs("a.GDATE","999999999","GDATE",false)
					+"\r\n"+wkHikiateFDateOrderStrLeftJoinP
					+" From "+wkWhereHokanEqual+AppStartup.PActTbl+" a\r\n"
					+" Where a.CODE="+Sql.QuoteValue(HActrc.Code)
					+" and a.JITU0>=(a.TUVOL+a.KARIUVOL) "
					+wkAndCOrder+wkStr+wkPickKind+"\r\n"
					+wkHikiateFDateOrderStrSubQuery+wkAndYogai+")"}
					,wkHikiateFDateOrderStrOrderBy);
		        
			if(RemainingJitu > Settings.Gosa){ // 引当残あるとき
				if(VListsql.GetSQL(SQLStr,false,null)){
				do {
				  // Rows without a matching stock record from FindZaikR are skipped.
				  if(UAct_ZaikData.FindZaikR(VListsql.Code,VListsql.Hokan,9)){
					decimal VListHikiateZan;
					// The row held before the fall-through is matched once: its full KARIUVOL is
					// offered again, and the update subtracts the old amount. Example: 3 held and
					// 5 now taken writes KARIUVOL+5-3.
					if(hBackupPIO == VListsql.POrder 
					     && hBackupEda == VListsql.ProcessBranch 
					     && hHikiateBan == VListsql.Portion
					     && hBackupFromPS == VListsql.fromPS){
						hBackupPIO = "";
						VListHikiateZan = VListsql.KariUVol;
						hPickKind9 = "-"+Sql.ParenthesizeNumber(VListsql.KariUVol);
					}
					else{
						VListHikiateZan = VListsql.OriginalUnitPrice-VListsql.TotalVolume-VListsql.KariUVol;
						hPickKind9 = "";
						// While a held amount is still pending, other rows may only take what
						// leaves room for it. A continue inside the do-while still evaluates
						// Next(). Example: RemainingJitu 10, hFlashHikiate 4, row offers 8, capped
						// to 6.
						if(TextExtensions.isNotNull(hBackupPIO) && hFlashHikiate>0){
							if(RemainingJitu-hFlashHikiate<=0)
								continue;
							else if(RemainingJitu-hFlashHikiate<VListHikiateZan)
								VListHikiateZan = RemainingJitu-hFlashHikiate;
						}
					}
					if(VListHikiateZan < Settings.Gosa)
						continue ;
					
					HActrc.iPOrder = VListsql.POrder;
					HActrc.iEda = VListsql.ProcessBranch;
					HActrc.iBun = VListsql.Portion ;
					HActrc.Hokan = VListsql.Hokan;
					
					if(Settings.RirekiShowHikimoto==false){
						HActrc.manuHiki = 0;
					}
					
					// Takes the smaller of the row's offer and what remains. Example: remaining
					// 10, row offers 4, so the piece is 4 and 6 remains.
					if(RemainingJitu > VListHikiateZan)
						HActrc.Jitu0 = VListHikiateZan;
					else
						HActrc.Jitu0 = RemainingJitu;

					RemainingJitu = RemainingJitu - HActrc.Jitu0 ;

					if(VListsql.fromPS=="S"){
						Sql.ExeSQL("update "+AppStartup.SActTbl+" set KARIUVOL=KARIUVOL+"
						  +Sql.ParenthesizeNumber(HActrc.Jitu0)+hPickKind9+Sql.SetInputDate(false)
						  +" where "+Sql.MakePOrderEKBStr(VListsql.POrder
						        ,VListsql.ProcessBranch,0,VListsql.Portion,""));
					}
					else{
						Sql.ExeSQL("update "+AppStartup.PActTbl+" set KARIUVOL=KARIUVOL+"
						  +Sql.ParenthesizeNumber(HActrc.Jitu0)+hPickKind9+Sql.SetInputDate(false)
						  +" where "+Sql.MakePOrderECodeBStr(
						        VListsql.POrder,VListsql.ProcessBranch,VListsql.Code
						        ,VListsql.Portion,""));
					}
					HikiateJitu0Zan = HikiateJitu0Zan - HActrc.Jitu0;
					
					HActrc.fromPS = VListsql.fromPS;
					// Jitu is split in step with Jitu0. Example: HikiJitu 6, HikiJitu0 12, piece
					// Jitu0 4 gives 2 before RoundVolume. The keshikomi case instead takes the
					// smaller of the remaining total and Jitu0.
					if(RemainingHikiJitu > Settings.Gosa){
						if(Settings.RirekiHikiateByKeshikomi==true 
						   && HActrc.DoRirekiKo==1 && HActrc.DoSeiban==0){ 
						// 係関係取引
							HActrc.Jitu = Util.Small(HikiateJituZan
							              ,HActrc.Jitu0);
						}
						else{
							HActrc.Jitu = Util.RoundVolume(HikiJitu/HikiJitu0*HActrc.Jitu0);
						}
						RemainingHikiJitu = RemainingHikiJitu - HActrc.Jitu;
						// Clamps the last piece after rounding. Example: 3 left but 5 computed
						// gives Jitu 3, leaving RemainingHikiJitu at -2.
						if(RemainingHikiJitu < 0){ // 多く引き当てたとき
							HActrc.Jitu = HActrc.Jitu + RemainingHikiJitu;
						}
					}
					else
						HActrc.Jitu = 0;

					HikiateJituZan = HikiateJituZan - HActrc.Jitu;
					// In MakeMode the final piece is not written here; it stays in HActrc for the
					// caller.
					if(RemainingJitu > Settings.Gosa || MakeMode==false){
						if(MakeMode){
							HActrc.AID = Code.GetMaxID(AppStartup.HActTbl);
							UAct_HActData.Insert(HActrc,TDMode.New,false,false,false);
							hAmountTotal += HActrc.Jitu;
							if(Result){
								Result = !TextExtensions.isNull(HActrc.iPOrder);
							}
						}
						else{
							
							if(Result){
								Result = !TextExtensions.isNull(HActrc.iPOrder);
							}
							hAmountTotal += HActrc.Jitu;
							
							if(DoInsert){
								UAct_HActData.Put(HActrc);
							}
							else{
								HActrc.AID = Code.GetMaxID(AppStartup.HActTbl);
								UAct_HActData.Insert(HActrc,TDMode.New,true,false,false);
							}
						}

						// Everything is placed, so the method returns without the reconciliation
						// below.
						if(Math.Abs(RemainingJitu)<Settings.Gosa){
							return Result;
						}
						
						// Resets HActrc to describe the unplaced remainder, with an empty link,
						// for the next candidate row.
						DoInsert = false;
						
						if(RemainingHikiJitu > Settings.Gosa)
							HActrc.Jitu = Util.RoundVolume(HikiJitu/HikiJitu0*RemainingJitu);
						else
							HActrc.Jitu = 0;

						HActrc.Jitu0 = RemainingJitu;
						HActrc.iPOrder = "";
						HActrc.iEda = 0;
						HActrc.iBun = 0;
						HActrc.Hokan = "";
					}
				 }
				}while(RemainingJitu > Settings.Gosa && VListsql.Next());
				
				// On the first pass, with quantity left and RirekiHikiateType 1 for a non-multi
				// record, the search is retried across every HOKAN.
				if(TextExtensions.isNotNull(wkStr) && RemainingJitu>Settings.Gosa
				  && Settings.RirekiHikiateType==1 
				  && TextExtensions.In(dDoFukusuu,AppGlobals.NotMultiHikiSet))
				{
					wkStr = "";
					continue;
				}
									
				// Without MakeMode the leftover is stored as its own HAct record. An empty iPOrder
				// turns Result false.
				if(MakeMode==false && RemainingJitu>Settings.Gosa){
					HActrc.AID = Code.GetMaxID(AppStartup.HActTbl);
					UAct_HActData.Insert(HActrc,TDMode.New,true,false,false);
					if(Result){
						Result = !TextExtensions.isNull(HActrc.iPOrder);
					}
				}
				break;
				}
			}
			// Same retry rule for the case where the query found nothing or no quantity was
			// pending.
			if(TextExtensions.isNotNull(wkStr) && RemainingJitu>Settings.Gosa
			  && Settings.RirekiHikiateType==1 && TextExtensions.In(dDoFukusuu,AppGlobals.NotMultiHikiSet))
			{
				wkStr = "";
			}
			else{
				break;
			}
		}
		
		// Seiban-type records that stay short lose their link fields, which makes Result false
		// below.
		if( TextExtensions.In(hDoSeiban,AppGlobals.temp_fbs_SeibanSet)){
		    if(RemainingJitu > Settings.Gosa){
				HActrc.iPOrder = "";
				HActrc.iEda = 0;
				HActrc.fromPS = "";
				HActrc.Hokan = "";
			}
		}
		
		if(Result)
			Result = TextExtensions.isNotNull(HActrc.iPOrder);
			

		// Adds the Jitu still held in HActrc. Any gap from the original request beyond Gosa is
		// pushed onto the stored record if it has an AID, else onto HActrc.Jitu. Example: request
		// 10, placed 9.5, so 0.5 is added.
		hAmountTotal += HActrc.Jitu;
		hRemainingReq = HikiJitu-hAmountTotal;
		if(Math.Abs(hRemainingReq) > Settings.Gosa){
			if(HActrc.AID>0){
				Sql.ExeSQL("update "+AppStartup.HActTbl+" set JITU=JITU+"
		           +Sql.ParenthesizeNumber(hRemainingReq) +Sql.SetInputDate(false)
		           +" where AID="+HActrc.AID.ToString());
		    }
		    else{
				HActrc.Jitu = HActrc.Jitu + hRemainingReq;
		    }
		}
		
		int iMinasiKubu=Sql.GetInt("Select MINASIKUBU from "+AppStartup.ItemTbl
		   +" where CODE="+Sql.QuoteValue(HActrc.Code)+" and BUMO="
		   +Sql.QuoteValue(HActrc.Bumo));
		// MINASIKUBU values 3 to 6 trigger a shortage recalculation over all HAct rows of this
		// slip line.
		if(TextExtensions.In(iMinasiKubu,new int[]{3,4,5,6})){ // 見做他区分
			if(wkHikiateData.GetSQL("Select * from "+AppStartup.HikiTbl
				         +" where HID="+HActrc.HID.ToString(),false,null)) { 
				wkHActData = new ActTable();
				try{
					bool LastAssign = true;
					// Ordered by HOKAN so that the first row of each HOKAN group carries that
					// group's totals.
					if(wkHActData.GetSQLw("Select * from "+AppStartup.HActTbl
					     +" where PORDER="+Sql.QuoteValue(HActrc.POrder)
					     +" and PEDA="+HActrc.PEda.ToString()
					     +" and BUN="+HActrc.Bun.ToString()
					     +" and CODE="+Sql.QuoteValue(HActrc.Code)
					     +" and "+Sql.IsNotNull("PORDER",false)
					     +" Order By HOKAN")){ 
					// 引当移動指定データ
						string wkHokan = "";
						
						do {
						  THActRc wkAct1rc = wkHActData.All;
						  if(wkAct1rc.Hokan != wkHokan){
							if(UAct_ZaikData.FindZaikR(wkAct1rc.Code,wkAct1rc.Hokan,9)){
								decimal Act1jitu;
								decimal Act1jitu0;
								Act1jitu = Sql.GetDcm("Select Sum(JITU) from "+AppStartup.HActTbl
									  +" where PORDER="+Sql.QuoteValue(wkAct1rc.POrder)
									  +" and PEDA="+wkAct1rc.PEda.ToString()
									  +" and BUN="+wkAct1rc.Bun.ToString()
									  +" and CODE="+Sql.QuoteValue(wkAct1rc.Code)
									  +" and HOKAN="+Sql.QuoteValue(wkAct1rc.Hokan));
								Act1jitu0 = Sql.GetDcm("Select Sum(JITU0) from "+AppStartup.HActTbl
									  +" where PORDER="+Sql.QuoteValue(wkAct1rc.POrder)
									  +" and PEDA="+wkAct1rc.PEda.ToString()
									  +" and BUN="+wkAct1rc.Bun.ToString()
									  +" and CODE="+Sql.QuoteValue(wkAct1rc.Code)
									  +" and HOKAN="+Sql.QuoteValue(wkAct1rc.Hokan));
								// Folds the current record, or its unplaced remainder, into the
								// matching group. It then needs no separate handling below.
								if(wkAct1rc.Hokan == HActrc.Hokan 
								        && TextExtensions.isNotNull(HActrc.iPOrder)){
									Act1jitu = Act1jitu + HActrc.Jitu;
									Act1jitu0 = Act1jitu0 + HActrc.Jitu0;
									LastAssign = false;
								}
								else if(RemainingJitu > Settings.Gosa && TextExtensions.isNull(HActrc.iPOrder)
								         && TextExtensions.isNull(HActrc.Hokan)){
									Act1jitu = Act1jitu + RemainingJitu;
									Act1jitu0 = Act1jitu0 + RemainingJitu;
									LastAssign = false;
								}
								// The group totals and stock figures are passed to
								// SetShortageStock, which updates the first row of the group.
								SetShortageStock(ref wkAct1rc,Act1jitu,Act1jitu0
								   ,UAct_ZaikData.StockQuantity2,UAct_ZaikData.MinasiZaik
								   ,HikiJitu,iMinasiKubu,wkHikiateData);
									   
								wkHActData.Put(wkAct1rc);
							}
						  }
						  else{
							// Later rows in the same HOKAN group have MinasiZaik cleared so the
							// group value is not counted twice.
							if(wkAct1rc.MinasiZaik!=0){
								wkAct1rc.MinasiZaik = 0;
								wkHActData.Put(wkAct1rc);
							}
						  }
						  wkHokan = wkAct1rc.Hokan;
						}while(wkHActData.Next());
						
						// The edited rows are written back only after the walk ends.
						wkHActData.Post(true,false,true);
					}
						
					// Reached when the current record joined no existing group.
					if(LastAssign){
						if(TextExtensions.isNotNull(HActrc.iPOrder)){ // 通常の引当
							if(UAct_ZaikData.FindZaikR(HActrc.Code,HActrc.Hokan,9)){
								SetShortageStock(ref HActrc,HActrc.Jitu,HActrc.Jitu0
								      ,UAct_ZaikData.StockQuantity2,UAct_ZaikData.MinasiZaik
									  ,HikiJitu,iMinasiKubu,wkHikiateData);
							}
						}
						else{ // 見做の引当
							// An unlinked record has its Jitu0 reduced by the MINASIZAIK already
							// stored on this slip line, and is never left below zero.
							HActrc.Jitu0 = HActrc.Jitu0 
							       - Util.Large(0,Sql.GetDcm("Select Sum(MINASIZAIK) from "+AppStartup.HActTbl
							            +" where PORDER="+Sql.QuoteValue(HActrc.POrder)
							            +" and PEDA="+HActrc.PEda.ToString()
							            +" and BUN="+HActrc.Bun.ToString()
							            +" and CODE="+Sql.QuoteValue(HActrc.Code)));
							            
							HActrc.Jitu0=Util.Large(0,HActrc.Jitu0);
						}
					}
				}
				finally
				{
					wkHActData.Free();
				}
			}
		}
	}
	finally{
		// The working tables are released even when a query or update throws.
		VListsql.Free();
		wkAct_ZaikData.Free();
		wkHikiateData.Free();
	}
	return Result ;
}
}
}
