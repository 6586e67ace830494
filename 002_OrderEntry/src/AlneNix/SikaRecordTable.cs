/*
 * Maps TSikaRc values to the table named by AppStartup.SikaTbl. Insert builds a 27-column
 * statement directly, and GetAll reads the same 27 columns back. SetRecord copies the record onto
 * the current row through base properties, several of which are named differently from the record
 * fields. Add, AddSumi and Put all pass through SetRecord, which posts when adding or under
 * AutoCommit.
 */
namespace AlneNix {
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  public class SikaRecordTable : DataRowEditor {
    #region コンストラクタ
    /// <summary>
    /// Each constructor sets tName before SetDefValInTeigi. The variants differ only in the
    /// SqlBuilder and the AutoCommit passed to the base.
    /// </summary>
    public SikaRecordTable(){
      tName = AppStartup.SikaTbl; 
      SetDefValInTeigi();
    }

    public SikaRecordTable(SqlBuilder _DBL) {
      DbControl = _DBL; 
      tName = AppStartup.SikaTbl; 
      SetDefValInTeigi();
    }

    public SikaRecordTable(bool _AutoCommit) : base(_AutoCommit) {
      tName = AppStartup.SikaTbl; 
      SetDefValInTeigi();
    }

    public SikaRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
      DbControl = _DBL; 
      tName = AppStartup.SikaTbl; 
      SetDefValInTeigi();
    }

    #endregion

    public bool Add(TSikaRc rc) {
      if (Table.Columns.Count == 0) {
        // Loads the column layout with a query that matches no rows, so a first add has columns to
        // write into.
        GetSQL("select * from " + AppStartup.SikaTbl + " where 1=2"); //なければ取っておく
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSikaData");
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
      return SetRecord(rc, true);
    }

    // 完成版
    public bool AddSumi(TSikaRc rc) {
      if (Table.Columns.Count == 0) {
        GetSQL("select * from " + AppStartup.SikaTbl + " where 1=2"); //なければ取っておく
      }
      // AddSumi reaches the same SetRecord call as Add but without Add's ExitEmg and MsgS calls.
      return SetRecord(rc, true);
    }

    // 現在レコードの更新
    public bool Put(TSikaRc rc) {
      return SetRecord(rc, false);
    }

    // INSERT文で挿入
    public bool Insert(TSikaRc rc) {
      // Each pair is prefixed with a comma and the leading one is removed afterwards, keeping FStr
      // and VStr aligned. Text fields go through QuoteValue.
      FStr = ""; VStr = "";
        FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
        FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);
        FStr += ",LOTNAME"; VStr += "," + DbControl.QuoteValue(rc.LotName);
        FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
        FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
        // Numeric fields are wrapped in single quotes around their ToString value. For example, a
        // PEda of 3 is written as '3'.
        FStr += ",PEDA"; VStr += ",'" + rc.PEda.ToString() + "'";
        FStr += ",KBAN"; VStr += ",'" + rc.KBan.ToString() + "'";
        FStr += ",BUN"; VStr += ",'" + rc.Bun.ToString() + "'";
        FStr += ",VCODE"; VStr += "," + DbControl.QuoteValue(rc.VCode);
        // The record field RemainingQuantity is stored in column ZAN. GetAll reads ZAN back into
        // RemainingQuantity, so the two names must change together.
        FStr += ",ZAN"; VStr += ",'" + rc.RemainingQuantity.ToString() + "'";
        FStr += ",JITU"; VStr += ",'" + rc.Jitu.ToString() + "'";
        FStr += ",JITU0"; VStr += ",'" + rc.Jitu0.ToString() + "'";
        FStr += ",FDATE"; VStr += "," + DbControl.QuoteValue(rc.FDate);
        FStr += ",GDATE"; VStr += "," + DbControl.QuoteValue(rc.GDate);
        FStr += ",HAIKI"; VStr += ",'" + rc.Haiki.ToString() + "'";
        FStr += ",TUVOL"; VStr += ",'" + rc.TUVol.ToString() + "'";
        FStr += ",KARIUVOL"; VStr += ",'" + rc.KariUVol.ToString() + "'";
        FStr += ",ADTIME"; VStr += ",'" + rc.ADTime.ToString() + "'";
        FStr += ",ATIME"; VStr += ",'" + rc.ATime.ToString() + "'";
        FStr += ",APRICE"; VStr += ",'" + rc.APrice.ToString() + "'";
        FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
        FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
        FStr += ",AKUBU"; VStr += "," + DbControl.QuoteValue(rc.AKubu);
        FStr += ",AKUBU2"; VStr += "," + DbControl.QuoteValue(rc.AKubu2);
        FStr += ",OPT"; VStr += "," + DbControl.QuoteValue(rc.Opt);
        FStr += ",IDATE"; VStr += "," + DbControl.QuoteValue(rc.IDate);
        FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
       
      // 余分につく,を取る
      FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

      // Success means ExeSQLNoCheck reported at least one affected row.
      return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");

    }

