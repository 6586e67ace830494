/*
 * Maps TUrikRc values to the table named by AppStartup.UrikTbl. Insert writes 28 columns directly,
 * and GetAll reads the same 28 back. SetRecord copies the record onto the current row through base
 * properties whose names often differ from the record fields. Add, AddSumi and Put share
 * SetRecord, which posts when adding or when AutoCommit is on.
 */
namespace AlneNix {
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  public class UrikRecordTable : DataRowEditor {
    #region コンストラクタ
    /// <summary>
    /// Each constructor sets tName before SetDefValInTeigi. The variants differ only in the
    /// SqlBuilder and the AutoCommit passed to the base.
    /// </summary>
    public UrikRecordTable(){
      tName = AppStartup.UrikTbl; 
      SetDefValInTeigi();
    }

    public UrikRecordTable(SqlBuilder _DBL) {
      DbControl = _DBL; 
      tName = AppStartup.UrikTbl; 
      SetDefValInTeigi();
    }

    public UrikRecordTable(bool _AutoCommit) : base(_AutoCommit) {
      tName = AppStartup.UrikTbl; 
      SetDefValInTeigi();
    }

    public UrikRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
      DbControl = _DBL; 
      tName = AppStartup.UrikTbl; 
      SetDefValInTeigi();
    }

    #endregion

    public bool Add(TUrikRc rc) {
      if (Table.Columns.Count == 0) {
        // The query selects no rows and serves only to load the columns before a first add writes
        // a row.
        GetSQL("select * from " + AppStartup.UrikTbl + " where 1=2"); //なければ取っておく
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TUrikData");
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
      return SetRecord(rc, true);
    }

    // 完成版
    public bool AddSumi(TUrikRc rc) {
      if (Table.Columns.Count == 0) {
        GetSQL("select * from " + AppStartup.UrikTbl + " where 1=2"); //なければ取っておく
      }
      // AddSumi reaches the same SetRecord call as Add but without Add's ExitEmg and MsgS calls.
      return SetRecord(rc, true);
    }

    // 現在レコードの更新
    public bool Put(TUrikRc rc) {
      return SetRecord(rc, false);
    }

    // INSERT文で挿入
    public bool Insert(TUrikRc rc) {
      // FStr and VStr grow in step, each entry led by a comma that is stripped once at the end.
      // Text goes through QuoteValue.
      FStr = ""; VStr = "";
        FStr += ",SORDER"; VStr += "," + DbControl.QuoteValue(rc.SOrder);
        // Numbers are quoted around their ToString value. For example, a SEda of 2 is written as
        // '2'.
        FStr += ",SEDA"; VStr += ",'" + rc.SEda.ToString() + "'";
        // BUN comes from rc.Bun and PBUN, further down, from rc.PBun. They are separate columns
        // with separate fields.
        FStr += ",BUN"; VStr += ",'" + rc.Bun.ToString() + "'";
        FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
        FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);
        FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
        FStr += ",CCODE"; VStr += "," + DbControl.QuoteValue(rc.CCode);
        FStr += ",CUST"; VStr += "," + DbControl.QuoteValue(rc.Cust);
        FStr += ",AKUBU"; VStr += "," + DbControl.QuoteValue(rc.AKubu);
        FStr += ",AKUBU2"; VStr += "," + DbControl.QuoteValue(rc.AKubu2);
        FStr += ",FDATE"; VStr += "," + DbControl.QuoteValue(rc.FDate);
        FStr += ",APRICE"; VStr += ",'" + rc.APrice.ToString() + "'";
        FStr += ",DISCOUNT"; VStr += ",'" + rc.Discount.ToString() + "'";
        FStr += ",JITU"; VStr += ",'" + rc.Jitu.ToString() + "'";
        FStr += ",JITU0"; VStr += ",'" + rc.Jitu0.ToString() + "'";
        // URIAGEGAKU and TAX are taken from the record as given; nothing here derives them from
        // price, discount or rate.
        FStr += ",URIAGEGAKU"; VStr += ",'" + rc.UriageGaku.ToString() + "'";
        FStr += ",TAX"; VStr += ",'" + rc.Tax.ToString() + "'";
        FStr += ",NOUBA"; VStr += "," + DbControl.QuoteValue(rc.Nouba);
        FStr += ",LOTNAME"; VStr += "," + DbControl.QuoteValue(rc.LotName);
        FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
        FStr += ",PEDA"; VStr += ",'" + rc.PEda.ToString() + "'";
        FStr += ",KBAN"; VStr += ",'" + rc.KBan.ToString() + "'";
        FStr += ",PBUN"; VStr += ",'" + rc.PBun.ToString() + "'";
        FStr += ",KEIRI"; VStr += ",'" + rc.Keiri.ToString() + "'";
        FStr += ",HIMOKU"; VStr += ",'" + rc.Himoku.ToString() + "'";
        // GakuJ is read back with GetInt, unlike the other amounts, which use GetDcm.
        FStr += ",GAKUJ"; VStr += ",'" + rc.GakuJ.ToString() + "'";
        FStr += ",TAXRATE"; VStr += ",'" + rc.TaxRate.ToString() + "'";
        FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
       
      // 余分につく,を取る
      FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

      // Returns true when ExeSQLNoCheck reports at least one affected row.
      return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");

    }

