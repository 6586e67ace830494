/*
 * Runs the stock-taking steps against the stock table (ZaikTbl) and the lot table (ZLotTbl). It
 * begins by stamping the ZAIKTANA and TANAZEN columns in the chosen mode and can fill zero
 * ATUMIPRICE values. SetTanaorosiVal then posts every row whose TANAZEN differs from ZAIKTANA, lot
 * table first and stock table second, each row becoming an adjustment record through UserAccess.
 * On the lot path a drop in quantity becomes a one-row withdrawal entry sent through
 * WithdrawalForm. ChkEndTana runs the same lot pass as a dry run (JizenCheck true), using the date
 * held in ssTempTanaEndDate.
 */
using System;
using System.Data;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    public class StockTakingProcessor : SharedServices
    {
        #region 棚卸 
        /// <summary>
        /// Only ssTempTanaEndDate is read here: ChkEndTana passes it as the dry-run date. The other
        /// two are left for callers.
        /// </summary>
        public String ssTempTanaStartDate = "";
        public String ssTempTanaEndDate = "";
        public int ssTempTanaStartEndFlg=0;
// 業務用
#region 棚卸_業務用


		public const int cStartTanaorosi = 1;
		public const int cStopTanaorosi = 2;
		public const int cEndTanaorosi = 3;
		public const int cCommitTanaorosi = 4;
		public const int cRBTanaorosi = 5;
		public const int cWriteTanaorosi = 9;
		public const int cReadTanaorosi = 10;
		public const int cPrintTanaorosi = 11;

		/// <summary>
		/// Flag values 0, 1 and 9. None of the methods shown read them.
		/// </summary>
		public const int cTanaFlg_Off = 0;
		public const int cTanaFlg_Start = 1;
		public const int cTanaFlg_End = 9;
		
		/// <summary>
		/// Modes for StartTanaorosi's two parameters. cSetZero also serves as the CheckFlg that
		/// both posting passes send, which tells the Hanei methods to apply the stock update.
		/// </summary>
		public const int cNoChg = 0;
		public const int cSetZaiko = 1;
		public const int cSetZero = 2;
		public const int cSetZenZan = 3;
		
		/// <summary>
		/// Modes for StartTanaorosiLot only. The lot variant has no counterpart to cSetZenZan.
		/// </summary>
		public const int cSetZaikoLot = 1;
		public const int cSetZeroLot = 2;
#region Start
/// <summary>
/// Stamps every ZaikTbl row with one UPDATE that has no WHERE clause; ZAIKTANA and TANAZEN each get
/// their own mode. It returns true on every path, so a failure can only surface through whatever
/// ExeSQL does.
/// </summary>
public bool StartTanaorosi(int dSetZaikoTanaMode, int dSetTanaZenMode)
{
    bool logOk = true;
    String w6;
    String w7;
    // When both modes are cNoChg, no SQL is run at all.
    if (dSetZaikoTanaMode == cNoChg && dSetTanaZenMode == cNoChg) {
        return logOk;
    }
    // 棚卸開始情報編集
    switch ( dSetZaikoTanaMode ) {
        case cSetZaiko:
            w6 = "ZAIKTANA=ZAIK";
            break;
        case cSetZero:
            w6 = "ZAIKTANA=0";
            break;
        // Takes ZAIK from the ZOldTbl row with the same CODE and HOKAN whose Y4MMDD equals
        // Logger.GetZengetu(""). The subquery is wrapped in Logger.NullFunc0.
        case cSetZenZan:
            w6 = "ZAIKTANA=" +  Logger.NullFunc0("(Select ZAIK from " + AlneNix.AppStartup.ZOldTbl + " o where o.Y4MMDD = "+ Logger.MojiIns(Logger.GetZengetu("")) + " and o.CODE = " + AlneNix.AppStartup.ZaikTbl + ".CODE and o.HOKAN = " + AlneNix.AppStartup.ZaikTbl + ".HOKAN)");
            break;
        default:
            w6 = "";
            break;
    } // End of Switch
    switch ( dSetTanaZenMode ) {
        case cSetZaiko:
            w7 = "TANAZEN=ZAIK";
            break;
        // Value 2 (cSetZero) is a literal here and sets nothing, so TANAZEN cannot be zeroed this
        // way, unlike ZAIKTANA.
        case 2:
            w7 = "";
            break;
        case cSetZenZan:
            w7 = "TANAZEN=" +  Logger.NullFunc0("(Select ZAIK from " + AlneNix.AppStartup.ZOldTbl + " o where o.Y4MMDD = "+ Logger.MojiIns(Logger.GetZengetu("")) + " and o.CODE = " + AlneNix.AppStartup.ZaikTbl + ".CODE and o.HOKAN = " + AlneNix.AppStartup.ZaikTbl + ".HOKAN)");
            break;
        default:
            w7 = "";
            break;
    } // End of Switch

    // The two SET parts are joined by Utilities.BetweenAddStr with a comma, then
    // Logger.SetInputDate's text is appended.
    Logger.ExeSQL("Update " + AlneNix.AppStartup.ZaikTbl + " Set " + Utilities.BetweenAddStr(",", w6, w7) +  Logger.SetInputDate());
    return logOk;

}
#endregion


#region Start
/// <summary>
/// Lot-table counterpart of StartTanaorosi. Here the "current" value is ZAN from SikaTbl, matched
/// on PORDER, PEDA, BUN, FROMPS and CODE. Like StartTanaorosi, it returns true on every path.
/// </summary>
public bool StartTanaorosiLot(int dSetZaikoTanaMode, int dSetTanaZenMode)
{
    bool logOk = true;
    String w6;
    String w7;
    if (dSetZaikoTanaMode == cNoChg && dSetTanaZenMode == cNoChg) {
        return logOk;
    }
  
    switch ( dSetZaikoTanaMode ) {
        case cSetZaikoLot:
            // On MSSQL the final UPDATE joins SikaTbl under alias s, so s.ZAN can be used
            // directly. Other databases need a correlated subquery instead.
            if ((int)AlneNix.AppStartup.LedgerDb.DBType == (int)TDBType.MSSQLType) {
                w6 = "ZAIKTANA=s.ZAN";
            }
            else {
                w6 = "ZAIKTANA=(select s.ZAN from "+AlneNix.AppStartup.SikaTbl+" s where z.PORDER=s.PORDER and z.PEDA=S.PEDA and z.BUN=s.BUN and z.FROMPS=s.FROMPS and z.CODE=s.CODE)";
            }
            break;
        case cSetZeroLot:
            w6 = "ZAIKTANA=0";
            break;
        default:
            w6 = "";
            break;
    } // End of Switch
    switch ( dSetTanaZenMode ) {
        case cSetZaikoLot:
            if ((int)AlneNix.AppStartup.LedgerDb.DBType == (int)TDBType.MSSQLType) {
                w7 = "TANAZEN=s.ZAN";
            }
            else {
                w7 = "TANAZEN=(select s.ZAN from "+AlneNix.AppStartup.SikaTbl+" s where z.PORDER=s.PORDER and z.PEDA=S.PEDA and z.BUN=s.BUN and z.FROMPS=s.FROMPS and z.CODE=s.CODE)";
            }
            break;
        default:
            w7 = "";
            break;
    } // End of Switch
    if ((int)AlneNix.AppStartup.LedgerDb.DBType == (int)TDBType.MSSQLType) {
        // SQL Server UPDATE ... FROM with a left join: every ZLotTbl row is updated, and a row
        // with no SikaTbl match gets NULL from s.ZAN.
        Logger.ExeSQL("Update " + AlneNix.AppStartup.ZLotTbl + " Set " + Utilities.BetweenAddStr(",", w6, w7) +  Logger.SetInputDate() + "from " + AlneNix.AppStartup.ZLotTbl + " z left join (select * from " + AlneNix.AppStartup.SikaTbl + ")s on  z.PORDER=s.PORDER and z.PEDA= s.PEDA and z.BUN=s.BUN and z.FROMPS=s.FROMPS and z.CODE=s.CODE" );
    }
    else {
        // The EXISTS clause limits the update to lot rows that have a matching SikaTbl row, so
        // unmatched rows keep their old values here, unlike the MSSQL path.
        Logger.ExeSQL("Update " + AlneNix.AppStartup.ZLotTbl + " z Set " + Utilities.BetweenAddStr(",", w6, w7) +  Logger.SetInputDate() + "where exists(select s.ZAN from " + AlneNix.AppStartup.SikaTbl + " s where z.PORDER=s.PORDER and z.PEDA=S.PEDA and z.BUN=s.BUN and z.FROMPS=s.FROMPS and z.CODE=s.CODE)");
    }
    return logOk;
}
#endregion


#region Set Sikatsu ATumiPrice ZenPrice
/// <summary>
/// Fills ATUMIPRICE only where it is still 0, and only for items whose head row does not have
/// DOFUKUSUU=5.
/// </summary>
public void SetATumiPriceZenPrice(String FDate, string TogetuStartDate)
{
    int Cnt;
    // Counts the candidates. The date test is sent to SQL as a comparison of two quoted literals,
    // so it is either true for all rows or false for all rows.
    Cnt = Logger.GetInt("Select Count( * ) from " + AlneNix.AppStartup.ZaikTbl + " where " + Logger.NotEqOrNull("TANAZEN", "ZAIKTANA") + " and ((" + Logger.MojiIns(FDate) + ">=" + Logger.MojiIns(TogetuStartDate) + ")and(ATUMIPRICE=0)) and Exists(Select * from " + AlneNix.AppStartup.HeadTbl + " h where h.CODE=" + AlneNix.AppStartup.ZaikTbl + ".CODE and not(h.DOFUKUSUU=5))");
    // 標準原価の採用
    if (0 < Cnt && SqlHelper.SetDefaultATumiPrice && string.Compare(FDate, TogetuStartDate) >= 0) {
        // First pass: the average STUMIPRICE of ItemTbl rows with the same CODE and HOKAN. The
        // update also covers rows with ZAIK>0 even when TANAZEN equals ZAIKTANA.
        Logger.ExeSQL("update " + AlneNix.AppStartup.ZaikTbl + " Set ATUMIPRICE=(Select AVG(i.STUMIPRICE) from " + AlneNix.AppStartup.ItemTbl + " i where i.CODE=" + AlneNix.AppStartup.ZaikTbl + ".CODE and i.HOKAN=" + AlneNix.AppStartup.ZaikTbl + ".HOKAN)" +  Logger.SetInputDate() + " Where " + AlneNix.AppStartup.ZaikTbl + ".ATUMIPRICE=0 and ((" + Logger.NotEqOrNull(AlneNix.AppStartup.ZaikTbl + ".TANAZEN", AlneNix.AppStartup.ZaikTbl + ".ZAIKTANA") + ")or(" + AlneNix.AppStartup.ZaikTbl + ".ZAIK>0)) and Exists(Select * from " + AlneNix.AppStartup.ItemTbl + " i where i.CODE=" + AlneNix.AppStartup.ZaikTbl + ".CODE and i.HOKAN=" + AlneNix.AppStartup.ZaikTbl + ".HOKAN) and Exists(Select * from " + AlneNix.AppStartup.HeadTbl + " h where h.CODE=" + AlneNix.AppStartup.ZaikTbl + ".CODE and not(h.DOFUKUSUU=5))");
        // Second pass: rows still at 0, for example a CODE with no ItemTbl row for its HOKAN, take
        // STUMIPRICE from the item row whose BUMO is the head's MAINBUMO. Running it after the
        // first pass makes it a fallback only.
        Logger.ExeSQL("update " + AlneNix.AppStartup.ZaikTbl + " Set ATUMIPRICE=(Select i.STUMIPRICE from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " h where i.CODE=" + AlneNix.AppStartup.ZaikTbl + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO and not(h.DOFUKUSUU=5))" +  Logger.SetInputDate() + " where " + AlneNix.AppStartup.ZaikTbl + ".ATUMIPRICE=0 and ((" + Logger.NotEqOrNull(AlneNix.AppStartup.ZaikTbl + ".TANAZEN", AlneNix.AppStartup.ZaikTbl + ".ZAIKTANA") + ")or(" + AlneNix.AppStartup.ZaikTbl + ".ZAIK>0)) and Exists(Select i.CODE from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " h where i.CODE=" + AlneNix.AppStartup.ZaikTbl + ".CODE and i.CODE=h.CODE and not(h.DOFUKUSUU=5))");
    }
}
#endregion

#region Set Tanaorosi
/// <summary>
/// Real run, with JizenCheck false for both passes.
/// </summary>
public bool SetTanaorosiVal(String FDate, ref ProgressStatusStrip Footer)
{
    bool OkFlg = true;

    // ロット毎の実データ反映
    bool LotOk = ZLotDataSai(FDate, ref Footer, false);
    // ZaikDataSai is the left operand of ||, so it runs whatever the lot result was. Both passes
    // always execute and one combined error message is shown.
    if (!ZaikDataSai(FDate, ref Footer, false) || !LotOk) {
        Utilities.MsgS(AlneNix.MessageTranslator.TransMsg(46305) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46657) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46658));//棚卸しエラーが発生しました。
        OkFlg = false;
    }
    return OkFlg;
}