    /// <summary>
    /// 構造体で現在表示行取得
    /// </summary>
    public static TSikaRc GetAll(DataRowEditor ad, bool Org) {
      // PEDA, KBAN and BUN are read as integers; amounts such as ZAN, JITU and HAIKI are read as
      // decimals. Org picks the original or current row values.
      return new TSikaRc {
        Code = ad.GetStr("CODE", Org),
        Name = ad.GetStr("NAME", Org),
        LotName = ad.GetStr("LOTNAME", Org),
        Hokan = ad.GetStr("HOKAN", Org),
        POrder = ad.GetStr("PORDER", Org),
        PEda = ad.GetInt("PEDA", Org),
        KBan = ad.GetInt("KBAN", Org),
        Bun = ad.GetInt("BUN", Org),
        VCode = ad.GetStr("VCODE", Org),
        RemainingQuantity = ad.GetDcm("ZAN", Org),
        Jitu = ad.GetDcm("JITU", Org),
        Jitu0 = ad.GetDcm("JITU0", Org),
        FDate = ad.GetStr("FDATE", Org),
        GDate = ad.GetStr("GDATE", Org),
        Haiki = ad.GetDcm("HAIKI", Org),
        TUVol = ad.GetDcm("TUVOL", Org),
        KariUVol = ad.GetDcm("KARIUVOL", Org),
        ADTime = ad.GetDcm("ADTIME", Org),
        ATime = ad.GetDcm("ATIME", Org),
        APrice = ad.GetDcm("APRICE", Org),
        Bumo = ad.GetStr("BUMO", Org),
        Vendor = ad.GetStr("VENDOR", Org),
        AKubu = ad.GetStr("AKUBU", Org),
        AKubu2 = ad.GetStr("AKUBU2", Org),
        Opt = ad.GetStr("OPT", Org),
        IDate = ad.GetStr("IDATE", Org),
        Note = ad.GetStr("NOTE", Org),
      };
    }

    /// <summary>
    /// Several assignments use property names that differ from the record fields: PEda to
    /// ProcessBranch, KBan to BatchNumber, Bun to Portion, RemainingQuantity to Balance, Jitu to
    /// UnitPrice, Jitu0 to OriginalUnitPrice, TUVol to TotalVolume, and AKubu and AKubu2 to
    /// AccountClass and AccountClass2.
    /// </summary>
    private bool SetRecord(TSikaRc record, bool addMode) {
      AddMode = addMode;
      Code = record.Code;
      Name = record.Name;
      LotName = record.LotName;
      Hokan = record.Hokan;
      POrder = record.POrder;
      ProcessBranch = record.PEda;
      BatchNumber = record.KBan;
      Portion = record.Bun;
      VCode = record.VCode;
      Balance = record.RemainingQuantity;
      UnitPrice = record.Jitu;
      OriginalUnitPrice = record.Jitu0;
      FDate = record.FDate;
      GDate = record.GDate;
      Haiki = record.Haiki;
      TotalVolume = record.TUVol;
      KariUVol = record.KariUVol;
      ADTime = record.ADTime;
      ATime = record.ATime;
      APrice = record.APrice;
      Bumo = record.Bumo;
      Vendor = record.Vendor;
      AccountClass = record.AKubu;
      AccountClass2 = record.AKubu2;
      Opt = record.Opt;
      IDate = record.IDate;
      Note = record.Note;

      // Posts only when adding or under AutoCommit; AddMode is then reset so later edits are not
      // treated as adds.
      if (AutoCommit | addMode) { Post(true, false, true); }
      AddMode = false;
      return true;
    }

    /// <summary>
    /// 表示行のGetter/Setter
    /// </summary>
    public TSikaRc All {
      get { return GetAll(this, false); }
      // This setter always posts, so under AutoCommit the row is posted twice.
      set { SetRecord(value, false); Post(true, false, true); }
    }

    public TSikaRc AllOrg {
      get { return GetAll(this, true); }
    }

  }// class
} // namespace
