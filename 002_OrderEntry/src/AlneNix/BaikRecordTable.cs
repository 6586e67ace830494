/*
 * Maps SalesPriceRecord values to and from rows of the table named by AppStartup.BaikTbl. It works
 * in two ways: through the DataRowEditor current row, and through hand-built INSERT statements.
 * Add, AddSumi and Put all end in SetRecord, which copies the record onto the row and posts it
 * when adding or when AutoCommit is on. Insert runs the statement built by InsertStr. For a log
 * write, a non-empty mode string sends the same columns, plus MKUBU and ORGDATE, to
 * AppStartup.LBaiTbl instead. InsertLogATrn calls Insert again with DoWriteLog false, so a logged
 * insert goes only one level deep.
 */
namespace AlneNix {
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  public class BaikRecordTable : DataRowEditor {
    #region コンストラクタ
    /// <summary>
    /// Every constructor sets tName before calling SetDefValInTeigi. The overloads differ only in
    /// whether DbControl is replaced by the given SqlBuilder and whether AutoCommit is passed to
    /// the base.
    /// </summary>
    public BaikRecordTable(){
      tName = AppStartup.BaikTbl; 
      SetDefValInTeigi();
    }

    public BaikRecordTable(SqlBuilder _DBL) {
      DbControl = _DBL; 
      tName = AppStartup.BaikTbl; 
      SetDefValInTeigi();
    }

    public BaikRecordTable(bool _AutoCommit) : base(_AutoCommit) {
      tName = AppStartup.BaikTbl; 
      SetDefValInTeigi();
    }

    public BaikRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
      DbControl = _DBL; 
      tName = AppStartup.BaikTbl; 
      SetDefValInTeigi();
    }

    #endregion