/// <summary>
/// 週の棚卸・在庫データ実データ反映処理
/// </summary>
#region Zaik Data Sai
public bool ZaikDataSai(String FDate, ref ProgressStatusStrip Footer, bool JizenCheck)
{
    // Walks stock rows whose TANAZEN differs from ZAIKTANA in CODE, HOKAN order and posts each
    // difference. A failed row sets the result to false, but the loop continues.
    bool OkFlg = true;
    AlneNix.StockEntity sqlTmp = new AlneNix.StockEntity();
    try {
        AlneNix.InventoryRecord ZaikRc;

        // J1 and J2 drop items whose head has DORIREKIKO=1 or DOSEIBAN 1, 2 or 4 at the SQL level.
        string J1 = " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("h.DORIREKIKO","1");
        string J2 = " and (not h.DOSEIBAN in(1,2,4) )";
        if (sqlTmp.GetSQL("Select h.DORIREKIKO,h.DOSEIBAN,z.* From " + AlneNix.AppStartup.ZaikTbl + " z," + AlneNix.AppStartup.HeadTbl + " h Where z.CODE=h.CODE " + J1 + J2 + 
            " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("z.TANAZEN","z.ZAIKTANA") + "  Order by z.CODE,z.HOKAN")) {
            AlneNix.AppStartup.Counter.StartAbs("ZaikTana...", sqlTmp.RecordCount, "", true, false);

            do {
                AlneNix.AppStartup.Counter.Count();
                ZaikRc = sqlTmp.All;

                AlneNix.AppStartup.Counter.CMsg2(ZaikRc.Code);
                AlneNix.AppStartup.Counter.CMsg3(ZaikRc.Hokan);
                // Head DOSEIBAN values that J2 lets through, for example 3, are caught here: they
                // are logged as skipped and not posted.
                if (sqlTmp.DoSeiban != 0 || sqlTmp.DoRirekiKo == 1) {
                    AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(46350) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46351) + "\r\n" + AlneNix.MessageTranslator.TransMsg(118) + sqlTmp.Code + AlneNix.MessageTranslator.TransMsg(cPrintTanaorosi) + sqlTmp.Hokan);//週棚対象外&処理は行いませんでした。品番&保管場所
                } else {
                    // 棚卸確定入力データ作成
                    if (!JizenCheck && !ZaikTanaHanei(ZaikRc, Utilities.RoundVolume(ZaikRc.ZaikTana - ZaikRc.TanaZen), FDate, sqlTmp.DoRirekiKo, sqlTmp.DoSeiban, true, true, ref Footer, cSetZero)) {
                        AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(11468) + AlneNix.MessageTranslator.TransMsg(118) + ZaikRc.Code + AlneNix.MessageTranslator.TransMsg(cPrintTanaorosi) + ZaikRc.Hokan); //棚卸データが作成できません。品番&保管
                        OkFlg = false;
                    }
                }
            } while (sqlTmp.Next());
            AppStartup.Counter.StopAbs();
        }
    }
    finally {
        // Free runs in finally, so the result set is released even when a posting throws.
        sqlTmp.Free() ;
    }
    return OkFlg;
}
#endregion

