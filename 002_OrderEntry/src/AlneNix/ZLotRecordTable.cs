/*
 * Maps LotStockCount values to the table named by AppStartup.ZLotTbl. Insert writes 13 columns
 * directly, and GetAll reads the same 13 back. SetRecord copies the record onto the current row
 * through base properties and posts when adding or under AutoCommit. Add, AddSumi and Put all go
 * through SetRecord.
 */
namespace AlneNix {
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  public class ZLotRecordTable : DataRowEditor {
    #region コンストラクタ
    /// <summary>
    /// Each constructor sets tName before SetDefValInTeigi. The variants differ only in the
    /// SqlBuilder and the AutoCommit passed to the base.
    /// </summary>
    public ZLotRecordTable(){
      tName = AppStartup.ZLotTbl; 
      SetDefValInTeigi();
    }

    public ZLotRecordTable(SqlBuilder _DBL) {
      DbControl = _DBL; 
      tName = AppStartup.ZLotTbl; 
      SetDefValInTeigi();
    }

    public ZLotRecordTable(bool _AutoCommit) : base(_AutoCommit) {
      tName = AppStartup.ZLotTbl; 
      SetDefValInTeigi();
    }

    public ZLotRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
      DbControl = _DBL; 
      tName = AppStartup.ZLotTbl; 
      SetDefValInTeigi();
    }

    #endregion

    public bool Add(LotStockCount rc) {
      if (Table.Columns.Count == 0) {
        // Matches no rows, loading only the column layout so the first added row has columns.
        GetSQL("select * from " + AppStartup.ZLotTbl + " where 1=2"); //なければ取っておく
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TZLotData");
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
      return SetRecord(rc, true);
    }

    // 完成版
    public bool AddSumi(LotStockCount rc) {
      if (Table.Columns.Count == 0) {
        GetSQL("select * from " + AppStartup.ZLotTbl + " where 1=2"); //なければ取っておく
      }
      // AddSumi reaches the same SetRecord call as Add but without Add's ExitEmg and MsgS calls.
      return SetRecord(rc, true);
    }

    // 現在レコードの更新
    public bool Put(LotStockCount rc) {
      return SetRecord(rc, false);
    }

    // INSERT文で挿入
    public bool Insert(LotStockCount rc) {
      // Text values go through QuoteValue. Numbers such as PEDA, TANAZEN and ZSTATUS are written
      // inside single quotes, for example '1'.
      FStr = ""; VStr = "";
       FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
        FStr += ",PEDA"; VStr += ",'" + rc.PEda.ToString() + "'";
        FStr += ",BUN"; VStr += ",'" + rc.Bun.ToString() + "'";
        FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
        FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
        FStr += ",TANAZEN"; VStr += ",'" + rc.TanaZen.ToString() + "'";
        FStr += ",ZAIKTANA"; VStr += ",'" + rc.ZaikTana.ToString() + "'";
        FStr += ",SEIBAN"; VStr += "," + DbControl.QuoteValue(rc.Seiban);
        FStr += ",BEDA"; VStr += ",'" + rc.BEda.ToString() + "'";
        // The lower-case record field fromPS maps to column FROMPS, here and in GetAll.
        FStr += ",FROMPS"; VStr += "," + DbControl.QuoteValue(rc.fromPS);
        FStr += ",ERESULT"; VStr += "," + DbControl.QuoteValue(rc.EResult);
        FStr += ",ZSTATUS"; VStr += ",'" + rc.ZStatus.ToString() + "'";
        FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
       
      // 余分につく,を取る
      FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

      // Returns true when ExeSQLNoCheck reports at least one affected row.
      return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");

    }

    /// <summary>
    /// 構造体で現在表示行取得
    /// </summary>
    public static LotStockCount GetAll(DataRowEditor ad, bool Org) {
      // PEDA, BUN, BEDA and ZSTATUS are read as integers, and TANAZEN and ZAIKTANA as decimals.
      // Org picks original or current values.
      return new LotStockCount {
        POrder = ad.GetStr("PORDER", Org),
        PEda = ad.GetInt("PEDA", Org),
        Bun = ad.GetInt("BUN", Org),
        Code = ad.GetStr("CODE", Org),
        Hokan = ad.GetStr("HOKAN", Org),
        TanaZen = ad.GetDcm("TANAZEN", Org),
        ZaikTana = ad.GetDcm("ZAIKTANA", Org),
        Seiban = ad.GetStr("SEIBAN", Org),
        BEda = ad.GetInt("BEDA", Org),
        fromPS = ad.GetStr("FROMPS", Org),
        EResult = ad.GetStr("ERESULT", Org),
        ZStatus = ad.GetInt("ZSTATUS", Org),
        Note = ad.GetStr("NOTE", Org),
      };
    }

    /// <summary>
    /// Property names differ from the record fields in places: PEda to ProcessBranch, Bun to
    /// Portion and ZStatus to Status. AddMode is reset after the optional Post.
    /// </summary>
    private bool SetRecord(LotStockCount record, bool addMode) {
      AddMode = addMode;
      POrder = record.POrder;
      ProcessBranch = record.PEda;
      Portion = record.Bun;
      Code = record.Code;
      Hokan = record.Hokan;
      TanaZen = record.TanaZen;
      ZaikTana = record.ZaikTana;
      Seiban = record.Seiban;
      BEda = record.BEda;
      fromPS = record.fromPS;
      EResult = record.EResult;
      Status = record.ZStatus;
      Note = record.Note;

      if (AutoCommit | addMode) { Post(true, false, true); }
      AddMode = false;
      return true;
    }

    /// <summary>
    /// 表示行のGetter/Setter
    /// </summary>
    public LotStockCount All {
      get { return GetAll(this, false); }
      // The setter always posts, so under AutoCommit the row is posted twice.
      set { SetRecord(value, false); Post(true, false, true); }
    }

    public LotStockCount AllOrg {
      get { return GetAll(this, true); }
    }

  }// class
} // namespace