    /// <summary>
    /// Before SetRecord runs with addMode true, Add calls AppStartup.Err.ExitEmg and
    /// AppStartup.Ui.MsgS with translated messages. AddSumi below skips those two calls.
    /// </summary>
    public bool Add(SalesPriceRecord rc) {
      if (Table.Columns.Count == 0) {
        // The condition 1=2 matches no rows, so this query only brings in the column layout.
        // SetRecord needs that layout before it can write fields into a new row.
        GetSQL("select * from " + AppStartup.BaikTbl + " where 1=2"); //なければ取っておく
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TBaikData");
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
      return SetRecord(rc, true);
    }

    // 完成版
    public bool AddSumi(SalesPriceRecord rc) {
      if (Table.Columns.Count == 0) {
        GetSQL("select * from " + AppStartup.BaikTbl + " where 1=2"); //なければ取っておく
      }
      return SetRecord(rc, true);
    }

    // 現在レコードの更新
    public bool Put(SalesPriceRecord rc) {
      return SetRecord(rc, false);
    }

    ///<summary>
    /// INSERT文で挿入
    ///</summary>
    public string InsertStr(SalesPriceRecord rc, string Kubu, string tName) {
      // FStr collects column names and VStr the matching values. Each entry starts with a comma so
      // the two lists stay aligned. For example, after BID and CODE, FStr is ",BID,CODE", which
      // becomes "BID,CODE" once the leading comma is removed below.
      FStr = ""; VStr = "";
        // Numeric fields are appended bare through ToString; string fields go through
        // DbControl.QuoteValue.
        FStr += ",BID"; VStr += "," + rc.BID.ToString();
        FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
        FStr += ",CCODE"; VStr += "," + DbControl.QuoteValue(rc.CCode);
        FStr += ",CUST"; VStr += "," + DbControl.QuoteValue(rc.Cust);
        FStr += ",TDATE"; VStr += "," + DbControl.QuoteValue(rc.TDate);
        FStr += ",EDATE"; VStr += "," + DbControl.QuoteValue(rc.EDate);
        FStr += ",TVOL"; VStr += "," + rc.TVol.ToString();
        FStr += ",PRICE"; VStr += "," + rc.Price.ToString();
        FStr += ",APRICE"; VStr += "," + rc.APrice.ToString();
        FStr += ",TAXRATE"; VStr += "," + rc.TaxRate.ToString();
        FStr += ",TAXKUBU"; VStr += "," + rc.TaxKubu.ToString();
        FStr += ",SOUSUUOUT"; VStr += "," + rc.SousuuOut.ToString();
        FStr += ",SOUOUTKINGAKU"; VStr += "," + rc.SouOutKinGaku.ToString();
        FStr += ",FDATE"; VStr += "," + DbControl.QuoteValue(rc.FDate);
        FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
        FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
        FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
        // INPUTDATE and INPUTUSER come from today's date and the current user, not from rc, so
        // re-inserting a copied record stamps it anew.
        FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
        FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
      // User-defined columns are appended after the fixed columns and before the log-only MKUBU
      // and ORGDATE. The isLog flag is true exactly when Kubu is non-empty.
      PrepareUserFields(TextExtensions.isNotNull(Kubu), rc);
      // A non-empty Kubu marks a log insert. It adds the mode and a refresh date here, and it also
      // switches the target table to LBaiTbl in the return below.
      if (TextExtensions.isNotNull(Kubu)) {
        FStr += ",MKUBU"; VStr += "," + DbControl.QuoteValue(Kubu);
        FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
      }

      // 余分につく,を取る
      FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

      if (TextExtensions.isNotNull(Kubu)) { return "insert into " + AppStartup.LBaiTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"; }
      return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";

    }

    /// <summary>
    /// Builds a separate BaikRecordTable holding one new row that carries the record. The
    /// user-field list is built from that row only while UserfldList is still empty.
    /// UserFldInsertStr then reads that row to extend FStr and VStr.
    /// </summary>
    private void PrepareUserFields(bool isLog, SalesPriceRecord record) {
      BaikRecordTable table = new BaikRecordTable(); table.GetNoData();
      table.AddRow(true); table.Put(record);
      if (UserfldList.Count == 0) { MakeUserFldList(table); }
      UserFldInsertStr(isLog, table);
    }

    ///<summary>
    /// INSERT文で挿入
    ///</summary>
    public bool Insert(SalesPriceRecord rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false) {
      // kubuStr stays empty unless IsLogTbl is set, so a normal insert targets tName with no MKUBU
      // or ORGDATE columns.
      string kubuStr = "";
      if (IsLogTbl) {
        kubuStr = MakeDModeStr(Kubu);
      }

      // nokori is the count returned by ExeSQLNoCheck. The method reports success when that count
      // is at least 1.
      int nokori = DbControl.ExeSQLNoCheck(this.InsertStr(rc, kubuStr, this.tName));

      // A log row is written only when a mode other than err is given and DoWriteLog is true.
      // Example: Insert(rc, TDMode.New) inserts the data row and then calls InsertLogATrn. That in
      // turn calls Insert(rc, New, false, true), which writes to LBaiTbl and stops there.
      if (Kubu != TDMode.err &
        DoWriteLog) InsertLogATrn(rc, rc, Kubu);
      return (1 <= nokori);
    }


    // ログ登録。
    public bool InsertLogATrn(SalesPriceRecord orgrc, SalesPriceRecord newrc, TDMode mode = TDMode.err, bool InDelAct = false) {
      // ok starts true, so the method returns true when DoLogWriteBaik is not 1 or the mode is
      // none of Modi, New or Del. New and Modi log the new record; Del logs the original one.
      bool ok = true;
      if (AppStartup.Network.DoLogWriteBaik == 1) {
        if (TextExtensions.In(mode, TDMode.Modi, TDMode.New)) {
          ok = Insert(newrc, mode, false, true);
        } else if (TextExtensions.In(mode, TDMode.Del)) {
          ok = Insert(orgrc, mode, false, true);
        }
      }
      return ok;
    }

 

    /// <summary>
    /// 構造体で現在表示行取得
    /// </summary>
    public static SalesPriceRecord GetAll(DataRowEditor ad, bool Org) {
      // Org is passed to every getter, choosing between the row's original and current values.
      // Integer, decimal and string getters must match the record's field types.
      return new SalesPriceRecord {
        BID = ad.GetInt("BID", Org),
        Code = ad.GetStr("CODE", Org),
        CCode = ad.GetStr("CCODE", Org),
        Cust = ad.GetStr("CUST", Org),
        TDate = ad.GetStr("TDATE", Org),
        EDate = ad.GetStr("EDATE", Org),
        TVol = ad.GetDcm("TVOL", Org),
        Price = ad.GetDcm("PRICE", Org),
        APrice = ad.GetDcm("APRICE", Org),
        TaxRate = ad.GetDcm("TAXRATE", Org),
        TaxKubu = ad.GetInt("TAXKUBU", Org),
        SousuuOut = ad.GetDcm("SOUSUUOUT", Org),
        SouOutKinGaku = ad.GetDcm("SOUOUTKINGAKU", Org),
        FDate = ad.GetStr("FDATE", Org),
        Hokan = ad.GetStr("HOKAN", Org),
        Note = ad.GetStr("NOTE", Org),
        SysNote = ad.GetStr("SYSNOTE", Org),
        InputDate = ad.GetDcm("INPUTDATE", Org),
        InputUser = ad.GetStr("INPUTUSER", Org),
      };
    }

    /// <summary>
    /// Assigns through the base editor's properties, overwriting InputDate and InputUser with
    /// today's value and the current user. Post runs only when adding or under AutoCommit;
    /// otherwise the edit stays on the row. AddMode is cleared afterwards so later edits are not
    /// run in add mode.
    /// </summary>
    private bool SetRecord(SalesPriceRecord record, bool addMode) {
      AddMode = addMode;
      BuyerId = record.BID;
      Code = record.Code;
      CCode = record.CCode;
      Cust = record.Cust;
      TDate = record.TDate;
      EDate = record.EDate;
      TradeVolume = record.TVol;
      Price = record.Price;
      APrice = record.APrice;
      TaxRate = record.TaxRate;
      TaxClass = record.TaxKubu;
      SousuuOut = record.SousuuOut;
      SouOutKinGaku = record.SouOutKinGaku;
      FDate = record.FDate;
      Hokan = record.Hokan;
      Note = record.Note;
      SysNote = record.SysNote;
      InputDate = LL_DBLib.TodayInputDate();
      InputUser = AppGlobals.MyUserID;

      if (AutoCommit | addMode) { Post(true, false, true); }
      AddMode = false;
      return true;
    }

    /// <summary>
    /// 表示行のGetter/Setter
    /// </summary>
    public SalesPriceRecord All {
      get { return GetAll(this, false); }
      // Unlike Put, this setter always posts. With AutoCommit on, Post therefore runs twice: once
      // inside SetRecord and once here.
      set { SetRecord(value, false); Post(true, false, true); }
    }

    public SalesPriceRecord AllOrg {
      get { return GetAll(this, true); }
    }

    public SalesPriceRecord AllDef {
      get {
        // Adds a temporary row, reads it back as a record and then deletes it. The returned record
        // holds the values a new row starts with.
        AddRow(true);
        SalesPriceRecord record = GetAll(this, false);
        Delete(false, false, true);
        return record;
      }
    }

  }// class
} // namespace