#region Sika Str
/// <summary>
/// Returns, without running it, a SELECT over SActTbl rows (FROMPS 'S') and PActTbl rows (FROMPS
/// 'P') with DORIREKIKO=1 or DOSEIBAN not 0. ZLotDataSai joins to it as the live lot quantities.
/// ZAN is JITU0 minus TUVOL.
/// </summary>
public string SikaStr()
{
    string AKubuStr;
    string AKubuJyoken;
    string AKubu2Jyoken;
    string TempStr;
    string SQLText;
    string SQLText1;
    string SQLText2;

    AKubuStr = SqlHelper.SikaJituKubu;
    // When the SikaJituKubu setting is empty, the account classes I, J, K, L, T and Z are used.
    if (AlneNix.TextExtensions.isNull(AKubuStr)) {
        AKubuStr = "I,J,K,L,T,Z";
    }
    AKubu2Jyoken = "";
    AKubuJyoken = Logger.MakeAKubuJyokenStr(AKubuStr, "");
    AKubuStr = "";
    AKubuStr = SqlHelper.SikaJituKubuHojyo;
    // Builds "and (AKUBU2 not-equal-or-null each value ... or AKUBU2 is null)". For a setting that
    // yields X then Y, that is one NotEqOrNull for X, "and" one for Y, then "or" the IsNull test,
    // all inside the parentheses.
    if (AlneNix.TextExtensions.isNotNull(AKubuStr)) {

        TempStr = Utilities.CutStr(ref AKubuStr);
        AKubu2Jyoken = " and (" + Logger.NotEqOrNull("AKUBU2", Logger.MojiIns(TempStr));
        while (AlneNix.TextExtensions.isNotNull(AKubuStr)) {
            TempStr = Utilities.CutStr(ref AKubuStr);
            AKubu2Jyoken = AKubu2Jyoken + " and " + Logger.NotEqOrNull("AKUBU2", Logger.MojiIns(TempStr));
        }
        AKubu2Jyoken = AKubu2Jyoken + " or " + Logger.IsNull("AKUBU2",false) + ")";
    }
    AKubuJyoken = Utilities.KakkoChk(AKubuJyoken + AKubu2Jyoken);
    
    // Each numeric column is cast with a type suffix built from the precision settings PeriodVol,
    // PeriodTime or PeriodTanka. Name columns come from SectTbl joins on HOKAN, BUMO and VENDOR.
    SQLText = "Select s.CODE,n.NAME,s.LOTNAME,s.HOKAN,sh.BNAME as HOKANNAME,s.PORDER,s.PEDA,s.KBAN,s.BUN,s.VCODE,cast(s.JITU0-s.TUVOL" + Logger.DecimalTypeSuffix(SqlHelper.PeriodVol) + " as ZAN,cast(s.JITU" + Logger.DecimalTypeSuffix(SqlHelper.PeriodVol) + " as JITU,cast(s.JITU0"+Logger.DecimalTypeSuffix(SqlHelper.PeriodVol)+" as JITU0,s.FDATE,s.GDATE,s.HAIKI,cast(s.TUVOL" + Logger.DecimalTypeSuffix(SqlHelper.PeriodVol) + " as TUVOL,cast(s.KARIUVOL" + Logger.DecimalTypeSuffix(SqlHelper.PeriodVol) + " as KARIUVOL,cast(s.ADTIME" + Logger.DecimalTypeSuffix(SqlHelper.PeriodTime) + " as ADTIME,cast(s.ATIME" + Logger.DecimalTypeSuffix(SqlHelper.PeriodTime) + " as ATIME,cast(s.APRICE" + Logger.DecimalTypeSuffix(SqlHelper.PeriodTanka) + " as APRICE,s.BUMO,sb.BNAME as BUMONAME,s.VENDOR,sv.BNAME as VENDORNAME,s.AKUBU,s.AKUBU2,s.IDATE,s.FROMPS,s.NOTE,s.DORIREKIKO,s.DOSEIBAN,s.WMAN,s.SETTACT,s.RATE,s.CRATE,s.KEIRI,s.WCODE,s.REV,s.HIMOKU,n.DORIREKIOYA";

    // UNION ALL matches columns by position. The P branch therefore supplies empty strings or
    // zeros for every column PActTbl lacks, and reuses JITU0 for JITU and FDATE for IDATE.
    SQLText1 = "From (" + Logger.MakeUnionSQLStr("Union all", new string[] { "(Select CODE,VCODE,LOTNAME,HOKAN,JITU0-TUVOL as ZAN,JITU,JITU0,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL,ADTIME,ATIME,APRICE,BUMO,VENDOR,AKUBU,AKUBU2,PORDER,PEDA,KBAN,BUN,IDATE," + Logger.MojiIns("S") + " as FROMPS,NOTE,DORIREKIKO,DOSEIBAN,WMAN,SETTACT,RATE,CRATE,KEIRI,WCODE,REV,HIMOKU\r\n"
    + "  from " + AlneNix.AppStartup.SActTbl + " where " + AKubuJyoken + " and (DORIREKIKO=1 or DOSEIBAN<>0) and " + Logger.NotEqOrNull("JITU0","0")+")"
    , "(Select CODE," + Logger.MojiIns_Cast("") + " ,LOTNAME,HOKAN,JITU0 -TUVOL as ZAN,JITU0,JITU0 ,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL, 0, 0,HPRICE," + Logger.MojiIns_Cast("") + "," + Logger.MojiIns_Cast("") + "," + Logger.MojiIns_Cast("") + "," + Logger.MojiIns_Cast("") + ",PORDER,PEDA,0,BUN,FDATE," + Logger.MojiIns("P") + " as FROMPS,NOTE,DORIREKIKO,DOSEIBAN," + Logger.MojiIns_Cast("") + ", 0, 0, 0, 0," + Logger.MojiIns_Cast("") + "," + Logger.MojiIns_Cast("") + ", 0\r\n"
    + " from " + AlneNix.AppStartup.PActTbl + " where (DORIREKIKO=1 or DOSEIBAN<>0) and JITU0>0)"
    }, "") + ") s\r\n"
    + " left join " + AlneNix.AppStartup.SectTbl + " sh on s.HOKAN=sh.BUMO\r\n"
    + " left join " + AlneNix.AppStartup.SectTbl + " sb on s.BUMO=sb.BUMO\r\n"
    + " left join " + AlneNix.AppStartup.SectTbl + " sv on s.VENDOR=sv.BUMO\r\n"
    + "," + AlneNix.AppStartup.HeadTbl + " n";
    // The P branch fixes KBAN at 0, so this KBAN filter only removes S rows. The head must also
    // have DORIREKIKO=1 or DOSEIBAN not 0.
    SQLText2 = " where s.CODE=n.CODE and (n.DORIREKIKO=1 or n.DOSEIBAN<>0) and KBAN=0";

    return SQLText + "\r\n" + SQLText1 + "\r\n" + SQLText2;
}
#endregion

