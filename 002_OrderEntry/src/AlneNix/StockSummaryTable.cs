/*
 * Defines a dashboard view that summarises stock per item and section, with on-hand, ordered,
 * shipped, reserved and projected quantities alongside master settings and last movement dates.
 * setFieldAll sets the caption, type, length, default and check rule of each public FieldDef, and
 * the field names are expected to line up with the column aliases that ViewSelect returns. The
 * constructor sets the view name and kind. ViewSelect builds one SELECT whose inner query
 * left-joins item, header, section, stock, slip, reservation, order and history tables, defaults
 * missing sums to 0, and whose outer query derives three projected stock figures.
 */
using System;
using System.Collections.Generic;
namespace AlneNix
{
	public class StockSummaryTable : SelectView
	{
		/// <summary>
		/// Runs the base setup first and then configures every field of this view; each call passes
		/// a translated caption, field kind and type, length source, default value, required and
		/// not-null flags, a check expression, a display kind and an IME mode.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();
			// Code is the only field set with TRequired.NullNG and TNotNull.NullNG, so it is the
			// one field that may not be empty; the other fields use NullOK.
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// The section and vendor name fields switch the IME on, unlike the code and numeric
			// fields, which turn it off.
			BumoName.SetField(MessageTranslator.TransMsg(3225), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
			VendorName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
			// Quantity columns are decimals with a default of 0, matching the SQL, which turns
			// null sums into 0 so that a row with no matching slips still shows numbers.
			Zaik.SetField(MessageTranslator.TransMsg(3126), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// ZaikGaku uses display kind tpZGaku instead of tpZaik; in the SQL it is
			// sum(ZAIK*ATUMIPRICE) over every stock row of the code.
			ZaikGaku.SetField(MessageTranslator.TransMsg(42775), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			PV_0.SetField(MessageTranslator.TransMsg(47226), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			PV_36.SetField(MessageTranslator.TransMsg(47227), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Out_Day.SetField(MessageTranslator.TransMsg(42755), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Nyuuko_P.SetField(MessageTranslator.TransMsg(47228), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Nyuuko_OS.SetField(MessageTranslator.TransMsg(47229), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Shukka_P.SetField(MessageTranslator.TransMsg(47230), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Shukka_OS.SetField(MessageTranslator.TransMsg(47231), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Hiki_P.SetField(MessageTranslator.TransMsg(47232), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Hiki_Os.SetField(MessageTranslator.TransMsg(47233), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// RironZaik, PlanZaik and YoteiZaik are not read from any table; the outer SELECT
			// computes them from the other quantity columns, so they have no source column of
			// their own.
			RironZaik.SetField(MessageTranslator.TransMsg(47234), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			PlanZaik.SetField(MessageTranslator.TransMsg(42781), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			YoteiZaik.SetField(MessageTranslator.TransMsg(42783), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// Fields set through SetFieldFromField take their base definition from a
			// Teigi.FieldMaster entry (TFieldType.Unknown and length 0 here) and add a check
			// expression built on the field's own column name, which for StZaik allows zero or
			// more.
			StZaik.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3054), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, StZaik.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(892), null, "");
			// LotS defaults to 1 and its check needs a value strictly above 0, so 0 is rejected
			// here while 0 passes for StZaik.
			LotS.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3075), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, LotS.Name + ">0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(909), null, "");
			Lead.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11116), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Lead.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(23648), null, "");
			Lead2.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(47235), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Lead2.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(896), null, "");
			SumLead.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(42757), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Lead2.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(896), null, "");
			DKaku.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(13373), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(894), null, "");
			EmaCount.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11399), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11523), null, "");
			StdCount.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11398), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11522), null, "");
			// ZaikMin defaults to 999999999999; the SQL returns null instead of ZAIKMIN when the
			// stored value is at or above 999999999999999, so very large stored values show as
			// empty.
			ZaikMin.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(11400), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 999999999999m, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11400), null, "");
			// FinalInDate and FinalOutDate use display kind tpDate while Saigo uses tpNon; in the
			// SQL each of the three is either its first 8 characters or a translated text shown
			// when the stock date is null.
			FinalInDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(45411), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(45412), null, "");
			Saigo.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3170), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(45410), null, "");
			FinalOutDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(45413), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(45414), null, "");
			// Oyak is an integer parameter field (TFieldKind.IntParam) whose default is the string
			// "2", not a number.
			Oyak.SetField(MessageTranslator.TransMsg(3121), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, "2", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(936), null, null);
			// The choice list holds the values 0 to 5, the same set the check expression allows
			// with its in (0,1,2,3,4,5) list, so both need to change together if an option is
			// added.
			DoFukusuu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoFukusuu.Name + " in (0,1,2,3,4,5)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>
			{
				new ChoiceItem(0, MessageTranslator.TransMsg(31808), ""),
				new ChoiceItem(1, MessageTranslator.TransMsg(31809), ""),
				new ChoiceItem(2, MessageTranslator.TransMsg(31810), ""),
				new ChoiceItem(3, MessageTranslator.TransMsg(31811), ""),
				new ChoiceItem(4, MessageTranslator.TransMsg(31812), ""),
				new ChoiceItem(5, MessageTranslator.TransMsg(3073), "")
			}, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			// DesName is a string field with length 12 passed directly instead of through
			// IdSource, and with 10 in the slot where every other field passes 0.
			DesName.SetField(MessageTranslator.TransMsg(47208), TFieldKind.StrBunr, TFieldType.String, 12, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, null);
		}
		/// <summary>
		/// Adds nothing to the base initialisation and stays here as an override point.
		/// </summary>
		public override void Init()
		{
			base.Init();
		}
		/// <summary>
		/// Each FieldDef starts empty and gets its caption, type and rules only in setFieldAll, so
		/// it should not be read before that has run.
		/// </summary>
		public FieldDef Code = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef BumoName = new FieldDef();
		public FieldDef VendorName = new FieldDef();
		public FieldDef Zaik = new FieldDef();
		public FieldDef ZaikGaku = new FieldDef();
		public FieldDef PV_0 = new FieldDef();
		public FieldDef PV_36 = new FieldDef();
		public FieldDef Out_Day = new FieldDef();
		public FieldDef Nyuuko_P = new FieldDef();
		public FieldDef Nyuuko_OS = new FieldDef();
		public FieldDef Shukka_P = new FieldDef();
		public FieldDef Shukka_OS = new FieldDef();
		public FieldDef Hiki_P = new FieldDef();
		public FieldDef Hiki_Os = new FieldDef();
		public FieldDef RironZaik = new FieldDef();
		public FieldDef PlanZaik = new FieldDef();
		public FieldDef YoteiZaik = new FieldDef();
		public FieldDef StZaik = new FieldDef();
		public FieldDef LotS = new FieldDef();
		public FieldDef Lead = new FieldDef();
		public FieldDef Lead2 = new FieldDef();
		public FieldDef SumLead = new FieldDef();
		public FieldDef DKaku = new FieldDef();
		public FieldDef EmaCount = new FieldDef();
		public FieldDef StdCount = new FieldDef();
		public FieldDef ZaikMin = new FieldDef();
		public FieldDef FinalInDate = new FieldDef();
		public FieldDef Saigo = new FieldDef();
		public FieldDef FinalOutDate = new FieldDef();
		public FieldDef Oyak = new FieldDef();
		public FieldDef DoFukusuu = new FieldDef();
		public FieldDef DesName = new FieldDef();
		/// <summary>
		/// Passes the SQL builder to the base class and names the view VMBSK; TTableKind.DBoard
		/// marks it as a dashboard table, not an editable one.
		/// </summary>
		public StockSummaryTable(SqlBuilder dbLib)
			: base(dbLib)
		{
			TableName = "VMBSK";
			TableCaption = MessageTranslator.TransMsg(40010);
			TableKind = TTableKind.DBoard;
		}
		/// <summary>
		/// Rebuilt on every read, because the result depends on today's date, the database type and
		/// the period settings in AppGlobals and IdSource.
		/// </summary>
		public override string ViewSelect
		{
			get
			{
				// These three quoted translated texts are shown in place of a missing first-in,
				// last or last-out date.
				string lastDateText = Database.QuoteValue(MessageTranslator.TransMsg(45841));
				string inDateText = Database.QuoteValue(MessageTranslator.TransMsg(45839));
				string outDateText = Database.QuoteValue(MessageTranslator.TransMsg(45840));
				// On Oracle each placeholder is wrapped in a cast to nvarchar2(10), so the literal
				// in the CASE carries an explicit national character type of length 10.
				if (Database.Info.DBType == TDBType.OracleType)
				{
					lastDateText = " cast(" + Database.QuoteValue(MessageTranslator.TransMsg(45841)) + " as nvarchar2(10))";
					inDateText = " cast(" + Database.QuoteValue(MessageTranslator.TransMsg(45839)) + " as nvarchar2(10))";
					outDateText = " cast(" + Database.QuoteValue(MessageTranslator.TransMsg(45840)) + " as nvarchar2(10))";
				}
				// Projections, e.g. ZAIK 100, NYUUKO_OS 20, SHUKKA_OS 30, HIKI_OS 10 give
				// RIRONZAIK 80; with NYUUKO_P 50, SHUKKA_P 15, HIKI_P 5, PLANZAIK is 110; with
				// PV_0 40 and PV_36 25, YOTEIZAIK is 95. PV_0 and PV_36 sum the period columns
				// from TodayPoint+1 to Maxb, joined with "+", for SKUBU 0 and for SKUBU 3 or 6.
				return "select m.CODE,m.NAME,m.BUMONAME,m.VENDORNAME,m.ZAIK,m.ZAIKGAKU,m.PV_0,m.PV_36,m.OUT_DAY,m.NYUUKO_P,m.NYUUKO_OS,m.SHUKKA_P,m.SHUKKA_OS,m.HIKI_P,m.HIKI_OS\r\n,(m.ZAIK+m.NYUUKO_OS-m.SHUKKA_OS-m.HIKI_OS) as RIRONZAIK\r\n,(m.ZAIK+m.NYUUKO_OS-m.SHUKKA_OS-m.HIKI_OS+m.NYUUKO_P-m.SHUKKA_P-m.HIKI_P) as PLANZAIK\r\n,(m.ZAIK+m.NYUUKO_OS-m.SHUKKA_OS-m.HIKI_OS+m.PV_0-m.PV_36) as YOTEIZAIK\r\n,m.STZAIK,m.LOTS,m.LEAD,m.LEAD2,m.SUMLEAD,m.DKAKU,EMACOUNT,m.STDCOUNT,m.ZAIKMIN,m.FINALINDATE,m.SAIGO,m.FINALOUTDATE,m.OYAK,m.DOFUKUSUU,m.DESNAME\r\nfrom\r\n(\r\n  select i.CODE,h.NAME,c1.BNAME as BUMONAME,c2.BNAME as VENDORNAME,z.ZAIK,z.ZAIKGAKU\r\n  ,case when p.PV_0 is null then 0 else p.PV_0 end as PV_0\r\n  ,case when s.PV_36 is null then 0 else s.PV_36 end as PV_36 \r\n  ,case when OUTpDAY is null then 0 else round(OUTpDAY,1) end as OUT_DAY\r\n  ,case when np.NYUUKO_P is null then 0 else np.NYUUKO_P end as NYUUKO_P\r\n  ,case when n.NYUUKO_OS is null then 0 else n.NYUUKO_OS end as NYUUKO_OS\r\n  ,case when rp.SHUKKA_P is null then 0 else rp.SHUKKA_P end as SHUKKA_P\r\n  ,case when r.SHUKKA_OS is null then 0 else r.SHUKKA_OS end as SHUKKA_OS\r\n  ,case when kp.HIKI_P is null then 0 else kp.HIKI_P end as HIKI_P\r\n  ,case when k.HIKI_OS is null then 0 else k.HIKI_OS end as HIKI_OS\r\n  ,i.STZAIK\r\n  ,i.LOTS\r\n  ,i.LEAD,i.LEAD2,i.LEAD+i.LEAD2 as SUMLEAD,i.DKAKU,EMACOUNT,i.STDCOUNT\r\n  ,case when i.ZAIKMIN>=999999999999999 then null else i.ZAIKMIN end as ZAIKMIN\r\n  ,case when " + Database.IsNull("z.FINALINDATE", false) + " then " + inDateText + " else " + SQL.Substr("z.FINALINDATE", 1, 8) + " end as FINALINDATE\r\n  ,case when " + Database.IsNull("z.SAIGO", false) + " then " + lastDateText + " else " + SQL.Substr("z.SAIGO", 1, 8) + " end as SAIGO\r\n  ,case when " + Database.IsNull("z.FINALOUTDATE", false) + " then " + outDateText + " else " + SQL.Substr("z.FINALOUTDATE", 1, 8) + " end as FINALOUTDATE\r\n  ,h.OYAK,h.DOFUKUSUU,c2.DESNAME\r\n   from " + AppStartup.ItemTbl + " i\r\n   left join (\r\n       select CODE,BUMO,sum(" + Database.MakePVStr(AppGlobals.TodayPoint + 1, AppGlobals.Maxb, "", "+", "") + ") as PV_0\r\n       from " + AppStartup.SeikTbl + " where SKUBU=0 group by CODE,BUMO\r\n   ) p on i.CODE=p.CODE and i.BUMO=p.BUMO\r\n   left join (\r\n       select CODE,BUMO,sum(" + Database.MakePVStr(AppGlobals.TodayPoint + 1, AppGlobals.Maxb, "", "+", "") + ") as PV_36\r\n       from " + AppStartup.SeikTbl + " where SKUBU=3 or SKUBU=6 group by CODE,BUMO\r\n   ) s on i.CODE=s.CODE and i.BUMO=s.BUMO\r\n   left join " + AppStartup.HeadTbl + " h on i.CODE=h.CODE\r\n   left join " + AppStartup.SectTbl + " c1 on i.BUMO=c1.BUMO\r\n   left join " + AppStartup.SectTbl + " c2 on i.VENDOR=c2.BUMO\r\n   left join (\r\n       select CODE,sum(ZAIK) as ZAIK,sum(ZAIK*ATUMIPRICE) as ZAIKGAKU,max(FINALINDATE) as FINALINDATE,max(SAIGO) as SAIGO,max(FINALOUTDATE) as FINALOUTDATE\r\n       from " + AppStartup.ZaikTbl + " group by CODE\r\n   ) z on i.CODE=z.CODE\r\n   left join (\r\n       select s.CODE,s.BUMO,case when sum(s.KVOL) is null then 0 else sum(s.KVOL) end as NYUUKO_P\r\n      from " + AppStartup.SlipTbl + " s\r\n      where " + SQL.Substr("s.NDATE", 1, 8) + ">" + SQL.Today(0, null) + " group by CODE,BUMO\r\n   ) np on i.CODE=np.CODE and i.BUMO=np.BUMO\r\n   left join (\r\n      select nn.CODE,nn.BUMO,sum(nn.NYUUKO_OS) as NYUUKO_OS\r\n      from (\r\n         select s.CODE,s.BUMO,case when sum(s.KVOL-s.TJITU) is null then 0 else sum(s.KVOL-s.TJITU) end as NYUUKO_OS\r\n        from " + AppStartup.SlipTbl + " s\r\n        where s.KVOL>s.TJITU and " + SQL.Substr("s.NDATE", 1, 8) + "<=" + SQL.Today(0, null) + " group by CODE,BUMO\r\n        union\r\n         select s.CODE,s.BUMO,case when sum(s.TJITU) is null then 0 else -sum(s.TJITU) end as NYUUKO_OS\r\n        from " + AppStartup.SlipTbl + " s\r\n        where s.TJITU>0 and " + SQL.Substr("s.NDATE", 1, 8) + ">" + SQL.Today(0, null) + " group by CODE,BUMO\r\n      ) nn\r\n      group by nn.CODE,nn.BUMO\r\n   ) n on i.CODE=n.CODE and i.BUMO=n.BUMO\r\n   left join (\r\n       select k.CODE,k.BUMO,case when sum(k.KVOL) is null then 0 else sum(k.KVOL) end as HIKI_P\r\n       from " + AppStartup.HikiTbl + " k\r\n       where " + SQL.Substr("k.PDATE", 1, 8) + ">" + SQL.Today(0, null) + " group by k.CODE,k.BUMO\r\n   ) kp on i.CODE=kp.CODE and i.BUMO=kp.BUMO\r\n   left join (\r\n      select kk.CODE,kk.BUMO,sum(HIKI_OS) as HIKI_OS\r\n      from (\r\n         select k.CODE,k.BUMO,case when sum(k.KVOL-k.TJITU) is null then 0 else sum(k.KVOL-k.TJITU) end as HIKI_OS\r\n         from " + AppStartup.HikiTbl + " k\r\n         where k.KVOL>k.TJITU and " + SQL.Substr("k.PDATE", 1, 8) + "<=" + SQL.Today(0, null) + " group by k.CODE,k.BUMO\r\n        union\r\n         select k.CODE,k.BUMO,case when sum(k.TJITU) is null then 0 else -sum(k.TJITU) end as HIKI_OS\r\n         from " + AppStartup.HikiTbl + " k\r\n         where k.TJITU>0 and " + SQL.Substr("k.PDATE", 1, 8) + ">" + SQL.Today(0, null) + " group by k.CODE,k.BUMO\r\n      ) kk\r\n      group by kk.CODE,kk.BUMO\r\n   ) k on i.CODE=k.CODE and i.BUMO=k.BUMO\r\n   left join (\r\n      select r.CODE,case when sum(r.KVOL) is null then 0 else sum(r.KVOL) end as SHUKKA_P\r\n      from " + AppStartup.ReceTbl + " r\r\n      where RSTATUS<>1 and " + SQL.Substr("r.HDATE", 1, 8) + ">" + SQL.Today(0, null) + " group by r.CODE\r\n   ) rp on i.CODE=rp.CODE\r\n   left join (\r\n      select rr.CODE,sum(SHUKKA_OS) as SHUKKA_OS\r\n      from (\r\n        select r.CODE,case when sum(r.KVOL-r.TJITU) is null then 0 else sum(r.KVOL-r.TJITU) end as SHUKKA_OS\r\n        from " + AppStartup.ReceTbl + " r\r\n        where r.KVOL>r.TJITU and " + SQL.Substr("r.HDATE", 1, 8) + "<=" + SQL.Today(0, null) + " group by r.CODE\r\n        union\r\n        select r.CODE,case when sum(r.TJITU) is null then 0 else -sum(r.TJITU) end as SHUKKA_OS\r\n        from " + AppStartup.ReceTbl + " r\r\n        where r.TJITU>0 and " + SQL.Substr("r.HDATE", 1, 8) + ">" + SQL.Today(0, null) + " group by r.CODE\r\n      ) rr\r\n      group by rr.CODE\r\n   ) r on i.CODE=r.CODE\r\n   left join (\r\n     select zz.CODE,SUM(zz.TMOUT)/" + ((IdSource.MonthNumOnView + 1) * 30).ToString() + " as OUTpDAY\r\n     from\r\n     (select z.CODE,SUM(z.TMOUT) + SUM(z.TMHIKI)+ SUM(z.TMOOUT)+ SUM(z.TMOHIKI) as TMOUT\r\n     from " + AppStartup.ZOldTbl + " z\r\n     where Y4MMDD>=" + SQL.Today(0, -IdSource.MonthNumOnView) + " and z.Y4MMDD like '%99'\r\n     group by z.CODE\r\n     union\r\n     select z.CODE,SUM(z.TMOUT) + SUM(z.TMHIKI)+ SUM(z.TMOOUT)+ SUM(z.TMOHIKI) as TMOUT\r\n     from " + AppStartup.ZaikTbl + " z\r\n     group by z.CODE\r\n     ) zz\r\n     group by zz.CODE\r\n   ) zzz on i.CODE=zzz.CODE\r\n  group by i.CODE,h.NAME,c1.BNAME,c2.BNAME,p.PV_0,s.PV_36,zzz.OUTpDAY,i.LOTS,i.STZAIK,i.LEAD,i.LEAD2,i.DKAKU,i.STDCOUNT,i.EMACOUNT,i.ZAIKMIN,np.NYUUKO_P,kp.HIKI_P,rp.SHUKKA_P,n.NYUUKO_OS,k.HIKI_OS,r.SHUKKA_OS,z.ZAIK,z.ZAIKGAKU,z.FINALINDATE,z.SAIGO,z.FINALOUTDATE,h.OYAK,h.DOFUKUSUU,c2.DESNAME\r\n) m";
			}
		}
	}
}
