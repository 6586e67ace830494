/*
 * Wraps several master and transaction tables as row editors that move whole typed records into
 * and out of the current row, and that build literal SQL insert statements. Every constructor
 * fixes the table name from AppStartup and then calls SetDefValInTeigi. A SqlBuilder argument
 * replaces DbControl, and a bool argument goes to the base constructor. Put copies a record into
 * the row, stamps today's input date and the current user, and posts in add mode or under
 * AutoCommit. GetAll reads the row back. Insert skips the row and executes one statement whose
 * column and value lists are built in step.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlneNix {
/// <summary>
/// Only sets the table name and defaults; any other behaviour comes from TogoTable.
/// </summary>
public class OrgTable:TogoTable {
  public OrgTable() {
    tName=AppStartup.TOrgTbl;
    SetDefValInTeigi();
  }
}
public class TemplateTable:TogoTable {
  public TemplateTable() {
    tName=AppStartup.TmplTbl;
    SetDefValInTeigi();
  }
}
/// <summary>
/// Row editor for the drawing part table, exchanging DrawingPartRecord values with the current row
/// or inserting them directly.
/// </summary>
public class EpbmTable:DataRowEditor {
  public EpbmTable() {
    tName=AppStartup.EPBMTbl;
    SetDefValInTeigi();
  }
  /// <summary>
  /// DbControl is assigned before SetDefValInTeigi runs, so the supplied builder is already in
  /// place when defaults are set.
  /// </summary>
  public EpbmTable(SqlBuilder _DBL) { DbControl=_DBL;  tName=AppStartup.EPBMTbl;    SetDefValInTeigi(); }
  /// <summary>
  /// The flag goes to the base constructor; Put later checks AutoCommit to decide whether to post
  /// at once.
  /// </summary>
  public EpbmTable(bool _AutoCommit):base(_AutoCommit) {  tName=AppStartup.EPBMTbl;    SetDefValInTeigi(); }
  public EpbmTable(SqlBuilder _DBL,bool _AutoCommit) :base(_AutoCommit)    { DbControl=_DBL;  tName=AppStartup.EPBMTbl;
        SetDefValInTeigi();    }
  public bool Add(DrawingPartRecord rc) {
    // If no schema is loaded yet, a select whose condition 1=2 matches no row gives Table its
    // columns without fetching data, so the field assignments in Put have columns to write to.
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.EPBMTbl+" where 1=2");
    AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" "+"TEPBMData");
    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
    return   Put(rc,true);
  }
  /// <summary>
  /// Loads the schema if needed and puts the record in add mode, which always posts. It shows no
  /// messages.
  /// </summary>
  public bool AddSumi(DrawingPartRecord rc) {
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.EPBMTbl+" where 1=2");
    return   Put(rc,true);
  }
  /// <summary>
  /// The public overload never forces add mode, so the row is posted only when AutoCommit is set.
  /// </summary>
  public bool Put(DrawingPartRecord rc) {	return   Put (rc,false); }
  /// <summary>
  /// Writes the record straight to the database without touching the current row. Numeric fields go
  /// in through ToString without quotes, and text fields go through DbControl.QuoteValue. INPUTDATE
  /// and INPUTUSER come from today's date and the current user, not from rc.
  /// </summary>
  public bool Insert(DrawingPartRecord rc) {
    // Each step below puts a comma before both the column and the value, so the positions stay
    // aligned; the Remove calls after the list drop the first comma.
    FStr="";                                  VStr="";
    FStr=FStr+"," + "ESTATUS"        ; VStr=VStr+","+rc.EStatus.ToString()                    ;
    FStr=FStr+"," + "ZUBAN"          ; VStr=VStr+","+DbControl.QuoteValue(rc.Zuban)                    ;
    FStr=FStr+"," + "ZREV"           ; VStr=VStr+","+DbControl.QuoteValue(rc.ZRev)                     ;
    FStr=FStr+"," + "KZUBAN"         ; VStr=VStr+","+DbControl.QuoteValue(rc.KZuban)                   ;
    FStr=FStr+"," + "CODE"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Code)                     ;
    FStr=FStr+"," + "REV"            ; VStr=VStr+","+DbControl.QuoteValue(rc.Rev)                      ;
    FStr=FStr+"," + "KCODE"          ; VStr=VStr+","+DbControl.QuoteValue(rc.KCode)                    ;
    FStr=FStr+"," + "KEDA"           ; VStr=VStr+","+rc.KEda.ToString()                       ;
    FStr=FStr+"," + "SDATE"          ; VStr=VStr+","+DbControl.QuoteValue(rc.SDate);
    FStr=FStr+"," + "EDATE"          ; VStr=VStr+","+DbControl.QuoteValue(rc.EDate);
    FStr=FStr+"," + "SIYOU"          ; VStr=VStr+","+rc.Siyou.ToString()                      ;
    FStr=FStr+"," + "SIYOUW"         ; VStr=VStr+","+rc.SiyouW.ToString()                     ;
    FStr=FStr+"," + "SIYOUF"         ; VStr=VStr+","+rc.SiyouF.ToString()                     ;
    FStr=FStr+"," + "ITEMKUBU"       ; VStr=VStr+","+rc.ItemKubu.ToString()                   ;
    FStr=FStr+"," + "BUMO"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Bumo)                     ;
    FStr=FStr+"," + "OPT"            ; VStr=VStr+","+DbControl.QuoteValue(rc.Opt)                      ;
    FStr=FStr+"," + "NOTE"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Note)                     ;
    FStr=FStr+"," + "SYSNOTE"        ; VStr=VStr+","+DbControl.QuoteValue(rc.SysNote)                  ;
    FStr=FStr+"," + "OLDKZUBAN"      ; VStr=VStr+","+DbControl.QuoteValue(rc.OldKZuban)                ;
    FStr=FStr+"," + "OLDCODE"        ; VStr=VStr+","+DbControl.QuoteValue(rc.OldCode);
    FStr=FStr+"," + "OLDKCODE"       ; VStr=VStr+","+DbControl.QuoteValue(rc.OldKCode)                 ;
    FStr=FStr+"," + "OLDSIYOU"       ; VStr=VStr+","+rc.OldSiyou.ToString()                   ;
    FStr=FStr+"," + "OLDSIYOUW"      ; VStr=VStr+","+rc.OldSiyouW.ToString()                  ;
    FStr=FStr+"," + "OLDSIYOUF"      ; VStr=VStr+","+rc.OldSiyouF.ToString()                  ;
    FStr=FStr+"," + "OLDSDATE"       ; VStr=VStr+","+DbControl.QuoteValue(rc.OldSDate);
    FStr=FStr+"," + "OLDEDATE"       ; VStr=VStr+","+DbControl.QuoteValue(rc.OldEDate);
    // This date value is wrapped in single quotes by hand instead of through QuoteValue.
    FStr=FStr+"," + "INPUTDATE"      ; VStr=VStr+",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'"       ;
    FStr=FStr+"," + "INPUTUSER"      ; VStr=VStr+","+DbControl.QuoteValue(AppGlobals.MyUserID)                ;
    // Example: after ESTATUS and ZUBAN, FStr is ",ESTATUS,ZUBAN", and removing index 0 gives
    // "ESTATUS,ZUBAN". The fixed column list means both strings are non-empty here.
    FStr=FStr.Remove(0,1);                    VStr=VStr.Remove(0,1);
    // Runs after both lists are complete and before the statement executes, passing false so no
    // default values are requested.
    InsertEPBMUserFld(false,rc);

    // True when ExeSQLNoCheck reports at least one row; a result of zero or less gives false.
    return 1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values \r\n("+VStr+")");
  }
  /// <summary>
  /// Loads the record into a scratch EpbmTable holding one empty added row, so the user field list
  /// can be built from a table that carries this record. The list is built only while it is still
  /// empty, that is, once per instance.
  /// </summary>
  void InsertEPBMUserFld(bool DoSetDefVal,DrawingPartRecord rc) {
    EpbmTable zuu=new EpbmTable();
    // Put here uses addMode false, so the scratch row is posted only if that instance has
    // AutoCommit set.
    zuu.GetNoData();zuu.AddRow(true);zuu.Put(rc);
    if (UserfldList.Count==0) MakeUserFldList(zuu);
    UserFldInsertStr(DoSetDefVal,zuu);
  }
  /// <summary>
  /// Static, so it can read any DataRowEditor with the same columns. Org true reads the row's
  /// original values and false reads the current ones.
  /// </summary>
  public static DrawingPartRecord GetAll(DataRowEditor ad,bool Org) {
    DrawingPartRecord rc                      =new DrawingPartRecord();
    rc.EStatus          = ad.GetInt("ESTATUS"       , Org);
    rc.Zuban            = ad.GetStr("ZUBAN"         , Org);
    rc.ZRev             = ad.GetStr("ZREV"          , Org);
    rc.KZuban           = ad.GetStr("KZUBAN"        , Org);
    rc.Code             = ad.GetStr("CODE"          , Org);
    rc.Rev              = ad.GetStr("REV"           , Org);
    rc.KCode            = ad.GetStr("KCODE"         , Org);
    rc.KEda             = ad.GetInt("KEDA"          , Org);
    rc.SDate            = ad.GetStr("SDATE"         , Org);
    rc.EDate            = ad.GetStr("EDATE"         , Org);
    rc.Siyou            = ad.GetDcm("SIYOU"         , Org);
    rc.SiyouW           = ad.GetDcm("SIYOUW"        , Org);
    rc.SiyouF           = ad.GetDcm("SIYOUF"        , Org);
    rc.ItemKubu         = ad.GetInt("ITEMKUBU"      , Org);
    rc.Bumo             = ad.GetStr("BUMO"          , Org);
    rc.Opt              = ad.GetStr("OPT"           , Org);
    rc.Note             = ad.GetStr("NOTE"          , Org);
    rc.SysNote          = ad.GetStr("SYSNOTE"       , Org);
    rc.OldKZuban        = ad.GetStr("OLDKZUBAN"     , Org);
    rc.OldCode          = ad.GetStr("OLDCODE"       , Org);
    rc.OldKCode         = ad.GetStr("OLDKCODE"      , Org);
    rc.OldSiyou         = ad.GetDcm("OLDSIYOU"      , Org);
    rc.OldSiyouW        = ad.GetDcm("OLDSIYOUW"     , Org);
    rc.OldSiyouF        = ad.GetDcm("OLDSIYOUF"     , Org);
    rc.OldSDate         = ad.GetStr("OLDSDATE"      , Org);
    rc.OldEDate         = ad.GetStr("OLDEDATE"      , Org);
    // INPUTDATE is read as a decimal, although Insert writes it as a quoted string.
    rc.InputDate        = ad.GetDcm("INPUTDATE"     , Org);
    rc.InputUser        = ad.GetStr("INPUTUSER"     , Org);

    return rc;
  }
  /// <summary>
  /// Copies every field into the current row, then overwrites the input date and user with today's
  /// date and the current user, so those two fields of rc are never used. AddMode stays set only
  /// for the optional post and is cleared afterwards whether or not a post happened.
  /// </summary>
  private bool  Put(DrawingPartRecord rc,bool addMode) {
    AddMode   =addMode;
    EStatus          =rc.EStatus           ;
    Zuban            =rc.Zuban             ;
    DrawingRevision  =rc.ZRev              ;
    KZuban           =rc.KZuban            ;
    Code             =rc.Code              ;
    Revision         =rc.Rev               ;
    KCode            =rc.KCode             ;
    KBranchNumber    =rc.KEda              ;
    SDate            =rc.SDate             ;
    EDate            =rc.EDate             ;
    UsageAmount      =rc.Siyou             ;
    UsageAmountW     =rc.SiyouW            ;
    UsageAmountF     =rc.SiyouF            ;
    ItemKubu         =rc.ItemKubu          ;
    Bumo             =rc.Bumo              ;
    Opt              =rc.Opt               ;
    Note             =rc.Note              ;
    SysNote          =rc.SysNote           ;
    OldKZuban        =rc.OldKZuban         ;
    OldCode          =rc.OldCode           ;
    OldKCode         =rc.OldKCode          ;
    OldSiyou         =rc.OldSiyou          ;
    OldUsageAmountW  =rc.OldSiyouW         ;
    OldSiyouF        =rc.OldSiyouF         ;
    OldSDate         =rc.OldSDate          ;
    OldEDate         =rc.OldEDate          ;
    InputDate        =LL_DBLib.TodayInputDate(false,false);
    InputUser        =AppGlobals.MyUserID;
    // Without AutoCommit or add mode the change stays in the row until the caller posts.
    if (AutoCommit||addMode)   Post(true,false,true);
    AddMode=false;
    return true;
  }
  /// <summary>
  /// The setter always posts after Put, whatever AutoCommit is.
  /// </summary>
  public DrawingPartRecord All {
    get         { return   GetAll(this,false); }
    set         { Put(value,false);  Post(true,false,true); }
  }
  /// <summary>
  /// Exposes the row's original values, so they can be compared with All before a change is posted.
  /// </summary>
  public DrawingPartRecord AllOrg {	get {return   GetAll(this,true);} }
}

/// <summary>
/// Row editor for the drawing code table, with the same Put, GetAll and Insert pattern as the
/// drawing part table but only nine columns.
/// </summary>
public class ZuCdTable:DataRowEditor {
  public ZuCdTable() {
    tName=AppStartup.ZuCdTbl;
    SetDefValInTeigi();
  }
  public ZuCdTable(SqlBuilder _DBL) { DbControl=_DBL;  tName=AppStartup.ZuCdTbl;    SetDefValInTeigi(); }
  public ZuCdTable(bool _AutoCommit):base(_AutoCommit) {  tName=AppStartup.ZuCdTbl;    SetDefValInTeigi(); }
  public ZuCdTable(SqlBuilder _DBL,bool _AutoCommit) :base(_AutoCommit)    { DbControl=_DBL;  tName=AppStartup.ZuCdTbl;
        SetDefValInTeigi();    }
  public bool Add(DrawingCodeRecord rc) {
    // The 1=2 select loads only the column layout, so Put has columns to assign to.
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.ZuCdTbl+" where 1=2");
    AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" "+"TZuCdData");
    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
    return   Put(rc,true);
  }
  /// <summary>
  /// Loads the schema if needed and always posts through add mode, with no messages.
  /// </summary>
  public bool AddSumi(DrawingCodeRecord rc) {
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.ZuCdTbl+" where 1=2");
    return   Put(rc,true);
  }
  /// <summary>
  /// Posts only when AutoCommit is set, because add mode is off.
  /// </summary>
  public bool Put(DrawingCodeRecord rc) {	return   Put (rc,false); }
  /// <summary>
  /// Builds the column and value lists in the same comma-first way as the drawing part insert and
  /// executes a single insert into this table's name.
  /// </summary>
  public bool Insert(DrawingCodeRecord rc) {
    FStr="";                                  VStr="";
    FStr=FStr+"," + "ZUBAN"          ; VStr=VStr+","+DbControl.QuoteValue(rc.Zuban);
    FStr=FStr+"," + "ZNAME"          ; VStr=VStr+","+DbControl.QuoteValue(rc.ZName);
    FStr=FStr+"," + "CODE"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Code);
    FStr=FStr+"," + "NAME"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Name);
    FStr=FStr+"," + "MAINBUMO"       ; VStr=VStr+","+DbControl.QuoteValue(rc.MainBumo)                 ;
    FStr=FStr+"," + "NOTE"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Note)                     ;
    FStr=FStr+"," + "SYSNOTE"        ; VStr=VStr+","+DbControl.QuoteValue(rc.SysNote)                  ;
    FStr=FStr+"," + "INPUTDATE"      ; VStr=VStr+",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'"       ;
    FStr=FStr+"," + "INPUTUSER"      ; VStr=VStr+","+DbControl.QuoteValue(AppGlobals.MyUserID)                ;
    FStr=FStr.Remove(0,1);                    VStr=VStr.Remove(0,1);

    // Default values are requested for the user fields only when Kubu is non-blank according to
    // TextExtensions.isNotNull.
    InsertZuCdUserFld(TextExtensions.isNotNull(Kubu),rc);
    return 1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values \r\n("+VStr+")");
  }
  /// <summary>
  /// Fills a scratch ZuCdTable row with the record so the user field list, built once while empty,
  /// reflects its columns and values.
  /// </summary>
  void InsertZuCdUserFld(bool DoSetDefVal,DrawingCodeRecord rc) {
    ZuCdTable zuu=new ZuCdTable();
    zuu.GetNoData();zuu.AddRow(true);zuu.Put(rc);
    if (UserfldList.Count==0) MakeUserFldList(zuu);
    UserFldInsertStr(DoSetDefVal,zuu);
  }
  /// <summary>
  /// Org picks original or current row values; INPUTDATE is read as a decimal.
  /// </summary>
  public static DrawingCodeRecord GetAll(DataRowEditor ad,bool Org) {
    DrawingCodeRecord rc                      =new DrawingCodeRecord();
    rc.Zuban            = ad.GetStr("ZUBAN"         , Org);
    rc.ZName            = ad.GetStr("ZNAME"         , Org);
    rc.Code             = ad.GetStr("CODE"          , Org);
    rc.Name             = ad.GetStr("NAME"          , Org);
    rc.MainBumo         = ad.GetStr("MAINBUMO"      , Org);
    rc.Note             = ad.GetStr("NOTE"          , Org);
    rc.SysNote          = ad.GetStr("SYSNOTE"       , Org);
    rc.InputDate        = ad.GetDcm("INPUTDATE"     , Org);
    rc.InputUser        = ad.GetStr("INPUTUSER"     , Org);

    return rc;
  }
  /// <summary>
  /// The input date and user in rc are replaced by today's date and the current user. AddMode is
  /// reset to false on return.
  /// </summary>
  private bool  Put(DrawingCodeRecord rc,bool addMode) {
    AddMode   =addMode;
    Zuban            =rc.Zuban             ;
    ZName            =rc.ZName             ;
    Code             =rc.Code              ;
    Name             =rc.Name              ;
    MainBumo         =rc.MainBumo          ;
    Note             =rc.Note              ;
    SysNote          =rc.SysNote           ;
    InputDate        =LL_DBLib.TodayInputDate(false,false);
    InputUser        =AppGlobals.MyUserID;
    if (AutoCommit||addMode)   Post(true,false,true);
    AddMode=false;
    return true;
  }
  public DrawingCodeRecord All {
    get         { return   GetAll(this,false); }
    // Posts every time, after a Put that may already have posted under AutoCommit.
    set         { Put(value,false);  Post(true,false,true); }
  }
  public DrawingCodeRecord AllOrg {	get {return   GetAll(this,true);} }
}
/// <summary>
/// Row editor for the worker table. Inserts can also go to a log table tagged with a change mode.
/// </summary>
public class WManTable:DataRowEditor {
  public WManTable() {
    tName=AppStartup.WManTbl;
    SetDefValInTeigi();
  }
  public WManTable(SqlBuilder _DBL) { DbControl=_DBL;  tName=AppStartup.WManTbl;    SetDefValInTeigi(); }
  public WManTable(bool _AutoCommit):base(_AutoCommit) {  tName=AppStartup.WManTbl;    SetDefValInTeigi(); }
  public WManTable(SqlBuilder _DBL,bool _AutoCommit) :base(_AutoCommit)    { DbControl=_DBL;  tName=AppStartup.WManTbl;
        SetDefValInTeigi();    }
  public bool Add(WorkerRecord rc) {
    // Loads only the column layout through the empty 1=2 select.
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.WManTbl+" where 1=2");
    AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" "+"TWManData");
    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
    return   Put(rc,true);
  }
  public bool AddSumi(WorkerRecord rc) {
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.WManTbl+" where 1=2");
    return   Put(rc,true);
  }
  /// <summary>
  /// Without add mode the row posts only under AutoCommit.
  /// </summary>
  public bool Put(WorkerRecord rc) {	return   Put (rc,false); }
  /// <summary>
  /// Returns the insert statement without executing it. A non-blank Kubu turns it into a log
  /// insert: MKUBU and ORGDATE are added after the leading comma is trimmed, so their own commas
  /// stay, and the target becomes AppStartup.LManTbl instead of this table.
  /// </summary>
  public string InsertStr(WorkerRecord rc,string Kubu,string tName) {
    FStr="";                                  VStr="";
    FStr=FStr+"," + "WMAN"           ; VStr=VStr+","+DbControl.QuoteValue(rc.WMan);
    FStr=FStr+"," + "MNAME"          ; VStr=VStr+","+DbControl.QuoteValue(rc.MName);
    FStr=FStr+"," + "VENDOR"         ; VStr=VStr+","+DbControl.QuoteValue(rc.Vendor);
    FStr=FStr+"," + "HAN"            ; VStr=VStr+","+DbControl.QuoteValue(rc.Han);
    FStr=FStr+"," + "OCC"            ; VStr=VStr+","+DbControl.QuoteValue(rc.Occ);
    FStr=FStr+"," + "NUM"            ; VStr=VStr+","+rc.Num.ToString();
    FStr=FStr+"," + "STARTTIME"      ; VStr=VStr+","+DbControl.QuoteValue(rc.StartTime);
    FStr=FStr+"," + "LASTTIME"       ; VStr=VStr+","+DbControl.QuoteValue(rc.LastTime);
    FStr=FStr+"," + "TNOTIME"        ; VStr=VStr+","+rc.TNoTime.ToString();
    FStr=FStr+"," + "TWORKTIME"      ; VStr=VStr+","+rc.TWorkTime.ToString();
    FStr=FStr+"," + "TSDTIME"        ; VStr=VStr+","+rc.TSdTime.ToString();
    FStr=FStr+"," + "TSA"            ; VStr=VStr+","+rc.TSa.ToString();
    FStr=FStr+"," + "TRATIO"         ; VStr=VStr+","+rc.TRatio.ToString();
    FStr=FStr+"," + "NOTE"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Note);
    FStr=FStr+"," + "SYSNOTE"        ; VStr=VStr+","+DbControl.QuoteValue(rc.SysNote);
    FStr=FStr+"," + "INPUTDATE"      ; VStr=VStr+",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'"       ;
    FStr=FStr+"," + "INPUTUSER"      ; VStr=VStr+","+DbControl.QuoteValue(AppGlobals.MyUserID);
    FStr=FStr.Remove(0,1);                    VStr=VStr.Remove(0,1);

    // Example: with Kubu "X", FStr ends in ",INPUTUSER,MKUBU,ORGDATE" and VStr ends in the quoted
    // user, then 'X', then the quoted update date. Kubu is quoted by hand, not through QuoteValue.
    if (TextExtensions.isNotNull(Kubu))   {FStr=FStr+","+"MKUBU"; VStr=VStr+",'"+Kubu+"'";
                              FStr=FStr+","+"ORGDATE"; VStr=VStr+",'"+LL_DBLib.TodayKousinDate()+"'";}

    // Runs before the statement string is returned, asking for default values only on the log
    // path.
    InsertWManUserFld(TextExtensions.isNotNull(Kubu),rc);
    // this.tName is needed because the tName parameter hides the field.
    return
      (TextExtensions.isNotNull(Kubu))?
      "insert into "+AppStartup.LManTbl+" ("+FStr+")\r\n values \r\n("+VStr+")" :
      "insert into "+this.tName+" ("+FStr+")\r\n values \r\n("+VStr+")";
  }
  /// <summary>
  /// Fills a scratch WManTable row with the record before the user field list is built (only while
  /// it is empty) and the user field insert is prepared.
  /// </summary>
  void InsertWManUserFld(bool DoSetDefVal,WorkerRecord rc) {
    WManTable zuu=new WManTable();
    zuu.GetNoData();zuu.AddRow(true);zuu.Put(rc);
    if (UserfldList.Count==0) MakeUserFldList(zuu);
    UserFldInsertStr(DoSetDefVal,zuu);
  }
  /// <summary>
  /// Trace: Insert(rc, TDMode.New) with the defaults has IsLogTbl false, so trm is empty and the
  /// row goes to the worker table. Because the mode is not err and DoWriteLog is true,
  /// InsertLogATrn then calls Insert(rc, New, false, true), which builds the mode string and sends
  /// the row through the log form of InsertStr.
  /// </summary>
  public bool Insert(WorkerRecord rc,TDMode Kubu=TDMode.err,bool DoWriteLog=true,bool IsLogTbl=false) {
    string trm="";
    // Only the log path turns the mode into a marker string. A plain insert passes an empty
    // string, and InsertStr then targets the main table.
    if (IsLogTbl)  trm=MakeDModeStr(Kubu);
    int irt=DbControl.ExeSQLNoCheck(InsertStr(rc,trm,tName));
    // Writes a log copy after the main insert unless the mode is err or logging is turned off. The
    // log result does not change the returned value.
    if (Kubu!=TDMode.err&&DoWriteLog )  InsertLogATrn(rc,rc,Kubu, false);
    return 1<=irt;
  }
  /// <summary>
  /// Writes a log row only when AppStartup.Network.DoLogWriteWMan is 1. Modi and New log the new
  /// record, and Del logs the original. Any other mode, or logging turned off, returns true without
  /// writing.
  /// </summary>
  public bool InsertLogATrn(WorkerRecord orgrc,WorkerRecord newrc,TDMode mode=TDMode.err,bool InDelAct=false) {
    bool irf=true;
    if (AppStartup.Network.DoLogWriteWMan==1) {
      // The nested Insert passes DoWriteLog false, so it cannot log again, and IsLogTbl true, so
      // it uses the log form of the statement.
      if (mode.In(TDMode.Modi,TDMode.New)) irf=Insert(newrc,mode,false,true);
      else if (mode.In(TDMode.Del)) irf=Insert(orgrc,mode,false,true);
    }
    return irf;
  }
  /// <summary>
  /// Reads each worker column from the current values, or from the original values when Org is
  /// true; numeric columns come back as decimals.
  /// </summary>
  public static WorkerRecord GetAll(DataRowEditor ad,bool Org) {
    WorkerRecord rc                           =new WorkerRecord();
    rc.WMan             = ad.GetStr("WMAN"          , Org);
    rc.MName            = ad.GetStr("MNAME"         , Org);
    rc.Vendor           = ad.GetStr("VENDOR"        , Org);
    rc.Han              = ad.GetStr("HAN"           , Org);
    rc.Occ              = ad.GetStr("OCC"           , Org);
    rc.Num              = ad.GetDcm("NUM"           , Org);
    rc.StartTime        = ad.GetStr("STARTTIME"     , Org);
    rc.LastTime         = ad.GetStr("LASTTIME"      , Org);
    rc.TNoTime          = ad.GetDcm("TNOTIME"       , Org);
    rc.TWorkTime        = ad.GetDcm("TWORKTIME"     , Org);
    rc.TSdTime          = ad.GetDcm("TSDTIME"       , Org);
    rc.TSa              = ad.GetDcm("TSA"           , Org);
    rc.TRatio           = ad.GetDcm("TRATIO"        , Org);
    rc.Note             = ad.GetStr("NOTE"          , Org);
    rc.SysNote          = ad.GetStr("SYSNOTE"       , Org);
    rc.InputDate        = ad.GetDcm("INPUTDATE"     , Org);
    rc.InputUser        = ad.GetStr("INPUTUSER"     , Org);

    return rc;
  }
  /// <summary>
  /// The input date and user always come from today's date and the current user. AddMode is cleared
  /// after the optional post.
  /// </summary>
  private bool  Put(WorkerRecord rc,bool addMode) {
    AddMode   =addMode;
    WMan             =rc.WMan              ;
    MName            =rc.MName             ;
    Vendor           =rc.Vendor            ;
    Han              =rc.Han               ;
    Occ              =rc.Occ               ;
    Num              =rc.Num               ;
    StartTime        =rc.StartTime         ;
    LastTime         =rc.LastTime          ;
    TNoTime          =rc.TNoTime           ;
    TWorkTime        =rc.TWorkTime         ;
    TSdTime          =rc.TSdTime           ;
    TSa              =rc.TSa               ;
    TRatio           =rc.TRatio            ;
    Note             =rc.Note              ;
    SysNote          =rc.SysNote           ;
    InputDate        =LL_DBLib.TodayInputDate(false,false);
    InputUser        =AppGlobals.MyUserID;
    if (AutoCommit||addMode)   Post(true,false,true);
    AddMode=false;
    return true;
  }
  public WorkerRecord All {
    get         { return   GetAll(this,false); }
    // Posts unconditionally after Put.
    set         { Put(value,false);  Post(true,false,true); }
  }
  public WorkerRecord AllOrg {	get {return   GetAll(this,true);} }
}
/// <summary>
/// Row editor for the activity table, with the same record exchange and direct insert pattern as
/// the other editors here.
/// </summary>
public class ActTable3:DataRowEditor {
  public ActTable3() {
    tName=AppStartup.TActTbl;
    SetDefValInTeigi();
  }
  public ActTable3(SqlBuilder _DBL) { DbControl=_DBL;  tName=AppStartup.TActTbl;    SetDefValInTeigi(); }
  public ActTable3(bool _AutoCommit):base(_AutoCommit) {  tName=AppStartup.TActTbl;    SetDefValInTeigi(); }
  public ActTable3(SqlBuilder _DBL,bool _AutoCommit) :base(_AutoCommit)    { DbControl=_DBL;  tName=AppStartup.TActTbl;
        SetDefValInTeigi();    }
  public bool Add(TTActRc rc) {
    // The 1=2 select brings in only the column layout, with no rows.
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.TActTbl+" where 1=2");
    AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" "+"TTActData");
    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
    return   Put(rc,true);
  }
  /// <summary>
  /// Loads the schema if needed and always posts, through add mode, with no messages.
  /// </summary>
  public bool AddSumi(TTActRc rc) {
    if (Table.Columns.Count==0) GetSQL("select * from "+AppStartup.TActTbl+" where 1=2");
    return   Put(rc,true);
  }
  public bool Put(TTActRc rc) {	return   Put (rc,false); }
  /// <summary>
  /// Inserts seventeen columns directly, with numbers unquoted and text quoted, stamped with
  /// today's date and the current user.
  /// </summary>
  public bool Insert(TTActRc rc) {
    FStr="";                                  VStr="";
    FStr=FStr+"," + "YMD"            ; VStr=VStr+","+DbControl.QuoteValue(rc.YMD);
    FStr=FStr+"," + "WMAN"           ; VStr=VStr+","+DbControl.QuoteValue(rc.WMan);
    FStr=FStr+"," + "VENDOR"         ; VStr=VStr+","+DbControl.QuoteValue(rc.Vendor);
    FStr=FStr+"," + "HAN"            ; VStr=VStr+","+DbControl.QuoteValue(rc.Han);
    FStr=FStr+"," + "NUM"            ; VStr=VStr+","+rc.Num.ToString();
    FStr=FStr+"," + "STARTTIME"      ; VStr=VStr+","+DbControl.QuoteValue(rc.StartTime);
    FStr=FStr+"," + "LASTTIME"       ; VStr=VStr+","+DbControl.QuoteValue(rc.LastTime);
    FStr=FStr+"," + "RECESS"         ; VStr=VStr+","+rc.Recess.ToString();
    FStr=FStr+"," + "NOTIME"         ; VStr=VStr+","+rc.NoTime.ToString();
    FStr=FStr+"," + "WORKTIME"       ; VStr=VStr+","+rc.WorkTime.ToString();
    FStr=FStr+"," + "SDTIME"         ; VStr=VStr+","+rc.SdTime.ToString();
    FStr=FStr+"," + "SA"             ; VStr=VStr+","+rc.Sa.ToString();
    FStr=FStr+"," + "RATIO"          ; VStr=VStr+","+rc.Ratio.ToString();
    FStr=FStr+"," + "NOTE"           ; VStr=VStr+","+DbControl.QuoteValue(rc.Note);
    FStr=FStr+"," + "SYSNOTE"        ; VStr=VStr+","+DbControl.QuoteValue(rc.SysNote);
    FStr=FStr+"," + "INPUTDATE"      ; VStr=VStr+",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'"       ;
    FStr=FStr+"," + "INPUTUSER"      ; VStr=VStr+","+DbControl.QuoteValue(AppGlobals.MyUserID);
    FStr=FStr.Remove(0,1);                    VStr=VStr.Remove(0,1);

    // Called after the lists are trimmed and before execution, with default values turned off.
    InsertTActUserFld(false,rc);
    // True only when at least one row is reported.
    return 1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values \r\n("+VStr+")");
  }
  /// <summary>
  /// Fills a scratch ActTable3 row with the record; the user field list is built from it only while
  /// the list is empty.
  /// </summary>
  void InsertTActUserFld(bool DoSetDefVal,TTActRc rc) {
    ActTable3 zuu=new ActTable3();
    zuu.GetNoData();zuu.AddRow(true);zuu.Put(rc);
    if (UserfldList.Count==0) MakeUserFldList(zuu);
    UserFldInsertStr(DoSetDefVal,zuu);
  }
  /// <summary>
  /// Static reader shared by callers with any editor over these columns; Org chooses original or
  /// current values.
  /// </summary>
  public static TTActRc GetAll(DataRowEditor ad,bool Org) {
    TTActRc rc                                =new TTActRc();
    rc.YMD              = ad.GetStr("YMD"           , Org);
    rc.WMan             = ad.GetStr("WMAN"          , Org);
    rc.Vendor           = ad.GetStr("VENDOR"        , Org);
    rc.Han              = ad.GetStr("HAN"           , Org);
    rc.Num              = ad.GetDcm("NUM"           , Org);
    rc.StartTime        = ad.GetStr("STARTTIME"     , Org);
    rc.LastTime         = ad.GetStr("LASTTIME"      , Org);
    rc.Recess           = ad.GetDcm("RECESS"        , Org);
    rc.NoTime           = ad.GetDcm("NOTIME"        , Org);
    rc.WorkTime         = ad.GetDcm("WORKTIME"      , Org);
    rc.SdTime           = ad.GetDcm("SDTIME"        , Org);
    rc.Sa               = ad.GetDcm("SA"            , Org);
    rc.Ratio            = ad.GetDcm("RATIO"         , Org);
    rc.Note             = ad.GetStr("NOTE"          , Org);
    rc.SysNote          = ad.GetStr("SYSNOTE"       , Org);
    rc.InputDate        = ad.GetDcm("INPUTDATE"     , Org);
    rc.InputUser        = ad.GetStr("INPUTUSER"     , Org);

    return rc;
  }
  /// <summary>
  /// Overwrites the input date and user with today's date and the current user, and posts only
  /// under AutoCommit or add mode.
  /// </summary>
  private bool  Put(TTActRc rc,bool addMode) {
    AddMode   =addMode;
    YMD              =rc.YMD               ;
    WMan             =rc.WMan              ;
    Vendor           =rc.Vendor            ;
    Han              =rc.Han               ;
    Num              =rc.Num               ;
    StartTime        =rc.StartTime         ;
    LastTime         =rc.LastTime          ;
    Recess           =rc.Recess            ;
    NoTime           =rc.NoTime            ;
    WorkTime         =rc.WorkTime          ;
    SdTime           =rc.SdTime            ;
    Sa               =rc.Sa                ;
    Ratio            =rc.Ratio             ;
    Note             =rc.Note              ;
    SysNote          =rc.SysNote           ;
    InputDate        =LL_DBLib.TodayInputDate(false,false);
    InputUser        =AppGlobals.MyUserID;
    if (AutoCommit||addMode)   Post(true,false,true);
    AddMode=false;
    return true;
  }
  public TTActRc All {
    get         { return   GetAll(this,false); }
    // The setter posts whatever the AutoCommit setting is.
    set         { Put(value,false);  Post(true,false,true); }
  }
  public TTActRc AllOrg {	get {return   GetAll(this,true);} }
}
}