/// <summary>
/// 単品ロット直接棚卸確定入力時の棚卸・在庫データ実データ更新
/// </summary>
#region ZLot Data Sai
public bool ZLotDataSai(String FDate, ref ProgressStatusStrip Footer, bool JizenCheck)
{
    // Posts lot rows with TANAZEN not equal to ZAIKTANA and ZSTATUS 0, each joined to its live row
    // from SikaStr. With JizenCheck true it posts nothing itself, records database error text per
    // row in ERESULT, and continues past errors.
    bool OkFlg = true;
    DataRowEditor sqlTmp = new ZLotRecordTable();

    try {
        // ERESULT is cleared on every lot row first, so only the current run's errors remain.
        Logger.ExeSQL("update " + AlneNix.AppStartup.ZLotTbl + " set ERESULT=" + Logger.MojiIns(""));
        if (sqlTmp.GetSQL("Select z.*,s.* From " + AlneNix.AppStartup.ZLotTbl + " z" + " left join (" + SikaStr() + ") s"
            + " on z.PORDER = s.PORDER and z.PEDA = s.PEDA and z.BUN = s.BUN and z.CODE = s.CODE and z.FROMPS = s.FROMPS" +
            " Where " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("z.TANAZEN","z.ZAIKTANA") + " and z.ZSTATUS = 0")) {
            AlneNix.AppStartup.Counter.StartAbs("ZLotData...", sqlTmp.RecordCount, "", true, false);

            do {
                try {
                    AlneNix.AppStartup.Counter.Count();
                    AlneNix.AppStartup.Counter.CMsg2(sqlTmp.Code) ;
                    AlneNix.AppStartup.Counter.CMsg3(sqlTmp.Hokan) ;

                    if (ZaikTanaHaneiLot(sqlTmp, Utilities.RoundVolume(sqlTmp.ZaikTana - sqlTmp.TanaZen), FDate, sqlTmp.DoRirekiKo, sqlTmp.DoSeiban, true, true, ref Footer, cSetZero, JizenCheck)) {
                        // 正常処理済み
                        if (!JizenCheck) {
                            // A posted row is marked ZSTATUS 1, and the WHERE clause on ZSTATUS=0
                            // keeps a rerun from posting it again.
                            Logger.ExeSQL("update " + AlneNix.AppStartup.ZLotTbl + " set ZSTATUS=" + cSetZaiko.ToString() + " where CODE=" + Logger.MojiIns(sqlTmp.Code) + " and PORDER=" + Logger.MojiIns(sqlTmp.POrder) + " and PEDA=" + sqlTmp.ProcessBranch + " and BUN=" + sqlTmp.Portion + " and FROMPS=" + Logger.MojiIns(sqlTmp.fromPS));
                        }
                    } else {
                        AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(11468) + AlneNix.MessageTranslator.TransMsg(118) + sqlTmp.Code + AlneNix.MessageTranslator.TransMsg(cPrintTanaorosi) + sqlTmp.Hokan); //棚卸データが作成できません。品番&保管
                        OkFlg = false;
                    }
                }
                catch (Exception e) {
                    OkFlg = false;
                    if (!JizenCheck) {
                        // In a real run the first exception ends the loop. The exception is
                        // swallowed and only the false result reports it.
                        break;
                    }
                    String err = "";
                    if (e is AlneNix.DbOperationException) {
                        // Only a DbOperationException provides text for ERESULT. Other exceptions
                        // just mark the check as failed.
                        err = ((AlneNix.DbOperationException)e).TMessage;
                    }
                    if (AlneNix.TextExtensions.isNotNull(err)) {
                        Logger.ExeSQL("update " + AlneNix.AppStartup.ZLotTbl + " set ERESULT=" + Logger.MojiIns(err) + " where CODE=" + Logger.MojiIns(sqlTmp.Code) + " and PORDER=" + Logger.MojiIns(sqlTmp.POrder) + " and PEDA=" + sqlTmp.ProcessBranch + " and BUN=" + sqlTmp.Portion + " and FROMPS=" + Logger.MojiIns(sqlTmp.fromPS));
                    }
                    // The pooled errors are cleared so one row's failure does not carry into the
                    // next row's checks.
                    AppStartup.Err.ErrList.Clear();
                }

            } while (sqlTmp.Next());

            if (!JizenCheck) {
                // After a real run, every lot row still at ZSTATUS 0 is set to 1.
                Logger.ExeSQL("update " + AlneNix.AppStartup.ZLotTbl + " set ZSTATUS=" + Logger.MojiIns(cSetZaiko.ToString()) + " where ZSTATUS=" + Logger.MojiIns(cNoChg.ToString()));
            }
            AppStartup.Counter.StopAbs();
        }
    }
    finally {
        sqlTmp.Free();
    }
    return OkFlg;
}