    /// <summary>
    /// 構造体で現在表示行取得
    /// </summary>
    public static TUrikRc GetAll(DataRowEditor ad, bool Org) {
      // Org is passed to every getter, selecting original or current values. Integer and decimal
      // getters must match the record's field types.
      return new TUrikRc {
        SOrder = ad.GetStr("SORDER", Org),
        SEda = ad.GetInt("SEDA", Org),
        Bun = ad.GetInt("BUN", Org),
        Code = ad.GetStr("CODE", Org),
        Name = ad.GetStr("NAME", Org),
        Hokan = ad.GetStr("HOKAN", Org),
        CCode = ad.GetStr("CCODE", Org),
        Cust = ad.GetStr("CUST", Org),
        AKubu = ad.GetStr("AKUBU", Org),
        AKubu2 = ad.GetStr("AKUBU2", Org),
        FDate = ad.GetStr("FDATE", Org),
        APrice = ad.GetDcm("APRICE", Org),
        Discount = ad.GetDcm("DISCOUNT", Org),
        Jitu = ad.GetDcm("JITU", Org),
        Jitu0 = ad.GetDcm("JITU0", Org),
        UriageGaku = ad.GetDcm("URIAGEGAKU", Org),
        Tax = ad.GetDcm("TAX", Org),
        Nouba = ad.GetStr("NOUBA", Org),
        LotName = ad.GetStr("LOTNAME", Org),
        POrder = ad.GetStr("PORDER", Org),
        PEda = ad.GetInt("PEDA", Org),
        KBan = ad.GetInt("KBAN", Org),
        PBun = ad.GetInt("PBUN", Org),
        Keiri = ad.GetInt("KEIRI", Org),
        Himoku = ad.GetInt("HIMOKU", Org),
        GakuJ = ad.GetInt("GAKUJ", Org),
        TaxRate = ad.GetDcm("TAXRATE", Org),
        Note = ad.GetStr("NOTE", Org),
      };
    }

    /// <summary>
    /// Record fields land on properties with different names, including SEda to SlipNumber, Bun to
    /// Portion, PBun to PartIndex, PEda to ProcessBranch, KBan to BatchNumber, Jitu to UnitPrice,
    /// GakuJ to AmountJ, and AKubu to AccountClass.
    /// </summary>
    private bool SetRecord(TUrikRc record, bool addMode) {
      AddMode = addMode;
      SOrder = record.SOrder;
      SlipNumber = record.SEda;
      Portion = record.Bun;
      Code = record.Code;
      Name = record.Name;
      Hokan = record.Hokan;
      CCode = record.CCode;
      Cust = record.Cust;
      AccountClass = record.AKubu;
      AccountClass2 = record.AKubu2;
      FDate = record.FDate;
      APrice = record.APrice;
      Discount = record.Discount;
      UnitPrice = record.Jitu;
      OriginalUnitPrice = record.Jitu0;
      UriageGaku = record.UriageGaku;
      Tax = record.Tax;
      Nouba = record.Nouba;
      LotName = record.LotName;
      POrder = record.POrder;
      ProcessBranch = record.PEda;
      BatchNumber = record.KBan;
      PartIndex = record.PBun;
      Keiri = record.Keiri;
      Himoku = record.Himoku;
      AmountJ = record.GakuJ;
      TaxRate = record.TaxRate;
      Note = record.Note;

      // Posts only when adding or under AutoCommit; AddMode is reset afterwards.
      if (AutoCommit | addMode) { Post(true, false, true); }
      AddMode = false;
      return true;
    }

    /// <summary>
    /// 表示行のGetter/Setter
    /// </summary>
    public TUrikRc All {
      get { return GetAll(this, false); }
      // This setter posts unconditionally, so under AutoCommit the row is posted twice.
      set { SetRecord(value, false); Post(true, false, true); }
    }

    public TUrikRc AllOrg {
      get { return GetAll(this, true); }
    }

  }// class
} // namespace
