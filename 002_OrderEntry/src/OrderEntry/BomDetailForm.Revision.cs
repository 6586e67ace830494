/*
 * Applies staged revision rows from AppStartup.TogoTbl to the master tables inside one database
 * transaction, scoped either to every staged row or to the rows of one ENDITEM. Rows with TSTATUS
 * 3 remove an item and TSTATUS 4 remove a parts row. TSTATUS 1 and 2 rows are written table by
 * table through lazily built forms and their DataHouseControl objects; status 1 writes every
 * applicable table, while status 2 writes only the tables that CollectChangedTables finds
 * different from the TOrgTbl row sharing the CID. Once the loop finishes, the staged rows are
 * copied into LTogTbl and normally cleared before the transaction is committed. A caught exception
 * rolls everything back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
	public partial class BomDetailForm:DataEntryForm {
		/// <summary>
		/// Handler for the revision command. prtsChangeCount counts parts rows deleted or written,
		/// so the run can call UAll.OyakSetAll once at the end. changeLog starts empty for every
		/// run and is checked after the loop. endItemFilter holds an "ENDITEM=..." condition, or
		/// stays empty when the whole table is in scope. targetLabel is shown in the confirmation
		/// and later compared against ENDITEM.
		/// </summary>
		private void ExecuteTogoRevision(object sender,EventArgs e){int prtsChangeCount=0;changeLog="";string endItemFilter="",targetLabel="";
// When endItemCheck is ticked, endItemFilter stays empty. Later statements either pass it to
// AndPlus or branch on whether it is empty.
if(endItemCheck.Checked){
targetLabel=MessageTranslator.TransMsg(44178);
}else if(TextExtensions.isNotNull(detailSearchBox._Value)){
// The entered code must exist as a CODE in TogoTbl and also appear in that table's ENDITEM column.
// Otherwise the user gets a message and nothing runs.
if(TextExtensions.isNull(SqlHelper.GetStrField("Select CODE from "+AppStartup.TogoTbl+" where CODE="+SqlHelper.QuoteValue(detailSearchBox._Value)+" and CODE in (select distinct ENDITEM from "+AppStartup.TogoTbl+")"))){
UiMessages.MsgS(MessageTranslator.TransMsg(44216));
return;
}
endItemFilter=" ENDITEM="+SqlHelper.QuoteValue(detailSearchBox._Value);
targetLabel=detailSearchBox._Value;
}else{
// Neither the checkbox nor a search value was given, so the run stops before any database work.
UiMessages.MsgS(MessageTranslator.TransMsg(44180),endItemCheck.Text);
return;
}
// The first confirmation is asked before the transaction starts, so declining here leaves the
// database untouched.
if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(44217)+"\r\n"+MessageTranslator.TransMsg(44218)+"\r\n"+MessageTranslator.TransMsg(44183)+"\r\n\r\n"+MessageTranslator.TransMsg(44184)+targetLabel)){
UiMessages.MsgS(MessageTranslator.TransMsg(22929));
return;
}
// A second confirmation is needed only when in-scope rows exist with a nonzero TSTATUS and FLAG
// 'C'. When there are none, the && short-circuits and no dialog appears.
if(SqlHelper.GetInt("select COUNT(CODE) from "+AppStartup.TogoTbl+" where TSTATUS<>0 and FLAG="+SqlHelper.QuoteValue("C")+SqlHelper.AndPlus(endItemFilter))>0&&!UiMessages.MsgDlg(MessageTranslator.TransMsg(44219)+"\r\n"+MessageTranslator.TransMsg(44220))){
UiMessages.MsgS(MessageTranslator.TransMsg(22929));
return;
}
try{
// Every write from here until EndTrans or RBTrans belongs to this transaction, including the
// history insert and the deletion of staged rows.
SqlHelper.BeginTrans(MessageTranslator.TransMsg(44221),true);
// This flag stays raised for the whole run; the outer finally always lowers it again.
AppGlobals.TempModifyKeyField=true;
// Holds "CODE TID" keys, for example "A100 57", for tank records already closed and re-created in
// this run. A second process slot, or the row-level tank block, with the same code and trade id is
// then skipped. tankKey is declared here so both blocks share it.
List<string>processedTankKeys=new List<string>();
string tankKey="";
// TSTATUS 3 rows. For each one, the item's dependent tables, its head row and its item row are all
// deleted.
subOutputData.GetSQL("select CODE,FLAG,CID from "+AppStartup.TogoTbl+" where TSTATUS=3"+SqlHelper.AndPlus(endItemFilter),false,null);
if(subOutputData.RecordCount>0){
try{
// Builds the shared ItemMasterForm2.Instance with its own control only when none exists yet, so a
// form already open on screen is reused.
if(TextExtensions.isNull(ItemMasterForm2.Instance)){
DataHouseControl itemMasterDh=null;
ItemMasterForm2.Instance=new ItemMasterForm2();
ItemMasterForm2.Instance.SetAllDh(ref itemMasterDh,null,0,null,false,null,null,null,false,true,null);
ItemMasterForm2.Instance.MainDh=itemMasterDh;
ItemMasterForm2.Instance.DhList.Add(itemMasterDh);
ItemMasterForm2.Instance.MasterChecker=new DepartmentChangeService(ItemMasterForm2.Instance.DhList);
}
// A do/while is used because RecordCount was checked above and the cursor already sits on the
// first row.
do{
ItemMasterForm2.Instance.DeleteAllTablesByItem(subOutputData.Code,true);
SqlHelper.ExeSQL("delete from "+AppStartup.HeadTbl+" where CODE="+SqlHelper.QuoteValue(subOutputData.Code));
SqlHelper.ExeSQL("delete from "+AppStartup.ItemTbl+" where CODE="+SqlHelper.QuoteValue(subOutputData.Code));
}while(subOutputData.Next());
}finally{
// The instance is disposed only when it is not visible, so a form the user has open stays alive.
if(!ItemMasterForm2.Instance.Visible){
ItemMasterForm2.Instance.Dispose();
}
}
}
// TSTATUS 1 and 2 rows are read in SAIKILVL order, and the main loop applies them in that order.
subTreeData.GetSQL("select * from "+AppStartup.TogoTbl+" where TSTATUS in(1,2) "+SqlHelper.AndPlus(endItemFilter)+" order by SAIKILVL",false,null);
// TSTATUS 4 rows remove parts rows. Each one goes through tankStockData one at a time.
subSectionData.GetSQL("select * from "+AppStartup.TogoTbl+" where TSTATUS=4"+SqlHelper.AndPlus(endItemFilter),false,null);
if(subSectionData.RecordCount!=0){
do{
// The field map turns the staged row into a parts key (CODE to KCODE, OYACODE to CODE), the same
// mapping the parts write uses further down. Bumo is then forced to DefaultAllBumo before Delete.
SqlHelper.CopyDt2Dt(subSectionData,tankStockData,null,false,new Dictionary<string,string>(){{"CODE","KCODE"},{"OYACODE","CODE"},{"PRTSFURYOU","FURYOU"},{"PRTSNOKANRI","NOKANRI"}},true,true);
tankStockData.Bumo=SystemSettings.DefaultAllBumo;
tankStockData.Delete(true,false,true);
// Counted so that OyakSetAll also runs after parts deletions, not only after parts writes.
prtsChangeCount++;
}while(subSectionData.Next());
}
if(subTreeData.RecordCount!=0){
// This flag stays set while rows are applied. It is cleared both after the loop and in the outer
// finally.
AppGlobals.FromTogo=true;
// The progress counter is sized to the row count and advanced once per row at the end of the loop,
// whether or not that row failed.
AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(44221),subTreeData.RecordCount,"",true,false);
AppStartup.Counter.AbsPBarValue=0;
// These lists are passed as the third argument of CopyDt2Dt. Only the per-slot tank copy uses the
// list that adds HOKAN.
List<string>noteFields=new List<string>(){"NOTE"};
List<string>hokanNoteFields=new List<string>(){"HOKAN","NOTE"};
// The table objects are created up front so the finally block can Free them even when no form is
// ever built. Several of them are replaced by the control's Database once their form is created.
SectionTable sectionTable=new SectionTable();
HeadRecordTable headTable=new HeadRecordTable();
ItemTable itemTable=new ItemTable();
PrtsTable prtsTable=new PrtsTable();
WorkTable workTable=new WorkTable();
OutputTable outputTable=new OutputTable();
ProcessTimeTable jikaTable=new ProcessTimeTable();
TogoTable koutCompare=new TogoTable();
TogoTable otherTogo=new TogoTable();
TogoTable orgTable=new TogoTable();
orgTable.tName=AppStartup.TOrgTbl;
// Each form/control pair starts null and is built the first time a row needs that table, then
// reused for every later row.
SectionForm sectionForm=null;
DataHouseControl sectionDh=null;
ItemMasterForm2 headForm=null;
DataHouseControl headDh=null;
ItemMasterForm2 itemForm=null;
DataHouseControl itemDh=null;
PartsStructureForm prtsForm=null;
DataHouseControl prtsDh=null;
WorkForm workForm=null;
DataHouseControl workDh=null;
KoutForm koutForm=null;
DataHouseControl koutDh=null;
JikaForm jikaForm=null;
DataHouseControl jikaDh=null;
try{
do{
// Each row has its own try. An exception is logged with the row's code and CID, and the loop moves
// on. Writes already made for that row stay inside the transaction.
try{
// Cleared per row so a previous row's differences never make this row write tables it did not
// change.
changedTables.Clear();
changedFields.Clear();
if(TextExtensions.In(subTreeData.TransferStatus,new[]{1,2})){
// Loads the TOrgTbl row with the same CID into subItemData. When no such row exists,
// CollectChangedTables is not called and the sets stay empty, so only the TransferStatus 1
// branches write anything.
if(subItemData.GetSQL("select * from "+AppStartup.TOrgTbl+" where CID="+subTreeData.ContractId,false,null)){
CollectChangedTables(subTreeData,subItemData);
}
// The row's own BUMO section is written only when it is set and differs from cDefBumo.
if(TextExtensions.isNotNull(subTreeData.Bumo)&&subTreeData.Bumo!=AppGlobals.cDefBumo){
if(subTreeData.TransferStatus==1||changedTables.Contains(AppStartup.SectTbl)){
// SetAllDh fills sectionDh through ref. Replacing sectionTable with sectionDh.Database means this
// write, and the vendor and storage lookups below, all use the control's table from then on.
if(TextExtensions.isNull(sectionForm)){
sectionForm=new SectionForm();
sectionForm.SetAllDh(ref sectionDh,null,0,null,false,null,null,null,false,true,null);
sectionForm.MainDh=sectionDh;
sectionForm.DhList.Add(sectionDh);sectionForm.MasterChecker=new DepartmentChangeService(sectionForm.DhList);
sectionDh.OwnerFrm=sectionForm;
sectionTable=(SectionTable)sectionDh.Database;
sectionForm.ActiveDh=sectionDh;
}
sectionTable.GetSQL("select * from "+AppStartup.SectTbl+" where BUMO="+SqlHelper.QuoteValue(subTreeData.Bumo),false,null);
// GakuCode is recomputed from DesName before the compare and copy, so the stored value follows the
// description rather than the staged value.
subTreeData.GakuCode=ClassifyCodeKind(subTreeData.DesName,subTreeData.GakuCode);
HenkouChk(sectionTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(1321),null);
SqlHelper.CopyDt2Dt(subTreeData,sectionTable,noteFields,false,null,true,true);
// A nonzero DataKoushin result ends the run through Err.Exit with the section code in the message.
if(sectionDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44222)+"\r\n"+MessageTranslator.TransMsg(5433)+sectionTable.Bumo);
}
}
}
// Vendor sections. If the vendor code is not in SectTbl, a row is inserted. If it is found on a
// status 2 row whose VENDOR did not change but whose name or description did, it is updated. In
// every other case, including a found vendor on a status 1 row, nothing is written.
if(TextExtensions.isNotNull(subTreeData.Vendor)&&subTreeData.Vendor!=AppGlobals.cDefBumo){
if(subTreeData.TransferStatus==1||changedFields.Contains("VENDOR")||changedFields.Contains("VENDORNAME")||changedFields.Contains("VENDORDESNAME")){
// tName is set again before AddRow because sectionTable may be either the standalone object or the
// control's table at this point.
if(!sectionTable.GetSQL("select * from "+AppStartup.SectTbl+" where BUMO="+SqlHelper.QuoteValue(subTreeData.Vendor),false,null)){
sectionTable.tName=AppStartup.SectTbl;
sectionTable.AddRow(true);
sectionTable.Bumo=subTreeData.Vendor;
sectionTable.BName=subTreeData.VendorName;
sectionTable.DesName=subTreeData.GetStr("VENDORDESNAME");
sectionTable.GakuCode=ClassifyCodeKind(sectionTable.DesName,sectionTable.GakuCode);
sectionTable.Post(true,false,true);
}else if(subTreeData.TransferStatus==2&&!changedFields.Contains("VENDOR")){
if(changedFields.Contains("VENDORNAME")||changedFields.Contains("VENDORDESNAME")){
sectionTable.tName=AppStartup.SectTbl;
sectionTable.Bumo=subTreeData.Vendor;
sectionTable.BName=subTreeData.VendorName;
sectionTable.DesName=subTreeData.GetStr("VENDORDESNAME");
sectionTable.GakuCode=ClassifyCodeKind(sectionTable.DesName,sectionTable.GakuCode);
sectionTable.Update(false,"",false,true);
}
}
}
}
// Storage (HOKAN) sections follow the same three-way rule as the vendor block above, driven by the
// HOKAN, HOKANNAME and HOKANDESNAME fields.
if(TextExtensions.isNotNull(subTreeData.Hokan)&&subTreeData.Hokan!=AppGlobals.cDefBumo){
if(subTreeData.TransferStatus==1||changedFields.Contains("HOKAN")||changedFields.Contains("HOKANNAME")||changedFields.Contains("HOKANDESNAME")){
if(!sectionTable.GetSQL("select * from "+AppStartup.SectTbl+" where BUMO="+SqlHelper.QuoteValue(subTreeData.Hokan),false,null)){
sectionTable.tName=AppStartup.SectTbl;
sectionTable.AddRow(true);
sectionTable.Bumo=subTreeData.Hokan;
sectionTable.BName=subTreeData.HokanName;
sectionTable.DesName=subTreeData.GetStr("HOKANDESNAME");
sectionTable.GakuCode=ClassifyCodeKind(sectionTable.DesName,sectionTable.GakuCode);
sectionTable.Post(true,false,true);
}else if(subTreeData.TransferStatus==2&&!changedFields.Contains("HOKAN")){
if(changedFields.Contains("HOKANNAME")||changedFields.Contains("HOKANDESNAME")){
sectionTable.tName=AppStartup.SectTbl;
sectionTable.Bumo=subTreeData.Hokan;
sectionTable.BName=subTreeData.HokanName;
sectionTable.DesName=subTreeData.GetStr("HOKANDESNAME");
sectionTable.GakuCode=ClassifyCodeKind(sectionTable.DesName,sectionTable.GakuCode);
sectionTable.Update(false,"",false,true);
}
}
}
}
// Head rows are written for new rows, or when HeadTbl is among the changed tables. headMissing
// records whether the CODE lookup found an existing row.
if(subTreeData.TransferStatus==1||changedTables.Contains(AppStartup.HeadTbl)){
if(TextExtensions.isNull(headForm)){
headForm=new ItemMasterForm2();
headForm.SetAllDh(ref headDh,null,0,null,false,null,null,null,false,true,null);
headForm.MainDh=headDh;
headForm.DhList.Add(headDh);headForm.MasterChecker=new DepartmentChangeService(headForm.DhList);
headDh.OwnerFrm=headForm;
headTable=(HeadRecordTable)headDh.Database;
headForm.ActiveDh=headDh;
}
bool headMissing=!headTable.GetSQL("select h.* from "+AppStartup.HeadTbl+" h  where h.CODE="+SqlHelper.QuoteValue(subTreeData.Code),false,null);
HenkouChk(headTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(26776),null);
SqlHelper.CopyDt2Dt(subTreeData,headTable,noteFields,false,null,true,true);
// A staged row without a parent code gets ParentFlag 0.
if(TextExtensions.isNull(subTreeData.OyaCode)){
headTable.ParentFlag=0;
}
if(!headMissing&&headDh.Database.Table.Rows[headDh.Database.CurrentIndex].RowState==DataRowState.Added){
headDh.Database.Table.Rows[headDh.Database.CurrentIndex].SetModified();
}
// A failed head write ends the run through Err.Exit with the head code.
if(headDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44223)+"\r\n"+MessageTranslator.TransMsg(1612)+headTable.Code);
}
}
// Every vendor named in a filled process slot must exist in SectTbl. Missing ones are inserted
// with the vendor code used as both Bumo and BName.
if(subTreeData.TransferStatus==1||changedTables.Contains(extraTableName5)){
// Process slots run from 1 to KouteiSuu and stop at the first empty KOUTWCODE. For example, if
// slots 1 and 2 are filled and slot 3 is empty, only slots 1 and 2 are handled, even if slot 4
// holds data.
for(int kouteiNo=1;kouteiNo<=AppGlobals.KouteiSuu;kouteiNo++){
if(TextExtensions.isNull(subTreeData.GetStr("KOUTWCODE"+kouteiNo))){
break;
}
string koutVendor=subTreeData.GetStr("KOUTVENDOR"+kouteiNo);
if(!sectionTable.GetSQL("select * from "+AppStartup.SectTbl+" where BUMO="+SqlHelper.QuoteValue(koutVendor),false,null)){
sectionTable.tName=AppStartup.SectTbl;
sectionTable.AddRow(true);
sectionTable.Bumo=koutVendor;
sectionTable.BName=koutVendor;
sectionTable.Post(true,false,true);
}
}
}
// Work rows are keyed by WCODE, one per filled process slot.
if(subTreeData.TransferStatus==1||changedTables.Contains(extraTableName1)){
for(int kouteiNo=1;kouteiNo<=AppGlobals.KouteiSuu;kouteiNo++){
if(TextExtensions.isNull(subTreeData.GetStr("KOUTWCODE"+kouteiNo))){
break;
}
if(TextExtensions.isNull(workForm)){
workForm=new WorkForm();
workForm.SetAllDh(ref workDh,null,0,null,false,null,null,null,false,true,null);
workForm.MainDh=workDh;
workForm.DhList.Add(workDh);workForm.MasterChecker=new DepartmentChangeService(workForm.DhList);
workDh.OwnerFrm=workForm;
workTable=(WorkTable)workDh.Database;
workForm.ActiveDh=workDh;
}
string wcode=subTreeData.GetStr("KOUTWCODE"+kouteiNo);
if(workTable.GetSQL("select * from "+AppStartup.WorkTbl+" where WCODE="+SqlHelper.QuoteValue(subTreeData.GetStr("KOUTWCODE"+kouteiNo)),false,null)){
// When all seven stored fields already equal the slot's values, the slot is skipped with no
// compare and no write.
if(workTable.Vendor==subTreeData.GetStr("KOUTVENDOR"+kouteiNo)&&workTable.WCode==wcode&&workTable.WName==subTreeData.GetStr("KOUTWNAME"+kouteiNo)&&workTable.Lead==subTreeData.GetDcm("KOUTLEAD"+kouteiNo)&&workTable.PeriodCode==subTreeData.GetDcm("KOUTKOUKI"+kouteiNo)&&workTable.TaniKouki==subTreeData.GetDcm("KOUTTANIKOUKI"+kouteiNo)&&workTable.Furyou==subTreeData.GetDcm("KOUTFURYOU"+kouteiNo)){
continue;
}
// Builds a one-row query on this CID's TOrgTbl row, with KEY1 in koteiNameSelect replaced by the
// quoted work code. HenkouChkKout then compares the work row against it using the slot field map.
if(koutCompare.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select "+SqlHelper.QuoteValue(wcode)+" as KOUTWCODE"+koteiNameSelect.Replace("KEY1",SqlHelper.QuoteValue(wcode))+" from "+AppStartup.TOrgTbl+" where CID="+subTreeData.ContractId,1),false,null)){
HenkouChkKout(workTable,ref subTreeData,koutCompare,MessageTranslator.TransMsg(765),new Dictionary<string,string>(){{"WCODE","KOUTWCODE"},{"WNAME","KOUTWNAME"},{"VENDOR","KOUTVENDOR"},{"LEAD","KOUTLEAD"},{"KOUKI","KOUTKOUKI"},{"TANIKOUKI","KOUTTANIKOUKI"},{"FURYOU","KOUTFURYOU"}},kouteiNo);
}
}
// The map copies slot columns such as KOUTWCODE2 onto the work table's unnumbered columns. When
// the WCODE lookup found no row, the code reaches this point directly.
SqlHelper.CopyDt2Dt(subTreeData,workTable,noteFields,false,new Dictionary<string,string>(){{"KOUTWCODE"+kouteiNo,"WCODE"},{"KOUTWNAME"+kouteiNo,"WNAME"},{"KOUTVENDOR"+kouteiNo,"VENDOR"},{"KOUTLEAD"+kouteiNo,"LEAD"},{"KOUTKOUKI"+kouteiNo,"KOUKI"},{"KOUTTANIKOUKI"+kouteiNo,"TANIKOUKI"},{"KOUTFURYOU"+kouteiNo,"FURYOU"}},true,true);
if(workDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44224)+"\r\n"+MessageTranslator.TransMsg(30702)+workTable.WCode);
}
}
}
// Output rows are keyed by JCODE and KBAN. kbanList collects each written KBAN so that leftover
// rows can be removed after the loop.
if(subTreeData.TransferStatus==1||changedTables.Contains(extraTableName2)){
string kbanList="";
int lastKoutei=0;
for(int kouteiNo=1;kouteiNo<=AppGlobals.KouteiSuu;kouteiNo++){
if(TextExtensions.isNull(subTreeData.GetStr("KOUTWCODE"+kouteiNo))){
break;
}
if(TextExtensions.isNull(koutForm)){
koutForm=new KoutForm();
koutForm.SetAllDh(ref koutDh,null,0,null,false,null,null,null,false,true,null);
koutForm.MainDh=koutDh;
koutForm.DhList.Add(koutDh);koutForm.MasterChecker=new DepartmentChangeService(koutForm.DhList);
koutDh.OwnerFrm=koutForm;
outputTable=(OutputTable)koutDh.Database;
koutForm.ActiveDh=koutDh;
}
// The lookup's result is not checked, and the compare and copy run whether or not a row was found.
outputTable.GetSQL("select * from "+AppStartup.KoutTbl+" where JCODE="+SqlHelper.QuoteValue(subTreeData.JCode)+" and KBAN="+subTreeData.GetInt("KOUTKBAN"+kouteiNo),false,null);
HenkouChk(outputTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(13055),new Dictionary<string,string>(){{"KBAN","KOUTKBAN"+kouteiNo},{"WCODE","KOUTWCODE"+kouteiNo},{"WNAME","KOUTWNAME"+kouteiNo},{"VENDOR","KOUTVENDOR"+kouteiNo},{"LEAD","KOUTLEAD"+kouteiNo},{"KOUKI","KOUTKOUKI"+kouteiNo},{"TANIKOUKI","KOUTTANIKOUKI"+kouteiNo},{"FURYOU","KOUTFURYOU"+kouteiNo}});
SqlHelper.CopyDt2Dt(subTreeData,outputTable,noteFields,false,new Dictionary<string,string>(){{"KOUTKBAN"+kouteiNo,"KBAN"},{"KOUTWCODE"+kouteiNo,"WCODE"},{"KOUTWNAME"+kouteiNo,"WNAME"},{"KOUTVENDOR"+kouteiNo,"VENDOR"},{"KOUTLEAD"+kouteiNo,"LEAD"},{"KOUTKOUKI"+kouteiNo,"KOUKI"},{"KOUTTANIKOUKI"+kouteiNo,"TANIKOUKI"},{"KOUTFURYOU"+kouteiNo,"FURYOU"}},true,true);
if(koutDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44225)+"\r\n"+MessageTranslator.TransMsg(20358)+outputTable.JCode+" "+MessageTranslator.TransMsg(31528)+subTreeData.GetInt("KOUTKBAN"+kouteiNo));
}
kbanList=kbanList+","+subTreeData.GetInt("KOUTKBAN"+kouteiNo);
lastKoutei=kouteiNo;
}
// Leftover rows are removed only when at least one slot was written and the loop ended early on an
// empty slot. For example, with KouteiSuu 5 and slots holding KBAN 10 and 20, the list ",10,20"
// becomes "10,20" and the JCODE's other KBAN rows are deleted. With all five slots filled,
// lastKoutei is 5 and nothing is deleted.
if(TextExtensions.isNotNull(kbanList)&&lastKoutei<AppGlobals.KouteiSuu){
kbanList=TextExtensions.RemoveStart(kbanList,",");
SqlHelper.ExeSQL("delete from "+AppStartup.KoutTbl+" where JCODE= "+SqlHelper.QuoteValue(subTreeData.JCode)+" and "+SqlHelper.NotInOrNull("KBAN",kbanList));
}
}
// Process time rows are written only for slots whose KOUTDTIME or KOUTSTIME is nonzero, keyed by
// CODE, VENDOR and WCODE.
if(subTreeData.TransferStatus==1||changedTables.Contains(extraTableName4)){
for(int kouteiNo=1;kouteiNo<=AppGlobals.KouteiSuu;kouteiNo++){
if(TextExtensions.isNull(subTreeData.GetStr("KOUTWCODE"+kouteiNo))){
break;
}
if(subTreeData.GetDcm("KOUTDTIME"+kouteiNo)!=decimal.Zero||subTreeData.GetDcm("KOUTSTIME"+kouteiNo)!=decimal.Zero){
if(TextExtensions.isNull(jikaForm)){
jikaForm=new JikaForm();
jikaForm.SetAllDh(ref jikaDh,null,0,null,false,null,null,null,false,true,null);
jikaForm.MainDh=jikaDh;
jikaForm.DhList.Add(jikaDh);jikaForm.MasterChecker=new DepartmentChangeService(jikaForm.DhList);
jikaDh.OwnerFrm=jikaForm;
jikaTable=(ProcessTimeTable)jikaDh.Database;
jikaForm.ActiveDh=jikaDh;
}
string wcode=subTreeData.GetStr("KOUTWCODE"+kouteiNo);
string vendor=subTreeData.GetStr("KOUTVENDOR"+kouteiNo);
if(jikaTable.GetSQL("select * from "+AppStartup.JikaTbl+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and VENDOR="+SqlHelper.QuoteValue(vendor)+" and WCODE="+SqlHelper.QuoteValue(wcode),false,null)){
// When the stored vendor, work code and both times already match, the slot is skipped.
if(jikaTable.Vendor==vendor&&jikaTable.WCode==wcode&&jikaTable.DTime==subTreeData.GetDcm("KOUTDTIME"+kouteiNo)&&jikaTable.STime==subTreeData.GetDcm("KOUTSTIME"+kouteiNo)){
continue;
}
// KEY1 and KEY2 in koteiTimeSelect are replaced by the quoted work code and vendor before
// comparing against this CID's TOrgTbl row.
if(koutCompare.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select "+SqlHelper.QuoteValue(subTreeData.Code)+" as CODE,"+SqlHelper.QuoteValue(wcode)+" as KOUTWCODE,"+SqlHelper.QuoteValue(vendor)+" as KOUTVENDOR"+koteiTimeSelect.Replace("KEY1",SqlHelper.QuoteValue(wcode)).Replace("KEY2",SqlHelper.QuoteValue(vendor))+" from "+AppStartup.TOrgTbl+" where CID="+subTreeData.ContractId,1),false,null)){
HenkouChkKout(jikaTable,ref subTreeData,koutCompare,MessageTranslator.TransMsg(13056),new Dictionary<string,string>(){{"WCODE","KOUTWCODE"},{"VENDOR","KOUTVENDOR"},{"DTIME","KOUTDTIME"},{"STIME","KOUTSTIME"}},kouteiNo);
}
}
SqlHelper.CopyDt2Dt(subTreeData,jikaTable,noteFields,false,new Dictionary<string,string>(){{"KOUTWCODE"+kouteiNo,"WCODE"},{"KOUTVENDOR"+kouteiNo,"VENDOR"},{"KOUTDTIME"+kouteiNo,"DTIME"},{"KOUTSTIME"+kouteiNo,"STIME"}},true,true);
if(jikaDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44226)+"\r\n"+MessageTranslator.TransMsg(1612)+jikaTable.Code+" "+MessageTranslator.TransMsg(8745)+jikaTable.Vendor+" "+MessageTranslator.TransMsg(30702)+jikaTable.WCode);
}
}
}
}
// Tank rows are handled per process slot, only for slots whose KOUTSPRICE or KOUTPRICE is nonzero.
// A fresh TankForm and control are built for each such slot.
if(subTreeData.TransferStatus==1||changedTables.Contains(extraTableName3)){
for(int kouteiNo=1;kouteiNo<=AppGlobals.KouteiSuu;kouteiNo++){
if(TextExtensions.isNull(subTreeData.GetStr("KOUTWCODE"+kouteiNo))){
break;
}
if(subTreeData.GetDcm("KOUTSPRICE"+kouteiNo)!=decimal.Zero||subTreeData.GetDcm("KOUTPRICE"+kouteiNo)!=decimal.Zero){
DataEntryForm tankForm=null;DataHouseControl tankDh=null;
tankForm=new TankForm();
tankForm.SetAllDh(ref tankDh,null,0,null,false,null,null,null,false,true,null);
tankForm.MainDh=tankDh;
tankForm.DhList.Add(tankDh);tankForm.MasterChecker=new DepartmentChangeService(tankForm.DhList);
tankDh.OwnerFrm=tankForm;
TankTable tankTable=new TankTable();
tankForm.ActiveDh=tankDh;
int tradeId=subTreeData.GetInt("KOUTTID"+kouteiNo);
tankKey=subTreeData.Code+" "+tradeId;
// A slot with trade id 0 is always processed. A nonzero trade id is processed only once per code,
// so a key like "A100 57" seen in an earlier slot is skipped.
if(tradeId==0||!processedTankKeys.Contains(tankKey)){
if(tradeId!=0){
if(tankTable.GetSQL("select * from "+AppStartup.TankTbl+" where TID="+tradeId,false,null)){
// An existing trade record whose ten compared fields all match is left alone. The continue happens
// before the key is recorded.
if(tankTable.VCode==subTreeData.GetStr("KOUTVCODE"+kouteiNo)&&tankTable.Vendor==subTreeData.GetStr("KOUTVENDOR"+kouteiNo)&&tankTable.WCode==subTreeData.GetStr("KOUTWCODE"+kouteiNo)&&tankTable.TDate==subTreeData.GetStr("KOUTTDATE"+kouteiNo)&&tankTable.EDate==subTreeData.GetStr("KOUTEDATE"+kouteiNo)&&tankTable.TradeVolume==subTreeData.GetDcm("KOUTTVOL"+kouteiNo)&&
tankTable.SPrice==subTreeData.GetDcm("KOUTSPRICE"+kouteiNo)&&tankTable.Price==subTreeData.GetDcm("KOUTPRICE"+kouteiNo)&&
tankTable.TaxRate==subTreeData.GetDcm("KOUTTAXRATE"+kouteiNo)&&tankTable.TaxClass==subTreeData.GetInt("KOUTTAXKUBU"+kouteiNo)){
continue;
}
if(koutCompare.GetSQL(SqlHelper.SQL.Query.MakeLimitRowCount("select "+tradeId+
" as KOUTTID,"+SqlHelper.QuoteValue(subTreeData.Code)+" as CODE"+
koteiWcodeSelect.Replace("KEY1",tradeId.ToString())+" from "+AppStartup.TOrgTbl+" where CID="+subTreeData.ContractId,1),false,null)){
HenkouChkKout(tankTable,ref subTreeData,koutCompare,MessageTranslator.TransMsg(759),new Dictionary<string,string>(){{"TID","KOUTTID"},{"VCODE","KOUTVCODE"},{"TDATE","KOUTTDATE"},{"EDATE","KOUTEDATE"},{"TVOL","KOUTTVOL"},{"WCODE","KOUTWCODE"},{"VENDOR","KOUTVENDOR"},{"SPRICE","KOUTSPRICE"},{"PRICE","KOUTPRICE"},{"TAXRATE","KOUTTAXRATE"},{"TAXKUBU","KOUTTAXKUBU"}},kouteiNo);
}
}
// Closes the existing trade record. EDATE becomes today's yyyymmdd string (CONVERT style 112 on
// SQL Server, to_char elsewhere) followed by '1', the same nine-character shape as the 999999991
// bound. The text from message 44227 and the input date are appended to SYSNOTE, unless SYSNOTE
// matches the message 44228 pattern. Only the non-SQL Server form also matches a NULL SYSNOTE.
if(AppStartup.LedgerDb.DBType==TDBType.MSSQLType){
SqlHelper.ExeSQL("update "+AppStartup.TankTbl+" set EDATE=(CONVERT(nvarchar, current_timestamp, 112) + "+
SqlHelper.QuoteValue("1")+"),SYSNOTE=SYSNOTE+"+SqlHelper.QuoteValue("  "+
MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where TID="+tradeId+" and not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228)));
}else{
SqlHelper.ExeSQL("update "+AppStartup.TankTbl+" set EDATE=(to_char(current_timestamp, "+SqlHelper.QuoteValue("yyyymmdd")+") "+SqlHelper.SQL.Joint()+" "+
SqlHelper.QuoteValue("1")+"), SYSNOTE=SYSNOTE"+SqlHelper.SQL.Joint()+SqlHelper.QuoteValue("  "+
MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where TID="+tradeId+" and (not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228))+" or "+SqlHelper.IsNull("SYSNOTE",false)+")");
}
}
// The key is recorded whether or not a trade id was given, so an id-0 slot adds "CODE 0", which
// the row-level tank block later checks.
if(!processedTankKeys.Contains(tankKey)){
processedTankKeys.Add(tankKey);
}
// Also closes this code's other tank rows for the slot vendor that match kuFilterSql and have TEMA
// 0 and TVOL 0, using the same EDATE and SYSNOTE rule.
if(AppStartup.LedgerDb.DBType==TDBType.MSSQLType){
SqlHelper.ExeSQL("update "+
AppStartup.TankTbl+" set EDATE=(CONVERT(nvarchar, current_timestamp, 112) "+SqlHelper.SQL.Joint()+
" "+SqlHelper.QuoteValue("1")+"),SYSNOTE=SYSNOTE+"+SqlHelper.QuoteValue("  "+MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and VENDOR="+SqlHelper.QuoteValue(subTreeData.GetStr("KOUTVENDOR"+kouteiNo))+
"\r\n and "+kuFilterSql+" and TEMA=0 and TVOL=0 and not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228)));
}else{
SqlHelper.ExeSQL("update "+AppStartup.TankTbl+" set EDATE=(to_char(current_timestamp, "+SqlHelper.QuoteValue("yyyymmdd")+") "+SqlHelper.SQL.Joint()+" "+
SqlHelper.QuoteValue("1")+"),SYSNOTE=SYSNOTE"+SqlHelper.SQL.Joint()+SqlHelper.QuoteValue("  "+MessageTranslator.TransMsg(44227))+
SqlHelper.SetInputDate(false)+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and VENDOR="+SqlHelper.QuoteValue(subTreeData.GetStr("KOUTVENDOR"+kouteiNo))+"\r\n and "+kuFilterSql+
" and TEMA=0 and TVOL=0 and (not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228))+" or "+SqlHelper.IsNull("SYSNOTE",false)+")");
}
// The new record is built on the control's table and given a fresh id from GetMaxID, so it never
// reuses the closed TID.
tankTable=(TankTable)tankDh.Database;
SqlHelper.CopyDt2Dt(subTreeData,tankTable,hokanNoteFields,false,new Dictionary<string,string>(){{"KOUTTID"+kouteiNo,"TID"},{"KOUTVCODE"+
kouteiNo,"VCODE"},{"KOUTTDATE"+kouteiNo,"TDATE"},{"KOUTEDATE"+kouteiNo,"EDATE"},{"KOUTTVOL"+kouteiNo,"TVOL"},{"KOUTWCODE"+
kouteiNo,"WCODE"},{"KOUTVENDOR"+kouteiNo,"VENDOR"},{"KOUTSPRICE"+kouteiNo,"SPRICE"},{"KOUTPRICE"+kouteiNo,"PRICE"},{"KOUTTAXRATE"+kouteiNo,"TAXRATE"},{"KOUTTAXKUBU"+kouteiNo,"TAXKUBU"}},true,true);
tankTable.TradeId=CommonLib.GetMaxID(AppStartup.TankTbl);
// A missing start date defaults to Today19S and a missing end date to "999999991", so the new
// record is open-ended.
if(TextExtensions.isNull(tankTable.GetStr("TDATE"))){
tankTable.SetStr("TDATE",AppGlobals.Today19S);
}
if(TextExtensions.isNull(tankTable.GetStr("EDATE"))){
tankTable.SetStr("EDATE","999999991");
}
if(tankDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44229)+"\r\n"+MessageTranslator.TransMsg(1612)+tankTable.Code+" "+MessageTranslator.TransMsg(8745)+tankTable.Vendor+" "+MessageTranslator.TransMsg(30702)+tankTable.WCode);
}
}
}
}
}
// Item rows. This control is set up with 1 as the third SetAllDh argument and assigned to SubDh,
// unlike the other forms, which use 0 and MainDh.
if(subTreeData.TransferStatus==1||changedTables.Contains(AppStartup.ItemTbl)){
if(TextExtensions.isNull(itemForm)){
itemForm=new ItemMasterForm2();
itemForm.SetAllDh(ref itemDh,null,1,null,false,null,null,null,false,true,null);
itemForm.SubDh=itemDh;itemForm.DhList.Add(itemDh);itemForm.MasterChecker=new DepartmentChangeService(itemForm.DhList);
itemDh.OwnerFrm=itemForm;
itemTable=(ItemTable)itemDh.Database;
itemForm.ActiveDh=itemDh;
}
// A new row that is not marked DoMultiplicity is located by CODE and MainBumo. Every other row is
// located through its TOrgTbl counterpart's CODE and BUMO.
if(subTreeData.TransferStatus==1&&subTreeData.DoMultiplicity==0){
itemTable.GetSQL("select * from "+AppStartup.ItemTbl+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and BUMO="+SqlHelper.QuoteValue(subTreeData.MainBumo),false,null);
}else{
itemTable.GetSQL("select i.* from "+AppStartup.ItemTbl+" i left join "+AppStartup.TOrgTbl+" t on t.CID="+subTreeData.ContractId+" where i.CODE=t.CODE and i.BUMO=t.BUMO",false,null);
}
HenkouChk(itemTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(31933),null);
SqlHelper.CopyDt2Dt(subTreeData,itemTable,noteFields,false,null,true,true);
itemDh.DataKoushin();
}
// Parts rows. Each pass increments prtsChangeCount, which triggers OyakSetAll after commit.
if(subTreeData.TransferStatus==1||changedTables.Contains(AppStartup.PrtsTbl)){
prtsChangeCount++;
if(TextExtensions.isNull(prtsForm)){
prtsForm=new PartsStructureForm();
prtsForm.SetAllDh(ref prtsDh,null,0,null,false,null,null,null,false,true,null);
prtsForm.MainDh=prtsDh;
prtsForm.DhList.Add(prtsDh);prtsForm.MasterChecker=new DepartmentChangeService(prtsForm.DhList);
prtsDh.OwnerFrm=prtsForm;
prtsTable=(PrtsTable)prtsDh.Database;
prtsForm.ActiveDh=prtsDh;
}
// Finds the existing parts row from the TOrgTbl counterpart's OYACODE, CODE and KEDA, accepting
// either that row's BUMO or DefaultAllBumo.
prtsTable.GetSQL("select p.* from "+AppStartup.PrtsTbl+" p left join "+AppStartup.TOrgTbl+" t on t.CID="+subTreeData.ContractId+" where p.CODE=t.OYACODE and p.KCODE=t.CODE and p.KEDA=t.KEDA and (p.BUMO =t.BUMO or p.BUMO="+SqlHelper.QuoteValue(SystemSettings.DefaultAllBumo)+")",false,null);
HenkouChk(prtsTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(31948),new Dictionary<string,string>(){{"CODE","OYACODE"},{"KCODE","CODE"},{"FURYOU","PRTSFURYOU"},{"NOKANRI","PRTSNOKANRI"}});
SqlHelper.CopyDt2Dt(subTreeData,prtsTable,noteFields,false,new Dictionary<string,string>(){{"OYACODE","CODE"},{"CODE","KCODE"},{"PRTSFURYOU","FURYOU"},{"PRTSNOKANRI","NOKANRI"}},true,true);
// The parts row is always stored under DefaultAllBumo. Empty SDate and EDate default to the
// "000000011" and "999999991" bounds.
prtsTable.Bumo=SystemSettings.DefaultAllBumo;
if(TextExtensions.isNull(prtsTable.SDate)){
prtsTable.SDate="000000011";
}
if(TextExtensions.isNull(prtsTable.EDate)){
prtsTable.EDate="999999991";
}
// Since OYACODE maps to CODE, a staged row without a parent code leaves Code empty and no parts
// row is written.
if(TextExtensions.isNotNull(prtsTable.Code)){
prtsDh.DataKoushin();
}
}
// Row-level tank record, keyed by code and the row's own TID. It is skipped when a process slot
// above already handled the same key.
tankKey=subTreeData.Code+" "+subTreeData.TradeId;
if(!processedTankKeys.Contains(tankKey)){
// && binds tighter than ||. So this runs either when TankTbl changed, or for a new row with a real
// vendor and a nonzero price whose CID has no TOrgTbl counterpart.
if(changedTables.Contains(AppStartup.TankTbl)||TextExtensions.isNotNull(subTreeData.Vendor)&&subTreeData.Vendor!=AppGlobals.cDefBumo&&subTreeData.TransferStatus==1&&subTreeData.Price!=decimal.Zero&&!SqlHelper.ExistsSQL("select CODE from "+AppStartup.TOrgTbl+" where CID="+subTreeData.ContractId)){
DataEntryForm tankForm=null;
DataHouseControl tankDh=null;
tankForm=new TankForm();
tankForm.SetAllDh(ref tankDh,null,0,null,false,null,null,null,false,true,null);
tankForm.MainDh=tankDh;
tankForm.DhList.Add(tankDh);tankForm.MasterChecker=new DepartmentChangeService(tankForm.DhList);
tankDh.OwnerFrm=tankForm;
tankForm.ActiveDh=tankDh;
TankTable tankTable=new TankTable();
// With a nonzero TID, the old record is compared, when it is found, and then closed with the same
// EDATE and SYSNOTE rule as the slot block.
if(subTreeData.TradeId!=0){
if(tankTable.GetSQL("select * from "+
AppStartup.TankTbl+" where TID="+subTreeData.TradeId,false,null)){
HenkouChk(tankTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(759),null);
}
if(AppStartup.LedgerDb.DBType==TDBType.MSSQLType){
SqlHelper.ExeSQL("update "+
AppStartup.TankTbl+" set EDATE=(CONVERT(nvarchar, current_timestamp, 112) + "+SqlHelper.QuoteValue("1")+"),SYSNOTE=SYSNOTE+"+SqlHelper.QuoteValue("  "+MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where TID="+subTreeData.TradeId+" and not SYSNOTE LIKE "+
SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228)));
}else{
SqlHelper.ExeSQL("update "+AppStartup.TankTbl+" set EDATE=(to_char(current_timestamp, "+SqlHelper.QuoteValue("yyyymmdd")+") "+SqlHelper.SQL.Joint()+" "+SqlHelper.QuoteValue("1")+"), SYSNOTE=SYSNOTE"+SqlHelper.SQL.Joint()+SqlHelper.QuoteValue("  "+MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where TID="+
subTreeData.TradeId+" and (not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228))+" or "+SqlHelper.IsNull("SYSNOTE",false)+")");
}
}
if(!processedTankKeys.Contains(tankKey)){
processedTankKeys.Add(tankKey);
}
// Also closes this code's other TEMA 0 and TVOL 0 records for the row's vendor that match
// kuFilterSql.
if(AppStartup.LedgerDb.DBType==TDBType.MSSQLType){
SqlHelper.ExeSQL("update "+AppStartup.TankTbl+" set EDATE=(CONVERT(nvarchar, current_timestamp, 112) "+SqlHelper.SQL.Joint()+" "+
SqlHelper.QuoteValue("1")+"),SYSNOTE=SYSNOTE+"+SqlHelper.QuoteValue("  "+MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and VENDOR="+SqlHelper.QuoteValue(subTreeData.Vendor)+
"\r\n and "+kuFilterSql+" and TEMA=0 and TVOL=0 and not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228)));
}else{
SqlHelper.ExeSQL("update "+
AppStartup.TankTbl+" set EDATE=(to_char(current_timestamp, "+SqlHelper.QuoteValue("yyyymmdd")+") "+SqlHelper.SQL.Joint()+" "+
SqlHelper.QuoteValue("1")+"),SYSNOTE=SYSNOTE"+
SqlHelper.SQL.Joint()+SqlHelper.QuoteValue("  "+MessageTranslator.TransMsg(44227))+SqlHelper.SetInputDate(false)+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and VENDOR="+SqlHelper.QuoteValue(subTreeData.Vendor)+"\r\n and "+kuFilterSql+" and TEMA=0 and TVOL=0 and (not SYSNOTE LIKE "+SqlHelper.QuoteValue(MessageTranslator.TransMsg(44228))+" or "+
SqlHelper.IsNull("SYSNOTE",false)+")");
}
tankTable=(TankTable)tankDh.Database;
// TANKEDATE and TANKHOKAN are mapped onto EDATE and HOKAN. The new record then gets a fresh id and
// the same date defaults as the slot block.
SqlHelper.CopyDt2Dt(subTreeData,tankTable,noteFields,false,new Dictionary<string,string>(){{
"TANKEDATE","EDATE"},{"TANKHOKAN","HOKAN"}},true,true);
tankTable.TradeId=CommonLib.GetMaxID(AppStartup.TankTbl);
if(TextExtensions.isNull(tankTable.GetStr("TDATE"))){
tankTable.SetStr("TDATE",AppGlobals.Today19S);
}
if(TextExtensions.isNull(tankTable.GetStr("EDATE"))){
tankTable.SetStr("EDATE","999999991");
}
if(tankDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44229)+"\r\n"+MessageTranslator.TransMsg(1612)+tankTable.Code+" "+MessageTranslator.TransMsg(247)+tankTable.Vendor);
}
}
}
// Reads as (new row with a nonzero STime) or JikaTbl changed. The row's own process time is stored
// under the work code 'NONE'.
if(subTreeData.TransferStatus==1&&subTreeData.STime!=decimal.Zero||changedTables.Contains(AppStartup.JikaTbl)){
if(TextExtensions.isNull(jikaForm)){
jikaForm=new JikaForm();
jikaForm.SetAllDh(ref jikaDh,null,0,null,false,null,null,null,false,true,null);
jikaForm.MainDh=jikaDh;
jikaForm.DhList.Add(jikaDh);jikaForm.MasterChecker=new DepartmentChangeService(jikaForm.DhList);
jikaDh.OwnerFrm=jikaForm;
jikaTable=(ProcessTimeTable)jikaDh.Database;
jikaForm.ActiveDh=jikaDh;
}
jikaTable.GetSQL("select j.* from "+AppStartup.JikaTbl+" j left join "+AppStartup.TOrgTbl+" t on t.CID="+subTreeData.ContractId+" where j.CODE=t.CODE and j.VENDOR=t.VENDOR and j.WCODE="+SqlHelper.QuoteValue("NONE"),false,null);
HenkouChk(jikaTable,ref subTreeData,subItemData,MessageTranslator.TransMsg(13056),null);
SqlHelper.CopyDt2Dt(subTreeData,jikaTable,noteFields,false,null,true,true);
if(jikaDh.DataKoushin()!=0){
AppStartup.Err.Exit(MessageTranslator.TransMsg(44226)+"\r\n"+MessageTranslator.TransMsg(1612)+jikaTable.Code+" "+MessageTranslator.TransMsg(8745)+jikaTable.Vendor+" "+MessageTranslator.TransMsg(30702)+jikaTable.WCode);
}
}
}
// Propagation runs only in single end-item mode and only for FLAG 'C' rows.
if(TextExtensions.isNotNull(endItemFilter)&&subTreeData.Flag=="C"){
// TOrgTbl rows for the same CODE under other CIDs are overwritten with this row's allFields and
// updated one by one.
if(orgTable.GetSQL("select * from "+AppStartup.TOrgTbl+" where CODE="+SqlHelper.QuoteValue(subTreeData.Code)+" and CID<>"+subTreeData.ContractId,false,null)){
do{
SqlHelper.CopyDt2Dt(subTreeData,orgTable,allFields,false,null,true,true);
orgTable.Update(false,"",false,true);
}while(orgTable.Next());
}else if(otherTogo.GetSQL("select * from "+AppStartup.TogoTbl+" where CODE="+
SqlHelper.MojiIns_Cast(subTreeData.Code)+" and CID<>"+subTreeData.ContractId+" and "+SqlHelper.NotEqOrNull("ENDITEM",SqlHelper.MojiIns_Cast(targetLabel)),false,null)){
do{
orgTable.Clear(null);
SqlHelper.CopyDt2Dt(otherTogo,orgTable,null,false,null,true,true);
// A priced row takes its TID from TankTbl by CODE. When the staged row had none, the staged row is
// updated with that TID too.
if(otherTogo.Price!=decimal.Zero){
orgTable.TradeId=SqlHelper.GetInt("select TID from "+AppStartup.TankTbl+" where CODE="+
SqlHelper.MojiIns_Cast(otherTogo.Code));
if(orgTable.TradeId!=0&&otherTogo.TradeId==0){
otherTogo.TradeId=orgTable.TradeId;
otherTogo.Update(false,"",false,true);
}
}
orgTable.Post(true,false,true);
}while(otherTogo.Next());
}
}
}catch(Exception ex){
// For a DbOperationException, TMessage replaces Message in the logged text.
string message=ex.Message;
if(ex is DbOperationException){
message=((DbOperationException)ex).TMessage;
}
AppStartup.Err.Log(message+"\r\n"+MessageTranslator.TransMsg(1612)+subTreeData.Code+"  CID="+subTreeData.ContractId);
}
AppStartup.Counter.Count();
}while(subTreeData.Next());
}finally{
// Frees every table object and disposes the forms that were created. A null check guards each
// form, since any of them may never have been built.
sectionTable.Free();
prtsTable.Free();
workTable.Free();
outputTable.Free();
jikaTable.Free();
koutCompare.Free();
otherTogo.Free();
orgTable.Free();
if(TextExtensions.isNotNull(sectionForm)){
sectionForm.Dispose();
}
if(TextExtensions.isNotNull(prtsForm)){
prtsForm.Dispose();
}
if(TextExtensions.isNotNull(workForm)){
workForm.Dispose();
}
if(TextExtensions.isNotNull(koutForm)){
koutForm.Dispose();
}
if(TextExtensions.isNotNull(jikaForm)){
jikaForm.Dispose();
}
}
}
AppGlobals.FromTogo=false;
SharedState.ErrF.Return(null);
// When changeLog is not empty after the loop, it is shown to the user. If MsgDlgNo returns false,
// the whole transaction, including every row's writes, is rolled back.
if(TextExtensions.isNotNull(changeLog)&&!UiMessages.MsgDlgNo(MessageTranslator.TransMsg(44230)+"\r\n"+MessageTranslator.TransMsg(44231)+"\r\n"+MessageTranslator.TransMsg(44232)+"\r\n\r\n"+changeLog)){
SqlHelper.RBTrans(MessageTranslator.TransMsg(44221),(Exception)null);
UiMessages.MsgS(MessageTranslator.TransMsg(22929));
}else{
if(TextExtensions.isNotNull(endItemFilter)){
// History copy into LTogTbl with an empty REVNUM, the database time as ORGDATE, the togoFieldList
// columns, and input date and user, limited to the same end item as the run.
SqlHelper.ExeSQL("insert into "+AppStartup.LTogTbl+" (REVNUM,ORGDATE,"+togoFieldList+",INPUTDATE,INPUTUSER)\r\n(select "+SqlHelper.QuoteValue("")+","+AppStartup.LedgerDb.SetKakko(AppStartup.LedgerDb.GetDBTimeSQL(12))+","+togoFieldList+SqlHelper.DateUserVal(false)+" from "+
AppStartup.TogoTbl+" where "+endItemFilter+")");
}else{
SqlHelper.ExeSQL("insert into "+AppStartup.LTogTbl+
" (REVNUM,ORGDATE,"+togoFieldList+",INPUTDATE,INPUTUSER)\r\n(select "+SqlHelper.QuoteValue("")+","+AppStartup.LedgerDb.SetKakko(AppStartup.LedgerDb.GetDBTimeSQL(12))+","+togoFieldList+SqlHelper.DateUserVal(false)+" from "+AppStartup.TogoTbl+")");
}
// Runs once after commit preparation when any parts row was deleted or written.
if(prtsChangeCount>0){
UAll.OyakSetAll();
}
// Unless NoDeleteTogo is set, the applied rows are removed from both TogoTbl and TOrgTbl. With no
// filter, both tables are truncated. Otherwise the user is told they were kept.
if(!SystemSettings.NoDeleteTogo){
if(TextExtensions.isNotNull(endItemFilter)){
SqlHelper.ExeSQL("delete from "+AppStartup.TogoTbl+" where "+endItemFilter);
SqlHelper.ExeSQL("delete from "+AppStartup.TOrgTbl+" where "+endItemFilter);
}else{
SqlHelper.Ddl.Table.Truncate(AppStartup.TogoTbl);SqlHelper.Ddl.Table.Truncate(AppStartup.TOrgTbl);
}
}else{
UiMessages.MsgS(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(44233)+"\r\n"+MessageTranslator.TransMsg(44234)+"\r\n"+MessageTranslator.TransMsg(44235)+"\r\n",AppStartup.Pipeline.NoDeleteTogo,true,true));
}
// The commit comes last, after history, the OyakSetAll call and cleanup have all succeeded inside
// the transaction.
SqlHelper.EndTrans(MessageTranslator.TransMsg(44221));
UiMessages.MsgS(AppGlobals.EndMsg);
}
if(detailGrid.Visible){
detailGrid.Switch();
}
// Returning here still runs the finally below.
return;
}catch(Exception ex){
// Any exception reaching this point, including one from the commit path, rolls back the whole run
// and clears the error holder before telling the user.
SqlHelper.RBTrans(MessageTranslator.TransMsg(44221),ex);
AppStartup.Err.Clear();
UiMessages.MsgS(MessageTranslator.TransMsg(44236));
return;
}finally{
// Runs on every path that entered the try. The early validation returns above skip it, and at that
// point no flag has yet been raised.
AppStartup.Counter.StopAbs();
AppGlobals.FromTogo=false;
AppGlobals.TempModifyKeyField=false;
Redisplay(0);
}
}
	}
}
