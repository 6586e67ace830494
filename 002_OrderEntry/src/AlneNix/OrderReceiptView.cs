/*
 * Declares four dashboard views as SelectView subclasses; each has FieldDef members that match,
 * ignoring case, the columns its ViewSelect SQL returns. setFieldAll gives each column a caption,
 * type, length and nullability, and the constructor sets the view name and the DBoard kind.
 * ViewSelect builds its SQL text on every read. It takes table names from AppStartup and
 * database-specific pieces (substrings, today's date, casts, null tests) from the SQL helpers.
 * Look-back windows come from IdSource.DayNumOnView and IdSource.MonthNumOnView.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


// @@@<UsingList>
// @@@<\UsingList>

namespace AlneNix
{
	//--登録ﾃｰﾌﾞrece
	public class OrderReceiptView : SelectView
	{
    // @<ClassMembers>

    // ----------------------------------------------------------------
    // フィールド定数初期化
    // 2019/05/19 00:41:05 自動生成
    // ----------------------------------------------------------------
    // フィールド構造を変えた時
    // フィールド名などを変えた時

    // <フィールド初期化 主キー・共通>
    public FieldDef Code = new FieldDef();                         // 品番
    public FieldDef Name = new FieldDef();                         // 品名

    // <フィールド初期化 主キー>
    public FieldDef SOrder = new FieldDef();                       // 受注番号
    /// <summary>
    /// SOrder and SEda are the pair ViewSelect uses to join each receipt to its actual-result row.
    /// </summary>
    public FieldDef SEda = new FieldDef();                    // 受注枝番

    // <フィールド初期化 共通>
    public FieldDef Bun = new FieldDef();                       // ﾘｰﾄ分類        *主キー（受注枝)
    /// <summary>
    /// Cust and Nouba both hold codes from the same customer table. ViewSelect joins that table
    /// twice, as c1 and c2, to fetch CustName and NoubaName separately.
    /// </summary>
    public FieldDef Cust   = new FieldDef();                       // 客先           *主キー（受注枝)
    public FieldDef CustName = new FieldDef();                     // 客先名称       *主キー（受注枝)
    public FieldDef Nouba  = new FieldDef();                       // 納場所
    public FieldDef NoubaName  = new FieldDef();                   // 納場所名
    public FieldDef HDate  = new FieldDef();                       // ﾌｨｯﾄ処理日
    public FieldDef CDate  = new FieldDef();                       // 着荷日
    public FieldDef FDate  = new FieldDef();                       // 出荷日
    public FieldDef AFDate = new FieldDef();                       // 出荷日        出荷日がない場合は現在日
    public FieldDef JDate  = new FieldDef();                       // 実荷日
    public FieldDef KVol = new FieldDef();                // 請求数
    public FieldDef CVol = new FieldDef();                 // 本日在庫数                                   
    public FieldDef TJitu = new FieldDef();                // 前出数計
    public FieldDef Jitu = new FieldDef();                 // 実積数
    public FieldDef Gaku = new FieldDef();                       // ﾘｰﾄ仕掛
    public FieldDef Defn_F = new FieldDef();                       // 出荷遅延日数

    // -- OrderReceiptView フィールド定義 -----
    public override void setFieldAll()
    {
      // Each field set below matches one column name returned by ViewSelect, so renaming a column
      // means changing both places.
      base.setFieldAll();
      // ----------------------------------------------------------------
      // フィールド設定
      // ----------------------------------------------------------------
      // <フィールド設定 主キー・共通>
      Code.SetField(MessageTranslator.TransMsg(1739),TFieldKind.UnKind,TFieldType.String,IdSource.CodeLen,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0);  //品番
      // Name comes from a left join on the item header table and is optional, so a receipt whose
      // CODE has no header row still appears, with a null name.
      Name.SetField(MessageTranslator.TransMsg(1740),TFieldKind.UnKind,TFieldType.String,IdSource.NameLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0);  //品名

      // <フィールド設定 主キー>
      SOrder.SetField(MessageTranslator.TransMsg(3315),TFieldKind.UnKind,TFieldType.String,IdSource.OrderLen,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0);  //受注番号
      SEda.SetField(MessageTranslator.TransMsg(2278),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0);  //受注枝番

      // <フィールド設定 共通>
      Bun.SetField(MessageTranslator.TransMsg(3255),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0);  //ﾘｰﾄ分類
      Cust.SetField(MessageTranslator.TransMsg(3316),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0);  //客先
      CustName.SetField(MessageTranslator.TransMsg(3345),TFieldKind.UnKind,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On);  //客先名称
      Nouba.SetField(MessageTranslator.TransMsg(3238),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0);  //納場所
      NoubaName.SetField(MessageTranslator.TransMsg(3239),TFieldKind.UnKind,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On);  //納場所名
      // The date columns are strings of length 9, while ViewSelect returns only the first 8
      // characters of each stored date. HDate, CDate and JDate are required. FDate is optional
      // because it comes from the left-joined actual-result row.
      HDate.SetField(MessageTranslator.TransMsg(3317),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpDate,0);  //ﾌｨｯﾄ処理日
      CDate.SetField(MessageTranslator.TransMsg(47216),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpDate,0);  //着荷日
      FDate.SetField(MessageTranslator.TransMsg(3369),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpDate,0);  //出荷日
      // AFDate always has a value in the view: FDATE when present, otherwise today's date from
      // SQL.Today(0).
      AFDate.SetField(MessageTranslator.TransMsg(47217),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpDate,0);  //出荷日
      JDate.SetField(MessageTranslator.TransMsg(3357),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpDate,0);  //実荷日
      KVol.SetField(MessageTranslator.TransMsg(3227),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpVol,0);  //請求数
      // CVol takes its definition from FieldMaster.FloatIVol; TJitu and Jitu take theirs from
      // FieldMaster.FloatVol. All three default to 0.
      CVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol,MessageTranslator.TransMsg(37239),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpIVol,0,null,ImeMode.NoControl,null);  //本日在庫数
      TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol,MessageTranslator.TransMsg(3248),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpVol,0,null,ImeMode.NoControl,"");  //前出数計
      Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol,MessageTranslator.TransMsg(47218),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.NoControl,"");  //実積数
      // Gaku holds the amount computed in ViewSelect. While there is no shipment date it is the
      // open quantity times r.PRICE, so KVOL 10, TJITU 4 and PRICE 100 give 600. Once shipped it
      // is a.JITU times a.APRICE.
      Gaku.SetField(MessageTranslator.TransMsg(47219),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpGaku,0);  //ﾘｰﾄ仕掛
      // Defn_F is an integer day count from SQL.DateSa between HDATE and today while nothing has
      // shipped, or between HDATE and FDATE once it has.
      Defn_F.SetField(MessageTranslator.TransMsg(47220),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0);  //出荷遅延日数
    }

    // @<\ClassMembers>

		public override void Init() {
      base.Init();

			// @<Init>
			// @<\Init>
		}

		//--ﾉﾗｲﾌﾞﾗﾘ----------------------------
		public OrderReceiptView(SqlBuilder dbLib):base(dbLib) {
			//--仮定義項目
			TableName      = "VSNCJ";                  //ﾃｰﾌﾞﾙ名
			TableCaption   = MessageTranslator.TransMsg(40000);    //ﾃｰﾌﾞﾙ和名称
			TableKind      = TTableKind.DBoard;        //ﾃｰﾌﾞﾙ種別

			// @<Constructor>
			// @<\Constructor>
		}

    // @<Properties>

    //--PlanBoardViewSelect  2016/09/06 ﾌﾟﾗﾝボード参照用
    //20181020 品番,請求数,実積数追加
    public override string ViewSelect {
      // Rows stay listed while the ordered quantity exceeds the cumulative shipped quantity, or
      // while HDATE is within the last DayNumOnView days. They must also have shipped something or
      // have an HDATE no later than today, so future-dated receipts with nothing shipped are left
      // out.
      get{
        // The left joins keep each receipt even without an actual-result, item or customer row;
        // those columns then come back null. AFDATE, GAKU and DEFN_F all branch on a.FDATE being
        // null, which covers both an actual-result row with no shipment date and no actual-result
        // row at all. If several actual-result rows share one SORDER and SEDA, the receipt appears
        // once per such row.
        return "select r.CODE,h.NAME,r.SORDER,r.SEDA,a.BUN,r.CUST,c1.CNAME as CUSTNAME,r.NOUBA,c2.CNAME as NOUBANAME,"
            + SQL.Substr("r.HDATE", 1, 8) + " as HDATE,"
            + SQL.Substr("r.CDATE", 1, 8) + " as CDATE,"
            + SQL.Substr("a.FDATE", 1, 8) + " as FDATE\r\n"
            + ",case when " + Database.IsNull("a.FDATE", false) + " then "
            +       SQL.Today(0) + " else " + SQL.Substr("a.FDATE", 1, 8) + " end as AFDATE\r\n"
            + "," + SQL.Substr("r.JDATE", 1, 8) + " as JDATE,r.KVOL,r.CVOL,r.TJITU,a.JITU\r\n"
            + ",case when " + Database.IsNull("a.FDATE", false) + " then (r.KVOL-r.TJITU)*r.PRICE "
            +       "else a.JITU*a.APRICE end as GAKU\r\n"
            + ",case when " + Database.IsNull("a.FDATE", false) + " then "
            +               SQL.DateSa(SQL.Today_Date(), SQL.Substr("r.HDATE", 1, 8)) + " else "
                            //出荷日が直近のリート納入予定日より前の場合にマイナス値である旨通知
            +               SQL.DateSa(SQL.Substr("a.FDATE", 1, 8), SQL.Substr("r.HDATE", 1, 8)) + " end as DEFN_F\r\n"

            +"from " + AppStartup.ReceTbl + " r\r\n"
            +"left join " + AppStartup.RActTbl + " a on r.SORDER=a.SORDER and r.SEDA=a.SEDA\r\n"
            +"left join " + AppStartup.HeadTbl + " h on r.CODE=h.CODE\r\n"
            +"left join " + AppStartup.CustTbl + " c1 on r.CUST=c1.CUST\r\n"
            +"left join " + AppStartup.CustTbl + " c2 on r.NOUBA=c2.CUST\r\n"
            + "where (r.KVOL>r.TJITU or " + SQL.Substr("r.HDATE", 1, 8)
            + ">=" + SQL.Today(-IdSource.DayNumOnView) + ") and (r.TJITU>0 or "
            + SQL.Substr("r.HDATE", 1, 8)
            + "<=" + SQL.Today(0) + ")";
      }
    }

    // @<\Properties>
  };

	//--登録ﾃｰﾌﾞOTwu
	public class MonthlyCostView : SelectView
	{
    // @<ClassMembers>

    // ----------------------------------------------------------------
    // フィールド定数初期化
    // 2019/05/19 00:41:05 自動生成
    // ----------------------------------------------------------------
    // フィールド構造を変えた時
    // フィールド名などを変えた時

    // <フィールド初期化>
    public FieldDef Y4mm = new FieldDef();                     // 在庫年月 *主キー
    public FieldDef Genka    = new FieldDef();                     // 原価ｾﾝﾀｰ
    public FieldDef Gaku   = new FieldDef();                     // 在庫金額

    // -- OTwu フィールド定義 -----
    public override void setFieldAll()
    {
      // ----------------------------------------------------------------
      // フィールド設定
      // ----------------------------------------------------------------
      // <フィールド設定>
      Y4mm.SetField(MessageTranslator.TransMsg(42801),TFieldKind.UnKind,TFieldType.String,6,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpKeyField,0);  //在庫年月
      Genka.SetField(MessageTranslator.TransMsg(47221),TFieldKind.UnKind,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On);  //原価ｾﾝﾀｰ
      // Gaku receives the sum of ATUMIPRICE times ZAIK per month and cost centre. For example, two
      // rows priced 200 with ZAIK 3 and 50 with ZAIK 4 give 800.
      Gaku.SetField(MessageTranslator.TransMsg(1179),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpGaku,0);  //在庫金額
    }
 
    // @<\ClassMembers>

		public override void Init() {
      base.Init();

			// @<Init>
			// @<\Init>
		}

		//--ﾉﾗｲﾌﾞﾗﾘ----------------------------
		public MonthlyCostView(SqlBuilder dbLib):base(dbLib) {
			//--仮定義項目
			TableName      = "VZSUI";               //ﾃｰﾌﾞﾙ名
			TableCaption   = MessageTranslator.TransMsg(40001);     //ﾃｰﾌﾞﾙ和名称
			TableKind      = TTableKind.DBoard;     //ﾃｰﾌﾞﾙ種別

			// @<Constructor>
			// @<\Constructor>
		}

    // @<Properties>

    public override string ViewSelect {
      // The second union branch reads the current stock table and groups by GENKA alone, so it
      // contributes exactly one row per cost centre with that centre's whole current stock value.
      // Only Oracle gets the cast; other databases use the quoted label as is.
      get{
        // The current-stock branch gets a translated label in place of a yyyymm key, so its rows
        // stay apart from the snapshot months in the union. On Oracle it is cast to nvarchar2(10)
        // so both union branches return the same column type.
        string s2 = Database.QuoteValue(MessageTranslator.TransMsg(47242));
        if(Database.Info.DBType == TDBType.OracleType){
          s2 = AppStartup.LedgerDb.SQL.Cast(Database.QuoteValue(MessageTranslator.TransMsg(47242)), " nvarchar2(10) ");
        }
        // The first branch keeps only month-end snapshot rows, whose Y4MMDD ends in 99, from
        // MonthNumOnView months back onward. They are grouped by the yyyymm prefix, so each month
        // yields one total per cost centre: the sum of ATUMIPRICE times ZAIK.
        return "select " + AppStartup.LedgerDb.SQL.Substr("z.Y4MMDD", 1, 6) + " as Y4MM,z.GENKA,sum(z.ATUMIPRICE*z.ZAIK) as GAKU\r\n"
             + "from " + AppStartup.ZOldTbl + " z\r\n"
             + "where Y4MMDD>=" + SQL.Today(0, -IdSource.MonthNumOnView) + " and z.Y4MMDD like '%99'\r\n"
             + "group by " + AppStartup.LedgerDb.SQL.Substr("z.Y4MMDD", 1, 6) + ",z.GENKA\r\n"
             + "union \r\n"
             + "select " + s2 + " as Y4MM,z.GENKA,sum(z.ATUMIPRICE*z.ZAIK) as GAKU\r\n"
             + "from " + AppStartup.ZaikTbl + " z\r\n"
             + "group by z.GENKA";
      }
    }
    // @<\Properties>
	}

	//--登録ﾃｰﾌﾞOTwu
	public class MonthlyWorkSummaryView : SelectView
	{
    // @<ClassMembers>

    // ----------------------------------------------------------------
    // フィールド定数初期化
    // 2019/05/19 00:41:05 自動生成
    // ----------------------------------------------------------------
    // フィールド構造を変えた時
    // フィールド名などを変えた時

    // <フィールド初期化>
    public FieldDef Y4mm = new FieldDef();                     // 在庫年月 *主キー
    public FieldDef Work     = new FieldDef();                     // 進行中・未完
    public FieldDef Slip0    = new FieldDef();                     // 加工完了
    public FieldDef Slip1    = new FieldDef();                     // 未納品
    public FieldDef Rece     = new FieldDef();                     // 受注残金額

    // -- OTwu フィールド定義 -----
    public override void setFieldAll()
    {
      // ----------------------------------------------------------------
      // フィールド設定
      // ----------------------------------------------------------------
      // <フィールド設定>
      Y4mm.SetField(MessageTranslator.TransMsg(42801),TFieldKind.UnKind,TFieldType.String,6,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpKeyField,0);  //在庫年月
      // Work sums, over open slips whose vendor's section has GKU 1, the value
      // (KVOL-TJITU)*(PRICE+STIME*RATE)+DTIME*RATE. For example, KVOL 10, TJITU 4, PRICE 50, STIME
      // 2, RATE 10 and DTIME 3 give 6*70+30 = 450.
      Work.SetField(MessageTranslator.TransMsg(47222),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpGaku,0);  //進行中・未完
      // Slip0 uses the same formula for open slips whose section has GKU 0 and a DDATE set.
      Slip0.SetField(MessageTranslator.TransMsg(47223),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpGaku,0);  //加工完了
      // Slip1 takes the open GKU 0 slips with no DDATE, so Slip0 and Slip1 split those slips
      // between them without overlap.
      Slip1.SetField(MessageTranslator.TransMsg(47224),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpGaku,0);  //未納品
      // Rece sums (KVOL-TJITU)*PRICE over receipts with quantity still open, placed by HDATE month
      // rather than by NDATE.
      Rece.SetField(MessageTranslator.TransMsg(47225),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpGaku,0);  //受注残金額
    }
 
    // @<\ClassMembers>

		public override void Init() {
      base.Init();

			// @<Init>
			// @<\Init>
		}

		//--ﾉﾗｲﾌﾞﾗﾘ----------------------------
		public MonthlyWorkSummaryView(SqlBuilder dbLib):base(dbLib) {
			//--仮定義項目
			TableName      = "VTEHI";               //ﾃｰﾌﾞﾙ名
			TableCaption   = MessageTranslator.TransMsg(40005);     //ﾃｰﾌﾞﾙ和名称
			TableKind      = TTableKind.DBoard;     //ﾃｰﾌﾞﾙ種別

			// @<Constructor>
			// @<\Constructor>
		}

    // @<Properties>

    //----着手月ビュー
    public override string ViewSelect {
      // Slips and sections are joined by VENDOR=BUMO in the where clause, so a slip whose vendor
      // has no section row is counted nowhere. Each branch joins a row's yyyymm prefix with '01'
      // and compares it with SQL.Today(0, -IdSource.MonthNumOnView). A row at or after that start
      // keeps its own month; an older one moves to the catch-all bucket. Inner groups are per
      // original month, so several old months yield several bucket rows, which the outer sum adds
      // together.
      get{
        // Months older than the reporting window collapse into a single '000000' bucket, so older
        // activity is still counted rather than dropped. On Oracle the literal is cast to
        // nvarchar2(10) so every union branch returns Y4MM with the same type.
        string s = "'000000'";
        if(Database.Info.DBType == TDBType.OracleType){
          s = AppStartup.LedgerDb.SQL.Cast("'000000'","nvarchar2(10)");
        }
        // Each inner branch fills only one of WORK, SLIP0, SLIP1 or RECE and zeroes the rest. The
        // outer sum by Y4MM therefore merges the four branches into one row per month.
        return "select Y4MM,sum(WORK) as WORK,sum(SLIP0) as SLIP0,sum(SLIP1) as SLIP1,sum(RECE) as RECE\r\n"
            + "from\r\n"
            + "(\r\n"
            //進行中(残あり、かつ着手日が集計開始日以降)
            + "  select case when " + SQL.Substr("s.NDATE",1,6) + SQL.Joint() + "'01'>=" 
            +     SQL.Today(0, -IdSource.MonthNumOnView) + " then " + SQL.Substr("s.NDATE",1,6) + " else " 
            +                             s + " end as Y4MM\r\n"
            + "  ,sum((s.KVOL-s.TJITU)*(s.PRICE+s.STIME*s.RATE)+s.DTIME*s.RATE) as WORK,0 as SLIP0,0 as SLIP1,0 as RECE\r\n"
            + "  from " + AppStartup.SlipTbl + " s, " + AppStartup.SectTbl + " c\r\n"
            + "  where s.KVOL>s.TJITU and c.BUMO=s.VENDOR and  c.GKU=1\r\n"
            + "  group by " + SQL.Substr("s.NDATE",1,6) + "\r\n"
            + "union\r\n"
            //加工完了、納品済み(残なり、かつ納品済み)
            + "  select case when " + SQL.Substr("s.NDATE",1,6) + SQL.Joint() + "'01'>=" 
            +     SQL.Today(0, -IdSource.MonthNumOnView) + " then " + SQL.Substr("s.NDATE",1,6) + " else "
            +                             s + " end as Y4MM\r\n"
            + "  ,0 as WORK,sum((s.KVOL-s.TJITU)*(s.PRICE+s.STIME*s.RATE)+s.DTIME*s.RATE) as SLIP0,0 as SLIP1,0 as RECE\r\n"
            + "  from " + AppStartup.SlipTbl + " s, " + AppStartup.SectTbl + " c\r\n"
            + "  where s.KVOL>s.TJITU and c.BUMO=s.VENDOR and " + AppStartup.LedgerDb.SQL.IsNotNull("s.DDATE", false) + " and c.GKU=0\r\n"
            + "  group by " + SQL.Substr("s.NDATE",1,6) + "\r\n"
            + "union\r\n"
            //加工完了、納品待ち(残あり、かつ納品日指定あり)
            + "  select case when " + SQL.Substr("s.NDATE",1,6) + SQL.Joint() + "'01'>=" + SQL.Today(0, -IdSource.MonthNumOnView) + " then " + SQL.Substr("s.NDATE",1,6) + " else " + s + " end as Y4MM\r\n"
            + "  ,0 as WORK,0 as SLIP0,sum((s.KVOL-s.TJITU)*(s.PRICE+s.STIME*s.RATE)+s.DTIME*s.RATE) as SLIP1,0 as RECE\r\n"
            + "  from " + AppStartup.SlipTbl + " s, " + AppStartup.SectTbl + " c\r\n"
            + "  where s.KVOL>s.TJITU and c.BUMO=s.VENDOR and " + AppStartup.LedgerDb.SQL.IsNull("s.DDATE", false) + " and c.GKU=0\r\n"
            + "  group by " + SQL.Substr("s.NDATE",1,6) + "\r\n"
            + "union\r\n"
            //未納(残あり)
            + "  select case when " + SQL.Substr("r.HDATE",1,6) + SQL.Joint() + "'01'>=" + SQL.Today(0, -IdSource.MonthNumOnView) + " then " + SQL.Substr("r.HDATE",1,6) + " else " + s + " end as Y4MM\r\n"
            + "  ,0 as WORK,0 as SLIP0,0 as SLIP1,sum((r.KVOL-r.TJITU)*r.PRICE) as RECE\r\n"
            + "  from " + AppStartup.ReceTbl + " r\r\n"
            + "  where r.KVOL>r.TJITU\r\n"
            + "  group by " + SQL.Substr("r.HDATE",1,6) + "\r\n"
            + ") tbl\r\n"
            + "group by Y4MM";
      }
    }
    // @<\Properties>
	}

	//--登録ﾃｰﾌﾞOTwu
	public class OperationRateView : SelectView
	{
    // @<ClassMembers>

    // ----------------------------------------------------------------
    // フィールド定数初期化
    // 2019/05/19 00:41:05 自動生成
    // ----------------------------------------------------------------
    // フィールド構造を変えた時
    // フィールド名などを変えた時

    // <フィールド初期化>
    public FieldDef Vendor = new FieldDef();                       // 製造所ｺｰﾄﾞ
    public FieldDef BName  = new FieldDef();                       // 製造所名
    public FieldDef WMan = new FieldDef();                   // 作業者
    public FieldDef MName  = new FieldDef();                       // 作業者名
    public FieldDef FDate  = new FieldDef();                       // 実績日
    public FieldDef VMTime = new FieldDef();                       // 機械稼働
    public FieldDef STTime = new FieldDef();                       // 実作稼働
    public FieldDef Ritu   = new FieldDef();                       // 稼働率

    // -- OTwu フィールド定義 -----
    public override void setFieldAll()
    {
      base.setFieldAll();
      // ----------------------------------------------------------------
      // フィールド設定
      // ----------------------------------------------------------------
      // <フィールド設定>
      Vendor.SetField(MessageTranslator.TransMsg(13968),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0);  //製造所ｺｰﾄﾞ
      BName.SetField(MessageTranslator.TransMsg(13969),TFieldKind.StrName,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On);  //製造所名
      // WMan and MName take their base definition from the Bumo master field. WMan is required and
      // not-null; MName overrides the length with IdSource.NameLen.
      WMan.SetFieldFromField(Teigi.FieldMaster.Bumo,MessageTranslator.TransMsg(33060),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,"",TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.NoControl,null);  //作業者
      MName.SetFieldFromField(Teigi.FieldMaster.Bumo,MessageTranslator.TransMsg(42831),TFieldKind.UnKind,TFieldType.Unknown,IdSource.NameLen,0,false,"",TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,null);  //作業者名
      FDate.SetField(MessageTranslator.TransMsg(8758),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpDate,0); //実績日
      // VMTime takes its definition from SAct.ATime and STTime from FieldMaster.FloatTime. In the
      // view both hold sums per vendor, worker and day.
      VMTime.SetFieldFromField(Teigi.SAct.ATime,MessageTranslator.TransMsg(3168),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.NoControl,"");  //機械稼働
      STTime.SetFieldFromField(Teigi.FieldMaster.FloatTime,MessageTranslator.TransMsg(3185),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.NoControl,"");  //実作稼働
      // Ritu receives the percentage computed in ViewSelect. It defaults to 1 and carries one
      // choice item for the value 0.
      Ritu.SetField(MessageTranslator.TransMsg(42811),TFieldKind.FloatRitu,TFieldType.Decimal,IdSource.NumKeta,0,false,1,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,new List<ChoiceItem>(){new ChoiceItem(0,MessageTranslator.TransMsg(31959),"")},ImeMode.Off,"",null,null,MessageTranslator.TransMsg(961));  //稼働率
    }
 
    // @<\ClassMembers>

		public override void Init() {
      base.Init();

			// @<Init>
			// @<\Init>
		}

		//--ﾉﾗｲﾌﾞﾗﾘ----------------------------
		public OperationRateView(SqlBuilder dbLib):base(dbLib) {
			//--仮定義項目
			TableName      = "VNORI";          //ﾃｰﾌﾞﾙ名
			TableCaption   = MessageTranslator.TransMsg(40006);     //ﾃｰﾌﾞﾙ和名称
			TableKind      = TTableKind.DBoard;     //ﾃｰﾌﾞﾙ種別

			// @<Constructor>
			// @<\Constructor>
		}

    // @<Properties>

    //20190625稼働率ビューを変更
    public override string ViewSelect {
      // RITU is sum(VMTIME)*100/sum(STTIME) per vendor, worker and day; for example, 45 and 60
      // give 75. When the STTIME sum is 0, the division is skipped and 100 is returned. Both inner
      // branches filter on c.GKU<>0 after a left join, so an actual row whose vendor has no
      // section row has a null GKU and is dropped.
      get{
        // The percentage is cast to six decimals using the type name each database accepts,
        // decimal on most and number on Oracle.
        string castTime = " decimal(20,6) ";
        if(AppStartup.LedgerDb.Info.DBType == TDBType.OracleType){
          castTime = " number(20,6) ";
        }
        // The inner union collects actual rows from the last DayNumOnView days in two separate
        // sets. Rows with a matching slip (same PORDER and PEDA) that has nonzero DTIME or STIME
        // take STTIME = DTIME + STIME*JITU from that slip. Rows with no slip take it from the
        // JikaTbl row for the same CODE and VENDOR, otherwise from the row with VENDOR 'ALL',
        // otherwise 0. For example, an 'ALL' row with DTIME 10 and STIME 2, and JITU 5, gives 20.
        return "select VENDOR,BNAME,WMAN,MNAME,FDATE,sum(VMTIME) as VMTIME,sum(STTIME) as STTIME\r\n"
            + ",case when sum(STTIME)<>0 then " + AppStartup.LedgerDb.SQL.Cast("sum(VMTIME)*100/sum(STTIME)",castTime) + " else 100 end as RITU\r\n"
            + "from (\r\n"
            + "  SELECT a.PORDER,a.PEDA,a.VENDOR,c.BNAME,a.WMAN,m.MNAME," + SQL.Substr("a.FDATE", 1, 8) + " as FDATE\r\n"
            + "  ,a.VMTIME,s.DTIME+s.STIME*a.JITU as STTIME\r\n"
            + "  from " + AppStartup.SActTbl + " a\r\n"
            + "  left join " + AppStartup.SectTbl + " c on a.VENDOR=c.BUMO\r\n"
            + "  left join " + AppStartup.WManTbl + " m on a.WMAN=m.WMAN\r\n"
            + "  ," + AppStartup.SlipTbl + " s\r\n"
            + "  where " + SQL.Substr("a.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView)
            + " and a.PORDER=s.PORDER and a.PEDA=s.PEDA and (s.DTIME<>0 or s.STIME<>0) and c.GKU<>0\r\n"
            + "union\r\n"
            + "  SELECT a.PORDER,a.PEDA,a.VENDOR,c.BNAME,a.WMAN,m.MNAME," + SQL.Substr("a.FDATE", 1, 8) + " as FDATE,a.VMTIME\r\n"
            + "  , case when j.STIME is null and j2.STIME is null then 0 when j.STIME is null then j2.DTIME+j2.STIME*a.JITU else j.DTIME+j.STIME*a.JITU end  as STTIME\r\n"
            + "  from " + AppStartup.SActTbl + " a\r\n"
            + "  left join " + AppStartup.JikaTbl + " j on a.CODE=j.CODE and a.VENDOR=j.VENDOR\r\n"
            + "  left join " + AppStartup.JikaTbl + " j2 on a.CODE=j2.CODE and j2.VENDOR=" + Database.QuoteValue("ALL") + "\r\n"
            + "  left join " + AppStartup.SectTbl + " c on a.VENDOR=c.BUMO\r\n"
            + "  left join " + AppStartup.WManTbl + " m on a.WMAN=m.WMAN\r\n"
            + "  where " + SQL.Substr("a.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView)
            + " and not exists(select s.PORDER from " + AppStartup.SlipTbl + " s where a.PORDER=s.PORDER and a.PEDA=s.PEDA)\r\n"
            + "  and (j.DTIME<>0 or j.STIME<>0 or j2.DTIME<>0 or j2.STIME<>0 or a.VMTIME<>0) and c.GKU<>0\r\n"
            + ") sss\r\n"
            + "group by VENDOR,BNAME,FDATE,WMAN,MNAME";
      }
    }

    // @<\Properties>
	};
}
// @@@<MethodList>
// @@@<\MethodList>
