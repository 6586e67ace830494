/*
 * Reads and writes settings rows in a control table keyed by USERID, SECTION, ENTRY and CKEY, with
 * the value in STRVAL, INTVAL, FLOATVAL or TEXTVAL according to TContDataType. Reads build their
 * condition with MakeGetWhere, which for an empty user id keeps only the candidate row with the
 * highest GROUPLEVEL. Writes address one owner through MakeSetWhere and follow an
 * update-then-insert pattern. GroupList and UserList are loaded lazily from the management table
 * and feed GetGroupLevel, which supplies the GROUPLEVEL stamped on written rows. The same settings
 * calls also keep per-table "_LastID" counters under section GENERAL, raised inside transactions
 * with lock timeouts and retries, and "DbChangedTime" stamps whose writers also evict cached
 * master records. Helpers at the end reset order-number counters and align the local clock or a
 * clock offset with the database time.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ClosedXML.Excel;
using System.Runtime.InteropServices;

namespace AlneNix {
 /// <summary>
 /// ＤＢアクセスクラスであり、BUUObjectを最下クラスとして継承し、BU_Operate_Pコンテナを使用する
 /// </summary>
 public class ContStore : SqlBuilder {
  /// <summary>
  /// When true, GetTxtPP, GetIntPP, GetBoolPP, GetDcmPP and GetDblPP return the caller's default at
  /// once without querying the table.
  /// </summary>
  public bool GetDefault = false;
  /// <summary>
  /// The settings SQL built in this class targets this table, so a subclass can override it to run
  /// the same logic against another table.
  /// </summary>
  public virtual string TargetTable { get { return AppStartup.Teigi.Cont.SchemaTable; } }
  //
  public SortedList<string, string> GroupList = new SortedList<string, string>();//グループリスト
  /// <summary>
  /// Maps a user code (ENTRY) to STRVAL from the USERID=ALL, SECTION=USERS rows; when both lists
  /// are empty they count as not yet loaded.
  /// </summary>
  public SortedList<string, string> UserList = new SortedList<string, string>();
  //
  public SettingStore Link = AppStartup.ReportDb;
  /// <summary>
  /// The name goes to the base class; MakeSetWhere later compares Name against RLX, RLC and RLV to
  /// decide which misuse messages to show.
  /// </summary>
  public ContStore (string _Name) : base (_Name) { }
  public void MakeGroupList (SettingStore RL) {
   // Without the management table the method returns before clearing, so both lists keep their old
   // contents, and while they stay empty every lookup tries the load again.
   if (!AppStartup.Teigi.Mnge.IsCreated) return;
   // Clearing first makes a reload rebuild both lists instead of adding to them; SortedList.Add
   // throws if the same ENTRY comes back twice in one result.
   GroupList.Clear ();
   UserList.Clear ();
   //
   MngeData2 CNfi = new MngeData2 (RL);
   // GetSQL returning true means a first row is positioned, so the do/while reads that row before
   // Next advances; false leaves GroupList empty. The same reader object is reused for the users
   // query below.
   if (CNfi.GetSQL ("select ENTRY,TEXTVAL from " + AppStartup.MngeTbl + " where USERID=" + this.QuoteValue ("ALL") + " and SECTION=" + this.QuoteValue ("GROUPS".ToUpper ()), false, null)) {
    do {
     GroupList.Add (CNfi.Entry, CNfi.TextVal);
    } while (CNfi.Next ());
   }
   // User names come from STRVAL, while group names above come from TEXTVAL.
   if (CNfi.GetSQL ("select ENTRY,STRVAL from " + AppStartup.MngeTbl + " where USERID=" + this.QuoteValue ("ALL") + " and SECTION=" + this.QuoteValue ("USERS".ToUpper ()), false, null)) {
    do {
     UserList.Add (CNfi.Entry, CNfi.StrVal);
    } while (CNfi.Next ());
   }
  }
  /// <summary>
  /// Turns a display name back into its code, searching groups before users; for example, with
  /// GroupList {"G01":"Sales"}, "Sales" returns "G01".
  /// </summary>
  public string GetGroupCode (SettingStore RL, string gname) {
   if (GroupList.Count == 0 && UserList.Count == 0) MakeGroupList (RL);
   // IndexOfValue returns the first match in sorted key order, so if "G01" and "G02" both map to
   // "Sales", the result is "G01"; a name found in both lists resolves to the group code.
   if (GroupList.ContainsValue (gname)) {
    int Index = GroupList.IndexOfValue (gname);
    return GroupList.Keys[Index].ToString ();
   }
   if (UserList.ContainsValue (gname)) {
    int index = UserList.IndexOfValue (gname);
    return UserList.Keys[index].ToString ();
   }
   return gname; //GroupListにもUserIDにも無い場合はGROUPCODEをそのまま使う。
  }
  /// <summary>
  /// Gives the GROUPLEVEL written with a row: 0 for "ALL", AppGlobals.MyGroupLevel for a known
  /// group code, and AppGlobals.MaxDataCount99 for a known user or an unknown id. MakeGetWhere's
  /// max(GROUPLEVEL) priority depends on these levels.
  /// </summary>
  public int GetGroupLevel (SettingStore RL, string ui) {
   // Lists load on first use; an empty or null id fails the isNotNull checks and falls through to
   // the default level.
   if (GroupList.Count == 0 && UserList.Count == 0) MakeGroupList (RL);
   //グループリストUSERリストにもないのは99
   int lv = AppGlobals.MaxDataCount99;
   // The comparison is case-sensitive; SetVal, SetContRc and cRc2Upper upper-case the ids they
   // pass, apart from cRc2Upper's fallback to AppGlobals.MyUserID.
   if (ui == "ALL") {
    lv = 0;
   } else if (ui.isNotNull () && GroupList.Count > 0 && GroupList.ContainsKey (ui)) {
    lv = AppGlobals.MyGroupLevel;
   } else if (ui.isNotNull () && UserList.Count > 0 && UserList.ContainsKey (ui)) {
    // A listed user gets the same value as the default; the explicit branch only makes the user
    // case visible.
    lv = AppGlobals.MaxDataCount99;
   }
   return lv;
  }
  /// <summary>
  /// Builds the WHERE for reads. With an explicit UserID only that owner's row matches. With an
  /// empty UserID, sys reads only the ALL row, while other attributes pick the highest-priority row
  /// among ALL, the caller's group and the caller's own user.
  /// </summary>
  public string MakeGetWhere (string UserID, string Section, string Entry, string CKey, AppGlobals.AttribType atr, bool AddWhere) {
   // The method assembles three parts: CNDUID (which owners qualify), ss (the key columns) and CSS
   // (the priority subquery, used only for pub and prv reads with no user id).
   string CND;
   //
   string ss = "";
   string CSS = "";
   string CNDUID = "";
   //
   if (CKey.isNull ()) CKey = "NONE";
   // Section, Entry and CKey are upper-cased to match the stored form, and ss is reused inside the
   // max subquery so both parts look at the same key.
   ss = " SECTION=" + this.QuoteValue (Section.ToUpper ()) + " and ENTRY=" + this.QuoteValue (Entry.ToUpper ()) + " and CKEY=" + this.QuoteValue (CKey.ToUpper ());
   //
   if (UserID.isNull ()) {
    if (atr == AppGlobals.AttribType.sys) {
     // A sys read with no user id matches only the ALL row, with no level subquery.
     CNDUID = "USERID=" + this.QuoteValue ("ALL");
    } else {
     // The user's own row is a candidate for pub and prv alike: prv settings are written under
     // MyUserID (SetUserID, MakeSetWhere), and its GROUPLEVEL puts it above the group and ALL rows.
     CSS = " or USERID=" + this.QuoteValue (AppGlobals.MyUserID.ToUpper ());
     // When the caller has no group, or the group is ALL, only the ALL row and the user's own row
     // are considered, so no group row is added.
     if (AppGlobals.MyGroupID == "ALL" || AppGlobals.MyGroupID.isNull ()) {//M.ADMIN
      CNDUID = "(USERID=" + this.QuoteValue ("ALL") + CSS + ")";
     } else {
      // Trace with MyGroupID "G1" and MyUserID "u1": owners ALL, G1 and U1 qualify, and the
      // subquery keeps only those at the highest GROUPLEVEL, so a U1 row at the user level hides
      // the group and ALL rows. MyGroupID is quoted as it is, without ToUpper. Two candidates at
      // the same top level would both match.
      CNDUID = "(USERID=" + this.QuoteValue ("ALL") + " or USERID=" + this.QuoteValue (AppGlobals.MyGroupID) + CSS + ")";
     }
     //
     CSS = " and GROUPLEVEL=(select max(GROUPLEVEL) from "
      + TargetTable + " where " + CNDUID + " and " + ss + ")";
    }
   } else {
    // With an explicit id, a sys read still resolves to the ALL row; DevelopMode only adds a
    // warning.
    if (atr == AppGlobals.AttribType.sys) {
     if (UserID.ToUpper () != "ALL" && AppGlobals.DevelopMode) {
      Util.MsgS ("Attrib ga sys nanoni UserID ga ALL dewa arimase SECTION" + Section + " ENTRY" + Entry + " User=" + UserID);
     }
     CNDUID = "USERID =" + this.QuoteValue ("ALL");
    } else {
     // Any other attribute reads exactly the named owner, upper-cased, with no level priority.
     CNDUID = "USERID =" + this.QuoteValue (UserID.ToUpper ());
    }
   }
   //
   CND = CNDUID + " and " + ss + CSS;
   // AddWhere false returns the bare condition so a caller can embed it in a larger WHERE.
   if (AddWhere) CND = " where " + CND;
   return CND;
  }
  /// <summary>
  /// Builds the condition for update and delete, which always name a single owner and never use the
  /// GROUPLEVEL subquery; for an empty id, sys writes target ALL and the other cases target
  /// AppGlobals.MyUserID.
  /// </summary>
  public string MakeSetWhere (string UserID, string Section, string Entry, string CKey, AppGlobals.AttribType atr, bool AddWhere) {
   string CND;
   string CNDUID="";
   //
   string ss;
   // Uses the same "NONE" normalisation as MakeGetWhere, so a row written with an empty CKey can
   // be read back with an empty CKey.
   if (CKey.isNull ()) CKey = "NONE";
   ss= " SECTION=" + this.QuoteValue (Section.ToUpper ()) + " and ENTRY=" + this.QuoteValue (Entry.ToUpper ()) + " and CKEY=" + this.QuoteValue (CKey.ToUpper ());
   //
   if (UserID.isNull ()) {
    // Outside the stores named RLX, RLC and RLV, a pub write with no user id only raises a
    // message, and CNDUID stays empty in that branch.
    if (Name.NotIn (new string[] { "RLX", "RLC", "RLV" }) && atr == AppGlobals.AttribType.pub) {
     Util.MsgS ("Attrib ga pub de UserID ga null de kakikomoutosimasita  SECTION=" + Section + " ENTRY=" + Entry);
    } else if (atr == AppGlobals.AttribType.sys) {
     CNDUID = "USERID=" + this.QuoteValue ("ALL");//"ALL";
    } else {
     CNDUID = "USERID =" + this.QuoteValue (AppGlobals.MyUserID.ToUpper ());
    }
   } else {
    // An explicit id other than ALL with sys only produces a message; the write still targets that
    // id, whereas sys reads in MakeGetWhere look only at the ALL row.
    if (Name.NotIn (new string[] { "RLX", "RLC", "RLV" }) && atr == AppGlobals.AttribType.sys && UserID.ToUpper () != "ALL") {
     Util.MsgS ("Attrib ga sys nanoni UserID ga ALL dewa arimase SECTION=" + Section + " ENTRY=" + Entry);
    }
    CNDUID = "USERID =" + this.QuoteValue (UserID.ToUpper ());
   }

   CND = CNDUID + " and " + ss;
   if (AddWhere) CND = " where " + CND;
   return CND;
  }

  /// <summary>
  /// Maps the data type to its value column; any enum value not listed yields an empty string.
  /// </summary>
  private string GetC (TContDataType jjs) {
   string rr = "";
   switch (jjs) {
    case TContDataType.STRING: rr = "STRVAL"; break;
    case TContDataType.INT: rr = "INTVAL"; break;
    case TContDataType.DECIMAL: rr = "FLOATVAL"; break;
    case TContDataType.TEXT: rr = "TEXTVAL"; break;
   }
   return rr.ToUpper ();
  }
  /// <summary>
  /// Selects one value column through MakeGetWhere and runs it with the base GetVal(string). An
  /// exception yields DefVal, a DBNull column yields a typed empty value, and a null result yields
  /// DefVal, optionally first inserting it as a new row. Passing DefVal null makes null the signal
  /// for a missing row, which the _Get...PP methods rely on.
  /// </summary>
  public object GetVal (TContDataType datatype, string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr, bool WriteDef) {
   object CNFI = null;
   //
   if (!AppStartup.Teigi.Cont.IsCreated) return DefVal;
   //
   string CSQL = "select " + GetC (datatype) + " from " + TargetTable + MakeGetWhere (UserID, Section, Entry, CKey, atr, true);
   try {
    CNFI = GetVal (CSQL);
   } catch (Exception) {
    CNFI = DefVal;
   }
   // A row that exists with a NULL column does not fall back to DefVal; for example, GetInt with
   // DefVal 5 on a NULL INTVAL returns 0.
   if (CNFI is DBNull) {
    if (datatype == TContDataType.STRING || datatype == TContDataType.TEXT) {
     CNFI = "";
    } else if (datatype == TContDataType.INT) {
     CNFI = 0;
    } else if (datatype == TContDataType.DECIMAL) {
     CNFI = 0.0M;
    }
   } else if (CNFI == null) {
    // Only a non-null default is written. A default thrown by the caught exception path never
    // reaches here, because CNFI then holds DefVal rather than null.
    if (WriteDef && DefVal != null) {
     TContRc rr;
     rr = new TContRc ();
     // Callers such as GetIntWriteDef pass an empty UserID and CKey; cRc2Upper inside InsertCnt
     // then turns them into AppGlobals.MyUserID and "NONE", so the default row lands under the
     // current user.
     rr.UserID = UserID.ToUpper ();
     rr.Section = Section.ToUpper ();
     rr.Entry = Entry.ToUpper ();
     rr.CKey = CKey.ToUpper ();
     switch (datatype) {
      case TContDataType.STRING: rr.StrVal = Util.ConvS (DefVal); break;
      case TContDataType.INT: rr.IntVal = Util.ConvI (DefVal); break;
      case TContDataType.DECIMAL: rr.FloatVal = Util.ConvD (DefVal); break;
      case TContDataType.TEXT: rr.TextVal = Util.ConvS (DefVal); break;
     }
     InsertCnt (rr);
    }
    // The caller gets DefVal itself, not a value converted to the column type.
    CNFI = DefVal;
   }
   //
   return CNFI;
  }
  public object GetVal (TContDataType datatype, string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr) {
   // Same as the full overload with WriteDef false, so a missing row is never created.
   return GetVal (datatype, UserID, Section, Entry, CKey, DefVal, atr, false);
  }
  public object GetVal (TContDataType datatype, TContRc Rc, AppGlobals.AttribType atr) {
   // Uses the field of Rc that matches datatype as the default, and Rc's owner and key as the
   // lookup.
   object rr = "";
   switch (datatype) {
    case TContDataType.STRING: rr = Rc.StrVal; break;
    case TContDataType.INT: rr = Rc.IntVal; break;
    case TContDataType.DECIMAL: rr = Rc.FloatVal; break;
    case TContDataType.TEXT: rr = Rc.TextVal; break;
   }
   return GetVal (datatype, Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, rr, atr);
  }

  //
  public TContRc GetRc (TContRc DefRc, AppGlobals.AttribType atr) {
   //
   if (!AppStartup.Teigi.Cont.IsCreated) return DefRc;
   //
   string SSQL = "select * from " + TargetTable + MakeGetWhere (DefRc.UserID, DefRc.Section, DefRc.Entry, DefRc.CKey, atr, true);
   // Reads the whole row; on a hit DefRc is replaced by the stored record, and on a miss the
   // passed record is returned as the default.
   ContData CQ = new ContData ();
   if (CQ.GetSQL (SSQL)) DefRc = CQ.All;
   CQ.Free ();
   // Normalisation runs on both outcomes, so an empty UserID comes back as AppGlobals.MyUserID and
   // GroupLevel is recomputed from the owner.
   cRc2Upper (ref DefRc);
   return DefRc;
  }
  /// <summary>
  /// Looks first for a language-specific row whose CKey carries "_" plus
  /// MessageTranslator.ReadLanguage, then falls back to the plain CKey.
  /// </summary>
  public TContRc GetRc_byLang (TContRc DefRc, AppGlobals.AttribType atr, bool byLang) {
   //
   if (!AppStartup.Teigi.Cont.IsCreated) return DefRc;
   //
   string Ssfx = "_" + MessageTranslator.ReadLanguage;
   // For a language value such as EN and CKey "TITLE", this looks up "TITLE_EN"; MakeGetWhere
   // upper-cases it.
   string SSQLs = "select * from " + TargetTable + MakeGetWhere (DefRc.UserID, DefRc.Section, DefRc.Entry, DefRc.CKey + Ssfx, atr, true);
   ContData CQs = new ContData ();
   if (CQs.GetSQL (SSQLs)) DefRc = CQs.All;
   else {
    string SSQL = "select * from " + TargetTable + MakeGetWhere (DefRc.UserID, DefRc.Section, DefRc.Entry, DefRc.CKey, atr, true);
    if (CQs.GetSQL (SSQL)) DefRc = CQs.All;
    // The suffix is added whether or not the fallback found a row, so writing the returned record
    // back with WriteCntRc targets the language row and leaves the plain row unchanged.
    DefRc.CKey = DefRc.CKey + Ssfx;
   }
   CQs.Free ();
   cRc2Upper (ref DefRc);
   return DefRc;
  }
  public TContRc GetRc (string UserID, string Section, string Entry, string CKey, string StrVal, int IntVal, decimal DcmVal, string TextVal = "", AppGlobals.AttribType atr = AppGlobals.AttribType.prv) {
   // SetContRc turns an empty UserID into "ALL" unless atr is pub, so with the default prv this
   // overload reads the ALL row as an explicit owner instead of running the priority lookup.
   TContRc Rc = new TContRc ();
   SetContRc (ref Rc, UserID, Section, Entry, CKey, StrVal, IntVal, DcmVal, TextVal, atr);
   return GetRc (Rc, atr);
  }
  public TContRc GetRc_byLang (string UserID, string Section, string Entry, string CKey, string StrVal, int IntVal, decimal DcmVal, string TextVal, AppGlobals.AttribType atr) {
   TContRc Rc = new TContRc ();
   // Built like the GetRc overload above; through SetContRc an empty CKey becomes "NONE", so the
   // language lookup is "NONE_" plus the language.
   SetContRc (ref Rc, UserID, Section, Entry, CKey, StrVal, IntVal, DcmVal, TextVal, atr);
   return GetRc_byLang (Rc, atr, true);
  }
  public TContRc GetRc (string Section, string Entry, string CKey, string StrVal, int IntVal, decimal DcmVal, string TextVal, AppGlobals.AttribType atr) {
   // Empty UserID, so the owner is decided by SetContRc from atr.
   return GetRc ("", Section, Entry, CKey, StrVal, IntVal, DcmVal, TextVal, atr);
  }
  public TContRc GetRc (string Section, string Entry, string CKey, AppGlobals.AttribType atr) {
   // Defaults of empty string, 0 and 0 are used when no row is found.
   return GetRc (Section, Entry, CKey, "", 0, 0.0M, "", atr);
  }
  public TContRc GetRc (string Section, string Entry, AppGlobals.AttribType atr) {
   // An empty CKey ends up as "NONE".
   return GetRc (Section, Entry, "", "", 0, 0.0M, "", atr);
  }
  //
  public string GetStr (string Section, string Entry, string CKey, string DefVal, AppGlobals.AttribType atr) {
   // An empty UserID means pub and prv reads use the priority lookup and sys reads the ALL row; a
   // miss gives DefVal and a NULL STRVAL gives "".
   object rr = GetVal (TContDataType.STRING, "", Section, Entry, CKey, DefVal, atr);
   return Util.ConvS (rr);
  }
  public string GetStr (string Section, string Entry, string DefVal, AppGlobals.AttribType atr) {
   // Same lookup with no CKey, which means the "NONE" row.
   object rr = GetVal (TContDataType.STRING, "", Section, Entry, "", DefVal, atr);
   return Util.ConvS (rr);
  }
  public string GetStr (TContRc Rc, AppGlobals.AttribType atr) {
   // Rc supplies the key and the default StrVal; Rc.UserID is not used, because the read always
   // passes an empty id.
   return GetStr (Rc.Section, Rc.Entry, Rc.CKey, Rc.StrVal, atr);
  }
  public string GetTxt (string Section, string Entry, string CKey, string DefVal, AppGlobals.AttribType atr) {
   // TEXTVAL counterpart of GetStr.
   object rr = GetVal (TContDataType.TEXT, "", Section, Entry, CKey, DefVal, atr);
   return Util.ConvS (rr);
  }
  public string GetTxt (string Section, string Entry, string DefVal, AppGlobals.AttribType atr = AppGlobals.AttribType.prv) {
   // Defaults to prv, which for reads means the priority lookup across ALL, the group and the
   // user.
   object rr = GetVal (TContDataType.TEXT, "", Section, Entry, "", DefVal, atr);
   return Util.ConvS (rr);
  }
  public string GetTxt (TContRc Rc, AppGlobals.AttribType atr) {
   // Rc.TextVal is the default; Rc.UserID is ignored as in GetStr(TContRc).
   return GetTxt (Rc.Section, Rc.Entry, Rc.CKey, Rc.TextVal, atr);
  }
  //
  public string _GetTxtPP (string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr) {
   // null comes back only when no row matched and DefVal was null, since GetVal returns DefVal on
   // a miss; that lets a caller tell an absent row from a stored empty text.
   object rr = GetVal (TContDataType.TEXT, UserID, Section, Entry, CKey, DefVal, atr);
   if (rr == null) return null;
   return Util.ConvS (rr);
  }
  public string GetTxtPP (string Section, string Entry, string CKey, string DefVal, AppGlobals.AttribType atr) {
   // With GetDefault set, no query is made.
   if (GetDefault) return DefVal;
   object rr = _GetTxtPP ("", Section, Entry, CKey, DefVal, atr);
   // Because DefVal is passed down, this check fires only when DefVal itself is null.
   if (rr == null) return DefVal;
   return Util.ConvS (rr);
  }
  //
  public int GetIntWriteDef (string Section, string Entry, string CKey, int DefVal, AppGlobals.AttribType atr) {
   // WriteDef true means the first read of a missing setting inserts DefVal, so later reads,
   // including other sessions, find a stored row.
   object rr = GetVal (TContDataType.INT, "", Section, Entry, CKey, DefVal, atr, true);
   return Util.ConvI (rr);
  }
  //
  public int GetInt (string Section, string Entry, string CKey, int DefVal, AppGlobals.AttribType atr) {
   object rr = GetVal (TContDataType.INT, "", Section, Entry, CKey, DefVal, atr);
   // Util.ConvI converts whatever GetVal returns, including the DefVal on a miss.
   return Util.ConvI (rr);
  }
  public int GetInt (string Section, string Entry, int DefVal, AppGlobals.AttribType atr) {
   object rr = GetVal (TContDataType.INT, "", Section, Entry, "", DefVal, atr);
   // CKey is empty, so this reads the "NONE" row.
   return Util.ConvI (rr);
  }
  public int GetInt (TContRc Rc, AppGlobals.AttribType atr) {
   // Rc.IntVal is the default; the owner in Rc is ignored.
   return GetInt (Rc.Section, Rc.Entry, Rc.CKey, Rc.IntVal, atr);
  }
  public int? _GetIntPP (string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr) {
   // Returns null for a missing row only when DefVal is null, as with _GetTxtPP.
   object rr = GetVal (TContDataType.INT, UserID, Section, Entry, CKey, DefVal, atr);
   if (rr == null) return null;
   return Util.ConvI (rr);
  }
  public int GetIntPP (string Section, string Entry, string CKey, int DefVal, AppGlobals.AttribType atr) {
   // A default read skips the query; otherwise a null result falls back to DefVal.
   if (GetDefault) return DefVal;
   object rr = _GetIntPP ("", Section, Entry, CKey, DefVal, atr);
   if (rr == null) rr = DefVal;
   return Util.ConvI (rr);
  }
  //
  public bool GetBool (string Section, string Entry, string CKey, bool DefVal, AppGlobals.AttribType atr) {
   // Booleans are stored as 1 or 0 in INTVAL, and only exactly 1 reads as true; for example, a
   // stored 2 reads false, while a missing row with DefVal true reads back the default 1.
   int IDefVal = DefVal ? 1 : 0;
   return (GetInt (Section, Entry, CKey, IDefVal, atr) == 1);
  }
  public bool GetBool (string Section, string Entry, bool DefVal, AppGlobals.AttribType atr) {
   int IDefVal = DefVal ? 1 : 0;
   // Same as above with the "NONE" key.
   return (GetInt (Section, Entry, "", IDefVal, atr) == 1);
  }
  public bool GetBool (TContRc Rc, AppGlobals.AttribType atr, bool DefVal) {
   // Note the argument order (Rc, atr, DefVal); the default comes from DefVal, not from Rc.IntVal.
   return GetBool (Rc.Section, Rc.Entry, Rc.CKey, DefVal, atr);
  }
  public bool? _GetBoolPP (string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr) {
   // Converts with Util.ConvB rather than comparing with 1 as GetBool does.
   object rr = GetVal (TContDataType.INT, UserID, Section, Entry, CKey, DefVal, atr);
   if (rr == null) return null;
   return Util.ConvB (rr);
  }
  public bool GetBoolPP (string Section, string Entry, string CKey, bool DefVal, AppGlobals.AttribType atr) {
   if (GetDefault) return DefVal;
   int IDefVal = DefVal ? 1 : 0;
   // Goes straight to GetVal with the 1/0 default, so a miss returns the default and the final
   // comparison maps it back to DefVal.
   object rr = GetVal (TContDataType.INT, "", Section, Entry, CKey, IDefVal, atr);
   if (rr == null) return DefVal;
   return (Util.ConvI (rr) == 1);
  }
  //
  public decimal GetDcm (string Section, string Entry, string CKey, decimal DefVal, AppGlobals.AttribType atr) {
   object rr = GetVal (TContDataType.DECIMAL, "", Section, Entry, CKey, DefVal, atr);
   // A null or DBNull result gives 0 rather than DefVal; a missing row already returns DefVal from
   // GetVal.
   if (rr == null || rr is DBNull) {
    return 0.0M;
   }
   return Util.ConvD (rr);
  }
  public decimal GetDcm (string Section, string Entry, decimal DefVal, AppGlobals.AttribType atr) {
   // Same as above for the "NONE" key.
   object rr = GetVal (TContDataType.DECIMAL, "", Section, Entry, "", DefVal, atr);
   if (rr == null || rr is DBNull) {
    return 0.0M;
   }
   return Util.ConvD (rr);
  }
  public decimal GetDcm (TContRc Rc, AppGlobals.AttribType atr) {
   // Rc.FloatVal is the default.
   return GetDcm (Rc.Section, Rc.Entry, Rc.CKey, Rc.FloatVal, atr);
  }
  public decimal? _GetDcmPP (string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr) {
   // null only when the row is missing and DefVal is null.
   object rr = GetVal (TContDataType.DECIMAL, UserID, Section, Entry, CKey, DefVal, atr);
   if (rr == null) return null;
   return Util.ConvD (rr);
  }
  public decimal GetDcmPP (string Section, string Entry, string CKey, decimal DefVal, AppGlobals.AttribType atr) {
   // GetDefault or a null result both yield DefVal.
   if (GetDefault) return DefVal;
   object rr = _GetDcmPP ("", Section, Entry, CKey, DefVal, atr);
   if (rr == null) rr = DefVal;
   return Util.ConvD (rr);
  }
  //
  public double GetDbl (string Section, string Entry, string CKey, double DefVal, AppGlobals.AttribType atr) {
   // Doubles share FLOATVAL with decimals; a NULL column comes back from GetVal as decimal 0 and
   // converts to 0.0.
   object rr = GetVal (TContDataType.DECIMAL, "", Section, Entry, CKey, DefVal, atr);
   if (rr == null || rr is DBNull) {
    return 0.0;
   }
   return Util.ConvDbl (rr);
  }
  public double? _GetDblPP (string UserID, string Section, string Entry, string CKey, object DefVal, AppGlobals.AttribType atr) {
   // Nullable double form of _GetDcmPP.
   object rr = GetVal (TContDataType.DECIMAL, UserID, Section, Entry, CKey, DefVal, atr);
   if (rr == null) return null;
   return Util.ConvDbl (rr);
  }
  public double GetDblPP (string Section, string Entry, string CKey, double DefVal, AppGlobals.AttribType atr) {
   // Same fallback rules as GetDcmPP.
   if (GetDefault) return DefVal;
   object rr = _GetDblPP ("", Section, Entry, CKey, DefVal, atr);
   if (rr == null) rr = DefVal;
   return Util.ConvDbl (rr);
  }


  //
  public bool SetVal (string UserID, string Section, string Entry, string CKey, object Val, TContDataType cntDatatype, AppGlobals.AttribType atr) {
   // An Entry that is empty or the literal "NONE" stops the program through AppStartup.Err.Exit
   // before any SQL runs.
   if (Entry.isNull () || Entry == "NONE") AppStartup.Err.Exit ("(Entry.isNull()) || (Entry == GFE.cNone)");
   bool rr = false;

   //変更の場合
   string US = Util.ConvS (Val);
   // The value becomes SQL text: STRING is quoted, TEXT goes through MojiInsLarge, and INT and
   // DECIMAL are placed as the bare string form of the number, for example INTVAL=5.
   switch (cntDatatype) {
    case TContDataType.STRING: US = base.QuoteValue (US); break;
    case TContDataType.TEXT: US = base.MojiInsLarge (US); break;
   }
   //
   string CP = "";
   // Only owners rated at MaxDataCount99 get their GROUPLEVEL rewritten on update; an empty UserID
   // also rates there because it is in neither list, so writes under the current user keep the
   // user level.
   if (GetGroupLevel (Link, UserID.ToUpper ()) == AppGlobals.MaxDataCount99) {//ユーザーデフォルトは常に99
    CP = " GROUPLEVEL=" + AppGlobals.MaxDataCount99.ToString () + ",";
   } 
   //
   string CSQL = "update " + TargetTable + " set " + CP + GetC (cntDatatype) + "=" + US + SetInputDate (false) + MakeSetWhere (UserID, Section, Entry, CKey, atr, true);
   // Success means exactly one row updated; if the condition matched two or more rows, the result
   // is false and nothing is inserted.
   int ii = this.ExeSQL (CSQL);
   rr = (ii == 1);
   // When no row matched, a new row is inserted with the value in the typed field and the other
   // fields left as TContRc defaults.
   if (ii == 0) {//UPDATE対象がない場合
    TContRc Rc = new TContRc ();
    // An empty UserID stays empty here and becomes AppGlobals.MyUserID in cRc2Upper, the owner
    // that MakeSetWhere targeted for prv writes.
    Rc.UserID = UserID.ToUpper ();
    Rc.Section = Section.ToUpper ();
    Rc.Entry = Entry.ToUpper ();
    Rc.CKey = CKey.ToUpper ();
    // cRc2Upper recomputes GroupLevel from the owner inside InsertCnt, so this value is replaced.
    Rc.GroupLevel = GetGroupLevel (Link, Rc.UserID);

    switch (cntDatatype) {
     case TContDataType.STRING: Rc.StrVal = Util.ConvS (Val); break;
     case TContDataType.TEXT: Rc.TextVal = Util.ConvS (Val); break;
     case TContDataType.INT: Rc.IntVal = Util.ConvI (Val); break;
     case TContDataType.DECIMAL: Rc.FloatVal = Util.ConvD (Val); break;
    }
    rr = InsertCnt (Rc);
   }
   return rr;
  }

  public bool SetStr (string UserID, string Section, string Entry, string CKey, string StrVal, AppGlobals.AttribType atr) {
   // Each Set wrapper fixes the column type and forwards to SetVal.
   return SetVal (UserID, Section, Entry, CKey, StrVal, TContDataType.STRING, atr);
  }
  public bool SetStr (string UserID, string Section, string Entry, string StrVal, AppGlobals.AttribType atr) {
   // Overloads without a CKey pass "", which both the update condition and the insert store as
   // "NONE".
   return SetVal (UserID, Section, Entry, "", StrVal, TContDataType.STRING, atr);
  }
  public bool SetStr (TContRc Rc, AppGlobals.AttribType atr) {
   // Uses the owner carried in Rc, unlike the Get...(Rc) overloads.
   return SetStr (Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, Rc.StrVal, atr);
  }
  public bool SetTxt (string UserID, string Section, string Entry, string CKey, string TextVal, AppGlobals.AttribType atr) {
   // TEXTVAL counterpart of SetStr.
   return SetVal (UserID, Section, Entry, CKey, TextVal, TContDataType.TEXT, atr);
  }
  public bool SetTxt (string UserID, string Section, string Entry, string TextVal, AppGlobals.AttribType atr = AppGlobals.AttribType.prv) {
   // Defaults to prv, so an empty UserID writes under AppGlobals.MyUserID.
   return SetVal (UserID, Section, Entry, "", TextVal, TContDataType.TEXT, atr);
  }
  public bool SetTxt (TContRc Rc, AppGlobals.AttribType atr) {
   // Writes Rc.TextVal for Rc's owner and key.
   return SetTxt (Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, Rc.TextVal, atr);
  }
  public bool SetInt (string UserID, string Section, string Entry, string CKey, int IntVal, AppGlobals.AttribType atr) {
   // Writes INTVAL unquoted.
   return SetVal (UserID, Section, Entry, CKey, IntVal, TContDataType.INT, atr);
  }
  public bool SetInt (string UserID, string Section, string Entry, int IntVal, AppGlobals.AttribType atr) {
   // Writes INTVAL for the "NONE" key.
   return SetVal (UserID, Section, Entry, "", IntVal, TContDataType.INT, atr);
  }
  public bool SetInt (TContRc Rc, AppGlobals.AttribType atr) {
   // Writes Rc.IntVal for Rc's owner and key.
   return SetInt (Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, Rc.IntVal, atr);
  }
  public bool SetBool (string UserID, string Section, string Entry, string CKey, bool BoolVal, AppGlobals.AttribType atr) {
   // Stores 1 for true and 0 for false, matching GetBool's comparison with 1.
   int IVal = BoolVal ? 1 : 0;
   return SetVal (UserID, Section, Entry, CKey, IVal, TContDataType.INT, atr);
  }
  public bool SetBool (string UserID, string Section, string Entry, bool BoolVal, AppGlobals.AttribType atr) {
   int IVal = BoolVal ? 1 : 0;
   // Same as above for the "NONE" key.
   return SetVal (UserID, Section, Entry, "", IVal, TContDataType.INT, atr);
  }
  public bool SetBool (TContRc Rc, AppGlobals.AttribType atr) {
   // Writes Rc.IntVal as the flag through SetInt.
   return SetInt (Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, Rc.IntVal, atr);
  }
  public bool SetDcm (string UserID, string Section, string Entry, string CKey, decimal DcmVal, AppGlobals.AttribType atr) {
   // Writes FLOATVAL from the decimal's string form.
   return SetVal (UserID, Section, Entry, CKey, DcmVal, TContDataType.DECIMAL, atr);
  }
  public bool SetDcm (string UserID, string Section, string Entry, decimal DcmVal, AppGlobals.AttribType atr) {
   // Writes FLOATVAL for the "NONE" key.
   return SetVal (UserID, Section, Entry, "", DcmVal, TContDataType.DECIMAL, atr);
  }
  public bool SetDcm (TContRc Rc, AppGlobals.AttribType atr) {
   // Writes Rc.FloatVal for Rc's owner and key.
   return SetDcm (Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, Rc.FloatVal, atr);
  }
  public bool SetDbl (string UserID, string Section, string Entry, string CKey, double DblVal, AppGlobals.AttribType atr) {
   // A double is stored in FLOATVAL through the same DECIMAL path.
   return SetVal (UserID, Section, Entry, CKey, DblVal, TContDataType.DECIMAL, atr);
  }
  //
  //
  public TContRc cRc2Upper (ref TContRc CntRc) {
   // Normalises a record in place before insert, delete and write, and after reads. An empty
   // UserID becomes AppGlobals.MyUserID as it stands, any other id is upper-cased, and an empty
   // CKey becomes "NONE".
   if (CntRc.UserID.isNull ()) {
    CntRc.UserID = AppGlobals.MyUserID;
   } else  CntRc.UserID = CntRc.UserID.ToUpper ();
   // GroupLevel is always recomputed from the owner, replacing any level the caller set: "ALL"
   // gives 0, a GroupList key gives MyGroupLevel, and anything else gives MaxDataCount99.
   CntRc.GroupLevel = GetGroupLevel (Link, CntRc.UserID);
   CntRc.Section = CntRc.Section.ToUpper ();
   CntRc.Entry = CntRc.Entry.ToUpper ();
   if (CntRc.CKey.isNull ())
    CntRc.CKey = "NONE";
   else
    CntRc.CKey = CntRc.CKey.ToUpper ();
   return CntRc;
  }
  //
  public void SetContRc (ref TContRc CntRc, string UserID, string Section, string Entry, string CKey, string StrVal, int IntVal, decimal DcmVal, string TextVal, AppGlobals.AttribType atr) {
   // Trace with an empty UserID: prv or sys makes the owner "ALL", so WriteCnt then updates the
   // ALL row, while pub leaves UserID as the record held it, and cRc2Upper later fills in
   // MyUserID.
   if (UserID.isNull ()) {
    if (atr != AppGlobals.AttribType.pub) {
     CntRc.UserID = "ALL";
    }
   } else {
    CntRc.UserID = UserID.ToUpper ();
   }
   CntRc.Section = Section.ToUpper ();
   // The level depends only on UserID; the four value fields are copied as given, without
   // upper-casing.
   CntRc.GroupLevel = GetGroupLevel (Link, CntRc.UserID);
   CntRc.Entry = Entry.ToUpper ();
   if (CKey.isNull ())
    CntRc.CKey = "NONE";
   else
    CntRc.CKey = CKey.ToUpper ();
   CntRc.StrVal = StrVal;
   CntRc.IntVal = IntVal;
   CntRc.FloatVal = DcmVal;
   CntRc.TextVal = TextVal;
  }
  /// <summary>
  /// Returns false without touching the database until the table exists; the record is normalised
  /// just before the insert.
  /// </summary>
  public bool InsertCnt (TContRc CntRc) {
   if (!AppStartup.Teigi.Cont.IsCreated) return false;
   //
   ContData WDbi = new ContData ();
   try {
    cRc2Upper (ref CntRc);
    return WDbi.Insert (CntRc);
   } finally {
    // Free runs in finally, so it is called even when Insert throws.
    WDbi.Free ();
   }
  }
  /// <summary>
  /// Deletes the record through ContData after normalising it, with no table-existence check.
  /// </summary>
  public bool DeleteCnt (TContRc CntRc) {
   ContData WDbi = new ContData ();
   try {
    cRc2Upper (ref CntRc);
    return WDbi.Delete (CntRc);
   } finally {
    WDbi.Free ();
   }
  }
  //
  public bool WriteCntRc (TContRc Rc, AppGlobals.AttribType atr) {
   if (AppStartup.Teigi.Cont == null) return true; //AppTexas起動時代フレームがまだできていない
   if (!AppStartup.Teigi.Cont.IsCreated) return false;
   // A missing owner only produces a message; cRc2Upper on the next line fills in
   // AppGlobals.MyUserID.
   if (Rc.UserID.isNull ()) {
    Util.MsgS ("UID ga null in WriteCntRc sec=" + Rc.Section + " en=" + Rc.Entry);
   }
   cRc2Upper (ref Rc);
   bool rr;
   string CP = "";
   // Same rule as SetVal: GROUPLEVEL is rewritten only for owners rated at MaxDataCount99.
   if (Rc.GroupLevel == AppGlobals.MaxDataCount99) {
    CP = " GROUPLEVEL=" + AppGlobals.MaxDataCount99.ToString () + ",";
   }
   // All four value columns are written together, so a record read with GetRc and written back
   // keeps every column's value.
   string CSQL = "update " + TargetTable + " set " + CP + " STRVAL=" + QuoteValue (Rc.StrVal) + ",INTVAL=" + Rc.IntVal + ",FLOATVAL=" + Rc.FloatVal + ",TEXTVAL=" + MojiInsLarge (Rc.TextVal) + SetInputDate (false) + MakeSetWhere (Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, atr, true);
   int ii = this.ExeSQL (CSQL);
   // Exactly one updated row counts as success; no match falls back to an insert, and several
   // matches return false.
   rr = (ii == 1);
   if (ii == 0) {//UPDATE対象がない場合
    rr = InsertCnt (Rc);
   }
   return rr;
  }
  public bool DeleteCntRc (TContRc Rc, AppGlobals.AttribType atr) {
   // The "NONE" default is applied here and again inside cRc2Upper.
   if (Rc.CKey.isNull ()) Rc.CKey = "NONE";
   cRc2Upper (ref Rc);
   return DeleteCnt (Rc);
  }
  /// <summary>
  /// Builds the record with SetContRc, so with the default prv an empty UserID writes the ALL row.
  /// </summary>
  public bool WriteCnt (string UserID, string Section, string Entry, string CKey, string StrVal, int IntVal, decimal DcmVal = 0, string TextVal = "", AppGlobals.AttribType atr = AppGlobals.AttribType.prv) {
   TContRc CR;
   CR = new TContRc ();
   SetContRc (ref CR, UserID, Section, Entry, CKey, StrVal, IntVal, DcmVal, TextVal, atr);
   return WriteCntRc (CR, atr);
  }
  public bool DelCnt (string UserID, string Section, string Entry, string CKey, AppGlobals.AttribType atr) {
   // Raw delete through MakeSetWhere; true only when exactly one row was removed.
   string CNF = "Delete from " + TargetTable + MakeSetWhere (UserID, Section, Entry, CKey, atr, true);
   return (1 == this.ExeSQL (CNF));
  }
  public bool DelCnt (string Section, string Entry, AppGlobals.AttribType atr) {
   // Empty owner and key "NONE", so sys deletes the ALL row and prv deletes the current user's
   // row.
   string CNF = "Delete from " + TargetTable + MakeSetWhere ("", Section, Entry, "NONE", atr, true);
   return (1 == this.ExeSQL (CNF));
  }
  //
  /// <summary>
  /// EntryをTable名_LastIDとした_MasterTableの中にLastIDの値を入れ、存在しなければ入れるようにする。
  /// </summary>
  /// <param name="Tbl">テーブル名</param>
  public int GetSetLastID_fromCont_Old (string Tbl) {
   // The counter for table Tbl lives in FLOATVAL of the GENERAL / "<Tbl>_LastID" / NONE row owned
   // by ALL, read and written with pub.
   Tbl = SQL.Lib.GetTableNameOnly (Tbl);
   int rr = 0;
   string CEntry = Tbl + "_LastID";
   BeginTrans ("GetSetLastID_fromCont-" + Tbl, false);
   try {
    string Couns = "GENERAL";
    string Centr = CEntry;
    string Cckey = "NONE";
    AppGlobals.AttribType Catr = AppGlobals.AttribType.pub;

    // SQL Server lock timeout 0 makes a blocked statement fail at once instead of waiting.
    ExeSQLNoCheck ("SET LOCK_TIMEOUT 0;");//通常エラーにはならない。ロックされていなければ代入する。
    // SetInt writes only INTVAL, so on an existing row it leaves the FLOATVAL counter unchanged
    // while its update puts the row under this transaction's write before the read; on a missing
    // row it inserts one. "ALL" rates level 0, so GROUPLEVEL is not rewritten.
    this.SetInt ("ALL", Couns, Centr, Cckey, 0, Catr);//すでに登録されていればこの行は無視

    // Trace: stored 41 gives rr 42, which is written back; GetDcm passes an empty owner, so with
    // pub the read spans ALL, the caller's group and the user, and returns the ALL counter when no
    // other candidate exists.
    rr = Util.ConvI (GetDcm (Couns, Centr, Cckey, 0, Catr)) + 1;
    this.SetDcm ("ALL", Couns, Centr, Cckey, rr, Catr);
    EndTrans ("GetSetLastID_fromCont-" + Tbl);
   } catch (Exception e) {
    // The transaction is rolled back and the error reported; the caller still receives rr as it
    // stood when the exception occurred.
    RBTrans ("GetSetLastID_fromCont-" + Tbl);
    AppStartup.Err.InCatch (e, false);
   }
   return rr;
  }

  /// <summary>
  /// Sets how long the following statements wait for a lock. On SQL Server, a positive value waits
  /// that many milliseconds, 0 fails at once and a negative value waits without limit. On Oracle,
  /// the row is locked now with SELECT FOR UPDATE; other database types do nothing.
  /// </summary>
  public void SetLockTimeOut (int _LockTimeoutMSec, string UserID, string Section, string Entry, string CKey, AppGlobals.AttribType atr) {
   switch (DBType) {
    case TDBType.MSSQLType: {//LockTOの設定
      string SSQL = "";
      if (0 < _LockTimeoutMSec) {
       SSQL = "SET LOCK_TIMEOUT " + _LockTimeoutMSec + ";";
      } else if (_LockTimeoutMSec == 0) {
       SSQL = "SET LOCK_TIMEOUT 0;";
      } else {
       SSQL = "SET LOCK_TIMEOUT -1;";
      }
      ExeSQLNoCheck (SSQL);//通常エラーにはならない。
     }
     break;
    case TDBType.OracleType: {
      string SWaitOption = "";
      string SSQL = "";
      if (0 < _LockTimeoutMSec) {
       // Milliseconds become whole seconds through integer division, for example 2500 becomes wait
       // 2 and 999 becomes wait 0.
       SWaitOption = "wait " + Util.ConvI (_LockTimeoutMSec / 1000);
      } else if (_LockTimeoutMSec == 0) {
       SWaitOption = "nowait";
      } else {
       SWaitOption = ""; //If you omit WAIT, then the database returns control to you immediately and notifies you with an error if another user is using the table.
      }
      // The locked row is the same settings row that the later SetInt and SetDcm calls address.
      SSQL = "select * from " + this.TargetTable + MakeGetWhere (UserID, Section, Entry, CKey, atr, true) + " for update " + SWaitOption;
      this.GetVal (SSQL); //SQLの直接実行では次ステートメントにはロック効かない。GetValでロックを通す
     }
     break;
   }
  }
  /// <summary>
  /// Increments and returns the "&lt;Tbl&gt;_LastID" counter, retrying on lock failures. Each
  /// attempt runs its own transaction; the loop stops at the first success.
  /// </summary>
  public int GetSetLastID_fromCont (string Tbl) {
   Tbl = SQL.Lib.GetTableNameOnly (Tbl);
   int rr = 0;
   string CEntry = Tbl + "_LastID";
   int c99 = AppGlobals.LockMaxRetryCount;
   int ii_timeout = 0;
   // Trace with LockMaxRetryCount 3: jj runs 0 to 3, giving four attempts and three sleeps, and
   // only the first attempt uses LockQueryLockTimeoutFirstMSec.
   for (int jj = 0; jj <= c99; jj++) {
    if (jj == 0) {
     ii_timeout = AppGlobals.LockQueryLockTimeoutFirstMSec;//０回目のみ必ずロックする
    } else {
     //２回目以降はリトライで１秒待って、１秒でtimeout=エラー
     System.Threading.Thread.Sleep (AppGlobals.LockLocalWaitMSec);
     ii_timeout = AppGlobals.LockQueryLockTimeoutWaitMSec;
    }
    BeginTrans ("GetSetLastID_fromCont-" + Tbl, false);
    try {
     //LockTOの設定
     string Couns = "GENERAL";
     string Centr = CEntry;
     string Cckey = "NONE";
     AppGlobals.AttribType Catr = AppGlobals.AttribType.pub;
     // The timeout must be set inside the transaction, before SetInt touches the row.
     SetLockTimeOut(ii_timeout, "ALL", Couns, Centr, Cckey, Catr);
     
     //存在しないならINSERTする
     this.SetInt ("ALL", Couns, Centr, Cckey, 0, Catr);

     //カウントアップして返す
     rr = Util.ConvI (GetDcm (Couns, Centr, Cckey, 0, Catr)) + 1;
     // Same increment as GetSetLastID_fromCont_Old; stored 41 returns 42.
     this.SetDcm ("ALL", Couns, Centr, Cckey, rr, Catr);

     EndTrans ("GetSetLastID_fromCont-" + Tbl);
    } catch (Exception e) {
     // Each failed attempt is rolled back before the next one starts.
     RBTrans ("GetSetLastID_fromCont-" + Tbl);
     //エラー処理
     if (jj == c99) {
      AppStartup.Err.InCatch (e,false);
     } else {
      // Earlier failures drop the newest ErrList entry, so after a later success no retry error is
      // left behind; only the last attempt is reported through InCatch.
      AppStartup.Err.ErrList.RemoveAt (AppStartup.Err.ErrList.Count - 1);
     }
     continue;
    }
    // Reached only after EndTrans succeeds without an exception.
    break;
   }
   return rr;
  }
  public int GetMaxID (string Tbl) {
   // Each call increments the counter, exactly as GetNextID_fromTbl_or_Cont does.
   return GetSetLastID_fromCont (Tbl);
  }
  public void ResetAllPOrder (bool ChkKengen=false) {
   // For each order-number kind, sets AppStartup.Network.LastNumOrder... to Util.GetMaxOrderNum
   // with that kind's fixed argument. With ChkKengen, a kind is reset only when the session has
   // read-write rights on its ParentFnc.
   string Titles = "";
   // Collects the titles of the kinds that were reset, one per line, leaving out titles that start
   // with "●●".
   Action<ConfigItem> AddTitle = delegate (ConfigItem jjt) { if(!jjt.Title.StartsWith("●●")) {Titles = Titles + "\r\n" + jjt.Title; } };
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderWork.ParentFnc))) { AppStartup.Network.LastNumOrderWork = Util.GetMaxOrderNum (1); AddTitle(AppStartup.Pipeline.LastNumOrderWork);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSlip.ParentFnc))) { AppStartup.Network.LastNumOrderSlip = Util.GetMaxOrderNum (3); AddTitle(AppStartup.Pipeline.LastNumOrderSlip);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderGaic.ParentFnc))) { AppStartup.Network.LastNumOrderGaic = Util.GetMaxOrderNum (5); AddTitle(AppStartup.Pipeline.LastNumOrderGaic);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderCons.ParentFnc))) { AppStartup.Network.LastNumOrderCons = Util.GetMaxOrderNum (7); AddTitle(AppStartup.Pipeline.LastNumOrderCons);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderTuika.ParentFnc))) { AppStartup.Network.LastNumOrderTuika = Util.GetMaxOrderNum (9); AddTitle(AppStartup.Pipeline.LastNumOrderTuika);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderHaiso.ParentFnc))) { AppStartup.Network.LastNumOrderHaiso = Util.GetMaxOrderNum (22); AddTitle(AppStartup.Pipeline.LastNumOrderHaiso);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderDelv.ParentFnc))) { AppStartup.Network.LastNumOrderDelv = Util.GetMaxOrderNum (26); AddTitle(AppStartup.Pipeline.LastNumOrderDelv);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderRece.ParentFnc))) { AppStartup.Network.LastNumOrderRece = Util.GetMaxOrderNum (10); AddTitle(AppStartup.Pipeline.LastNumOrderRece);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSrvc.ParentFnc))) { AppStartup.Network.LastNumOrderSrvc = Util.GetMaxOrderNum (24); AddTitle(AppStartup.Pipeline.LastNumOrderSrvc);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderNewSrvc.ParentFnc))) { AppStartup.Network.LastNumOrderNewSrvc = Util.GetMaxOrderNum (25); AddTitle(AppStartup.Pipeline.LastNumOrderNewSrvc);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSonotaJ.ParentFnc))) { AppStartup.Network.LastNumOrderSonotaJ = Util.GetMaxOrderNum (11); AddTitle(AppStartup.Pipeline.LastNumOrderSonotaJ);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSonota.ParentFnc))) { AppStartup.Network.LastNumOrderSonota = Util.GetMaxOrderNum (12); AddTitle(AppStartup.Pipeline.LastNumOrderSonota);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSonotaH.ParentFnc))) { AppStartup.Network.LastNumOrderSonotaH = Util.GetMaxOrderNum (14); AddTitle(AppStartup.Pipeline.LastNumOrderSonotaH);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderIdou.ParentFnc))) { AppStartup.Network.LastNumOrderIdou = Util.GetMaxOrderNum (15); AddTitle(AppStartup.Pipeline.LastNumOrderIdou);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderNyuk.ParentFnc))) { AppStartup.Network.LastNumOrderNyuk = Util.GetMaxOrderNum (16); AddTitle(AppStartup.Pipeline.LastNumOrderNyuk);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderPick.ParentFnc))) { AppStartup.Network.LastNumOrderPick = Util.GetMaxOrderNum (17); AddTitle(AppStartup.Pipeline.LastNumOrderPick);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSeiban.ParentFnc))) { AppStartup.Network.LastNumOrderSeiban = Util.GetMaxOrderNum (18); AddTitle(AppStartup.Pipeline.LastNumOrderSeiban);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSeibanAuto.ParentFnc))) { AppStartup.Network.LastNumOrderSeibanAuto = Util.GetMaxOrderNum (30); AddTitle(AppStartup.Pipeline.LastNumOrderSeibanAuto);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderHsFc.ParentFnc))) { AppStartup.Network.LastNumOrderHsFc = Util.GetMaxOrderNum (19); AddTitle(AppStartup.Pipeline.LastNumOrderHsFc);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderZaikAct.ParentFnc))) { AppStartup.Network.LastNumOrderZaikAct = Util.GetMaxOrderNum (21); AddTitle(AppStartup.Pipeline.LastNumOrderZaikAct);}
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderPay.ParentFnc))) { AppStartup.Network.LastNumOrderPay = Util.GetMaxOrderNum(27); AddTitle(AppStartup.Pipeline.LastNumOrderPay); }
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSky.ParentFnc))) { AppStartup.Network.LastNumOrderSky = Util.GetMaxOrderNum(28); AddTitle(AppStartup.Pipeline.LastNumOrderSky); }
   if(!ChkKengen || (AppStartup.Sessions.MyKengenRW(AppStartup.Pipeline.LastNumOrderSPick.ParentFnc))) { AppStartup.Network.LastNumOrderSPick = Util.GetMaxOrderNum(29); AddTitle(AppStartup.Pipeline.LastNumOrderSPick); }
   // The log entry is written only in the checked mode and only when at least one listed title was
   // added.
   if(ChkKengen && Titles.isNotNull()) { AppStartup.Log.Write(1,MessageTranslator.TransMsg(46294)+"\r\n" + Titles);}
  }
  public void ResetAllPOrder_ifSmall () {
   // Each counter becomes Util.Large of its current NowVal and the value from GetMaxOrderNum; this
   // list covers the kinds of ResetAllPOrder apart from LastNumOrderSky.
   AppStartup.Network.LastNumOrderWork   = Util.Large((int)AppStartup.Pipeline.LastNumOrderWork.NowVal, Util.GetMaxOrderNum (1));
   AppStartup.Network.LastNumOrderSlip   = Util.Large((int)AppStartup.Pipeline.LastNumOrderSlip.NowVal, Util.GetMaxOrderNum (3));
   AppStartup.Network.LastNumOrderGaic   = Util.Large((int)AppStartup.Pipeline.LastNumOrderGaic.NowVal, Util.GetMaxOrderNum (5));
   AppStartup.Network.LastNumOrderCons   = Util.Large((int)AppStartup.Pipeline.LastNumOrderCons.NowVal, Util.GetMaxOrderNum (7));
   AppStartup.Network.LastNumOrderTuika  = Util.Large((int)AppStartup.Pipeline.LastNumOrderTuika.NowVal, Util.GetMaxOrderNum (9));
   AppStartup.Network.LastNumOrderHaiso  = Util.Large((int)AppStartup.Pipeline.LastNumOrderHaiso.NowVal, Util.GetMaxOrderNum (22));
   AppStartup.Network.LastNumOrderDelv   = Util.Large((int)AppStartup.Pipeline.LastNumOrderDelv.NowVal, Util.GetMaxOrderNum (26));
   AppStartup.Network.LastNumOrderRece   = Util.Large((int)AppStartup.Pipeline.LastNumOrderRece.NowVal, Util.GetMaxOrderNum (10));
   AppStartup.Network.LastNumOrderSrvc   = Util.Large((int)AppStartup.Pipeline.LastNumOrderSrvc.NowVal, Util.GetMaxOrderNum (24));
   AppStartup.Network.LastNumOrderNewSrvc= Util.Large((int)AppStartup.Pipeline.LastNumOrderNewSrvc.NowVal, Util.GetMaxOrderNum (25));
   AppStartup.Network.LastNumOrderSonotaJ= Util.Large((int)AppStartup.Pipeline.LastNumOrderSonotaJ.NowVal, Util.GetMaxOrderNum (11));
   AppStartup.Network.LastNumOrderSonota = Util.Large((int)AppStartup.Pipeline.LastNumOrderSonota.NowVal, Util.GetMaxOrderNum (12));
   AppStartup.Network.LastNumOrderSonotaH= Util.Large((int)AppStartup.Pipeline.LastNumOrderSonotaH.NowVal, Util.GetMaxOrderNum (14));
   AppStartup.Network.LastNumOrderIdou   = Util.Large((int)AppStartup.Pipeline.LastNumOrderIdou.NowVal, Util.GetMaxOrderNum (15));
   AppStartup.Network.LastNumOrderNyuk   = Util.Large((int)AppStartup.Pipeline.LastNumOrderNyuk.NowVal, Util.GetMaxOrderNum (16));
   AppStartup.Network.LastNumOrderPick   = Util.Large((int)AppStartup.Pipeline.LastNumOrderPick.NowVal, Util.GetMaxOrderNum (17));
   AppStartup.Network.LastNumOrderSeiban = Util.Large((int)AppStartup.Pipeline.LastNumOrderSeiban.NowVal, Util.GetMaxOrderNum (18));
   AppStartup.Network.LastNumOrderSeibanAuto = Util.Large((int)AppStartup.Pipeline.LastNumOrderSeibanAuto.NowVal, Util.GetMaxOrderNum (30));
   AppStartup.Network.LastNumOrderHsFc   = Util.Large((int)AppStartup.Pipeline.LastNumOrderHsFc.NowVal, Util.GetMaxOrderNum (19));
   AppStartup.Network.LastNumOrderZaikAct= Util.Large((int)AppStartup.Pipeline.LastNumOrderZaikAct.NowVal, Util.GetMaxOrderNum (21));
   AppStartup.Network.LastNumOrderPay    = Util.Large((int)AppStartup.Pipeline.LastNumOrderPay.NowVal, Util.GetMaxOrderNum (27));
   AppStartup.Network.LastNumOrderSPick  = Util.Large((int)AppStartup.Pipeline.LastNumOrderSPick.NowVal, Util.GetMaxOrderNum (29));
  }
  public void ResetLastPOrderSlip (bool ChkCrntContMaxNum) {
   //採番簿のRESTMAXIDの最大値にリセットする。OPRO_タイトルにも反映する。
   //最後の採番を伝票入力以外でも更新するようにしたので（製伝発行など）、DBの値を越えていないかチェックし、越えていれば越えているものを採用する。
   if (ChkCrntContMaxNum) {
    // With the check, each of six kinds goes through Util.ResetCrntOrder with the value read from
    // its table, and the method returns without the direct assignments below.
    int ii = Util.GetMaxOrderNum (1); Util.ResetCrntOrder (AppStartup.Pipeline.LastNumOrderWork, ii);
    ii = Util.GetMaxOrderNum (3); Util.ResetCrntOrder (AppStartup.Pipeline.LastNumOrderSlip, ii);
    ii = Util.GetMaxOrderNum (5); Util.ResetCrntOrder (AppStartup.Pipeline.LastNumOrderGaic, ii);
    ii = Util.GetMaxOrderNum (7); Util.ResetCrntOrder (AppStartup.Pipeline.LastNumOrderCons, ii);
    ii = Util.GetMaxOrderNum (9); Util.ResetCrntOrder (AppStartup.Pipeline.LastNumOrderTuika, ii);
    ii = Util.GetMaxOrderNum (21); Util.ResetCrntOrder (AppStartup.Pipeline.LastNumOrderZaikAct, ii);
    return;
   }
   // Without the check, the same six kinds are overwritten with GetMaxOrderNum directly.
   AppStartup.Network.LastNumOrderWork = Util.GetMaxOrderNum (1);
   AppStartup.Network.LastNumOrderSlip = Util.GetMaxOrderNum (3);
   AppStartup.Network.LastNumOrderGaic = Util.GetMaxOrderNum (5);
   AppStartup.Network.LastNumOrderCons = Util.GetMaxOrderNum (7);
   AppStartup.Network.LastNumOrderTuika = Util.GetMaxOrderNum (9);
   AppStartup.Network.LastNumOrderZaikAct= Util.GetMaxOrderNum(21);
  }
  public void ResetAllPOrderLastID () {
   // Order matters: order numbers are reset first, then every GENERAL row whose ENTRY matches
   // '%_LASTID' is deleted from AppStartup.ContTbl, and then the counters are rebuilt.
   ResetAllPOrder (false);

   //Tbl_LastIDをクリアする。

   ExeSQL ("delete from " + AppStartup.ContTbl + " where SECTION=" + QuoteValue("GENERAL") + " and ENTRY like " + QuoteValue ("%_LASTID"));

   //Tbl_LastIDの初期値をRESMAXIDの値で再作成する。
   SetEachLastID_ToCont (false);
  }
  public void SetLastID_ToCont (string Tbl, bool DoExistChk = false) {
   int ii;
   // The full name, owner included, goes to RestMaxID_fromTbl, while the entry name uses only the
   // bare table name.
   string Tbl_f = Tbl; Tbl = SQL.Lib.GetTableNameOnly (Tbl);
   string Centr = Tbl + "_LastID";
   string s = "GENERAL".ToUpper ();
   string e = Centr.ToUpper ();
   string k = "NONE";
   AppGlobals.AttribType a = AppGlobals.AttribType.pub;
   // With the check, a read with a null default returns null only for a missing row, so an
   // existing counter, even with NULL FLOATVAL (read as 0), is left alone.
   if (DoExistChk) {//既にLastIDが記録されている場合は追写しない
    object _oo = GetVal (TContDataType.DECIMAL, "ALL", s, e, k, null, AppGlobals.AttribType.pub);
    if (_oo != null) { return; }
   }
   // Trace: a table maximum of 500 is stored as 500, and the next GetSetLastID_fromCont returns
   // 501.
   ii = AppStartup.LedgerDb.RestMaxID_fromTbl (Tbl_f);
   SetDcm ("ALL", s, e, k, ii, a);//＋１はクエリー時に加える。
  }
  public void SetEachLastID_ToCont (bool DoExistChk = false) {
   // Seeds counters for these fourteen tables in this order, each call with the same DoExistChk.
   SetLastID_ToCont (AppStartup.DenpTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.HTmpTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.HikiTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.HActTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.TankTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.BaikTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.KanpTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.TrceTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.JrnlTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.TogoTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.RHikTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.LnkATbl, DoExistChk);
   SetLastID_ToCont (AppStartup.SrvcTbl, DoExistChk);
   SetLastID_ToCont (AppStartup.RsrvTbl, DoExistChk);
  }
  //
  public int GetNextID_fromTbl_or_Cont (string Tbl) { return GetSetLastID_fromCont (Tbl); }

  //もし自分より大きければ上げる。小さければ何もしない。今のプログラムにOracle対応を入れていない
  public void SetLastID_ToCont_IfLarger (string Tbl, int dumID) {
   // Raises the counter only upward: stored 300 stays 300 for dumID 250 and becomes 350 for dumID
   // 350; runs in one transaction with no lock timeout or retry.
   int ii = 0;
   Tbl = SQL.Lib.GetTableNameOnly (Tbl);
   string CEntry = Tbl + "_LastID";
   BeginTrans ("GetSetLastID_fromCont-" + Tbl, false);
   try {
    string Couns = "GENERAL";
    string Centr = CEntry;
    string Cckey = "NONE";
    AppGlobals.AttribType Catr = AppGlobals.AttribType.pub;

    // Creates the row if missing, and on an existing row touches only INTVAL, so the FLOATVAL
    // counter is read unchanged below.
    this.SetInt ("ALL", Couns, Centr, Cckey, 0, Catr);
    ii = Util.ConvI (GetDcm (Couns, Centr, Cckey, 0, Catr));
    if (dumID > ii) this.SetDcm ("ALL", Couns, Centr, Cckey, dumID, Catr);
    EndTrans ("GetSetLastID_fromCont-" + Tbl);
   } catch (Exception e) {
    // Rolls back and reports through RBTransErr; the counter keeps its old value.
    RBTransErr ("GetSetLastID_fromCont-" + Tbl, e);
   }
  }
  //
  public int GetLastIDfromHAct () {
   // The counter here is the BUN column of the AID=-1 sentinel row in HActTbl; for example, BUN 77
   // returns 78 and stores 78. If the lock step fails, 0 is returned and nothing is written.
   int rr = 0;
   //LockしてからのGetNewBunからDB操作禁止になっていないが、ぎりぎりDB操作はLockまでに入るので問題ない。
   if (CanLockHALastID ()) {
    // Read and write happen between CanLockHALastID and UnLockHALastID, inside one named
    // transaction.
    rr = 1 + GetInt ("Select BUN from " + AppStartup.HActTbl + " where AID=-1");
    ExeSQL ("update " + AppStartup.HActTbl + " set BUN=" + rr + " where AID=-1");
    UnLockHALastID ();
   }
   return rr;
  }
  /// <summary>
  /// Opens the named transaction and rewrites BUN to itself on the sentinel row so that the row is
  /// written by this transaction before it is read.
  /// </summary>
  public bool CanLockHALastID () {
   bool rr = BeginTrans ("LockHActLastID", true);
   // When no sentinel row exists, one is created with POrder "_LASTNUM" and BUN seeded from the
   // highest AID, never below 0.
   if (ExeSQL ("update " + AppStartup.HActTbl + " set BUN=BUN where AID=-1") < 1) {
    THActRc Rc = new THActRc ();
    Rc.Clear ();
    ActTable LVDi = new ActTable (this);
    LVDi.Open ();
    Rc.POrder = "_LASTNUM";
    Rc.Bun = Util.Large (0, GetInt ("Select Max(AID) from " + AppStartup.HActTbl));
    Rc.AID = -1;
    LVDi.Insert (Rc, TDMode.New);
   }
   // The result is BeginTrans's, not whether the sentinel row existed.
   return rr;
  }
  public bool UnLockHALastID () {
   // Commits the transaction opened by CanLockHALastID under the same name.
   return EndTrans ("LockHActLastID");
  }
  public bool CanLockContLastID_Old (string Tbl) {
   // Begins the named transaction and creates or touches the counter row, with no lock timeout or
   // retry; the transaction is left open for UnLockContLastID.
   Tbl = Util.DropOwnerName (Tbl);
   string CEntry = Tbl + "_LastID";
   string s = "GENERAL".ToUpper ();
   string e = CEntry.ToUpper ();
   string k = "NONE";
   AppGlobals.AttribType a = AppGlobals.AttribType.pub;
   bool rr = BeginTrans ("LockContLastID", false);
   //
   SetInt ("ALL", s, e, k, 0, a);
   return rr;
  }
  /// <summary>
  /// Same retry scheme as GetSetLastID_fromCont, but on success it returns with the transaction
  /// still open, so the caller must finish with UnLockContLastID. After all attempts fail it
  /// returns false with each attempt rolled back.
  /// </summary>
  public bool CanLockContLastID (string Tbl) {
   Tbl = Util.DropOwnerName (Tbl);
   string CEntry = Tbl + "_LastID";
   string s = "GENERAL".ToUpper ();
   string e = CEntry.ToUpper ();
   string k = "NONE";
   AppGlobals.AttribType a = AppGlobals.AttribType.pub;

   int c99 = AppGlobals.LockMaxRetryCount;
   int ii_timeout = 0;
   for (int jj = 0; jj <= c99; jj++) {
    if (jj == 0) {
     ii_timeout = AppGlobals.LockQueryLockTimeoutFirstMSec;//０回目のみ必ずロックする
    } else {
     //２回目以降はリトライで１秒待って、１秒でtimeout=エラー
     System.Threading.Thread.Sleep (AppGlobals.LockLocalWaitMSec);
     ii_timeout = AppGlobals.LockQueryLockTimeoutWaitMSec;
    }
    BeginTrans ("LockContLastID", false);
    try {
     SetLockTimeOut (ii_timeout, "ALL", s, e, k, a);//LockTOの設定
     SetInt ("ALL", s, e, k, 0, a);//存在しないならINSERTする
     // Returning inside try skips the rollback and keeps the transaction, and the row it wrote,
     // open for the caller.
     return true;
    } catch (Exception ex) {
     RBTrans ("LockContLastID");//エラー処理
     if (jj == c99) {
      AppStartup.Err.InCatch (ex,false);
     } else {
      // Earlier failures drop the newest ErrList entry so that only the last attempt is reported.
      AppStartup.Err.ErrList.RemoveAt (AppStartup.Err.ErrList.Count - 1);
     }
    }
   }
   return false;
  }

  public bool UnLockContLastID (string Tbl) {
   // The counter is set to the table's current maximum ID rather than incremented, so rows
   // inserted while the lock was held are reflected; RestMaxID_fromTbl receives the name before
   // the owner is dropped.
   int ii = AppStartup.LedgerDb.RestMaxID_fromTbl (Tbl);
   Tbl = Util.DropOwnerName (Tbl);
   string CEntry = Tbl + "_LastID";
   string s = "GENERAL".ToUpper ();
   string e = CEntry.ToUpper ();
   string k = "NONE";
   AppGlobals.AttribType a = AppGlobals.AttribType.pub;
   SetDcm ("ALL", s, e, k, ii, a);
   // Commits the transaction that CanLockContLastID left open.
   return EndTrans ("LockContLastID");
  }

  public decimal GetKeyChangedTime (string Tbl) {
   // The stamp is the sys ALL row DbChangedTime / "<Tbl>_Key", default 0, compared in the same
   // numeric form that TodayInputDate returns.
   decimal CKChangedTime = GetDcm ("DbChangedTime", Tbl + "_Key", 0, AppGlobals.AttribType.sys);
   if (CKChangedTime > AppStartup.LedgerDb.TodayInputDate ()) {//未来の時間が入っていたら
    WriteKeyChangedTime (Tbl, null);//本日日付に更新する
    CKChangedTime = AppStartup.LedgerDb.TodayInputDate ();//後続の処理が３件に一件しか更新しない問題対策
   }
   return CKChangedTime;
  }
  public void WriteKeyChangedTime (string Tbl, object DelRc = null) {
   // Does nothing unless AppGlobals.WriteChangedTime is set. For known tables it refreshes the
   // in-memory AppGlobals.ChangedTime... value and removes DelRc from that table's cache; DelRc
   // must be of the record type the branch casts to, or the cast throws.
   if (!AppGlobals.WriteChangedTime) return;
   //
   if (Tbl == "XITEM") {
    // For XITEM the removed cache key is DelRc cast to string.
    AppGlobals.ChangedTimeItem = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     AppStartup.MonitorLib.ItemMemory.DeleteItemMemory ((string)DelRc);
    }
   } else if (Tbl == "XSECT") {
    AppGlobals.ChangedTimeSect = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TSectRc Rc = (TSectRc)DelRc;
     AppStartup.MonitorLib.SectMemory.DeleteSectMemory (Rc);
    }
   } else if (Tbl == "XSEIK") {
    AppGlobals.ChangedTimeSeik = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TSeikRc Rc = (TSeikRc)DelRc;
     AppStartup.MonitorLib.SeikMemory.DeleteSeikMemory (Rc);
    }
   } else if (Tbl == "XPRTS") {
    // XPRTS refreshes its time but has no cache eviction.
    AppGlobals.ChangedTimePrts = AppStartup.LedgerDb.TodayInputDate ();
   } else if (Tbl == "XCUST") {
    AppGlobals.ChangedTimeCust = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TCustRc Rc = (TCustRc)DelRc;
     AppStartup.MonitorLib.CustMemory.DeleteCustMemory (Rc);
    }
   } else if (Tbl == "XCURR") {
    AppGlobals.ChangedTimeCurr = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TCurrRc Rc = (TCurrRc)DelRc;
     AppStartup.MonitorLib.CurrMemory.DeleteCurrMemory (Rc);
    }
   } else if (Tbl == "XWORK") {
    AppGlobals.ChangedTimeWork = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TWorkRc Rc = (TWorkRc)DelRc;
     AppStartup.MonitorLib.WorkMemory.DeleteWorkMemory (Rc);
    }
   } else if (Tbl == "XPACK") {
    AppGlobals.ChangedTimePack = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TPackRc Rc = (TPackRc)DelRc;
     AppStartup.MonitorLib.PackMemory.DeletePackMemory (Rc);
    }
   } else if (Tbl == "XCHNG") {
    AppGlobals.ChangedTimeChng = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     CodeChangeRecord Rc = (CodeChangeRecord)DelRc;
     AppStartup.MonitorLib.ChngMemory.DeleteChngMemory (Rc);
    }
   }
   // The database stamp is written for any Tbl, including names not listed above, under the ALL
   // owner with sys.
   SetDcm ("ALL", "DbChangedTime", Tbl + "_Key", AppStartup.LedgerDb.TodayInputDate (), AppGlobals.AttribType.sys);
  }

  public decimal GetValChangedTime (string Tbl) {
   // Value-change stamps use the "<Tbl>_Val" entry, kept apart from the "_Key" stamps; a future
   // value is clamped the same way.
   decimal CVChangedTime = GetDcm ("DbChangedTime", Tbl + "_Val", 0, AppGlobals.AttribType.sys);
   if (CVChangedTime > AppStartup.LedgerDb.TodayInputDate ()) {//未来の時間が入っていたら
    WriteValChangededTime (Tbl, null);//本日日付に更新する
    CVChangedTime = AppStartup.LedgerDb.TodayInputDate ();//後続の処理が３件に一件しか更新しない問題対策
   }
   return CVChangedTime;
  }
  public void WriteValChangededTime (string Tbl, object DelRc = null) {
   // Mirrors WriteKeyChangedTime with the "_Val" entry; the only difference is that XSEIK also
   // clears OrgSeikMemory.
   if (!AppGlobals.WriteChangedTime) return;
   //
   if (Tbl == "XITEM") {
    AppGlobals.ChangedTimeItem = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     AppStartup.MonitorLib.ItemMemory.DeleteItemMemory ((string)DelRc);
    }
   } else if (Tbl == "XSECT") {
    AppGlobals.ChangedTimeSect = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TSectRc Rc = (TSectRc)DelRc;
     AppStartup.MonitorLib.SectMemory.DeleteSectMemory (Rc);
    }
   } else if (Tbl == "XSEIK") {
    AppGlobals.ChangedTimeSeik = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TSeikRc Rc = (TSeikRc)DelRc;
     AppStartup.MonitorLib.SeikMemory.DeleteSeikMemory (Rc);
     // The seik record is removed from both seik caches.
     AppStartup.MonitorLib.OrgSeikMemory.DeleteSeikMemory (Rc);
    }
   } else if (Tbl == "XPRTS") {
    AppGlobals.ChangedTimePrts = AppStartup.LedgerDb.TodayInputDate ();
   } else if (Tbl == "XCUST") {
    AppGlobals.ChangedTimeCust = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TCustRc Rc = (TCustRc)DelRc;
     AppStartup.MonitorLib.CustMemory.DeleteCustMemory (Rc);
    }
   } else if (Tbl == "XCURR") {
    AppGlobals.ChangedTimeCurr = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TCurrRc Rc = (TCurrRc)DelRc;
     AppStartup.MonitorLib.CurrMemory.DeleteCurrMemory (Rc);
    }
   } else if (Tbl == "XWORK") {
    AppGlobals.ChangedTimeWork = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TWorkRc Rc = (TWorkRc)DelRc;
     AppStartup.MonitorLib.WorkMemory.DeleteWorkMemory (Rc);
    }
   } else if (Tbl == "XPACK") {
    AppGlobals.ChangedTimePack = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     TPackRc Rc = (TPackRc)DelRc;
     AppStartup.MonitorLib.PackMemory.DeletePackMemory (Rc);
    }
   } else if (Tbl == "XCHNG") {
    AppGlobals.ChangedTimeChng = AppStartup.LedgerDb.TodayInputDate ();
    if (DelRc.isNotNull()) {
     CodeChangeRecord Rc = (CodeChangeRecord)DelRc;
     AppStartup.MonitorLib.ChngMemory.DeleteChngMemory (Rc);
    }
   }
   // Stamp written for any Tbl, as in WriteKeyChangedTime.
   SetDcm ("ALL", "DbChangedTime", Tbl + "_Val", AppStartup.LedgerDb.TodayInputDate (), AppGlobals.AttribType.sys);
  }
  //
  public decimal? GetDBTime () {
   // Returns whatever GetDcmEx reads for the database time query, or null; SetSysTime rejects
   // null, while SetDbTime's .Value throws InvalidOperationException on it.
   return GetDcmEx (AppStartup.LedgerDb.GetDBTimeSQL (12));
  }
  /// <summary>
  /// Win32 call that sets the machine's local clock; it returns false when Windows refuses, for
  /// example without the system-time privilege.
  /// </summary>
  [DllImport ("kernel32.dll")]
  public static extern bool SetLocalTime (ref SystemTime sysTime);
  /// <summary>
  /// Field order and ushort width must stay as they are, because the struct is passed by reference
  /// to SetLocalTime.
  /// </summary>
  public struct SystemTime {
   public ushort wYear;
   public ushort wMonth;
   public ushort wDayOfWeek;
   public ushort wDay;
   public ushort wHour;
   public ushort wMinute;
   public ushort wSecond;
   public ushort wMiliseconds;
  }
  /// <summary>
  /// Copies each DateTime part into the struct; the result of SetLocalTime is discarded.
  /// </summary>
  public void SetSysTime (DateTime dtm) {
   SystemTime st;
   st = new SystemTime ();
   st.wYear = (ushort)dtm.Year;
   st.wMonth = (ushort)dtm.Month;
   st.wDay = (ushort)dtm.Day;
   st.wHour = (ushort)dtm.Hour;
   st.wMinute = (ushort)dtm.Minute;
   st.wSecond = (ushort)dtm.Second;
   st.wMiliseconds = (ushort)dtm.Millisecond;
   SetLocalTime (ref st);
  }
  /// <summary>
  /// Reads the decimal as twelve digits in the form YYMMDDhhmmss, with "20" prefixed to the
  /// two-digit year; any other length shows a message and returns false. Milliseconds are set to 0.
  /// </summary>
  public bool SetSysTime (decimal? dcm, bool DoMsg, string timeMsg) {
   if (!dcm.HasValue) return false;
   string ss = dcm.ToString ();
   if (ss.Length != 12) {
    Util.MsgS (MessageTranslator.TransMsg(36662) + ss);
    return false;
   }
   // Fields are taken by position: characters 0-1 give the year, 2-3 the month, 4-5 the day, 6-7
   // the hour, 8-9 the minute and 10-11 the second.
   ushort wy = Convert.ToUInt16 ("20" + ss.Substr (0, 2));
   ushort wmo = Convert.ToUInt16 (ss.Substr (2, 2));
   ushort wd = Convert.ToUInt16 (ss.Substr (4, 2));
   ushort wh = Convert.ToUInt16 (ss.Substr (6, 2));
   ushort wmi = Convert.ToUInt16 (ss.Substr (8, 2));
   ushort ws = Convert.ToUInt16 (ss.Substr (10, 2));
   SystemTime st;
   st = new SystemTime ();
   st.wYear = wy;
   st.wMonth = wmo;
   st.wDay = wd;
   st.wHour = wh;
   st.wMinute = wmi;
   st.wSecond = ws;
   st.wMiliseconds = 0;
   // Success is always logged; DoMsg affects only the failure message.
   if (SetLocalTime (ref st)) {
    AppStartup.Log.Write(1,MessageTranslator.TransMsg(36663) + "\r\n" + MessageTranslator.TransMsg (38836) + timeMsg + MessageTranslator.TransMsg (38837) + "\r\n" + MessageTranslator.TransMsg (36665));
    return true;
   } else {
    if (DoMsg) Util.MsgS (MessageTranslator.TransMsg(36663)+"\r\n" + MessageTranslator.TransMsg (38836) + timeMsg + MessageTranslator.TransMsg (38837) + "\r\n" + MessageTranslator.TransMsg (36666) + "\r\n" + MessageTranslator.TransMsg (36667), null);
    return false;
   }
  }
  public bool SetDbTime (bool DoMsg) {
    // DefTime is cleared before the comparison, so an offset left by SetDefTime plays no part
    // here.
    AppGlobals.DefTime = new TimeSpan(0);//グリニッジ等を超えた時刻になるとミリ秒も含めて何時間もずれる場合があるので逐次リセット
    decimal dcm = GetDBTime().Value;
    DateTime dtm = DateTime.Now;
    // "20" plus the database digits is parsed exactly as yyyyMMddHHmmss, so the value must have
    // twelve digits; ParseExact throws FormatException otherwise.
    TimeSpan ts = DateTime.ParseExact("20" + dcm.ToString(), "yyyyMMddHHmmss", null) - dtm;
    // Only whole seconds count: a difference of 90.7 s becomes 90, and with JikanGosa 60 the clock
    // is reset, while a difference at or below JikanGosa returns true unchanged.
    if (Math.Floor(Math.Abs(ts.TotalSeconds)) > AppStartup.Network.JikanGosa) {
     string msg = "";//真ん中の  がないと位置が重なるので注意！
     msg = Math.Floor(Math.Abs(ts.TotalSeconds)).ToString() + " " + MessageTranslator.TransMsg(36168);
     return SetSysTime(dcm, DoMsg, msg);
    }
    return true;
  }
  public bool SetDefTime () {
   //問題にしているのは、Win7終了時などに予告なくシステム時刻を進めておくことで、入力した伝票が１０月１５日期限により起動不可になったケース
   DateTime dtm_2 = GetDBNow ();//タイムラグが発生するのでDB側を先に取る。
   // Read after the database time, so the local reading comes as late as possible after the
   // database call.
   DateTime dtm_1 = DateTime.Now;
   // Stores the offset instead of changing the clock: a database time 5 s ahead of local time
   // gives DefTime +5 s.
   AppGlobals.DefTime = dtm_2 - dtm_1;//仮想日
   return true;
  }
  //
  public string GetOPROparam (FuncItem fc) {
   // The default parameters come from a new OproSession whose template is built from the function
   // name.
   OproSession KP = new OproSession ();
   KP.ServerPrint.TP = Util.makeOproTemplate (fc.Name, 0);
   // A stored pub TEXTVAL for OPROprm / function name / NONE wins; otherwise GetVal returns the
   // default ParamsStr, and ToString is called on whichever is returned.
   return GetVal (TContDataType.TEXT, "", "OPROprm", fc.Name, "NONE", KP.ServerPrint.ParamsStr, AppGlobals.AttribType.pub).ToString ();
  }

  /// <summary>
  /// The ID (column IdFld) of the first row of Tbl, alias t, that WhereOrder (conditions on t and
  /// an order by) selects; 0 when no row matches.
  /// </summary>
  public int NnboIndexFileLookupU (string Tbl, string WhereOrder, string IdFld) {
   return GetInt ("select t." + IdFld + " from " + Tbl + " t where " + WhereOrder);
  }
 }
}