public bool ChkEndTana()
{
    // 棚卸終了前チェック

    bool okFlg = true;
    ProgressStatusStrip Footer = null;
    // Dry run at ssTempTanaEndDate with no progress strip. It shows the same error message as
    // SetTanaorosiVal.
    if (!ZLotDataSai(ssTempTanaEndDate, ref Footer, true)) {
        Utilities.MsgS(AlneNix.MessageTranslator.TransMsg(46305) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46657) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46658));//棚卸しエラーが発生しました。
        okFlg = false;
    }
    return okFlg;
}
#endregion


#region Zaik Tana Hanei
/// <summary>
/// Builds the SAct record for one stock-row difference. The stock update runs only when building
/// succeeds and CheckFlg is cNoChg or cSetZero, which is always the case for ZaikDataSai's call.
/// </summary>
public bool ZaikTanaHanei(InventoryRecord ZaikRc, decimal DiffVal, string FDate, int DoRirekiko, int DoSeiban, bool IkkatuMode, bool HaneiZaikVal, ref ProgressStatusStrip Footer , int CheckFlg)
{
    TSActRc SActRc;
    SActRc = new TSActRc();
    SActRc.Clear();
    bool OkFlg = UserAccess.MakeTanaoroshiSaSAct(ref SActRc, ZaikRc, DiffVal, FDate, DoRirekiko, DoSeiban, CheckFlg);
    if (OkFlg) {
        if (CheckFlg == cNoChg || CheckFlg == cSetZero) {
            UserAccess.ZaikMentTana(SActRc, Footer, IkkatuMode);
        }
    }
    return OkFlg;

}
#endregion

