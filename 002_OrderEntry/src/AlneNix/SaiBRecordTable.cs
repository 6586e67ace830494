/*
 * Maps ComponentDailyVolume values to the table named by AppStartup.SaiBTbl using four columns:
 * COMPO, Y4MMDD, VOL and SDATE. It follows the same Add, AddSumi, Put and SetRecord path as the
 * other record tables. Here SetRecord writes each value through SetVal by column name. Insert
 * executes its statement directly and has no log path.
 */
namespace AlneNix {
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  public class SaiBRecordTable : DataRowEditor {
    #region コンストラクタ
    /// <summary>
    /// Each constructor sets tName before SetDefValInTeigi. The variants differ only in the
    /// SqlBuilder and the AutoCommit passed to the base.
    /// </summary>
    public SaiBRecordTable(){
      tName = AppStartup.SaiBTbl; 
      SetDefValInTeigi();
    }

    public SaiBRecordTable(SqlBuilder _DBL) {
      DbControl = _DBL; 
      tName = AppStartup.SaiBTbl; 
      SetDefValInTeigi();
    }

    public SaiBRecordTable(bool _AutoCommit) : base(_AutoCommit) {
      tName = AppStartup.SaiBTbl; 
      SetDefValInTeigi();
    }

    public SaiBRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
      DbControl = _DBL; 
      tName = AppStartup.SaiBTbl; 
      SetDefValInTeigi();
    }

    #endregion

    public bool Add(ComponentDailyVolume rc) {
      if (Table.Columns.Count == 0) {
        // Loads only the column layout, since 1=2 matches no rows. SetRecord can then fill a new
        // row.
        GetSQL("select * from " + AppStartup.SaiBTbl + " where 1=2"); //なければ取っておく
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSaiBData");
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
      return SetRecord(rc, true);
    }

    // 完成版
    public bool AddSumi(ComponentDailyVolume rc) {
      if (Table.Columns.Count == 0) {
        GetSQL("select * from " + AppStartup.SaiBTbl + " where 1=2"); //なければ取っておく
      }
      // AddSumi reaches the same SetRecord call as Add but without Add's ExitEmg and MsgS calls.
      return SetRecord(rc, true);
    }

    // 現在レコードの更新
    public bool Put(ComponentDailyVolume rc) {
      return SetRecord(rc, false);
    }

    // INSERT文で挿入
    public bool Insert(ComponentDailyVolume rc) {
      // VOL is written bare through ToString and the three text columns through QuoteValue. The
      // result is true when ExeSQLNoCheck reports at least one row.
      FStr = ""; VStr = "";
        FStr += ",COMPO"; VStr += "," + DbControl.QuoteValue(rc.Compo);
        FStr += ",Y4MMDD"; VStr += "," + DbControl.QuoteValue(rc.Y4MMDD);
        FStr += ",VOL"; VStr += "," + rc.Vol.ToString();
        FStr += ",SDATE"; VStr += "," + DbControl.QuoteValue(rc.SDate);
       
      // 余分につく,を取る
      FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);

      return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");

    }

    /// <summary>
    /// 構造体で現在表示行取得
    /// </summary>
    public static ComponentDailyVolume GetAll(DataRowEditor ad, bool Org) {
      // With Org true each getter reads the row's original value instead of the current one. VOL
      // is read as a decimal.
      return new ComponentDailyVolume {
        Compo = ad.GetStr("COMPO", Org),
        Y4MMDD = ad.GetStr("Y4MMDD", Org),
        Vol = ad.GetDcm("VOL", Org),
        SDate = ad.GetStr("SDATE", Org),
      };
    }

    /// <summary>
    /// Column names passed to SetVal must match GetAll and Insert. Post runs only when adding or
    /// under AutoCommit, and AddMode is reset afterwards.
    /// </summary>
    private bool SetRecord(ComponentDailyVolume record, bool addMode) {
      AddMode = addMode;
      SetVal("COMPO", record.Compo);
      SetVal("Y4MMDD", record.Y4MMDD);
      SetVal("VOL", record.Vol);
      SetVal("SDATE", record.SDate);

      if (AutoCommit | addMode) { Post(true, false, true); }
      AddMode = false;
      return true;
    }

    /// <summary>
    /// 表示行のGetter/Setter
    /// </summary>
    public ComponentDailyVolume All {
      get { return GetAll(this, false); }
      // The setter posts even without AutoCommit, so under AutoCommit Post runs twice.
      set { SetRecord(value, false); Post(true, false, true); }
    }

    public ComponentDailyVolume AllOrg {
      get { return GetAll(this, true); }
    }

  }// class
} // namespace
