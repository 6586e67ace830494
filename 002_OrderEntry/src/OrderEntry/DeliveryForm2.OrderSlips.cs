/*
 * Turns selected delivery-grid rows into order slips, builds the entry-user grid filter, and
 * recomputes allocation dates and order totals from in-memory delivery lines. AllocateSelectedRows
 * drops ineligible rows, then for each remaining row locks and reads the newest processing batch
 * of detail lines. It inserts one slip per line with volume and stamps the detail and header rows,
 * each row in its own transaction. AllocateDelvMemory walks the delivery memory, decodes per-order
 * flags into the form fields delvTarget, delvOrigin and seibanMode, and allocates stock. It then
 * calls UpdateMainDataTotals to roll the lines back into MainData per order. The seik helpers sum
 * or group pendingList records, and ReloadSeikMemoryByCodes refills that list from the codes of
 * given rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
public partial class DeliveryForm2:DataEntryForm{
void AllocateSelectedRows(object sender,EventArgs e){
SlipTable slipTable=new SlipTable();
TSlipRc slip=default(TSlipRc);
TSlipRc emptySlip=default(TSlipRc);
TSectRc sect=default(TSectRc);
TItemMemoryRc item=default(TItemMemoryRc);
DeliveryDetailTable detail=new DeliveryDetailTable();
MrpPlanner planner=new MrpPlanner();
bool slipChanged;
// Captured before any filtering, so the message below can tell an empty selection apart from a
// selection whose rows were all rejected.
bool hasSelection=MainDh.Grid.SelectedRows.Count>0;
int index;
int gridIndex;
List<int> rows=MainDh.SelectedList(9);
if(rows.Count>0){
// Walks backwards so that removing the entry at index leaves the not-yet-visited lower entries at
// their positions.
for(index=rows.Count-1;index>=0;index--){
// Rows with RSTATUS 2 or 4, or with a blank NDATE, are rejected, and the matching grid row is also
// deselected so the grid shows what will be processed.
if(TextExtensions.In(UiMessages.ConvI(MainDh.Database.Table.Rows[rows[index]]["RSTATUS"]),new int[]{2,4})||TextExtensions.isNull(UiMessages.ConvS(MainDh.Database.Table.Rows[rows[index]]["NDATE"]))){
for(gridIndex=0;gridIndex<MainDh.Grid.SelectedRows.Count;gridIndex++){
if(rows[index]==MainDh.Grid.SelectedRows[gridIndex].Index){
MainDh.Grid.SelectedRows[gridIndex].Selected=false;
break;}}
rows.Remove(rows[index]);}}}
// With nothing left, only an explanatory message is shown and no transaction starts.
if(rows.Count==0){
string message="";
if(hasSelection){
message=MessageTranslator.TransMsg(43387);}
else{
message=MessageTranslator.TransMsg(43388);}
UiMessages.MsgS(message+"\r\n\r\n"+MessageTranslator.TransMsg(43389)+"\r\n  "+MessageTranslator.TransMsg(28257)+MessageTranslator.TransMsg(43390)+"\r\n  "+MessageTranslator.TransMsg(28257)+MessageTranslator.TransMsg(43376));
return;}
// The confirmation includes the number of rows that survived filtering; declining ends the
// handler.
if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(43391)+"\r\n"+MessageTranslator.TransMsg(31009)+rows.Count.ToString())){
return;}
try{
// The progress counter is sized to the row count, and the finally block always stops it, including
// on the early returns inside the loop.
AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(29586),rows.Count,"",true);
foreach(int row in rows){
try{
SqlHelper.BeginTrans(MessageTranslator.TransMsg(29586));
// Positions MainData on the row, so MainData.SOrder, IraiEda, Code, Opt, Judge and NDate below all
// read from it.
MainData.CurrentIndex=row;
// Locks the detail rows for this order and branch that have the latest PROCDATE and, within that
// date, the latest PROCNUM. This is the same predicate the next select uses, so the rows read are
// the ones held locked.
SqlHelper.LockWithSQLStr("CODE in( select CODE from "+AppStartup.DlvMTbl+" where SORDER="+SqlHelper.QuoteValue(MainData.SOrder)+" and IRAIEDA="+MainData.IraiEda.ToString()+" and PROCDATE=(select max(d.PROCDATE) from "+AppStartup.DlvMTbl+" d where d.SORDER="+AppStartup.DlvMTbl+".SORDER and d.IRAIEDA="+AppStartup.DlvMTbl+".IRAIEDA) and PROCNUM=(select max(d2.PROCNUM) from "+AppStartup.DlvMTbl+" d2 where d2.SORDER="+AppStartup.DlvMTbl+".SORDER and d2.IRAIEDA="+AppStartup.DlvMTbl+".IRAIEDA and d2.PROCDATE="+AppStartup.DlvMTbl+".PROCDATE))",true);
// When no detail rows are found, the else branch logs, rolls back and moves to the next selected
// row without calling EndTrans.
if(detail.GetSQL("select * from "+AppStartup.DlvMTbl+" where SORDER="+SqlHelper.QuoteValue(MainData.SOrder)+" and IRAIEDA="+MainData.IraiEda.ToString()+" and PROCDATE=(select max(d.PROCDATE) from "+AppStartup.DlvMTbl+" d where d.SORDER="+AppStartup.DlvMTbl+".SORDER and d.IRAIEDA="+AppStartup.DlvMTbl+".IRAIEDA) and PROCNUM=(select max(d2.PROCNUM) from "+AppStartup.DlvMTbl+" d2 where d2.SORDER="+AppStartup.DlvMTbl+".SORDER and d2.IRAIEDA="+AppStartup.DlvMTbl+".IRAIEDA and d2.PROCDATE="+AppStartup.DlvMTbl+".PROCDATE) order by DANDATE")){
do{
AppStartup.Counter.Count_CancelExit();
// Lines with zero accumulated volume produce no slip and are not stamped.
if(!(detail.AccumulatedVolume==0)){
slipTable.AddRow();
slip=slipTable.All;
// A line that already carries a POrder was allocated before. Logging and rolling back undoes every
// slip inserted for this row, and break stops reading further lines.
if(TextExtensions.isNotNull(detail.POrder)){
AppStartup.Err.Log(MessageTranslator.TransMsg(43409)+"\r\n    ["+MessageTranslator.TransMsg(43381)+"] : "+MessageTranslator.TransMsg(42587)+"="+detail.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+detail.IraiEda.ToString()+", "+MessageTranslator.TransMsg(42589)+"="+detail.ProcDate+", "+MessageTranslator.TransMsg(24492)+"="+detail.ProcNum.ToString()+", "+MessageTranslator.TransMsg(43406)+"="+detail.JobBranch.ToString()+", "+MessageTranslator.TransMsg(1808)+"="+detail.Code+", "+MessageTranslator.TransMsg(3226)+"="+detail.POrder);
((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(29586));break;}
// Only a batch processed on today's date may be turned into slips.
if(detail.ProcDate!=AppGlobals.Today19S){
AppStartup.Err.Log(MessageTranslator.TransMsg(43378)+"\r\n"+MessageTranslator.TransMsg(43394)+"\r\n"+MessageTranslator.TransMsg(43205)+"\r\n    ["+MessageTranslator.TransMsg(43381)+"] : "+MessageTranslator.TransMsg(42587)+"="+detail.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+detail.IraiEda.ToString()+", "+MessageTranslator.TransMsg(42589)+"="+detail.ProcDate+", "+MessageTranslator.TransMsg(24492)+"="+detail.ProcNum.ToString()+", "+MessageTranslator.TransMsg(43406)+"="+detail.JobBranch.ToString()+", "+MessageTranslator.TransMsg(1808)+"="+detail.Code);
((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(29586));break;}
// For the line of the order's own code, the order's NDate must match the line's date unless Judge
// is 3.
if(MainData.Code==detail.Code&&MainData.Judge!=3&&MainData.NDate!=detail.dANDate){
AppStartup.Err.Log(MessageTranslator.TransMsg(43382)+"\r\n"+MessageTranslator.TransMsg(43205)+"\r\n    ["+MessageTranslator.TransMsg(41339)+"] : "+MessageTranslator.TransMsg(42587)+"="+MainData.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+MainData.IraiEda.ToString()+", "+MessageTranslator.TransMsg(43163)+"="+MainData.NDate+"\r\n    ["+MessageTranslator.TransMsg(43381)+"] : "+MessageTranslator.TransMsg(42587)+"="+detail.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+detail.IraiEda.ToString()+", "+MessageTranslator.TransMsg(42589)+"="+detail.ProcDate+", "+MessageTranslator.TransMsg(24492)+"="+detail.ProcNum.ToString()+", "+MessageTranslator.TransMsg(43406)+"="+detail.JobBranch.ToString()+", "+MessageTranslator.TransMsg(1808)+"="+detail.Code+", "+MessageTranslator.TransMsg(42591)+"="+detail.dANDate);
((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(29586));break;}
SqlHelper.GetItemRc(detail.Code,detail.Bumo,ref item,"",true);
// When the item's DoMultiple is in SikyuuSet, the new POrder number is keyed on the department's
// designation name; otherwise it is keyed on the vendor's.
if(TextExtensions.In(item.DoMultiple,AppGlobals.SikyuuSet)){
slip.POrder=SqlHelper.GetNewPOrder(SqlHelper.GetDesName(detail.Bumo),item.DoMultiple);}
else{
slip.POrder=SqlHelper.GetNewPOrder(SqlHelper.GetDesName(detail.Vendor),item.DoMultiple);}
slip.PEda=0;
slip.Code=detail.Code;
slip.Bumo=detail.Bumo;
// Opt is carried over only to the slip for the order's own code; other slips keep what the new row
// supplied.
if(MainData.Code==detail.Code){
slip.Opt=MainData.Opt;}
slip.NDate=detail.dANDate;
slip.PDate=detail.dAPDate;
slip.SysNote=MessageTranslator.TransMsg(43418)+" : "+MessageTranslator.TransMsg(42587)+"="+detail.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+detail.IraiEda.ToString()+";";
SqlHelper.GetSectRc(detail.Bumo,ref sect,true,true);
slip.KVol=detail.AccumulatedVolume;
// KVol0 is derived from KVol and the item's Furyou value.
slip.KVol0=UiMessages.FuryouNasiVol(slip.KVol,item.Furyou);
slip=recordLoader.SetSlip(slip,item,sect,true,out slipChanged);
recordLoader.MentSlip(null,null,emptySlip,ref slip,ref item,TMentHost.Yes,true,false,false,false,true,false,false,false,true,true,null,false,true);
slipTable.Insert(slip);
planner.SetHiki(slip.Code);
// Setting RSTATUS to 4 on the header makes the row fail the eligibility test at the top of this
// handler on a later run.
if(MainData.Code==detail.Code){
SqlHelper.ExeSQL("update "+AppStartup.DelvTbl+" set RSTATUS=4"+SqlHelper.SetInputDate()+" where SORDER="+SqlHelper.QuoteValue(detail.SOrder)+" and IRAIEDA="+detail.IraiEda.ToString());}
// Stamps the exact detail line, keyed by all five columns, with the new POrder and PEda. A rerun
// then hits the POrder check above.
SqlHelper.ExeSQL("update "+AppStartup.DlvMTbl+" set PORDER="+SqlHelper.QuoteValue(slip.POrder)+",PEDA="+slip.PEda.ToString()+SqlHelper.SetInputDate()+" where SORDER="+SqlHelper.QuoteValue(detail.SOrder)+" and IRAIEDA="+detail.IraiEda.ToString()+" and PROCDATE="+SqlHelper.QuoteValue(detail.ProcDate)+" and PROCNUM="+detail.ProcNum.ToString()+" and JEDA="+detail.JobBranch.ToString());}
}while(detail.Next());
SharedState.Vocabulary.ShowLogVw_ShiboriErr();}
else{
AppStartup.Err.Log(MessageTranslator.TransMsg(43395)+"\r\n"+MessageTranslator.TransMsg(43205)+"\r\n    ["+MessageTranslator.TransMsg(41339)+"] : "+MessageTranslator.TransMsg(42587)+"="+MainData.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+MainData.IraiEda.ToString());
((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(29586));
SharedState.Vocabulary.ShowLogVw_ShiboriErr();
continue;}
SqlHelper.EndTrans(MessageTranslator.TransMsg(29586));
}catch(Exception ex){
DbOperationException dbError=AppStartup.Err.ConvertToTException(ex);
// A failed lock, a lock timeout, an update conflict or the stop button aborts the whole batch
// after rolling back. Any other error rolls back only this row, is logged, and processing
// continues with the next row.
if(!AppGlobals.SuccessLock||(dbError.DbErr!=null&&(SqlHelper.IsLockTimeoutErr(SqlHelper.Info.DBConnType,dbError.DbErr)||SqlHelper.IsUpdateConflictErr(SqlHelper.Info.DBConnType,dbError.DbErr))||AppStartup.Counter.BtnStoped)){
SqlHelper.RBTransErr(MessageTranslator.TransMsg(29586),ex);
Redisplay(0);
return;}
((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(29586));
AppStartup.Err.WriteToLog(MessageTranslator.TransMsg(43396)+"\r\n    "+MessageTranslator.TransMsg(42587)+"="+MainData.SOrder+", "+MessageTranslator.TransMsg(42588)+"="+MainData.IraiEda.ToString(),true);
SharedState.Vocabulary.ShowLogVw_ShiboriErr();}}
// Redisplay runs once, after all rows, on the normal path.
Redisplay(0);}
finally{
AppStartup.Counter.StopAbs();}}
/// <summary>
/// For MainDh only, a non-empty user combo is translated into an ENTRYUSER condition. The condition
/// is ANDed with whatever the base filter returns.
/// </summary>
public override string MakeFilter(DataHouseControl Dh){
string filter="";
if((object)Dh==(object)MainDh&&TextExtensions.isNotNull(userCombo.Text)){
string entryUser="";
entryUser=AppStartup.ReportDb.GetStr("select ENTRY from "+AppStartup.MngeTbl+" where USERID="+SqlHelper.QuoteValue("ALL")+" and SECTION="+SqlHelper.QuoteValue("USERS")+" and STRVAL="+SqlHelper.QuoteValue(userCombo.Text));
// An ADMIN name with no entry in the management table is matched case-insensitively and used as
// the entry user itself.
if(TextExtensions.isNull(entryUser)&&userCombo.Text.ToUpper()=="ADMIN"){
entryUser="ADMIN";}
filter=SqlHelper.PlusAnd(filter)+" ENTRYUSER="+SqlHelper.QuoteValue(entryUser);}
return SqlHelper.BetweenAnd(filter,base.MakeFilter(Dh));}
void ReloadSiboriData(object sender,EventArgs e){
// While Mada is set, reloading is skipped.
if(Mada){
return;}
MainDh.GetSiboriData(true);}
void HandleEnterKey(object sender,KeyEventArgs e){
if(e.KeyCode==Keys.Return){
ReloadSiboriData(sender,null);}}
/// <summary>
/// Recursively flags every descendant of parent, depth first. Each call keeps its own position
/// cursor, so the nested walks do not disturb the parent's iteration.
/// </summary>
void MarkChildrenInStock(WorkOrderItem parent){
WorkOrderItem child;
int position=0;
if(delvMemory.GetDelvMemory2(parent.SOrder,parent.IraiEda,parent.JEda,out child)){
do{
child.OyaZaikoAri=true;
MarkChildrenInStock(child);}while(delvMemory.NextDelvMemory2(ref child,ref position));}}
/// <summary>
/// The out values come from dbRecord after the query, so they reflect whatever record GetSQL left
/// there.
/// </summary>
void LoadEmaValues(string sOrder,int iraiEda,out int ema,out int ema2,out int bunkatuH){
dbRecord.GetSQL("select EMA,EMA2,BUNKATUH from "+AppStartup.DelvTbl+" where SORDER="+SqlHelper.QuoteValue(sOrder)+" and IRAIEDA="+iraiEda.ToString());
ema=dbRecord.MovingAverage;
ema2=dbRecord.MovingAverage2;
bunkatuH=dbRecord.BunkatuH;}
/// <summary>
/// Maps the raw flags onto enums. Values not listed fall to the last case: emaFlag 5 gives Three
/// and bunkatuFlag 9 gives Four. Note that ema2Flag 1 maps to Two, not One.
/// </summary>
void DecodeSourceFlags(int emaFlag,int ema2Flag,int bunkatuFlag,out DeliveryKind target,out DeliveryKind secondTarget,out InventoryClass inventory){
if(emaFlag==0){
target=DeliveryKind.Zero;}
else if(emaFlag==1){
target=DeliveryKind.One;}
else if(emaFlag==2){
target=DeliveryKind.Two;}
else{
target=DeliveryKind.Three;}
if(ema2Flag==0){
secondTarget=DeliveryKind.Zero;}
else if(ema2Flag==1){
secondTarget=DeliveryKind.Two;}
else{
secondTarget=DeliveryKind.Three;}
if(bunkatuFlag==0){
inventory=InventoryClass.Zero;
return;}
if(bunkatuFlag==1){
inventory=InventoryClass.One;
return;}
if(bunkatuFlag==2){
inventory=InventoryClass.Two;
return;}
if(bunkatuFlag==3){
inventory=InventoryClass.Three;
return;}
inventory=InventoryClass.Four;}
void AllocateDelvMemory(bool recalc){
try{
SqlHelper.BeginTrans(MessageTranslator.TransMsg(41903),false);
// The counter maximum is the full record count, including lines that get skipped.
AppStartup.Counter.ResetMax(delvMemory.AllRcList.Count);
WorkOrderItem line;
if(delvMemory.FirstDelvMemory3(out line)){
do{
AppStartup.Counter.Count_CancelExit();
// Lines already flagged, for instance by MarkChildrenInStock earlier in this same walk, are not
// allocated again.
if(!line.OyaZaikoAri){
int ema,ema2,bunkatuH;
LoadEmaValues(line.SOrder,line.IraiEda,out ema,out ema2,out bunkatuH);
// The decoded values go into form fields rather than locals, so they hold this line's values for
// the calls that follow.
DecodeSourceFlags(ema,ema2,bunkatuH,out delvTarget,out delvOrigin,out seibanMode);
string allocDate;
bool inStock,useStock;
int doSeiban=SqlHelper.GetDoSeiban(line.Code);
int gku=SqlHelper.GetGku(line.Vendor);
// Since && binds tighter than ||, this accepts delvTarget Two, or delvTarget One with a non-zero
// gku.
if(TextExtensions.In(doSeiban,AppGlobals.f0_SeibanSet)&&(delvTarget==DeliveryKind.Two||delvTarget==DeliveryKind.One&&gku!=0)){
useStock=true;}
else if(TextExtensions.In(doSeiban,AppGlobals.bs_SeibanSet)&&delvOrigin==DeliveryKind.Two){
useStock=true;}
else if(SqlHelper.GetFixLevel(line.Code,line.Bumo)==1){
useStock=TextExtensions.In(SystemSettings.UseZaikInDelv,new int[]{1});}
else{
useStock=false;}
// A recalculation is forced only when requested and the line has a CDate.
bool forceRecalc=recalc&&TextExtensions.isNotNull(line.CDate);
// AHVol is reset to HVol before every allocation, so a rerun starts from the original volume.
line.AHVol=line.HVol;
allocDate=AllocateStock(line,useStock,forceRecalc,out inStock);
if(TextExtensions.isNull(line.ANDate)){
line.ANDate=allocDate;}
else if(string.Compare(line.ANDate,allocDate)<0|forceRecalc){
line.ANDate=allocDate;
ReallocateDelivery(line,recalc);}
// Stock found for this line is passed down to its children. Otherwise AKVol takes the full KVol.
if(inStock){
MarkChildrenInStock(line);}
else{
line.AKVol=line.KVol;}}
}while(delvMemory.NextDelvMemory3(out line));
// Totals are recomputed only when at least one memory line existed.
UpdateMainDataTotals();}
SqlHelper.EndTrans(MessageTranslator.TransMsg(41903));
}catch(Exception ex){
SqlHelper.RBTransErr(MessageTranslator.TransMsg(41903),ex);}}
void UpdateMainDataTotals(){
try{
SqlHelper.BeginTrans(MessageTranslator.TransMsg(42036),false);
WorkOrderItem line=new WorkOrderItem();
TItemMemoryRc item=default(TItemMemoryRc);
TCustRc cust=default(TCustRc);
SortedList<string,WorkOrderItem> sortedLines=new SortedList<string,WorkOrderItem>();
WorkOrderItem current=new WorkOrderItem();
int counter=0;
bool found;
int position=0;
MainData.First();
do{
// Gathers the order's lines with JEda 0 and sorts them by ANDate text through the key.
if(delvMemory.GetDelvMemory2(MainData.SOrder,MainData.IraiEda,0,out line)){
sortedLines.Clear();
counter=0;
position=0;
do{
counter++;
// The counter keeps keys unique when dates repeat. Because it is compared as text, "D,10" sorts
// before "D,2" within one date.
sortedLines.Add(line.ANDate+","+counter.ToString(),line);}while(delvMemory.NextDelvMemory2(ref line,ref position));
// All totals are cleared first, so the order's values come only from the lines gathered here.
MainData.AccumulatedVolume=0;
MainData.NDate="";
MainData.HDate="";
MainData.ADate="";
MainData.BakVolume=0;
MainData.BANDate="";
MainData.BAHDate="";
MainData.BAADate="";
int caleNo;
foreach(KeyValuePair<string,WorkOrderItem> pair in sortedLines){
current=pair.Value;
if(current.Code==MainData.Code){
SqlHelper.GetItemRc(current.Code,current.Bumo,ref item,"",true);
// Lines arrive in date order, so the earliest date wins. For main-code lines dated A, A, B, C with
// volumes 5, 3, 4, 2, the result is AccumulatedVolume 8 and NDate A, then BakVolume 4 and BANDate
// B. The C line adds nothing, and Judge ends at 3.
if(TextExtensions.isNull(MainData.NDate)||MainData.NDate.CompareTo(current.ANDate)==0){
MainData.AccumulatedVolume+=current.AHVol;
if(TextExtensions.isNull(MainData.NDate)){
MainData.NDate=current.ANDate;
caleNo=SqlHelper.GetCaleNo(current.Bumo);
// With keepPriorFlag set, a line due today with zero AKVol keeps today as HDate. Otherwise HDate
// is moved back by Lead plus Lead2 on the department calendar.
if(keepPriorFlag&&current.AKVol==0&&current.ANDate==AppGlobals.Today19S){
MainData.HDate=current.ANDate;}
else{
MainData.HDate=UiMessages.OiageDate(current.ANDate,-(item.Lead+item.Lead2),caleNo);}
// When Nouba is empty it defaults to Cust, so the customer branch below runs whenever Cust is set.
if(TextExtensions.isNull(MainData.Nouba)){
MainData.Nouba=MainData.Cust;}
if(TextExtensions.isNotNull(MainData.Nouba)){
SqlHelper.GetCustRc(MainData.Nouba,ref cust,true,true);
// ADate is HDate moved back by the customer's YLead on the customer's calendar.
int hPoint=UiMessages.CaleFind(MainData.HDate,-1,out found);
int aPoint=UiMessages.CaleOiageYLead(hPoint,-cust.YLead,cust.CaleN,caleNo);
MainData.ADate=UiMessages.GetDate(aPoint);}
if(TextExtensions.isNotNull(MainData.Nouba)){
// Judge becomes 1 when CDate is on or after the deadline (ADate with a customer, HDate without),
// otherwise 2.
if(MainData.CDate.CompareTo(MainData.ADate)>=0){
MainData.Judge=1;}
else{
MainData.Judge=2;}}
else if(MainData.CDate.CompareTo(MainData.HDate)>=0){
MainData.Judge=1;}
else{
MainData.Judge=2;}}
MainData.Update(false,"",false,true);}
else{
if(TextExtensions.isNull(MainData.BANDate)||MainData.BANDate.CompareTo(current.ANDate)==0){
MainData.BakVolume+=current.AHVol;
if(TextExtensions.isNull(MainData.BANDate)){
MainData.BANDate=current.ANDate;
caleNo=SqlHelper.GetCaleNo(current.Bumo);
MainData.BAHDate=UiMessages.OiageDate(current.ANDate,-(item.Lead+item.Lead2),caleNo);
if(TextExtensions.isNotNull(MainData.Nouba)){
SqlHelper.GetCustRc(MainData.Nouba,ref cust,true,true);
int bhPoint=UiMessages.CaleFind(MainData.BAHDate,-1,out found);
int baPoint=UiMessages.CaleOiageYLead(bhPoint,-cust.YLead,cust.CaleN,caleNo);
MainData.BAADate=UiMessages.GetDate(baPoint);}
MainData.Judge=3;}}
MainData.Update(false,"",false,true);}}
else{
// A line whose code differs from the order's code ends the run through Err.Exit.
Err.Exit(MessageTranslator.TransMsg(42037)+"\r\n"+MessageTranslator.TransMsg(42038)+MainData.Code+MessageTranslator.TransMsg(42039)+current.Code);}}}
}while(MainData.Next());
SqlHelper.EndTrans(MessageTranslator.TransMsg(42036));
}catch(Exception ex){
SqlHelper.RBTransErr(MessageTranslator.TransMsg(42036),ex);}}
/// <summary>
/// Returns zeroed totals when DoFukusuu is 0 or in MultiHikiSet. Otherwise it adds PV from
/// TodayPoint through Maxb inclusive for each item-memory entry whose Bumo differs from MainBumo
/// and that has a matching pending record.
/// </summary>
TSeikRc GetSeikTotalsForItem(string code){
TSeikRc totals;
totals=default(TSeikRc);
totals.Clear(0);
TItemMemoryRc item;
item=default(TItemMemoryRc);
SqlHelper.GetItemRc(code,"",ref item,"",true);
int doMultiple=SqlHelper.GetDoFukusuu(code);
if(doMultiple==0||TextExtensions.In(doMultiple,AppGlobals.MultiHikiSet)){
return totals;}
// Clears and reloads the shared item memory for this code, replacing whatever it held before.
AppStartup.MonitorLib.ItemMemory.ClearMemory();
AppStartup.MonitorLib.ItemMemory.ReadMemoryItem(true,code,false);
foreach(TItemMemoryRc memItem in AppStartup.MonitorLib.ItemMemory.AllRcList){
TSeikRc seik;
if(!(memItem.MainBumo==memItem.Bumo)&&pendingList.GetSeikMemory0(memItem.Code,memItem.Bumo,memItem.NextBumo,0,out seik)){
for(int point=AppGlobals.TodayPoint;point<=AppGlobals.Maxb;point++){
totals.PV[point]+=seik.PV[point];}}}
return totals;}
/// <summary>
/// Groups pending records into work slots by SKubu (0, 2, 4, 3, 6 and 7), recording each SKubu in
/// SkipIndexes. The walk starts only when the first record has a code and SKubu 0.
/// </summary>
void LoadSeikMemoryGroups(){
SeikWork work=new SeikWork();
work.Owner=this;
int size=AppGlobals.Maxb;
work.Primary=new TSeikRc(size);
work.Seventh=new TSeikRc(size);
work.Fifth=new TSeikRc(size);
work.Eighth=new TSeikRc(size);
work.Sixth=new TSeikRc(size);
work.Result=new TSeikRc(size);
TSeikRc seik=new TSeikRc(size);
work.Fourth=new TSeikRc(size);
work.Second=new TSeikRc(size);
work.Third=new TSeikRc(size);
work.SkipIndexes=new List<int>();
pendingList.FirstSeikMemory0(out seik);
if(TextExtensions.isNotNull(seik.Code)&&seik.SKubu==0){
Action apply=new Action(work.Apply);
AppStartup.Counter.ResetMax(pendingList.AllRcList.Count);
int doSeiban;
do{
AppStartup.Counter.Count_CancelExit();
doSeiban=SqlHelper.GetDoSeiban(seik.Code);
// A new SKubu 0 record starts a new group, so the group already held is applied before its slots
// are overwritten.
if(seik.SKubu==0&&TextExtensions.isNotNull(work.Primary.Code)&&TextExtensions.In(doSeiban,AppGlobals.f0_SeibanSet)){
apply();}
if(TextExtensions.In(doSeiban,AppGlobals.f0_SeibanSet)){
if(seik.SKubu==0){
work.Primary=seik;
work.SkipIndexes.Add(0);}
if(seik.SKubu==2){
work.Second=seik;
work.SkipIndexes.Add(2);}
if(seik.SKubu==4){
work.Third=seik;
work.SkipIndexes.Add(4);}
if(seik.SKubu==3){
work.Fourth=seik;
work.SkipIndexes.Add(3);}
if(seik.SKubu==6){
work.Fifth=seik;
work.SkipIndexes.Add(6);}
if(seik.SKubu==7){
work.Sixth=seik;
work.SkipIndexes.Add(7);}}
}while(pendingList.NextSeikMemory0(out seik));
// The last group has no following SKubu 0 record, so it is applied after the loop.
if(TextExtensions.isNotNull(work.Primary.Code)){
apply();}}}
void ReloadSeikMemoryByCodes(List<int> rows){
// The global seik memory is cleared only when ClearFMRPSeikMemory is set. pendingList is always
// emptied before being refilled.
if(SystemSettings.ClearFMRPSeikMemory&&AppStartup.MonitorLib.SeikMemory!=null&&AppStartup.MonitorLib.SeikMemory!=null){
AppStartup.MonitorLib.SeikMemoryClearMemory();}
pendingList.ClearMemory();
AppStartup.Counter.ResetMax(rows.Count);
// Each row's Code is read into pendingList, so the list reflects only the rows passed in.
foreach(int row in rows){
AppStartup.Counter.Count_CancelExit();
MainData.CurrentIndex=row;
pendingList.ReadMemorySeikByOyaCode(MainData.Code);}}}
}
