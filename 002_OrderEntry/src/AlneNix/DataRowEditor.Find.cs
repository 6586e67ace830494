/*
 * Writes audit rows into the ATrnTbl table, extends table definitions with database columns they
 * lack, and fills those extra user fields, optionally from SQL templates. It also provides lookups
 * that either move CurrentIndex within the rows already loaded or reload the editor through
 * GetSQL. WriteATrn either copies the current row column by column or consumes the FStr/VStr
 * lists. Those lists are comma-joined field names and values, which UserFldInsertStr appends to.
 * MakeUserFldList must run before UserFldInsertStr, because it fills UserfldList. Several Find
 * methods skip the query when the cached Code, Bumo or Cust already matches and the matching stale
 * flag is false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using TTableType = AlneNix.TTableType;
using TFieldType = AlneNix.TFieldType;

using System.Data.OleDb;


namespace AlneNix
{
public partial class DataRowEditor
{
  /// <summary>
  /// Inserts one row into ATrnTbl for the table Tbl, with DKUBU set from the table and the mode.
  /// The method returns silently when the global skip flag is set, the mode is unsupported, the
  /// table is not listed, or that table's Network write flag is off. HenkanList renames source
  /// fields to target fields. ListforChk, when given, supplies the KBAN/AKUBU values used in the
  /// gating checks instead of the current row.
  /// </summary>
  public void WriteATrn(string Tbl, TDMode mode, 
    Dictionary<string, string> HenkanList = null, bool FstrClear = false, Dictionary<string, string> ListforChk = null)
  {
    if (AppGlobals.SkipWriteATrn)
    {
      return;
    }
    // flgList decides where KBAN is read for the slip and SAct tables: from ListforChk when the
    // list is given, otherwise from the current row.
    bool flgList = TextExtensions.isNotNull(ListforChk);
    //
    if (FstrClear)
    {
      // Emptying FStr forces the column-copy branch below, so any field/value lists left over from
      // an earlier call are ignored.
      FStr = "";
      VStr = "";
    }

    string tmpS = "";
    string tKbn = "0";
    string fN, fV;
    string fS = "";
    string fSrc = "";
    string DKubu = "";
    string dKbn = "";
    //
    if (mode == TDMode.New) { dKbn = "-" + AppStartup.Network.DKubuNew; }
    else if (mode == TDMode.Modi) { dKbn = "-" + AppStartup.Network.DKubuModi; }
    else if (mode == TDMode.Del) { dKbn = "-" + AppStartup.Network.DKubuDel; }
    else if (mode == TDMode.MinusJitu) {dKbn = "-" + AppStartup.Network.DKubuAka;}
    else { return; }
    //
    if (Tbl == AppStartup.SlipTbl) { if (flgList) { ListforChk.TryGetValue("KBAN", out tmpS); tKbn = tmpS; } else { tKbn = GetStr("KBAN"); }; if (converter.ConvI(tKbn) != 0) { if (!AppStartup.Network.WriteKJob) { return; } } else { if (!AppStartup.Network.WriteSlip) { return; } } }
    else if (Tbl == AppStartup.SActTbl) { if (flgList) { ListforChk.TryGetValue("KBAN", out tmpS); tKbn = tmpS; } else { tKbn = GetStr("KBAN"); } if (converter.ConvI(tKbn) != 0) { if (!AppStartup.Network.WriteKAct) { return; } } else { if (!AppStartup.Network.WriteSAct) { return; } } }
    else if (Tbl == AppStartup.PActTbl && FieldExist("FROMHR") && fromHR == "H") { if (!AppStartup.Network.WritePAct) { return; } DKubu = "PA" + dKbn; }
    else if (Tbl == AppStartup.PActTbl && FieldExist("FROMHR") && fromHR == "R") { if (!AppStartup.Network.WriteRPac) { return; } DKubu = "PR" + dKbn; }
    else if (Tbl == AppStartup.HikiTbl) { if (!AppStartup.Network.WriteHiki) { return; } }
    else if (Tbl == AppStartup.HActTbl)
    {
      // AKUBU is always read from the current row, even when ListforChk is given, and the list's
      // AKUBU is checked in addition to it.
      string AKubu = GetStr("AKUBU");
      if (!AppStartup.Network.WriteHAct) { return; } 
      // Unless WriteAllHAct is set, the row is skipped when the row's AKUBU is non-empty and
      // outside HikiKubuSet, or when the list's AKUBU is outside it. An empty row AKUBU with no
      // list passes through and is written.
      if (!AppStartup.Network.WriteAllHAct &&
          ((TextExtensions.NotIn(AKubu, AppGlobals.HikiKubuSet) && TextExtensions.isNotNull(AKubu)) ||
          (flgList && ListforChk.TryGetValue("AKUBU", out tmpS) && TextExtensions.NotIn(tmpS, AppGlobals.HikiKubuSet)) ))
      {
        return;
      }
    }
    else if (Tbl == AppStartup.ReceTbl)
    {
      if (!AppStartup.Network.WriteRece) { return; }
      // Default renaming maps SORDER to PORDER and SEDA to PEDA. A caller-supplied map replaces
      // this default entirely rather than merging with it.
      if (HenkanList == null)
      {
        HenkanList = new Dictionary<string, string>
        {
          { "SORDER", "PORDER" },
          { "SEDA", "PEDA" }
        };
      }

    }
    else if (Tbl == AppStartup.RActTbl)
    {
      if (!AppStartup.Network.WriteRAct) { return; }
      if (HenkanList == null)
      {
        HenkanList = new Dictionary<string, string>
        {
          { "SORDER", "PORDER" },
          { "SEDA", "PEDA" }
        };
      }

    }
    else if (Tbl == AppStartup.SeibTbl)
    {
      if (!AppStartup.Network.WriteSeib) { return; }
    }
    else { return; }
    //
    if (TextExtensions.isNull(DKubu))
    {
      // Tables that did not set DKubu above use converter.GetDKubu(Tbl) followed by the mode
      // suffix. PAct rows with FROMHR "H" keep "PA" plus that suffix, for example "PA-" followed
      // by DKubuNew.
      DKubu = converter.GetDKubu(Tbl) + dKbn;
    }
    //
    if (TextExtensions.isNull(FStr))
    {
      LL_DBLib.CopyDt2Dt(this, LL_DBLib.ATrnData, null, true, HenkanList, true, true);
      // Builds two parallel lists, each entry prefixed with a comma: fSrc holds column names and
      // fS holds SQL literals. A source column is kept only if its name, after renaming, exists in
      // ATrnData.
      for (int i = 0; i < this.Table.Columns.Count; i++)
      {
        fN = this.Table.Columns[i].ColumnName;
        if (HenkanList != null && HenkanList.ContainsKey(fN)) { fN = HenkanList[fN]; }
        if (LL_DBLib.ATrnData.FieldExist(fN))
        {
          fSrc = fSrc + "," + fN;
          AppGlobals.TFieldType fType = LL_DBLib.GetFieldType(this.Table.Columns[i]);
          // An INPUTDATE that is empty or "0" is replaced by today's input date as a quoted
          // literal. Any other value is quoted as given.
          if (fN == "INPUTDATE")
          {
            string tStr = GetStr(i);
            if (TextExtensions.isNull(tStr) || tStr == "0")
            {
              fS = fS + ",'" + LL_DBLib.TodayInputDate(false,false).ToString()+"'";
            }
            else
            {
              fS = fS + "," + LL_DBLib.MojiIns(tStr);
            }
          }
          else if (TextExtensions.In(fType, AppGlobals.TFieldType.ftString, AppGlobals.TFieldType.ftDateTime))
          {
            // On Oracle, DateTime values are wrapped by DateTimeIns around the quoted text. Other
            // databases receive the quoted text directly.
            if (LL_DBLib.DBType == TDBType.OracleType && fType == AppGlobals.TFieldType.ftDateTime)
            {
              fS = fS + "," + LL_DBLib.DateTimeIns(LL_DBLib.MojiIns(GetStr(i)));
            }
            else
            {
              fS = fS + "," + LL_DBLib.MojiIns(GetStr(i));
            }
          }
          else
          {
            fV = GetStr(i);
            // Empty numeric values become 0 so that the VALUES list never contains an empty slot.
            if (TextExtensions.isNull(fV)) { fV = "0"; }
            fS = fS + "," + fV;
          }
        }
      }

      // Drops the leading comma, so ",CODE,QTY" becomes "CODE,QTY".
      fSrc = TextExtensions.RemoveStart(fSrc, 1);
      fS = TextExtensions.RemoveStart(fS, 1);
      // DKUBU is always the first column, followed by the collected columns in the source table's
      // column order.
      LL_DBLib.ExeSQL("insert into " + AppStartup.ATrnTbl + " (DKUBU," + fSrc + ") values (" + LL_DBLib.MojiIns(DKubu) + "," + fS + ")");
      return;
    }
    //
    do
    {
      // CutStr removes the next field name from FStr. Every iteration also removes exactly one
      // value from VStr, even for fields the audit table lacks, so names and values stay paired.
      // Because this is a do-while loop, it runs at least once.
      fN = AppStartup.Ui.CutStr(ref FStr);
      if (HenkanList != null && HenkanList.ContainsKey(fN)) { fN = HenkanList[fN]; }
      if (LL_DBLib.ATrnData.FieldExist(fN))
      {
        // The type is taken from the audit table's column rather than the source column, so the
        // Oracle DateTime wrapping follows the target schema.
        AppGlobals.TFieldType fType = LL_DBLib.GetFieldType(LL_DBLib.ATrnData.Table.Columns[fN]);
        if (LL_DBLib.DBType == TDBType.OracleType && fType == AppGlobals.TFieldType.ftDateTime)
        {
          fSrc = fSrc + "," + fN;
          fS = fS + "," + LL_DBLib.DateTimeIns(AppStartup.Ui.CutStrOmitSingleQuotation(ref VStr));
        }
        else
        {
          fSrc = fSrc + "," + fN;
          fS = fS + "," + AppStartup.Ui.CutStrOmitSingleQuotation(ref VStr);
        }
      }
      else
      {
        // Discards the value whose field is not in ATrnData, keeping VStr aligned with FStr.
        AppStartup.Ui.CutStrOmitSingleQuotation(ref VStr);
      }
    } while (TextExtensions.isNotNull(FStr));

    fSrc = TextExtensions.RemoveStart(fSrc, 1);
    fS = TextExtensions.RemoveStart(fS, 1);
    // After the loop, FStr and VStr have been consumed by the cutting calls, so a repeated call
    // starts from the column-copy branch unless the lists are rebuilt.
    LL_DBLib.ExeSQL("insert into " + AppStartup.ATrnTbl + " (DKUBU," + fSrc + ") values (" + LL_DBLib.MojiIns(DKubu) + "," + fS + ")");
  }
  //
  public void SetDefValInTeigi()
  {
    // The ContTbl and MngeTbl tables are never extended. An empty tName also returns without any
    // message.
    if (TextExtensions.isNull(tName) || TextExtensions.In(tName, AppStartup.ContTbl, AppStartup.MngeTbl)) { return; }
    TxTable myTable = AppStartup.Teigi.GetTable(tName);
    // User fields are loaded once per created table; CheckedUserFields stops repeated schema
    // queries.
    if (!myTable.CheckedUserFields && myTable.IsCreated)
    {
      AddUserFldListTeigi();
    }
  }
  //
  public void AddUserFldListTeigi(string TName = "")
  {
    // When no table name is given in either the argument or the instance, this shows a message and
    // returns.
    if (TextExtensions.isNull(TName) && TextExtensions.isNull(tName))
    {
      converter.MsgS("tName is null at AddUserFldListTeigi()");
      return;
    }
    if (TextExtensions.isNull(TName)) { TName = tName; }
    // Only definitions that exist, are created and have TableType Table are extended.
    if (AppStartup.Teigi.GetTable(TName) == null) { return; }
    if (!AppStartup.Teigi.GetTable(TName).IsCreated
      || AppStartup.Teigi.GetTable(TName).TableType != TTableType.Table) { return; }
    // When the ledger keeps a log table for TName, the log table's definition is extended first,
    // through a recursive call with the log table name.
    if (AppStartup.LedgerDb.HoldLogTbl(TName)) { AddUserFldListTeigi(AppStartup.LedgerDb.TblToLTbl(TName)); }
    if (!AppStartup.Teigi.GetTable(TName).CheckedUserFields)
    {
      // A definition that is not inited and has no fields is initialised first, so that its own
      // fields are not mistaken for user fields.
      if (!AppStartup.Teigi.GetTable(TName).Inited && AppStartup.Teigi.GetTable(TName)._fields.Count == 0) { AppStartup.Teigi.GetTable(TName).Init(); }
      DataRowEditor myTable = new DataRowEditor();
      if (tName == AppStartup.MngeTbl) { myTable.SetDBCtrl(AppStartup.ReportDb); }
      // The condition "where 1=2" returns no rows, so only the column schema is fetched.
      myTable.GetSQL("select * from " + TName + " where 1=2");

      foreach (DataColumn myDtCol in myTable.Table.Columns)
      {
        // Any database column whose Caption is not already a defined field becomes a user field.
        if (!AppStartup.Teigi.GetTable(TName)._fields.ContainsKey(myDtCol.Caption))
        {
          FieldDef myFld = new FieldDef();
          myFld.isUserField = true;
          object defaultVal = "";
          ImeMode iMode = ImeMode.NoControl;
          int keta = 0;
          TFieldType fType = TFieldType.Other;
          int scale = 0;
          // Numeric and other non-text columns default to 0, with IME off and length NumKeta.
          // Decimal columns also take their scale from the database.
          if (myDtCol.DataType != typeof(string) && myDtCol.DataType != typeof(DateTime))
          {
            defaultVal = 0;
            iMode = ImeMode.Off;
            keta = AppStartup.Network.NumKeta;
            if (myDtCol.DataType == typeof(decimal)) { fType = TFieldType.Decimal; scale = converter.GetColumnScale(TName, myDtCol.Caption); }
            else if (myDtCol.DataType == typeof(int)) { fType = TFieldType.Int; }
            else if (myDtCol.DataType == typeof(double)) { fType = TFieldType.Float; }
            else if (myDtCol.DataType == typeof(bool)) { fType = TFieldType.Bool; }
            else { fType = TFieldType.Other; }
          }
          else if (myDtCol.DataType == typeof(DateTime))
          {
            // DateTime columns default to DBNull, keep length 0 and keep type Other.
            defaultVal = DBNull.Value;
          }
          else if (myDtCol.DataType == typeof(string))
          {
            // String columns keep the empty-string default and take their length from the database
            // column.
            keta = converter.GetColumnLength(TName, myDtCol.Caption, false);
            fType = TFieldType.String;
          }
          AppStartup.Teigi.GetTable(TName).AddField(myFld, myDtCol.Caption, "", defaultVal, TFieldTp.tpNon, "", iMode, keta, fType, scale);
        }
      }
      // Set only after every column is processed, so the whole definition is marked as checked at
      // once.
      AppStartup.Teigi.GetTable(TName).CheckedUserFields = true;
    }
  }
  //
  public void MakeUserFldList(DataRowEditor Data)
  {
    // The guard tests this instance's tName, while the lookups below use Data.tName.
    if (TextExtensions.isNull(tName))
    {
      converter.MsgS("tName is null at MakeUserFldList()");
      return;
    }
    if (AppStartup.Teigi.GetTable(Data.tName) == null) { return; }
    // Ensures the definition has its user fields before they are enumerated.
    AddUserFldListTeigi("");
    if (UserfldList.Count > 0) { UserfldList.Clear(); }
    Userfld myUfld = new Userfld();

    foreach (FieldDef item in AppStartup.Teigi.GetTable(Data.tName).Fields)
    {
      if (item.isUserField && Data.FieldExist(item.Name))
      {
        myUfld.FieldName2 = item.Name;
        myUfld.Value2 = Data.GetVal(item.Name);
        // Looks up the USERSQL template for this table and field. An empty result means the row's
        // own value is used without any SQL.
        myUfld.UserSql2 = LL_DBLib.GetStr("select USERSQL from " + AppStartup.UfldTbl
              + " where TNAME=" + LL_DBLib.MojiIns(AppStartup.Teigi.GetTable(Data.tName).TableName) + " and FIELD=" + LL_DBLib.MojiIns(myUfld.FieldName2));
        UserfldList.Add(myUfld);
      }
    }
  }
  //
  public void UserFldInsertStr(bool IsLogTbl, DataRowEditor insData)
  {
    // Appends ",FIELD" to FStr and ",value" to VStr for each entry in UserfldList. These are the
    // lists WriteATrn consumes when FStr is not empty. The value comes from the row, then from
    // USERSQL, then from the field's default.
    object tmpVal;

    TxTable myDef = null;
    // For a log insert, the definition is taken from the log counterpart table, unless tName is
    // already in LogTblSet.
    if (IsLogTbl && TextExtensions.NotIn(tName,AppGlobals.LogTblSet))
    {
      myDef = AppStartup.Teigi.GetTable(AppStartup.LedgerDb.TblToLTbl(tName));
    }
    else
    {
      myDef = AppStartup.Teigi.GetTable(tName);
    }
    //

    foreach (Userfld item in this.UserfldList)
    {
      // Only fields whose name the chosen definition resolves back to the same name are emitted.
      if (myDef.GetField(item.FieldName2).Name == item.FieldName2)
      {
        AppGlobals.TFieldType fType = DbControl.GetFieldType(insData.Table.Columns[item.FieldName2]);
        object defVal = AppStartup.Teigi.GetTable(tName).GetField(item.FieldName2).DefaultVal;
        tmpVal = item.Value2;
        if (insData != null && TextExtensions.isNotNull(item.UserSql2))
        {
          // For numeric types, USERSQL runs when the value is empty or equals the field default.
          // For example, an Int field with default 0 and value 0 is computed by the SQL. Other
          // types run the SQL only when the value is empty.
          if (TextExtensions.In(fType, AppGlobals.TFieldType.ftAutoInc, AppGlobals.TFieldType.ftDecimal,
            AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat, AppGlobals.TFieldType.ftInteger))
          {
            if (TextExtensions.isNull(tmpVal) || converter.ConvD(tmpVal) == converter.ConvD(defVal))
            {
              tmpVal = GetUserSQLValue(item.UserSql2, insData);
            }
          }
          else
          {
            if (TextExtensions.isNull(tmpVal))
            {
              tmpVal = GetUserSQLValue(item.UserSql2, insData);
            }
          }
        }
        // Still empty after the SQL, for example because the SQL returned DBNull, so the field's
        // default value is used.
        if (TextExtensions.isNull(tmpVal))
        {
          tmpVal = AppStartup.Teigi.GetTable(tName).GetField(item.FieldName2).DefaultVal;
        }
        // The Oracle DateTime decision uses this instance's column type, not insData's.
        fType = DbControl.GetFieldType(Table.Columns[item.FieldName2]);
        if (LL_DBLib.DBType == TDBType.OracleType && fType == AppGlobals.TFieldType.ftDateTime)
        {
          FStr = FStr + "," + item.FieldName2;
          VStr = VStr + "," + DbControl.DateTimeIns(DbControl.QuoteValue(tmpVal.ToString()));
        }
        else
        {
          FStr = FStr + "," + item.FieldName2;
          VStr = VStr + "," + DbControl.QuoteValue(tmpVal.ToString());
        }
      }
    }
  }
  //
  public object GetUserSQLValue(string usql, DataRowEditor ad)
  {
    // Replaces each [FIELD] placeholder in the template with that field's value from ad, then runs
    // the query and returns the single result.
    List<TFld_Type> tList = new List<TFld_Type>();
    usql = LL_DBLib.X_TblHenkan(usql, false, true);
    string FName;
    string usql2 = usql;
    int p1 = 0;
    // Each pass cuts the first bracketed token out of the working copy usql2, so the next search
    // finds the following token. The brackets are then trimmed off to get the field name.
    int p2 = TextExtensions.Pos(usql2, "[", false);
    while (p2 >= 0)
    {
      p1 = TextExtensions.Pos(usql2, "]", false);
      FName = TextExtensions.SubstringPos(usql2, p2, p1);
      usql2 = usql2.Remove(p2, FName.Length);
      FName = TextExtensions.Substr(FName, 1, (FName.Length - 2));
      TFld_Type fType = new TFld_Type();
      fType.Fld = FName;
      fType.fType = ad.GetFieldType(FName);
      if (!tList.Contains(fType))
      {
        tList.Add(fType);
      }
      p2 = TextExtensions.Pos(usql2, "[", false);
    }
    foreach (TFld_Type fType2 in tList)
    {
      // String fields are quoted through MojiIns, while other types are inserted as raw text. For
      // "where CODE=[CODE]" with CODE "A1", the query becomes "where CODE=" followed by the quoted
      // "A1".
      string vTmp = ad.GetVal(fType2.Fld).ToString();
      if (fType2.fType == AppGlobals.TFieldType.ftString)
      {
        vTmp = LL_DBLib.MojiIns(vTmp);
      }
      // Replace substitutes every occurrence, so a field used twice is filled in both places.
      usql = usql.Replace("[" + fType2.Fld + "]", vTmp);
    }
    // A null result is turned into DBNull.Value, which UserFldInsertStr treats as empty and then
    // falls back to the field default.
    object result = LL_DBLib.GetVal(usql);
    if (result == null)
    {
      return DBNull.Value;
    }
    return result;
  }

  public void SaveCurrent()
  {
    // Keeps only one saved position, so a second SaveCurrent overwrites the first before
    // RestorCurrent reads it.
    SavedCurrent = CurrentIndex;
  }
  //
  public void RestorCurrent()
  {
    CurrentIndex = SavedCurrent;
  }
  //
  public bool LFindCode(string dCode)
  {
    // Searches only the rows already loaded in Table, with DataTable.Select, and issues no
    // database query. On a match, CurrentIndex moves to the first matching row; otherwise
    // CurrentIndex is left unchanged.
    bool tmpL = false;
    DataRow[] Rows;
    Rows = Table.Select("CODE=" + AppStartup.LedgerDb.MojiInsS(dCode));
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool LFindZaik(string dCode, string dHokan)
  {
    bool tmpL = false;
    DataRow[] Rows;
    // Both CODE and HOKAN must match. The same loaded-rows search applies.
    Rows = Table.Select("CODE=" + AppStartup.LedgerDb.MojiInsS(dCode) + " and HOKAN=" + AppStartup.LedgerDb.MojiInsS(dHokan));
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool LFindSOrderEda(string dSOrder, int dSEda)
  {
    bool tmpL = false;
    DataRow[] Rows;
    // SEDA is compared as an unquoted number.
    Rows = Table.Select("SORDER=" + AppStartup.LedgerDb.MojiInsS(dSOrder) + " and SEDA=" + dSEda.ToString());
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool LFindCodeKCode(string dCode, string dKCode)
  {
    bool tmpL = false;
    DataRow[] Rows;
    // Matches CODE and KCODE on the loaded rows only.
    Rows = Table.Select("CODE=" + AppStartup.LedgerDb.MojiInsS(dCode) + " and KCODE=" + AppStartup.LedgerDb.MojiInsS(dKCode));
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool LFindCodeKCodeKEda(string dCode, string dKCode, string dKEda)
  {
    bool tmpL = false;
    DataRow[] Rows;
    // KEDA arrives as a string and is appended unquoted, so it must already be valid expression
    // text.
    Rows = Table.Select("CODE=" + AppStartup.LedgerDb.MojiInsS(dCode) + " and KCODE=" + AppStartup.LedgerDb.MojiInsS(dKCode) + " and KEDA=" + dKEda);
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool LFindPCodeJEdaNextEda(string dPCode, int dJEda, int dNextEda)
  {
    bool tmpL = false;
    DataRow[] Rows;
    // Matches the string PCODE and the integers JEDA and NEXTEDA on the loaded rows.
    Rows = Table.Select("PCODE=" + AppStartup.LedgerDb.MojiInsS(dPCode) + " and JEDA=" + dJEda.ToString() + " and NEXTEDA=" + dNextEda.ToString());
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool LFindSeibanJEdaNextEda(string dSeiban, int dJEda, int dNextEda)
  {
    bool tmpL = false;
    DataRow[] Rows;
    // Same as the PCODE search, but keyed on SEIBAN.
    Rows = Table.Select("SEIBAN=" + AppStartup.LedgerDb.MojiInsS(dSeiban) + " and JEDA=" + dJEda.ToString() + " and NEXTEDA=" + dNextEda.ToString());
    if (Rows.Length >= 1)
    {
      CurrentIndex = Table.Rows.IndexOf(Rows[0]);
      tmpL = true;
    }
    else
    {
      tmpL = false;
    }
    return tmpL;
  }
  //
  public bool FindItem(string FieldStr, string dCode, string dBumo, bool DoErr = true)
  {
    bool Result = false;

    // An empty code calls ExitEmg before returning false.
    if (TextExtensions.isNull(dCode))
    {
      AppStartup.Err.ExitEmg("FindItem de CODE ga kuuhaku desu");
      return false;
    }
    // Without a BUMO, the item row is joined on the head table's MAINBUMO.
    if (TextExtensions.isNullBumo(dBumo))
    {
      Result = GetSQL("select " + FieldStr + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=" + DbControl.QuoteValue(dCode) + " and i.BUMO=h.MAINBUMO");
    }
    else
    {
      Result = GetSQL("select " + FieldStr + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=" + DbControl.QuoteValue(dCode) + " and i.BUMO=" + DbControl.QuoteValue(dBumo));
    }
    if (Result == false)
    {
      // Fallback: if no row matched with the BUMO condition, the query is repeated without it. A
      // hit is then logged together with the code and the requested bumo.
      Result = GetSQL("select " + FieldStr + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE="
        + DbControl.QuoteValue(dCode) + " and h.CODE=" + DbControl.QuoteValue(dCode));
      if (Result == true)
      {
        AppStartup.Log.Write(1, MessageTranslator.TransMsg(35648) + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo, true);
      }
    }
    // The error runs only when both the BUMO query and the fallback found nothing and DoErr is
    // true.
    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(34302) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    // Clears codeStale so that later cached lookups can trust the loaded data.
    codeStale = false;
    return Result;
  }
  //
  public bool FindCode(string dCode)
  {
    bool Result = false;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    else
    {
      // When the loaded Code already equals dCode and is not stale, the method returns true
      // without querying.
      if (Code == dCode && codeStale == false)
      {
        return true;
      }
    }
    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode));
    codeStale = false;

    return Result;
  }
  //
  public bool FindCodeBumoFH(string FieldStr, string dCode, string dBumo, bool DoErr = true)
  {
    bool Result = false;

    // Like FindItem, but without the fallback query that drops the BUMO condition.
    if (TextExtensions.isNull(dCode))
    {
      AppStartup.Err.ExitEmg("FindCodeBumoFH de CODE ga kuuhaku desu");
      return false;
    }
    if (TextExtensions.isNullBumo(dBumo))
    {
      Result = GetSQL("select " + FieldStr + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=" + DbControl.QuoteValue(dCode) + " and i.BUMO=h.MAINBUMO");
    }
    else
    {
      Result = GetSQL("select " + FieldStr + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=" + DbControl.QuoteValue(dCode) + " and i.BUMO=" + DbControl.QuoteValue(dBumo));
    }
    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(34302) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    codeStale = false;
    return Result;
  }
  //
  public bool FindCodeBumo(string dCode, string dBumo, bool DoErr = true)
  {
    bool Result = false;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    // An empty bumo is replaced by the code's main bumo before the cache check, so the cache
    // compares against the resolved value.
    if (TextExtensions.isNullBumo(dBumo))
    {
      dBumo = LL_DBLib.GetMainBumo(dCode);
    }
    if (Code == dCode && Bumo == dBumo && codeStale == false)
    {
      return true;
    }
    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode) + " and BUMO=" + DbControl.QuoteValue(dBumo));
    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(34302) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    codeStale = false;
    return Result;
  }
  //
  public bool FindCodeBumoH(string dCode, string dBumo, bool DoErr = true)
  {
    bool Result = false;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    if (TextExtensions.isNullBumo(dBumo))
    {
      dBumo = LL_DBLib.GetMainBumo(dCode);
    }
    // Same cache rule as FindCodeBumo, but the query joins the item and head tables.
    if (Code == dCode && Bumo == dBumo && codeStale == false)
    {
      return true;
    }
    Result = GetSQL("select * from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=" + DbControl.QuoteValue(dCode) + " and i.BUMO=" + DbControl.QuoteValue(dBumo));
    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(34302) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    codeStale = false;
    return Result;
  }
  //
  public bool FindCodeBumoHA(string dCode, string dBumo, bool DoErr = true)
  {
    bool Result = false;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    // Unlike FindCodeBumoH, there is no cache check here, so this always requeries.
    if (TextExtensions.isNullBumo(dBumo))
    {
      dBumo = LL_DBLib.GetMainBumo(dCode);
    }
    Result = GetSQL("select * from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=" + DbControl.QuoteValue(dCode) + " and i.BUMO=" + DbControl.QuoteValue(dBumo));
    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(34302) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    codeStale = false;
    return Result;
  }
  //
  public bool FindCodeBumoF(string FieldStr, string dCode, string dBumo, bool DoErr = true)
  {
    bool Result = false;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    if (TextExtensions.isNullBumo(dBumo))
    {
      dBumo = LL_DBLib.GetMainBumo(dCode);
    }
    // Selects only FieldStr from tName. Like the HA variant, it has no cache check.
    Result = GetSQL("select " + FieldStr + " from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode) + " and BUMO=" + DbControl.QuoteValue(dBumo));
    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(34302) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    codeStale = false;
    return Result;
  }
  //
  public bool FindCodeBumoHIF(string FieldStr, string dCode, string dBumo, bool DoErr = true)
  {
    bool Result;
    // Without a BUMO, tmpSQL joins on MAINBUMO instead. The error uses a different message from
    // the other lookups.
    string tmpSQL = " i.BUMO=" + DbControl.QuoteValue(dBumo);

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    if (TextExtensions.isNullBumo(dBumo))
    {
      tmpSQL = " i.BUMO=h.MAINBUMO";
    }

    Result = GetSQL("select " + FieldStr + " from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i Where h.CODE=" + DbControl.QuoteValue(dCode)
        + " and h.CODE=i.CODE and" + tmpSQL);

    if (Result == false & DoErr == true)
    {
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(46954) + "\r\n" + MessageTranslator.TransMsg(10) + dCode + MessageTranslator.TransMsg(145) + dBumo);
    }
    codeStale = false;
    return Result;
  }
  //
  public bool BFindCode(string dCode, ref int Count)
  {
    bool Result;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    Result = GetSQL("select * from " + AppStartup.BaikTbl + " where CODE=" + DbControl.QuoteValue(dCode) + " Order By CODE");
    // Count receives RecordCount only when a query ran; an empty code leaves Count unchanged.
    Count = RecordCount;

    return Result;
  }
  //
  public bool BFindCCode(string dCode, string dCCode)
  {
    bool Result;
    string tmpS, tmpOr;

    // Without a code, tmpS stays empty and only the CCODE condition restricts the rows.
    if (TextExtensions.isNotNull(dCode))
    {
      tmpS = "CODE=" + DbControl.QuoteValue(dCode);
    }
    else
    {
      tmpS = "";
    }
    tmpOr = "(" + DbControl.IsNull("CCODE", false) + ")";
    // Returns rows where CCODE matches or CCODE is null, ordered CCODE DESC and then CUST DESC
    // within each CODE.
    Result = GetSQL("select * from " + AppStartup.BaikTbl + " where " + DbControl.PlusAnd(tmpS) + "((CCODE=" + DbControl.QuoteValue(dCCode) + ")" + DbControl.OrPlus(tmpOr) + ") Order By CODE,CCODE DESC,CUST DESC");
    return Result;
  }
  //
  public bool FindZOld(string dY4MMDD, string dCode, string dHokan, int Mode)
  {
    bool Result;
    string tmpS;

    if (TextExtensions.isNull(dY4MMDD) || TextExtensions.isNull(dCode) || TextExtensions.isNull(dHokan))
    {
      AppStartup.Err.ExitEmg("FindZaik de dY4MMDD or dCode or dHokan ga Null desu");
      return false;
    }
    // Mode 0 adds JYOGAI=0, Mode 1 adds JYOGAI=1, and any other value adds no JYOGAI filter. The
    // same mapping is used by the other inventory lookups.
    switch (Mode)
    {
      case (0):
        tmpS = " and JYOGAI=0";
        break;

      case (1):
        tmpS = " and JYOGAI=1";
        break;

      default:
        tmpS = "";
        break;
    }
    Result = GetSQL("select * from " + tName + " Where Y4MMDD=" + DbControl.QuoteValue(dY4MMDD)
      + " and CODE=" + DbControl.QuoteValue(dCode) + " and HOKAN=" + DbControl.QuoteValue(dHokan) + tmpS);
    return Result;
  }
  //
  public bool FindZaik(string dCode, string dHokan, int Mode)
  {
    bool Result;
    string tmpS;

    // An empty argument calls ExitEmg here, while FindZaikR returns false silently.
    if (TextExtensions.isNull(dCode) || TextExtensions.isNull(dHokan))
    {
      AppStartup.Err.ExitEmg("FindZaik de dCode or dHokan ga Null desu");
      return false;
    }
    switch (Mode)
    {
      case (0):
        tmpS = " and JYOGAI=0";
        break;

      case (1):
        tmpS = " and JYOGAI=1";
        break;

      default:
        tmpS = "";
        break;
    }
    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode)
      + " and HOKAN=" + DbControl.QuoteValue(dHokan) + tmpS);
    return Result;
  }
  //
  public bool FindZaikR(string dCode, string dHokan, int Mode)
  {
    bool Result;
    string tmpS;

    // Same query as FindZaik, but an empty argument returns false without raising an error.
    if (TextExtensions.isNull(dCode) || TextExtensions.isNull(dHokan))
    {
      return false;
    }
    switch (Mode)
    {
      case (0):
        tmpS = " and JYOGAI=0";
        break;

      case (1):
        tmpS = " and JYOGAI=1";
        break;

      default:
        tmpS = "";
        break;
    }

    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode)
      + " and HOKAN=" + DbControl.QuoteValue(dHokan) + tmpS);
    return Result;
  }
  //
  public bool FindZaikNotJYOGAI(string dCode, string dHokan)
  {
    bool Result;

    if (TextExtensions.isNull(dCode) || TextExtensions.isNull(dHokan))
    {
      return false;
    }
    // Equivalent to FindZaik with Mode 0.
    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode)
     + " and HOKAN=" + DbControl.QuoteValue(dHokan) + " and JYOGAI=0");
    return Result;
  }
  //
  public bool FindZaikNotJYOGAI_R(string dCode, string dHokan)
  {
    bool Result;

    if (TextExtensions.isNull(dCode) || TextExtensions.isNull(dHokan))
    {
      return false;
    }
    // Same query and the same silent false as FindZaikNotJYOGAI.
    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode)
     + " and HOKAN=" + DbControl.QuoteValue(dHokan) + " and JYOGAI=0");
    return Result;
  }
  //
  public bool FindZaikJYOGAI(string dCode)
  {
    bool Result;

    if (TextExtensions.isNull(dCode))
    {
      return false;
    }
    // Loads every row for the code that has JYOGAI=1, across all HOKAN values.
    Result = GetSQL("select * from " + tName + " Where CODE=" + DbControl.QuoteValue(dCode) + " and JYOGAI=1");
    return Result;
  }
  //
  public bool FindOneZaik(string dCode, int Mode)
  {
    bool Result;
    string tmpS;

    if (TextExtensions.isNull(dCode))
    {
      Result = false;
      return Result;
    }
    switch (Mode)
    {
      case (0):
        tmpS = " and JYOGAI=0";
        break;

      case (1):
        tmpS = " and JYOGAI=1";
        break;

      default:
        tmpS = "";
        break;
    }
    // Counts rows instead of loading them, and is true only for exactly one row; 0 rows or 2 or
    // more give false.
    if (DbControl.GetInt("select count(CODE) from " + AppStartup.ZaikTbl + " Where CODE=" + DbControl.QuoteValue(dCode) + tmpS) == 1)
    {
      Result = true;
    }
    else
    {
      Result = false;
    }
    return Result;
  }
  //
  public bool FindOneZaikHokan(string dCode, ref string dHokan, int Mode)
  {
    bool Result;
    string tmpS;

    if (TextExtensions.isNull(dCode))
    {
      Result = false;
      return Result;
    }
    switch (Mode)
    {
      case (0):
        tmpS = " and JYOGAI=0";
        break;

      case (1):
        tmpS = " and JYOGAI=1";
        break;

      default:
        tmpS = "";
        break;
    }
    // On any hit, dHokan takes the first row's HOKAN. The method is true only when Next finds no
    // second row; with several rows, Next has already moved the position to the second row.
    if (GetSQL("select * from " + AppStartup.ZaikTbl + " Where CODE=" + DbControl.QuoteValue(dCode) + tmpS))
    {
      dHokan = Hokan;
      Result = !Next();
    }
    else
    {
      Result = false;
      // On no hit, dHokan is cleared rather than left unchanged.
      dHokan = "";
    }

    return Result;
  }
  //
  public bool FindBumo(string dBumo)
  {
    bool Result;

    if (TextExtensions.isNullBumo(dBumo))
    {
      return false;
    }
    // When the loaded Bumo already matches and bumoStale is false, the method returns true without
    // querying SectTbl.
    if (Bumo == dBumo && bumoStale == false)
    {
      return true;
    }
    Result = GetSQL("select * from " + AppStartup.SectTbl + " Where BUMO=" + DbControl.QuoteValue(dBumo));
    bumoStale = false;

    return Result;
  }
  //
  public bool FindBumoR(string dBumo)
  {
    bool Result;

    if (TextExtensions.isNullBumo(dBumo))
    {
      return false;
    }
    // Identical to FindBumo, including the cache and the SectTbl query.
    if (Bumo == dBumo && bumoStale == false)
    {
      return true;
    }
    Result = GetSQL("select * from " + AppStartup.SectTbl + " Where BUMO=" + DbControl.QuoteValue(dBumo));
    bumoStale = false;

    return Result;
  }
  //
  public bool FindCust(string dCust)
  {
    bool Result;

    if (TextExtensions.isNull(dCust))
    {
      return false;
    }
    // Cached on Cust and custStale. The query runs against tName, not a fixed table.
    if (Cust == dCust && custStale == false)
    {
      return true;
    }
    Result = GetSQL("select * from " + tName + " Where CUST=" + DbControl.QuoteValue(dCust));
    custStale = false;

    return Result;
  }
  //
  public bool FindSOrder(string dSOrder)
  {
    bool Result;

    if (TextExtensions.isNull(dSOrder))
    {
      return false;
    }

    // The cache check uses SOrder alone, with no stale flag, and nothing here clears one
    // afterwards.
    if (SOrder == dSOrder)
    {
      return true;
    }
    Result = GetSQL("select * from " + tName + " Where SORDER=" + DbControl.QuoteValue(dSOrder));

    return Result;
  }
  //
  public bool FindSOrderEda(string dSOrder, int dSEda)
  {
    bool Result;

    if (TextExtensions.isNull(dSOrder))
    {
      return false;
    }

    // The cache compares SlipNumber against dSEda. Otherwise the method queries by SORDER and
    // SEDA.
    if (SOrder == dSOrder && SlipNumber == dSEda)
    {
      return true;
    }
    Result = GetSQL("select * from " + tName + " Where SORDER=" + DbControl.QuoteValue(dSOrder) + " and SEDA=" + dSEda.ToString());

    return Result;
  }
}
}
