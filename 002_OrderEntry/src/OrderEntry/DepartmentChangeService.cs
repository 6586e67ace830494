/*
 * Checks one entered field at a time against master tables and copies the names and settings it
 * finds into a shared record. Callers load pending values with SetFld and then call CheckAll with
 * the field name that changed. CheckAll compares each pending value with the matching member of
 * MasterRc, so a value that was already accepted is not looked up again. It may also fill empty
 * pending fields with defaults taken from the item master. On a failed lookup it adds a translated
 * message to ErrStr, sets the pending value to null and returns false. Clear resets the pending
 * values and the record, and the constructor calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Data.OracleClient;
using Oracle.ManagedDataAccess.Client;
using AlneNix;

namespace OrderEntry
{
  public partial class DepartmentChangeService
  {
    /// <summary>
    /// Record of the values already accepted and the names looked up for them. CheckAll reads it to
    /// skip unchanged values and writes to it when a lookup succeeds, so its contents carry over
    /// between calls until Clear.
    /// </summary>
    public  TMasterRc      MasterRc;
    /// <summary>
    /// One reader is shared by every lookup in CheckAll. After each GetSQL call its properties hold
    /// the columns of the row just read, so they must be used before the next query replaces them.
    /// </summary>
    private DataRowEditor  queryReader;
    public  List<DataHouseControl> DhList;
    public  StockAllocator Accessor;
    public  FieldValueStore FieldWriter;
    /// <summary>
    /// Pending input values, set by SetFld and reset to null by Clear. CheckAll may fill them with
    /// defaults, rewrite them by ref through the price lookup, or set them to null when a check
    /// fails.
    /// </summary>
    public  string dCode, dKCode, dNewCode, dVCode, dWCode, dJCode,
                   dBumo, dMainBumo, dVendor, dHokan, dNextBumo,
                   dMoto, dNouba, dNDate, dPDate, dYDate, dCust,
                   CachedWMan, dPayeeCode;
    /// <summary>
    /// After Clear these numeric fields hold -999 rather than a real quantity, price or time.
    /// </summary>
    public  decimal CachedKVol, dPrice, dDTime, dSTime;
    /// <summary>
    /// In CheckAll a value of 0 forces the work code to "NONE" before the time lookup, and any
    /// value above 0 turns on the combined price-and-time check.
    /// </summary>
    public  int CachedKBan ;
    private AppUtilities formatHelper=AppStartup.Ui;
    public  bool NeedSaihyoujiFlg;
    public  bool DoMsgNNB=true;
    public  bool VendorChangeFlg;

    /// <summary>
    /// The constructor builds the reader and record first and then calls Clear, so every pending
    /// field starts at null or -999 before the first SetFld call.
    /// </summary>
    public DepartmentChangeService(List<DataHouseControl> _DhList )
    { Accessor   = new StockAllocator(AppStartup.Network);
      DhList = _DhList;
      FieldWriter  = AppStartup.MasterLib;
      MasterRc  = new TMasterRc();
      queryReader  = new DataRowEditor();
      Clear();
    }

    /// <summary>
    /// Resets everything, including FVList, which is reached through the type name FieldValueStore
    /// rather than through the FieldWriter instance.
    /// </summary>
    public void Clear()
    { FieldValueStore.FVList.Clear();
      MasterRc.Clear();
      dCode      = null;
      dKCode     = null;
      dNewCode   = null;
      dVCode     = null;
      dBumo      = null;
      dMainBumo  = null;
      dVendor    = null;
      dHokan     = null;
      dNextBumo  = null;
      dNouba     = null;
      dNDate     = null;
      dPDate     = null;
      dYDate     = null;
      dWCode     = null;
      dJCode     = null;
      dCust      = null;
      dMoto      = null;
      CachedWMan = null;
      dPayeeCode = null;
      CachedKVol = -999;
      CachedKBan = -999;
      dPrice     = -999;
      dDTime     = -999;
      dSTime     = -999;
    }

    /// <summary>
    /// These are the only fld values CheckAll checks. Any other value, including the default empty
    /// string, makes it return true without checking anything.
    /// </summary>
    private List<string> fieldNames = new List<string> { "CODE", "KCODE", "NEWCODE", "VCODE", "WCODE", "JCODE",
                                                   "BUMO", "MAINBUMO", "VENDOR", "HOKAN", "NEXTBUMO",
                                                   "MOTO", "NOUBA", "NDATE", "PDATE", "YDATE", "CUST", "KVOL", "KBAN",
                                                   "WMAN", "PAYEECODE"};


    /// <summary>
    /// Runs only the checks that fld selects, in a fixed order, and collects every failure in
    /// ErrStr instead of stopping at the first one. The item-master defaults are filled before the
    /// later department, vendor and time checks read those fields. The price and time lookups store
    /// their outcomes in uJikaV and uTime, and the combined check near the end reads both.
    /// </summary>
    public bool CheckAll( string Tbl, out string ErrStr, string fld="", bool CheckItem=true, bool CheckVendor=true)
    {
     // One helper serves two purposes: LookupName resolves KCODE and NEWCODE, and LookupBName
     // resolves NEXTBUMO and HOKAN.
     NameLookup lookup = new NameLookup();
     lookup.Owner = this;
     ErrStr = "";
     // The early returns skip all checks, and they also skip the final write of dCode into
     // MasterRc.Code.
     if (TextExtensions.NotIn(fld, fieldNames))           return true;
     if (AppGlobals.TextReadWrite)                 return true;
     if (TextExtensions.In(Tbl, new [] { AppStartup.EPBMTbl, AppStartup.IraiTbl }))   return true;
     if (TextExtensions.In(Tbl, new [] { AppStartup.TogoTbl, AppStartup.TmplTbl }))   return true;
     bool rc=true;
     // The header lookup is skipped for the header, department and ZuCd tables, and also when
     // dCode equals MasterRc.Code, which the end of this method sets, so a code that was already
     // accepted is not queried again. In the time table the code "ALL" is never looked up.
     if ( fld=="CODE" && TextExtensions.NotIn(Tbl, new [] { AppStartup.HeadTbl, AppStartup.SectTbl, AppStartup.ZuCdTbl} ) && TextExtensions.isNotNull(dCode) && dCode!=MasterRc.Code )
     { if (TextExtensions.NotIn(Tbl, new [] { AppStartup.JikaTbl} ) || dCode!="ALL")
       { if ( queryReader.GetSQL("Select NAME,MAINBUMO,DOFUKUSUU,DOSEIBAN,DORIREKIKO,DORIREKIOYA,TANI1,DOLOT,PROJONLY from " +
                         AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(dCode)) )
         { MasterRc.Name     = queryReader.Name;
           dMainBumo         = queryReader.MainBumo;
           MasterRc.HasMultiple= queryReader.DoMultiplicity;
           MasterRc.DoSeiban = queryReader.DoSeiban;
           MasterRc.DoRirekiKo=queryReader.DoRirekiKo;
           MasterRc.DoRirekiOya=queryReader.DoRirekiOya;
           MasterRc.HasLot    = queryReader.LotCount;
           MasterRc.ProjOnly = queryReader.ProjOnly;
           MasterRc.Tani     = queryReader.Tani1;
           // Only for the parts table is the item name also kept as the parent name.
           if (Tbl==AppStartup.PrtsTbl)
               MasterRc.OyaName=queryReader.Name;
           // These defaults run before the code-plus-department item lookup below. For example,
           // with HasMultiple in NotMultiHikiSet and no department entered, dBumo becomes
           // dMainBumo and the item lookup then uses that department.
           if ( TextExtensions.In(MasterRc.HasMultiple, AppGlobals.NotMultiHikiSet) && TextExtensions.isNullBumo(dBumo) )  dBumo=dMainBumo;
           if ( TextExtensions.In(MasterRc.HasMultiple, AppGlobals.NotNextBumoSet) && TextExtensions.isNullBumo(dNextBumo) )  dNextBumo=AppGlobals.NotNextBumo;
         }
         else if ( CheckItem && AppStartup.Network.InputCheck && Tbl!=AppStartup.TogoTbl )
         { string PreMsg="";
           // In the time table the code "ALL" fails the lookup, so the message also shows the
           // setting that controls registering times without an item code.
           if ( TextExtensions.In(Tbl, new[] { AppStartup.JikaTbl} ) && dCode=="ALL" )
              PreMsg="\r\n\r\n"+formatHelper.MakeSetteiMsg( MessageTranslator.TransMsg(40733), AppStartup.Pipeline.CanTourokuJikaNoCode, true, true);
           ErrStr=ErrStr+MessageTranslator.TransMsg(29769)+"\r\n\r\n"+dCode+PreMsg;
           // Because dCode becomes null here, MasterRc.Code is also set to null at the end, and
           // the next CODE check queries again.
           dCode=null;
           rc=false;
         }
       }
     }
     // For the SAct table the name is fetched again even when the code is unchanged.
     if ( fld=="CODE" && Tbl==AppStartup.SActTbl && TextExtensions.isNotNull(dCode) && dCode==MasterRc.Code )
     {
      MasterRc.Name=AppStartup.LedgerDb.GetStr("Select NAME from "+AppStartup.HeadTbl+" where CODE="+AppStartup.LedgerDb.MojiIns(dCode));
     }
     // A main department is accepted in three forms: cDefBumo with the default name, a default-all
     // value with an empty name, or a code found in the department table.
     if ( fld=="MAINBUMO" && TextExtensions.isNotNullBumo(dMainBumo) && dMainBumo!=MasterRc.MainBumo )
     {
      if (dMainBumo==AppGlobals.cDefBumo)
      {
       MasterRc.MainBumo=dMainBumo;
       MasterRc.MainBumoName=AppGlobals.cDefaultBumoName;
      } else
      {
      if (TextExtensions.isDefaultAllBumo(dMainBumo))
      { MasterRc.MainBumo=dMainBumo;
        MasterRc.MainBumoName="";
      }
      else
      if ( queryReader.GetSQL("Select BNAME from "+AppStartup.SectTbl+" where BUMO="+AppStartup.LedgerDb.MojiIns(dMainBumo)) )
      { MasterRc.MainBumo=dMainBumo;
        MasterRc.MainBumoName=queryReader.BName;
      }
      else
      {
       if ( AppStartup.Network.InputCheck && Tbl!=AppStartup.TogoTbl )
       { ErrStr=ErrStr+MessageTranslator.TransMsg(44028)+"\r\n"+dMainBumo+"\r\n";
         dMainBumo=null;
         rc=false;
       }
      }
      }
     }
     // The item master is keyed on code plus department. It is queried for CODE or BUMO only when
     // both are present, the department is neither "ALL" nor a default-all value, and the pair
     // differs from the stored code and department.
     if ( fld=="CODE" || fld=="BUMO")
     { 
      if ( TextExtensions.NotIn(Tbl,new [] { AppStartup.ItemTbl, AppStartup.HeadTbl, AppStartup.SectTbl}  ) && 
           dBumo!="ALL" && TextExtensions.isNotDefaultAllBumo(dBumo)  &&
           TextExtensions.isNotNull(dCode) && TextExtensions.isNotNullBumo(dBumo) )
      {
       if ( dCode!=MasterRc.Code || dBumo!=MasterRc.Bumo)
       {
        if ( queryReader.GetSQL("select JCODE,FURYOU,TANI2,KANZANV,LOTS,HOKAN,NEXTBUMO,PCAPA,PICKKU,VENDOR,TANKAH from "+AppStartup.ItemTbl+
                         " where CODE="+AppStartup.LedgerDb.MojiIns(dCode) +
                         " and BUMO="+AppStartup.LedgerDb.MojiIns(dBumo)))
        { if (!TextExtensions.isNull(queryReader.NextBumo) && TextExtensions.isNullBumo(dNextBumo) )
               dNextBumo=queryReader.NextBumo;
          if ( Tbl!=AppStartup.TankTbl && TextExtensions.isNullBumo(dHokan) )
               dHokan=queryReader.Hokan;
          if ( TextExtensions.isNull(dJCode) )
               dJCode=queryReader.JCode;
          MasterRc.Furyou =queryReader.Furyou;
          MasterRc.LotSize=queryReader.LotS;
          MasterRc.PCapa  =queryReader.PCapa;
          MasterRc.PickKu =queryReader.PickKu;
          // A non-zero KanzanV replaces the unit taken from the header (Tani1) with Tani2.
          if (queryReader.KanzanV!=0)
              MasterRc.Tani=queryReader.Tani2;
          // TankaH decides the default vendor when none is entered: 1 uses the department itself,
          // 2 uses the item's VENDOR column and 3 uses its NEXTBUMO column. Any other value leaves
          // dVendor as it is.
          if      ( queryReader.TankaH==1 && TextExtensions.isNull(dVendor))
                  dVendor=dBumo;
          else if ( queryReader.TankaH==2 && TextExtensions.isNullBumo(dVendor))
                  dVendor=queryReader.Vendor;
          else if ( queryReader.TankaH==3 && TextExtensions.isNullBumo(dVendor))
                  dVendor=queryReader.NextBumo;
         }
         else
         {
          if ( CheckItem && AppStartup.Network.InputCheck && Tbl!=AppStartup.TogoTbl )
          { ErrStr=ErrStr+MessageTranslator.TransMsg(29771)+"\r\n"+dCode+" + "+dBumo+"\r\n";
            // Both parts of the failed pair are set to null, so the next call cannot reuse either
            // of them.
            dCode=null;
            dBumo=null;
            rc=false;
          }
         }
        }
       }
      }
     if ( fld=="BUMO")
     {
      // && binds tighter than ||, so the lookup runs when the table is not one of those three and
      // the department changed, or when the table is SAct and the department name is still empty.
      if ( TextExtensions.NotIn(Tbl, new [] { AppStartup.SectTbl, AppStartup.ChngTbl, AppStartup.PrtsTbl} ) && TextExtensions.isNotNullBumo(dBumo) && dBumo!=MasterRc.Bumo ||
           Tbl==AppStartup.SActTbl && TextExtensions.isNotNullBumo(dBumo) && TextExtensions.isNull(MasterRc.BumoName))
      { 
       if ( queryReader.GetSQL("Select BNAME,CALEN from "+AppStartup.SectTbl+" where BUMO="+AppStartup.LedgerDb.MojiIns(dBumo)) )
       { MasterRc.Bumo=dBumo;
         MasterRc.BumoName=queryReader.BName;
         MasterRc.CaleN=queryReader.CaleN;
       }
       else if ( dBumo==AppGlobals.cDefBumo )
       { MasterRc.Bumo=dBumo;
         MasterRc.BumoName=AppGlobals.cDefaultBumoName;
         // A calendar number of 1 is used when the department is not a row of the department
         // table.
         MasterRc.CaleN=1;
       }
       else if ( TextExtensions.isDefaultAllBumo(dBumo) )
       { MasterRc.Bumo=dBumo;
         MasterRc.BumoName="";
         MasterRc.CaleN=1;
       }
       else if ( AppStartup.Network.InputCheck && Tbl!=AppStartup.TogoTbl )
       { ErrStr=ErrStr+MessageTranslator.TransMsg(5797)+"\r\n"+dBumo+"\r\n";
         dBumo=null;
         rc=false;
       }
      }
     }
     // The value "ALL" skips the check completely and leaves MasterRc.Moto unchanged. Unlike the
     // main-department check, the table is queried before the cDefBumo test.
     if ( fld=="MOTO" && dMoto!="ALL" && TextExtensions.isNotNull(dMoto) && dMoto!=MasterRc.Moto)
     {
      if       ( queryReader.GetSQL("Select BNAME from "+AppStartup.SectTbl+" where BUMO="+AppStartup.LedgerDb.MojiIns(dMoto)) )
      { MasterRc.Moto=dMoto;
        MasterRc.MotoName=queryReader.BName;
      }
      else if ( dMoto==AppGlobals.cDefBumo)
      {
        MasterRc.Moto=dMoto;
        MasterRc.MotoName=AppGlobals.cDefaultBumoName;
      }
      else
      {
      if (TextExtensions.isDefaultAllBumo(dMoto))
      { MasterRc.Moto=dMoto;
        MasterRc.MotoName="";
      }
      else
      {
       if ( AppStartup.Network.InputCheck && Tbl!=AppStartup.TogoTbl )
       { ErrStr=ErrStr+MessageTranslator.TransMsg(5797)+"\r\n"+dMoto+"\r\n";
         dMoto=null;
         rc=false;
       }
      }
      }
     }
     // Errors here depend on WManCheck, not on InputCheck, so an unknown worker can be accepted
     // while other checks stay on.
     if ( fld=="WMAN" && Tbl!=AppStartup.WManTbl && TextExtensions.isNotNull(CachedWMan) && CachedWMan!=MasterRc.WorkPerson)
     {
      if ( queryReader.GetSQL("select MNAME from "+AppStartup.WManTbl+ " where WMAN="+AppStartup.LedgerDb.MojiIns(CachedWMan)) )
      { MasterRc.WorkPerson=CachedWMan;
        MasterRc.MName=queryReader.MName;
      }
      else
      { if ( AppStartup.Network.WManCheck && Tbl!=AppStartup.TogoTbl )
        { ErrStr=ErrStr+MessageTranslator.TransMsg(40184)+"\r\n"+CachedWMan+"\r\n";
          CachedWMan=null;
          rc=false;
        }
      }
     }
     if (fld=="WCODE" && Tbl!=AppStartup.WorkTbl && TextExtensions.isNotNull(dWCode) && dWCode!=MasterRc.WCode )
     {  
      // "NONE" is accepted without a query and gets an empty name.
      if (dWCode=="NONE")
      { MasterRc.WCode=dWCode;
        MasterRc.WName="";
      }
      else
      if ( queryReader.GetSQL("Select w.WNAME,w.VENDOR,s.BNAME from "+AppStartup.WorkTbl+ " w left join "+AppStartup.SectTbl+" s on w.VENDOR=s.BUMO where WCODE="+AppStartup.LedgerDb.MojiIns(dWCode)) )
      { MasterRc.WCode=dWCode;
        MasterRc.WName=queryReader.WName;
        dVendor=queryReader.Vendor;
        MasterRc.Vendor=queryReader.Vendor;
        MasterRc.VendorName=queryReader.BName;
      }
      else
      { if ( AppStartup.Network.InputCheck && Tbl!=AppStartup.TogoTbl )
        { ErrStr=ErrStr+MessageTranslator.TransMsg(29076)+"\r\n"+dWCode+"\r\n";
          dWCode=null;
          rc=false;
        }
      }
     }
     // A JCode is accepted only if it exists in the Kout table. The check is skipped when editing
     // that table itself.
     if ( fld == "JCODE" && Tbl != AppStartup.KoutTbl && TextExtensions.isNotNull(dJCode) && dJCode != MasterRc.JCode)
     {
            if      ( queryReader.GetSQL("Select JCODE from " + AppStartup.KoutTbl + " where JCODE=" + AppStartup.LedgerDb.MojiIns(dJCode)) )
                    MasterRc.JCode  = dJCode;
            else if ( AppStartup.Network.InputCheck && Tbl != AppStartup.TogoTbl ) 
            { ErrStr=ErrStr+MessageTranslator.TransMsg(29075)+"\r\n"+dJCode+"\r\n";
              dJCode=null;
              rc=false;
            }
     }

     // Outcome of the price lookup: 0 means it was not attempted, 1 means a price was found, and
     // -1 means it was attempted and failed.
     int uJikaV=0;

     if ( TextExtensions.In(fld, new [] { "CODE", "KBAN", "BUMO", "VENDOR", "VCODE", "NOUBA", "NDATE", "YDATE", "KVOL" }  ) &&
          TextExtensions.NotIn(Tbl, new [] {AppStartup.ReceTbl, AppStartup.TankTbl, AppStartup.KoutTbl, AppStartup.SActTbl, AppStartup.BaikTbl, AppStartup.HActTbl} ) )
     {  decimal  q =MasterRc.Price;
        decimal  r =MasterRc.Tax;
        bool rc2=false;
        // For a vendor whose GetGku value is 1 the price lookup is skipped unless SerachTankShanai
        // is set. In that case rc2 stays false and uJikaV stays 0.
        if (AppStartup.LedgerDb.GetGku(dVendor) != 1 || AppStartup.Network.SerachTankShanai)
        { rc2 = AppStartup.LedgerDb.GetVendorVCodeTanka(
                         ref dCode, CachedKBan, dBumo, out MasterRc.Price,
                         ref dVendor, dWCode,
                         ref dVCode, ref dNouba, dNDate, dYDate, CachedKVol, 0, out MasterRc.Tax, TUseVCodeMode.cNoUseVCode, false, false );
          if (rc2)
          { if (TextExtensions.isNotNull(dVCode)) MasterRc.VCode=dVCode;
            uJikaV=1;
          }
          else uJikaV--;
        }
        // When no price row was found, or the lookup was skipped, the item code itself becomes the
        // VCode.
        if (!rc2)
        { MasterRc.VCode=dCode;
        }
        // The Slip table keeps the price and tax it had before this call.
        if (!AppGlobals.TextReadWrite && Tbl==AppStartup.SlipTbl)
        { MasterRc.Price=q;
          MasterRc.Tax=r;
        }
        // In the Proj table a price entered by the user overrides the one looked up, and the tax
        // returns to its earlier value.
        if (!AppGlobals.TextReadWrite && (Tbl==AppStartup.ProjTbl) && TextExtensions.isNotNull(dPrice) && dPrice!=MasterRc.Price)
        { MasterRc.Price=dPrice;
          MasterRc.Tax=r;
        }
     }
     // Both dates are compared as numbers made by ConvI from the entered date and from Today19S. A
     // date that converts to a smaller number than today is rejected when past dates are not
     // allowed.
     if ( !AppStartup.Network.CanInputPastDate && TextExtensions.isNotNull(dNDate) )
     {  if ( formatHelper.ConvI(dNDate) < formatHelper.ConvI(AppGlobals.Today19S) )
        {  ErrStr=ErrStr+TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33880)+"\r\n"+AppStartup.Network.PP.CanInputPastDate.Title)+"=OFF";
           rc=false;
        }
     }
     // The same rule applies to dPDate, except in the Nyuk and PayA tables.
     if ( !AppStartup.Network.CanInputPastDate && TextExtensions.isNotNull(dPDate) && TextExtensions.NotIn(Tbl, new [] { AppStartup.NyukTbl, AppStartup.PayATbl }) )
     {  if ( formatHelper.ConvI(dPDate) < formatHelper.ConvI(AppGlobals.Today19S) )
        {  ErrStr=ErrStr+TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(36605)+"\r\n"+AppStartup.Network.PP.CanInputPastDate.Title)+"=OFF";
           rc=false;
        }
     }
     // Outcome of the time lookup, with the same meaning as uJikaV: 0 means not attempted, 1 means
     // found and -1 means attempted and failed.
     int uTime=0;
     if ( TextExtensions.In(fld, new [] { "CODE", "VENDOR", "WCODE", "KBAN" } ) &&
          TextExtensions.NotIn(Tbl, new [] {AppStartup.JikaTbl, AppStartup.KoutTbl }) ) 
     { if ( TextExtensions.isNotNull(dCode) && dCode!=MasterRc.Code || 
            TextExtensions.isNotNull(dVendor) && dVendor!=MasterRc.Vendor ||
            TextExtensions.isNotNull(dWCode) && dWCode!=MasterRc.WCode )
        {
         // bA stays true unless a row is read. So when the condition below skips the query, uTime
         // still becomes -1, the same as a query that found nothing.
         bool bA=true;
         // A KBan of 0 changes the pending work code to "NONE", so the query filters on WCODE
         // "NONE" and the value stays in dWCode after this call.
         if (CachedKBan==0) dWCode="NONE";
         string SqlL="";
         // The vendor and work-code filters are added only when those values are present.
         // Otherwise any vendor or work code matches.
         if (TextExtensions.isNotNull(dVendor)) SqlL=" and VENDOR="+AppStartup.LedgerDb.MojiIns(dVendor);
         string SqlW="";
         if (TextExtensions.isNotNull(dWCode)) SqlW=" and WCODE="+AppStartup.LedgerDb.MojiIns(dWCode);
         string SqlSel="";
         string SqlCon="";
         string SqlOrd="";
         // When work times may be registered without an item code, rows with CODE "ALL" also
         // match. jun ranks them after exact codes and leads the ORDER BY, so an exact code row
         // is read first.
         if (AppStartup.Network.CanTourokuJikaNoCode) 
         { SqlSel=",case when CODE="+AppStartup.LedgerDb.MojiIns("ALL")+" then 2 else 1 end as jun";
           SqlCon=" or CODE="+AppStartup.LedgerDb.MojiIns("ALL");
           SqlOrd="jun,";
         }
         // This condition is the reverse of the price lookup's. With both Serach flags off, and
         // both blocks reached, a vendor with GetGku 1 gets only the time lookup and any other
         // vendor gets only the price lookup.
         if (AppStartup.LedgerDb.GetGku(dVendor) == 1 || AppStartup.Network.SerachJikaShagai)
         {  if (queryReader.GetSQL("Select STIME,DTIME,WCODE"+SqlSel+" from "+AppStartup.JikaTbl+
                     " where (CODE="+AppStartup.LedgerDb.MojiIns(dCode)+SqlCon+")"+
                     SqlL+SqlW+" order by "+SqlOrd+"WCODE,VENDOR"))
            {
             bA=false; uTime=1;
             // For the SAct and Slip tables a found row counts as success, but its times and work
             // code are not copied.
             if ( TextExtensions.NotIn(Tbl, new [] { AppStartup.SActTbl, AppStartup.SlipTbl })) 
             {
             MasterRc.STime=queryReader.STime;
             MasterRc.DTime=queryReader.DTime;
             if ( TextExtensions.isNull(dWCode) )
               MasterRc.WCode=queryReader.WCode;
             }
             // In the Proj table times entered by the user override the ones just read.
             if (!AppGlobals.TextReadWrite && (Tbl==AppStartup.ProjTbl) )
             { if (TextExtensions.isNotNull(dDTime) && dDTime!=MasterRc.DTime)
                    MasterRc.DTime=dDTime;
               if (TextExtensions.isNotNull(dSTime) && dSTime!=MasterRc.STime)
                    MasterRc.STime=dSTime;
             }
            }
         }
         if (bA)
           uTime=-1;
        }
     }
     // The error needs a positive KBan, a code, a work code other than none, and both lookups
     // attempted and failed. For example, uTime = -1 and uJikaV = -1 report the error and clear
     // dVendor. If fld is "NOUBA", uTime stays 0, so no error is raised.
     if ( CachedKBan>0 )
     { if (TextExtensions.isNotNull(MasterRc.Code) || TextExtensions.isNotNull(dCode) )
       { if (TextExtensions.isNotNullNone(MasterRc.WCode) || TextExtensions.isNotNullNone(dWCode) )
         { if ( uTime<0 && uJikaV<0 && AppStartup.Network.InputCheck )
           { ErrStr=ErrStr+MessageTranslator.TransMsg(29772)+"\r\n"+MessageTranslator.TransMsg(29773)+"\r\n";
             dVendor=null;
             rc=false;
           }
         }
       }
     }
     // A found vendor also copies GKU into Amount and the destination and address columns.
     // cDefBumo and default-all values set Amount to 0 and clear those strings, so nothing is left
     // over from an earlier vendor.
     if ( fld=="VENDOR" && TextExtensions.isNotNull(dVendor) && dVendor!=MasterRc.Vendor)
     { 
      if ( queryReader.GetSQL("Select BNAME,GKU,DESNAME,DESNAMEGENP,BUSHO,ZIP,ADR1,ADR2 from "+
                      AppStartup.SectTbl+ " where BUMO="+AppStartup.LedgerDb.MojiIns(dVendor)) )
      { MasterRc.Vendor=dVendor;
        MasterRc.VendorName=queryReader.BName;
        MasterRc.Amount=queryReader.GakuCode;
        MasterRc.DesName=queryReader.DesName;
        MasterRc.DesNameGenp=queryReader.DesNameGenp;
        MasterRc.Busho=queryReader.Busho;
        MasterRc.Zip=queryReader.Zip;
        MasterRc.Address1=queryReader.AddressLine1;
        MasterRc.Address2=queryReader.AddressLine2;
      } else if (dVendor==AppGlobals.cDefBumo)
      { MasterRc.Vendor=dVendor;
        MasterRc.VendorName=AppGlobals.cDefaultBumoName;
        MasterRc.Amount=0;
        MasterRc.DesName="";
        MasterRc.DesNameGenp="";
        MasterRc.Busho="";
        MasterRc.Zip="";
        MasterRc.Address1="";
        MasterRc.Address2="";
      }
      else
      {
      if (TextExtensions.isDefaultAllBumo(dVendor))
      { MasterRc.Vendor=dVendor;
        MasterRc.VendorName="";
        MasterRc.Amount=0;
        MasterRc.DesName="";
        MasterRc.DesNameGenp="";
        MasterRc.Busho="";
        MasterRc.Zip="";
        MasterRc.Address1="";
        MasterRc.Address2="";
      }
      else
      { if (AppStartup.Network.InputCheck & CheckVendor && Tbl!=AppStartup.TogoTbl)
        { ErrStr=ErrStr+MessageTranslator.TransMsg(29774)+"\r\n"+dVendor+"\r\n";
          dVendor=null;
          rc=false;
        }
      }
      }
     }
     // After a successful LookupName call the name is read from queryReader.Name. For KCODE and
     // NEWCODE only InputCheck controls the error.
     lookup.FoundName = "";
     Func<string, bool> fCK1 = lookup.LookupName;
     if ( fld== "KCODE" && TextExtensions.isNotNull(dKCode) && dKCode!=MasterRc.KCode)
     { 
      if (fCK1(dKCode))
      { MasterRc.KCode=dKCode;
        MasterRc.KoName=queryReader.Name;
      }
      else
      { if (AppStartup.Network.InputCheck)
        { ErrStr=ErrStr+MessageTranslator.TransMsg(29775)+"\r\n"+dKCode+"\r\n";
          dKCode=null;
          rc=false;
        }
      }
     }  
     if ( fld == "NEWCODE" && TextExtensions.isNotNull(dNewCode) && dNewCode != MasterRc.NewCode)
     { 
      if (fCK1(dNewCode))
      { MasterRc.NewCode=dNewCode;
        MasterRc.NewName=queryReader.Name;
      }
      else
      { if ( AppStartup.Network.InputCheck ) 
        { ErrStr=ErrStr+MessageTranslator.TransMsg(29776)+"\r\n"+dNewCode+"\r\n";
          dNewCode=null;
          rc=false;
        }
      }
     } 
     // After a successful LookupBName call the name is read from queryReader.BName, for both
     // NEXTBUMO and HOKAN.
     Func<string, bool> fN = lookup.LookupBName;
     if ( fld=="NEXTBUMO" && TextExtensions.isNotNullBumo(dNextBumo) && dNextBumo!=MasterRc.NextBumo)
     { 
      // NotNextBumo, cDefBumo and default-all values are accepted without a lookup. Only other
      // values must exist.
      if ( dNextBumo==AppGlobals.NotNextBumo )
      { MasterRc.NextBumo=dNextBumo;
        MasterRc.NextBumoName="";
      }
      else if (dNextBumo==AppGlobals.cDefBumo)
      {
        MasterRc.NextBumo=dNextBumo;
        MasterRc.NextBumoName=AppGlobals.cDefaultBumoName;
      }
      else if (TextExtensions.isDefaultAllBumo(dNextBumo))
      {
          MasterRc.NextBumo=dNextBumo;
          MasterRc.NextBumoName="";
      }
      else
      if ( fN(dNextBumo) ) 
      { MasterRc.NextBumo=dNextBumo;
        MasterRc.NextBumoName=queryReader.BName;
      }
      else
      {
       if (AppStartup.Network.InputCheck  && Tbl!=AppStartup.TogoTbl )
       { ErrStr=ErrStr+MessageTranslator.TransMsg(29777)+"\r\n"+dNextBumo+"\r\n";
         dNextBumo=null;
         rc=false;
       }
      }
     } 
     // Errors for the storage place depend on HokanCheck rather than InputCheck.
     if (fld=="HOKAN" && TextExtensions.isNotNull(dHokan) && dHokan!=MasterRc.Hokan)
     { if (dHokan==AppGlobals.cDefBumo) 
       { MasterRc.Hokan=dHokan;
         MasterRc.HokanName=AppGlobals.cDefaultBumoName;
       }
       else if (fN(dHokan))
       { MasterRc.Hokan=dHokan;
         MasterRc.HokanName=queryReader.BName;
       }
       else 
       {
        if (AppStartup.Network.HokanCheck && Tbl!=AppStartup.TogoTbl ) 
        { ErrStr = ErrStr + MessageTranslator.TransMsg(29778) + "\r\n" + dHokan + "\r\n";
          dHokan=null;
          rc=false;
        }
       }
     } 
     // An unknown delivery place is reported only when both InputCheck and DoNoubaCheck are on.
     if ( fld=="NOUBA" && TextExtensions.isNotNull(dNouba) && dNouba!=MasterRc.Nouba )
     { string Cmd="Select CNAME From "+AppStartup.CustTbl+" Where CUST="+AppStartup.LedgerDb.MojiIns(dNouba);
       if ( queryReader.GetSQL(Cmd))
       { MasterRc.Nouba=dNouba;
         MasterRc.NoubaName=queryReader.CName;
       }
       else
       { if (AppStartup.Network.InputCheck && AppStartup.Network.DoNoubaCheck)
         { ErrStr = ErrStr + MessageTranslator.TransMsg(1567) + "\r\n" + dNouba + "\r\n";
           dNouba=null;
           rc=false;
         }
       }
     }
     if ( fld=="CUST" && Tbl!=AppStartup.CustTbl && TextExtensions.isNotNull(dCust) && dCust!=MasterRc.Cust )
     { if ( dCust.ToUpper() == "ALL" && Tbl==AppStartup.PackTbl)
       { MasterRc.Cust=dCust;
         MasterRc.CustName="";
       } else if ( queryReader.GetSQL("Select CNAME,CALEN,DESNAME from "+AppStartup.CustTbl+ " where CUST="+AppStartup.LedgerDb.MojiIns(dCust)) )
       { MasterRc.Cust=dCust;
         MasterRc.CustName=queryReader.CName;
         // CaleN and DesName are shared with the department and vendor checks, so whichever of
         // those checks ran last decides the stored values.
         MasterRc.CaleN=queryReader.CaleN;
         MasterRc.DesName=queryReader.DesName;
       }
       else
       {
        if ( AppStartup.Network.InputCheck )
        { ErrStr=ErrStr+MessageTranslator.TransMsg(1442)+"\r\n"+dCust+"\r\n";
          dCust=null;
          rc=false;
        }
       }
     }
     if ( fld=="PAYEECODE" && Tbl!=AppStartup.PayMTbl && TextExtensions.isNotNull(dPayeeCode) && dPayeeCode!=MasterRc.PayeeCode )
     { if ( queryReader.GetSQL("Select PNAME from "+AppStartup.PayMTbl+" where PAYEECODE="+AppStartup.LedgerDb.MojiIns(dPayeeCode)) )
       { MasterRc.PayeeCode=dPayeeCode;
         MasterRc.PName=queryReader.PName;
       }
       else
       { if (AppStartup.Network.InputCheck)
          { ErrStr=ErrStr+MessageTranslator.TransMsg(45939)+"\r\n"+dPayeeCode+"\r\n";
            dPayeeCode=null;
            rc=false;
          }
       }
     }
     // This runs after every check that was not returned early, whatever fld was. After a failed
     // code lookup it stores null, so the next CODE check queries again.
     MasterRc.Code=dCode;
     return rc;
    }

    /// <summary>
    /// Only arguments that are not null overwrite pending values, so a call that names one field
    /// keeps all the others. Passing an empty string does store it. Clear is the only way to set a
    /// value back to null. Nullable numbers are stored as plain decimal or int.
    /// </summary>
    public void SetFld(
     string   Code = null, string KCode  = null, string NewCode = null, string VCode = null,
     string   Bumo = null, string MainBumo = null, string Vendor = null,
     string   Hokan= null, string NextBumo = null,
     string   Nouba= null, string  Moto = null, string NDate = null, string PDate = null, string YDate = null,
     string   WCode= null, string  JCode = null, string Cust = null, decimal? KVol  = null, int? KBan = null,
     string   WMan = null, decimal? Price = null, decimal? DTime = null, decimal? STime = null,
     string   PayeeCode=null)
    { if (Code     != null) dCode     = Code;
      if (KCode    != null) dKCode    = KCode;
      if (NewCode  != null) dNewCode  = NewCode;
      if (VCode    != null) dVCode    = VCode;
      if (Bumo     != null) dBumo     = Bumo;
      if (MainBumo != null) dMainBumo = MainBumo;
      if (Vendor   != null) dVendor   = Vendor;
      if (Hokan    != null) dHokan    = Hokan;
      if (NextBumo != null) dNextBumo = NextBumo;
      if (Nouba    != null) dNouba    = Nouba;
      if (NDate    != null) dNDate    = NDate;
      if (PDate    != null) dPDate    = PDate;
      if (YDate    != null) dYDate    = YDate;
      if (WCode    != null) dWCode    = WCode;
      if (JCode    != null) dJCode    = JCode;
      if (Cust     != null) dCust     = Cust;
      if (Moto     != null) dMoto     = Moto;
      if (KVol     != null) CachedKVol = Convert.ToDecimal(KVol);
      if (KBan     != null) CachedKBan = Convert.ToInt32(KBan);
      if (WMan     != null) CachedWMan = WMan;
      if (Price    != null) dPrice    = Convert.ToDecimal(Price);
      if (DTime    != null) dDTime    = Convert.ToDecimal(DTime);
      if (STime    != null) dSTime    = Convert.ToDecimal(STime);
      if (PayeeCode!= null) dPayeeCode= PayeeCode;
    }
  }
}