#region Zaik Tana Hanei Lot
/// <summary>
/// Posts one lot row. A decrease becomes a withdrawal (HAct) and an increase becomes an SAct
/// record.
/// </summary>
public bool ZaikTanaHaneiLot(DataRowEditor ZLotData, decimal DiffVal, string FDate, int DoRirekiko, int DoSeiban, bool IkkatuMode, bool HaneiZaikVal, ref ProgressStatusStrip Footer, int CheckFlg, bool JizenCheck)
{
    bool OkFlg = true;
    TSActRc SActRc;
    SActRc = new TSActRc();
    SActRc.Clear();
    THActRc HActRc = new THActRc();
    
    HActRc.Clear();

    // 子データ確認
    if (ZLotData.fromPS == "S") {
        if (Logger.GetInt("select Count( * ) from " + AlneNix.AppStartup.SActTbl + " where PORDER=" + Logger.MojiIns(ZLotData.POrder) + " and PEDA=" + ZLotData.ProcessBranch + " and BUN=" + ZLotData.Portion + "") == 0) {
            AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(46352) + "\r\n" + AlneNix.MessageTranslator.TransMsg(3226) + "=" + ZLotData.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + ZLotData.ProcessBranch + " " + MessageTranslator.TransMsg(3255) + "=" + ZLotData.Portion + " " + MessageTranslator.TransMsg(3024) + "=" + ZLotData.fromPS);
        }
    }
    if (ZLotData.fromPS == "P") {
        if (Logger.GetInt("select Count( * ) from " + AlneNix.AppStartup.PActTbl + " where PORDER=" + Logger.MojiIns(ZLotData.POrder) + " and PEDA=" + ZLotData.ProcessBranch + " and CODE=" + Logger.MojiIns(ZLotData.Code) + " and BUN=" + ZLotData.Portion.ToString() + "") == 0) {
            AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(46353) + "\r\n" + AlneNix.MessageTranslator.TransMsg(3226) + "=" + ZLotData.POrder + " " + MessageTranslator.TransMsg(2278) + "=" + ZLotData.ProcessBranch + " " + MessageTranslator.TransMsg(1739) + "=" + ZLotData.Code + " " + MessageTranslator.TransMsg(3255) + "=" + ZLotData.Portion + " " + MessageTranslator.TransMsg(3024) + "=" + ZLotData.fromPS);
        }
    }

    // The decrease quantity is passed as a positive number; for example TanaZen 10 and ZaikTana 7
    // give 3. This branch runs in dry runs too, with JizenCheck forwarded, and leaves OkFlg true.
    if (ZLotData.TanaZen > ZLotData.ZaikTana) {
        UserAccess.MakeTanaoroshiSaHActLot(ref HActRc, ZLotData, ZLotData.TanaZen - ZLotData.ZaikTana, FDate, DoRirekiko, DoSeiban, CheckFlg);
        HActTana(HActRc, JizenCheck);
    }
    else if (!JizenCheck) {
        OkFlg = UserAccess.MakeTanaoroshiSaSActLot(ref SActRc, ZLotData, DiffVal, FDate, DoRirekiko, DoSeiban, CheckFlg);
        if (OkFlg && HaneiZaikVal) {
            // 在庫データ実データ更新
            
            if (CheckFlg == cNoChg || CheckFlg == cSetZero) {
                UserAccess.ZaikMentTanaLot(SActRc, Footer, IkkatuMode);
            }
        }
    }
    return OkFlg;

}
#endregion

