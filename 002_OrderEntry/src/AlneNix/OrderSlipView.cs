/*
 * Builds a read-only dashboard view of order slips: the column fields, their display settings, and
 * the SQL that produces the rows. The constructor names the view and marks it TTableKind.DBoard.
 * setFieldAll gives each FieldDef a caption, type, length and input mode once the base fields are
 * set. ViewSelect returns the query whose column aliases match those field names. The query
 * gathers slip rows through five unioned branches and adds vendor-section and item-header data. It
 * then derives day-gap and amount columns and spreads one gap value across five destination
 * columns, with today's date and IdSource.DayNumOnView limiting which rows appear.
 */
using System;
using System.Windows.Forms;
namespace AlneNix {
	/// <summary>
	/// Each public FieldDef below has a column alias of the same name, case aside, in ViewSelect
	/// (Defo_N↔DEFO_N, Work↔WORK and so on).
	/// </summary>
	public class OrderSlipView : SelectView {
		/// <summary>
		/// Holds the branch number 1 to 5 of the union in ViewSelect that produced the row, so the
		/// same slip can be told apart by the rule that selected it.
		/// </summary>
		public FieldDef Kubu =new FieldDef();														//◆XJ05_AUTO 1 , 3236など
		public FieldDef Code =new FieldDef();															//◆XJ01_PORDER 6 0, 品目番号
		public FieldDef Name =new FieldDef();															//◆XJ07_BUMO 24 0, 部材名称
		public FieldDef POrder =new FieldDef();															//◆XJ01_PORDER 11 0, 製造番号
		public FieldDef PEda =new FieldDef();													//◆XJ02_PEDA 0 0, 親枝番
		public FieldDef KBan =new FieldDef();														//◆XJ03_KBAN 0 0, 子番
		public FieldDef Bun =new FieldDef();													//◆XJ04_BUN 0 0, 分割
		public FieldDef NDate =new FieldDef();															//◆XJ18_N_DATE 9 0, 納品予定日
		public FieldDef ODate =new FieldDef();															//◆XJ19_O_DATE 9 0, 納品予定日
		public FieldDef FDate =new FieldDef();															//◆XJ28_F_DATE 9 0, 完了日
		/// <summary>
		/// AFDATE is the first eight characters of FDATE, or SQL.Today() when FDATE is null, so an
		/// unfinished row is measured against today in DEFN_F and DEF_MAESA.
		/// </summary>
		public FieldDef AFDate =new FieldDef();															//FDate
		/// <summary>
		/// VENDOR shows the vendor of the actual-record row (a.VENDOR) when it is not null, else
		/// the slip's own VENDOR.
		/// </summary>
		public FieldDef Vendor =new FieldDef();															//◆XJ07_BUMO 4 0, 発注先
		/// <summary>
		/// BNAME, DESNAME and the RATE used for KINGAKU come from the section row of the actual
		/// vendor (sav) once FDATE is set, otherwise from the slip vendor's section (sv).
		/// </summary>
		public FieldDef BName =new FieldDef();															//◆XJ25_BNAME 12 0, 職場名称
		/// <summary>
		/// DESNAME is cut to four characters, and on rows with KBAN&gt;0 a value of 'WORK' is
		/// rewritten to 'KOUT' before the five split columns are computed.
		/// </summary>
		public FieldDef DesName =new FieldDef();														//◆XJ26_DES_NAME 4 0, 仕入先(Ｖ)／外注加工先(Ａ)／他職場(Ｗ／Ｗ)／出庫先(ＯＫ)
		public FieldDef Ema =new FieldDef();														//◆XJ12_EMA 0 0, 指示先(1=自工程, 2=自社, 3=外製, 4=直送外製, 5=他工程, 8=物売)
		/// <summary>
		/// MAXFDATE is the latest ak.FDATE matched by the row's branch, cut to eight characters; it
		/// is null when no ak row matched.
		/// </summary>
		public FieldDef MaxFDate =new FieldDef();														//◆XJ28_F_DATE 9 0, 最大完了日
		/// <summary>
		/// AMAXFDATE replaces a null maxFDATE with SQL.Today() and feeds DEFN_MF and DEF_MAESA.
		/// </summary>
		public FieldDef AMaxFDate =new FieldDef();														//MaxFDate
		/// <summary>
		/// KINGAKU = GAKU + VMTIME*RATE. Without an actual row, GAKU=(KVOL-TJITU)*PRICE and
		/// VMTIME=(KVOL-TJITU)*STIME+DTIME. For example, KVOL 10, TJITU 4, PRICE 100, STIME 2,
		/// DTIME 5 and RATE 10 give 600+17*10=770. With an actual row, GAKU=JITU0*APRICE and VMTIME
		/// is that row's VMTIME. A missing section row leaves RATE, and so KINGAKU, null.
		/// </summary>
		public FieldDef KinGaku =new FieldDef();															//◆XJ15_KINGAKU 16 0, 金額
		/// <summary>
		/// KVOL minus TJITU is the open quantity that GAKU and VMTIME are priced from when the slip
		/// has no actual row.
		/// </summary>
		public FieldDef KVol =new FieldDef();															//◆XJ10_KVOL 10 0, 注残
		public FieldDef TJitu =new FieldDef();													//TJitu
        /// <summary>
        /// JITU is taken from the actual-record row a, so it is null for slips with no such row,
        /// while TJITU comes from the slip itself.
        /// </summary>
        public FieldDef Jitu = new FieldDef();                                                     //Jitu
		/// <summary>
		/// DEFO_N is SQL.DateSa of NDATE and ODATE, both already cut to eight characters.
		/// </summary>
		public FieldDef Defo_N =new FieldDef();															//DefO_N
		/// <summary>
		/// DEFN_F is SQL.DateSa of AFDATE and NDATE.
		/// </summary>
		public FieldDef Defn_F =new FieldDef();															//DefN_F
		/// <summary>
		/// DEFN_MF is 0 when the item header's OYAK is 254 or more, else SQL.DateSa of AMAXFDATE
		/// and NDATE. With no header row, OYAK is null, the test is unknown, and the DateSa value
		/// is used.
		/// </summary>
		public FieldDef Defn_Mf =new FieldDef();														//DefN_Mf
		/// <summary>
		/// When OYAK&lt;254 and both AFDATE and AMAXFDATE are after NDATE, DEF_MAESA is
		/// DateSa(AFDATE,NDATE) minus DateSa(AMAXFDATE,NDATE), with a positive result turned into 0
		/// (3 becomes 0, -2 stays -2). Otherwise it is DateSa(AFDATE,NDATE) alone.
		/// </summary>
		public FieldDef Def_Maesa =new FieldDef();														//DEF_MAESA
		/// <summary>
		/// WORK, KOUT, SLIP, GAIC and CONS each carry DEF_MAESA only on rows whose DESNAME equals
		/// that name and 0 elsewhere, so at most one of the five is non-zero per row; a DESNAME
		/// matching none leaves all five at 0.
		/// </summary>
		public FieldDef Work =new FieldDef();															//WORK
		public FieldDef Kout =new FieldDef();															//KOUT
		public FieldDef Slip =new FieldDef();															//SLIP
		public FieldDef Gaic =new FieldDef();															//GAIC
		public FieldDef Cons =new FieldDef();															//CONS
		/// <summary>
		/// Calls base.setFieldAll() first, then configures every field of this view; every caption
		/// except Kubu's literal "kubu" comes from MessageTranslator.TransMsg.
		/// </summary>
		public override void setFieldAll() {
			base.setFieldAll();
			Kubu.SetField("kubu", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Code, POrder, PEda and Bun are the only fields set with TRequired.NullNG and
			// TNotNull.NullNG; every other field allows null.
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);							//品目番号
			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);							//品目名称
			POrder.SetField(MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);					//製造番号
			PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//親枝番
			KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);								//子番
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);										//分割
			// All date fields are String length 9 with TFieldTp.tpDate; NDATE, ODATE, AFDATE,
			// MAXFDATE and AMAXFDATE arrive as eight-character substrings, while FDATE is passed
			// through uncut.
			NDate.SetField(MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);							//納品予定日
			ODate.SetField(MessageTranslator.TransMsg(47205), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);						//納品予定日
			FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);								//完了日
			AFDate.SetField(MessageTranslator.TransMsg(47206), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);								//完了日
			Vendor.SetField(MessageTranslator.TransMsg(42825), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);						//発注先
			// BName is the only field with TFieldKind.StrName and ImeMode.On.
			BName.SetField(MessageTranslator.TransMsg(47207), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);						//職場名称
			// DesName alone uses TFieldKind.StrBunr, an empty-string default, length 12 and
			// ImeMode.NoControl.
			DesName.SetField(MessageTranslator.TransMsg(47208), TFieldKind.StrBunr, TFieldType.String, 12, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, "", "", "", "", null, null);					//仕入先(Ｖ)／外注加工先(Ａ)／他職場(Ｗ／Ｗ)／出庫先(ＯＫ)
			Ema.SetField(MessageTranslator.TransMsg(3233), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//指示先(1=自工程, 2=自社, 3=外製, 4=直送外製, 5=他工程, 8=物売)
			MaxFDate.SetField(MessageTranslator.TransMsg(47209), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);					//最大完了日
			AMaxFDate.SetField(MessageTranslator.TransMsg(47210), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);					//最大完了日
			// KinGaku and KVol are both Decimal with IdSource.NumKeta; they differ only in
			// TFieldTp.tpGaku versus tpVol.
			KinGaku.SetField(MessageTranslator.TransMsg(47211), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);					//金額
			KVol.SetField(MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, null);									//注残
            // TJitu and Jitu are built from Teigi.FieldMaster.FloatVol through SetFieldFromField,
            // passing TFieldType.Unknown; TJitu gets tpVol and Jitu tpNon.
            TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.NoControl, "", null, null, "", null, "");											//TJitu
            Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(12990), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");											//Jitu
            // The day-gap columns and the five split columns below are all Int, default 0 and
            // NullOK.
            Defo_N.SetField(MessageTranslator.TransMsg(47212), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);							//DefO_N
			Defn_F.SetField(MessageTranslator.TransMsg(47213), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);							//DefN_F
			Defn_Mf.SetField(MessageTranslator.TransMsg(47214), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);						//DefN_Mf
			Def_Maesa.SetField(MessageTranslator.TransMsg(47215), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);					//DEF_MAESA
			Work.SetField(MessageTranslator.TransMsg(42729), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//WORK
			Kout.SetField(MessageTranslator.TransMsg(28320), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//KOUT
			Slip.SetField(MessageTranslator.TransMsg(8581), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//SLIP
			Gaic.SetField(MessageTranslator.TransMsg(8588), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//GAIC
			Cons.SetField(MessageTranslator.TransMsg(4991), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);									//CONS
		}

		/// <summary>
		/// Hands dbLib to the base view, then sets the view name, the translated caption and the
		/// dashboard table kind.
		/// </summary>
		public OrderSlipView(SqlBuilder dbLib):base(dbLib) {
			TableName = "VSNCP";																	//テーブル名
			TableCaption = MessageTranslator.TransMsg(39997);										//ダイアログ名

			TableKind = TTableKind.DBoard;															//テーブル種類
		}

		public override void Init() {
			base.Init();									//基本クラス初期化
		}

		/// <summary>
		/// Builds the query in three nested layers. The first, k, unions five slip selections. The
		/// second, ss, joins the item header and both section rows and derives the day gaps. The
		/// outermost select spreads DEF_MAESA into five columns. Table names come from AppStartup,
		/// substrings, dates and day gaps from SQL, and null tests from Database, so the text
		/// varies with the database type and is rebuilt on every read.
		/// </summary>
		public override string ViewSelect {
			// Every branch keeps a slip only when it is still open (KVOL>TJITU) or its NDATE is
			// within the last IdSource.DayNumOnView days. It must also have a result (TJITU>0) or
			// an NDATE not later than today, so KVOL 10, TJITU 10 and an NDATE older than the
			// window drops out. Matched ak rows must have no FDATE or one inside the window, and
			// max(ak.FDATE) per grouped row becomes maxFDATE.
			get {
                // 'KOUT' replaces DESNAME on rows whose DESNAME is 'WORK' and whose KBAN>0, so
                // their DEF_MAESA is reported under KOUT rather than WORK.
                string s = "'KOUT'";
                // On Oracle the literal is cast to nvarchar2(10); Oracle rejects a CASE whose
                // branches mix national and plain character types, so the cast matters when
                // DESNAME is a national-character column. Other databases use the bare literal.
                if (Database.Info.DBType == TDBType.OracleType) {
                    s = " cast('KOUT' as nvarchar2(10))";
                }
                // Branch 1 takes slips with empty JCODE whose actual row links through HActTbl.
                // Branch 2 takes those without that link but with a HikiTbl row for their WCODE.
                // Branch 3 takes those with neither, matching ak by item CODE and FDATE up to
                // ha.FDATE or h.NDATE. Branch 4 takes slips with a JCODE at KBAN 0, and branch 5
                // any slip above the smallest positive KBAN. Branches 1 to 3 keep KBAN 0 and that
                // smallest one: KBANs 0, 3, 5 give 0 and 3 there, and 5 in branch 5.
                return "select s.*\r\n" +
				",case when DESNAME='WORK' then DEF_MAESA else 0 end as WORK\r\n" +
				",case when DESNAME='KOUT' then DEF_MAESA else 0 end as KOUT\r\n" +
				",case when DESNAME='SLIP' then DEF_MAESA else 0 end as SLIP\r\n" +
				",case when DESNAME='GAIC' then DEF_MAESA else 0 end as GAIC\r\n" +
				",case when DESNAME='CONS' then DEF_MAESA else 0 end as CONS\r\n" +
				"from (\r\n" +
				"  select ss.kubu,ss.CODE,ss.NAME,ss.PORDER,ss.PEDA,ss.KBAN,ss.BUN\r\n" +
				"  ,ss.NDATE,ss.ODATE,ss.FDATE,ss.AFDATE,ss.VENDOR,ss.BNAME\r\n" +
                "  ,case when ss.DESNAME='WORK' and ss.KBAN>0 then " + s + " else ss.DESNAME end DESNAME \r\n" +
                "  ,ss.EMA,MAXFDATE,ss.AMAXFDATE,KINGAKU,KVOL,TJITU,JITU\r\n" +
				"  ," + SQL.DateSa("ss.NDATE", "ss.ODATE") + " as DEFO_N\r\n"
				+ "  ," + SQL.DateSa("ss.AFDATE", "ss.NDATE") + " as DEFN_F\r\n"
				+ "  ,case when ss.OYAK>=254 then 0 else " + SQL.DateSa("ss.AMAXFDATE", "ss.NDATE") + " end as DEFN_MF\r\n"
				+ "  ,case when ss.OYAK <254 and ss.AFDATE>ss.NDATE and ss.AMAXFDATE>ss.NDATE \r\n"
				+ "   then case when " + SQL.DateSa("ss.AFDATE", "ss.NDATE") + " - " + SQL.DateSa("ss.AMAXFDATE", "ss.NDATE") + ">0 then 0 else " + SQL.DateSa("ss.AFDATE", "ss.NDATE") + " - " + SQL.DateSa("ss.AMAXFDATE", "ss.NDATE") + " end \r\n"
				+ "   else " + SQL.DateSa("ss.AFDATE", "ss.NDATE") + " end as DEF_MAESA\r\n"
				+ "  from (\r\n"
				+ "    select k.kubu,k.CODE,n.NAME,n.OYAK,k.PORDER,k.PEDA,k.KBAN,k.BUN," + SQL.Substr("k.NDATE", 1, 8) + " as NDATE," + SQL.Substr("k.ODATE", 1, 8) + " as ODATE\r\n" +
					"    ,k.FDATE,case when  (" + Database.IsNotNull("k.FDATE", false) + ")  then " + SQL.Substr("k.FDATE", 1, 8) + " else " + SQL.Today() + " end as AFDATE\r\n" +
					"    ,case when (" + Database.IsNotNull("k.AVENDOR", false) + ")  then k.AVENDOR else k.VENDOR end as VENDOR\r\n" +
					"    ,case when (" + Database.IsNotNull("k.FDATE", false) + ")  then sav.BNAME else sv.BNAME end as BNAME\r\n" +
					"    ,case when (" + Database.IsNotNull("k.FDATE", false) + ")  then " + SQL.Substr("sav.DESNAME", 1, 4) + " else " + SQL.Substr("sv.DESNAME", 1, 4) + " end as DESNAME\r\n" +
					"    ,k.EMA," + SQL.Substr("maxFDATE", 1, 8) + " as MAXFDATE\r\n" +
				"    ,case when maxFDATE is not null then " + SQL.Substr("maxFDATE", 1, 8) + " else " + SQL.Today() + " end as AMAXFDATE\r\n" +
                "    ,case when  (" + Database.IsNotNull("k.FDATE", false) + ") then GAKU+VMTIME*sav.RATE else GAKU+VMTIME*sv.RATE end as KINGAKU,KVOL,TJITU,JITU\r\n" +
				"    from\r\n" +
				"    (\r\n" +
				"    select 1 as kubu,s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR as AVENDOR,s.EMA,max(ak.FDATE) as maxFDATE,s.KVOL,s.TJITU,a.JITU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.PRICE else a.JITU0*a.APRICE end as GAKU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.STIME+s.DTIME else a.VMTIME end as VMTIME\r\n" +
				"    from " + AppStartup.SlipTbl + " s\r\n" +
				"    left join " + AppStartup.SActTbl + " a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n" +
				"    left join " + AppStartup.HActTbl + " ha on a.PORDER=ha.PORDER and a.PEDA=ha.PEDA and a.BUN=ha.BUN\r\n" +
				"    left join " + AppStartup.SActTbl + " ak on\r\n" +
				"    ha.IPORDER=ak.PORDER and ha.IEDA=ak.PEDA and ha.BUN=ak.BUN and ak.KBAN=0\r\n" +
				"    where (s.JCODE='' or s.JCODE is null) and " + Database.IsNotNull("ha.IPORDER", false) + "\r\n" +
					"    and ((s.KVOL>s.TJITU or " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ") and (s.TJITU>0 or " + SQL.Substr("s.NDATE", 1, 8) + "<=" + SQL.Today() + "))\r\n" +
					"    and (" + Database.IsNull("ak.FDATE", false) + " or " + SQL.Substr("ak.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ")\r\n" +
					"    and (s.KBAN=0 or s.KBAN=(select min(ss.KBAN) from XSLIP ss where ss.PORDER=s.PORDER and ss.PEDA=s.PEDA and ss.KBAN>0))\r\n" +
					"    group by s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR,s.EMA,s.DTIME,s.STIME,s.PRICE,s.KVOL,s.TJITU,a.PORDER,a.JITU,a.JITU0,a.APRICE,a.VMTIME\r\n" +
				"    union \r\n" +
				"    select 2 as kubu,s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR as AVENDOR,s.EMA,max(ak.FDATE) as maxFDATE,s.KVOL,s.TJITU,a.JITU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.PRICE else a.JITU0*a.APRICE end as GAKU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.STIME+s.DTIME else a.VMTIME end as VMTIME\r\n" +
				"    from " + AppStartup.SlipTbl + " s\r\n" +
				"    left join " + AppStartup.SActTbl + " a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n" +
				"    left join " + AppStartup.HikiTbl + " h on s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.WCODE=h.WCODE\r\n" +
				"    left join " + AppStartup.HActTbl + " ha on a.PORDER=ha.PORDER and a.PEDA=ha.PEDA and a.BUN=ha.BUN\r\n" +
				"    left join " + AppStartup.SActTbl + " ak on\r\n" +
				"    h.IPORDER=ak.PORDER and h.IEDA=ak.PEDA and (h.IBUN=ak.BUN or h.IBUN=0) and ak.CODE=h.CODE and ak.KBAN=0\r\n" +
				"    where (s.JCODE='' or s.JCODE is null) and " + Database.IsNotNull("h.IPORDER", false) + " and " + Database.IsNull("ha.IPORDER", false) + "\r\n" +
					"    and ((s.KVOL>s.TJITU or " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ") and (s.TJITU>0 or " + SQL.Substr("s.NDATE", 1, 8) + "<=" + SQL.Today() + "))\r\n" +
					"    and (" + Database.IsNull("ak.FDATE", false) + " or " + SQL.Substr("ak.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ")\r\n" +
					"    and (s.KBAN=0 or s.KBAN=(select min(ss.KBAN) from XSLIP ss where ss.PORDER=s.PORDER and ss.PEDA=s.PEDA and ss.KBAN>0))\r\n" +
					"    group by s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR,s.EMA,s.DTIME,s.STIME,s.PRICE,s.KVOL,s.TJITU,a.PORDER,a.JITU,a.JITU0,a.APRICE,a.VMTIME\r\n" +
				"    union \r\n" +
				"    select 3 as kubu,s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR as AVENDOR,s.EMA,max(ak.FDATE) as maxFDATE,s.KVOL,s.TJITU,a.JITU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.PRICE else a.JITU0*a.APRICE end as GAKU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.STIME+s.DTIME else a.VMTIME end as VMTIME\r\n" +
				"    from " + AppStartup.SlipTbl + " s\r\n" +
				"    left join " + AppStartup.SActTbl + " a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n" +
				"    left join " + AppStartup.HikiTbl + " h on s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.WCODE=h.WCODE\r\n" +
				"    left join " + AppStartup.HActTbl + " ha on a.PORDER=ha.PORDER and a.PEDA=ha.PEDA and a.BUN=ha.BUN\r\n" +
				"    left join " + AppStartup.SActTbl + " ak on\r\n" +
					" ak.CODE=h.CODE and ak.KBAN=0 and ak.FDATE<= (case when ha.FDATE is null then h.NDATE else ha.FDATE END) and " + SQL.Substr("ak.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + "\r\n" +
				"    where (s.JCODE='' or s.JCODE is null) and " + Database.IsNull("h.IPORDER", false) + " and " + Database.IsNull("ha.IPORDER", false) + "\r\n" +
					"    and ((s.KVOL>s.TJITU or " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ") and (s.TJITU>0 or " + SQL.Substr("s.NDATE", 1, 8) + "<=" + SQL.Today() + "))\r\n" +
					"    and (" + Database.IsNull("ak.FDATE", false) + " or " + SQL.Substr("ak.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ")\r\n" +
					"    and (s.KBAN=0 or s.KBAN=(select min(ss.KBAN) from XSLIP ss where ss.PORDER=s.PORDER and ss.PEDA=s.PEDA and ss.KBAN>0))\r\n" +
					"    group by s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR,s.EMA,s.DTIME,s.STIME,s.PRICE,s.KVOL,s.TJITU,a.PORDER,a.JITU,a.JITU0,a.APRICE,a.VMTIME\r\n" +
				"    union \r\n" +
				"    select 4 as kubu,s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR as AVENDOR,s.EMA,max(ak.FDATE) as maxFDATE,s.KVOL,s.TJITU,a.JITU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.PRICE else a.JITU0*a.APRICE end as GAKU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.STIME+s.DTIME else a.VMTIME end as VMTIME\r\n" +
				"    from " + AppStartup.SlipTbl + " s\r\n" +
				"    left join " + AppStartup.SActTbl + " a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n" +
				"    left join " + AppStartup.SActTbl + " ak on s.PORDER=ak.PORDER and s.PEDA=ak.PEDA\r\n" +
					"    and exists ( select sa.KBAN from " + AppStartup.SActTbl + " sa where ak.PORDER = sa.PORDER and ak.PEDA = sa.PEDA and sa.KBAN = " +
					"(select max(ss.KBAN) from " + AppStartup.SlipTbl + " ss where ss.PORDER=s.PORDER and ss.PEDA=s.PEDA))\r\n" +
					"    where s.JCODE<>'' and s.JCODE is not null\r\n" +
					"    and ((s.KVOL>s.TJITU or " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ") and (s.TJITU>0 or " + SQL.Substr("s.NDATE", 1, 8) + "<=" + SQL.Today() + "))\r\n" +
					"    and (" + Database.IsNull("ak.FDATE", false) + " or " + SQL.Substr("ak.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ")\r\n" +
					"    and s.KBAN=0\r\n" +
					"    group by s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR,s.EMA,s.DTIME,s.STIME,s.PRICE,s.KVOL,s.TJITU,a.PORDER,a.JITU,a.JITU0,a.APRICE,a.VMTIME\r\n" +
				"    union \r\n" +
				"    select 5 as kubu,s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR,s.EMA,max(ak.FDATE),s.KVOL,s.TJITU,a.JITU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.PRICE else a.JITU0*a.APRICE end as GAKU\r\n" +
                "    ,case when " + Database.IsNull("a.PORDER", false) + " then (s.KVOL-s.TJITU)*s.STIME+s.DTIME else a.VMTIME end as VMTIME\r\n" +
				"    from " + AppStartup.SlipTbl + " s\r\n" +
				"    left join " + AppStartup.SActTbl + " a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN\r\n" +
				"    left join " + AppStartup.SActTbl + " ak on s.PORDER=ak.PORDER and s.PEDA=ak.PEDA\r\n" +
				"    and exists (select sa.KBAN from " + AppStartup.SActTbl + " sa where ak.PORDER=sa.PORDER and ak.PEDA=sa.PEDA and sa.KBAN= " +
				"(select max(ss.KBAN) from " + AppStartup.SlipTbl + " ss where ss.PORDER=s.PORDER and ss.PEDA=s.PEDA and ss.KBAN<s.KBAN))\r\n" +
					"    where \r\n" +
					"    ((s.KVOL>s.TJITU or " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ") and (s.TJITU>0 or " + SQL.Substr("s.NDATE", 1, 8) + "<=" + SQL.Today() + "))\r\n" +
					"    and (" + Database.IsNull("ak.FDATE", false) + " or " + SQL.Substr("ak.FDATE", 1, 8) + ">=" + SQL.Today(-IdSource.DayNumOnView) + ")\r\n" +
					"    and s.KBAN>(select min(ss.KBAN) from XSLIP ss where ss.PORDER=s.PORDER and ss.PEDA=s.PEDA and ss.KBAN>0)\r\n" +
					"    group by s.CODE,s.PORDER,s.PEDA,s.KBAN,a.BUN,s.NDATE,s.ODATE,a.FDATE,s.VENDOR,a.VENDOR,s.EMA,s.DTIME,s.STIME,s.PRICE,s.KVOL,s.TJITU,a.PORDER,a.JITU,a.JITU0,a.APRICE,a.VMTIME\r\n" +
				"    ) k \r\n" +
				"    left join " + AppStartup.HeadTbl + " n on k.CODE=n.CODE\r\n" +
				"    left join " + AppStartup.SectTbl + " sv on k.VENDOR=sv.BUMO\r\n" +
				"    left join " + AppStartup.SectTbl + " sav on k.AVENDOR=sav.BUMO\r\n" +
				"  ) ss \r\n" +
				") s";
			}
		}
	}
}