#region H Act Tana
public void HActTana(THActRc HActrc, bool JizenCheck)
{
    // The "where 1=2" query returns no rows but gives the HAct column layout plus an empty DKUBU
    // column. One blank row is then added to hold the entry.
    AlneNix.ActTable HActData = new AlneNix.ActTable();

    HActData.GetSQL("select '' as DKUBU," + AlneNix.AppStartup.HActTbl + ".* from " + AlneNix.AppStartup.HActTbl + " where 1=2");

    DataRow dr = HActData.Table.NewRow();
    HActData.Table.Rows.Add(dr);
    string[] CMsg = null;
    // The "C" option goes to WithdrawalForm only when the user's permission on fcAInptH_C is
    // ReadWrite2.
    if (AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.fcAInptH_C) == TKengen.ReadWrite2) {
        CMsg = new string[] { "C" };
    }
    WithdrawalForm VT = new WithdrawalForm(SqlHelper, null, null, CMsg);
    // 前処理実行
    MaeShoriHActTana(HActrc, ref HActData, false);
    VT.MentHAct_AInptH(HActData, TDMode.New, true, JizenCheck, null);

}

/// <summary>
/// 在庫調整訂正入力
/// </summary>
public void MaeShoriHActTana(THActRc HActrc, ref ActTable HActData, bool JizenCheck)
{
    // Gets the new AccountId from Config.GetMaxID for HActTbl. The rest copies fields, with
    // renames: PEda to ProcessBranch, Bun to Portion, AKubu to AccountClass, Jitu to UnitPrice,
    // Jitu0 to OriginalUnitPrice and KBan to BatchNumber.
    HActData.AccountId = Config.GetMaxID(AlneNix.AppStartup.HActTbl);
    HActData.Code = HActrc.Code;
    HActData.POrder = HActrc.POrder;
    HActData.ProcessBranch = HActrc.PEda;
    HActData.Portion = HActrc.Bun;
    HActData.Code = HActrc.Code;
    HActData.Bumo = HActrc.Bumo;
    HActData.Hokan = HActrc.Hokan;
    HActData.AccountClass = HActrc.AKubu;
    HActData.UnitPrice = HActrc.Jitu;
    HActData.OriginalUnitPrice = HActrc.Jitu0;
    HActData.IDate = HActrc.IDate;
    HActData.FDate = HActrc.FDate;
    HActData.FTime = HActrc.FTime;
    HActData.HPrice = HActrc.HPrice;
    HActData.iPOrder = HActrc.iPOrder;
    HActData.iEda = HActrc.iEda;
    HActData.iBun = HActrc.iBun;
    HActData.fromPS = HActrc.fromPS;
    HActData.manuHiki = HActrc.manuHiki;
    HActData.DoRirekiKo = HActrc.DoRirekiKo;
    HActData.DoSeiban = HActrc.DoSeiban;
    HActData.HID = HActrc.HID;
    HActData.BatchNumber = HActrc.KBan;
}
#endregion
#endregion
#endregion

#region 棚卸ファイル

#region Save To File
public void SaveToFileZaikTana(DataEntryForm Form, DataRowEditor Data, string FileName, ProgressStatusStrip Footer,string Msg)
{
}
#endregion


#region Load From File
public bool LoadFromFileZaikTana(DataEntryForm Form, DataRowEditor Data, ProgressStatusStrip Footer, int tNum, int FindMode, bool ChangeExt)
{
    bool blnRet=false;
    
    return blnRet;

}
#endregion

#endregion
#endregion

#region その他
public void PrintJokenSet(String SQLText, String TName)
{
    return ;


}
#endregion
    }
}
