/*
 * Defines a read-only stock summary view, VSIKA, whose rows come from SQL assembled in ViewSelect.
 * setFieldAll configures 32 FieldDefs, ViewList names their columns, and ViewSelect returns a
 * SELECT producing those columns in the same order, so the three line up one-to-one. The query
 * unions actual rows from AppStartup.SActTbl, tagged S and filtered by AKUBU settings in IdSource,
 * with rows from AppStartup.PActTbl, tagged P. It then looks up location, department and vendor
 * names in SectTbl and the item name in HeadTbl.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// 在庫照会
	/// </summary>
	public class StockSummaryView : SelectView
	{
		public FieldDef Code = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef LotName = new FieldDef();
		public FieldDef Hokan = new FieldDef();
		public FieldDef HokanName = new FieldDef();
		public FieldDef POrder = new FieldDef();
		public FieldDef PEda = new FieldDef();
		public FieldDef KBan = new FieldDef();
		public FieldDef Bun = new FieldDef();
		public FieldDef VCode = new FieldDef();
		public FieldDef Zan = new FieldDef();
		public FieldDef Jitu = new FieldDef();
		public FieldDef Jitu0 = new FieldDef();
		public FieldDef FDate = new FieldDef();
		public FieldDef GDate = new FieldDef();
		public FieldDef Haiki = new FieldDef();
		public FieldDef TUVol = new FieldDef();
		public FieldDef KariUVol = new FieldDef();
		public FieldDef ADTime = new FieldDef();
		public FieldDef ATime = new FieldDef();
		public FieldDef APrice = new FieldDef();
		public FieldDef Bumo = new FieldDef();
		public FieldDef BumoName = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef VendorName = new FieldDef();
		public FieldDef AKubu = new FieldDef();
		public FieldDef AKubu2 = new FieldDef();
		public FieldDef IDate = new FieldDef();
		public FieldDef fromPS = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef DoRirekiKo = new FieldDef();
		public FieldDef DoSeiban = new FieldDef();

		/// <summary>
		/// TableName is the view name VSIKA and TableKind is ViewShuukei; no TableType is assigned
		/// in this constructor.
		/// </summary>
		public StockSummaryView(SqlBuilder dbLib)
			: base(dbLib)
		{
			this.TableName = "VSIKA";	//ViewName
			this.TableCaption = MessageTranslator.TransMsg("在庫照会");
			this.TableKind = TTableKind.ViewShuukei;
		}

		public override void setFieldAll()
		{
			base.setFieldAll();
			// Code is required and checked as a code (tpChkCode); it is the column that joins each
			// stock row to HeadTbl for NAME.
			this.Code.SetField(MessageTranslator.TransMsg("図番"), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
			this.Name.SetField(MessageTranslator.TransMsg("品名"), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899));
			this.LotName.SetField(MessageTranslator.TransMsg("材料品名"), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			this.Hokan.SetField(MessageTranslator.TransMsg("保管場所"), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
			// HokanName, BumoName and VendorName are StrName fields filled from SectTbl.BNAME
			// through the sh, sb and sv joins in ViewSelect.
			this.HokanName.SetField(MessageTranslator.TransMsg("場所名"), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
			// POrder, PEda, KBan, Jitu, Jitu0, AKubu and AKubu2 take their definitions from
			// Teigi.SAct, passing TFieldType.Unknown and length 0 instead of an explicit type.
			this.POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg("工番"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null);
			this.PEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg("工程"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null);
			this.KBan.SetFieldFromField(Teigi.SAct.KBan, MessageTranslator.TransMsg("管理区分"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null);
			this.Bun.SetField(MessageTranslator.TransMsg("分納回数"), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9970));
			this.VCode.SetField(MessageTranslator.TransMsg("商品番号"), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			// Zan is computed in the query as JITU0 minus TUVOL; for example JITU0 10 and TUVOL 3
			// give ZAN 7.
			this.Zan.SetField(MessageTranslator.TransMsg("残数"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off);
			this.Jitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg("実数"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");
			this.Jitu0.SetFieldFromField(Teigi.SAct.Jitu0, MessageTranslator.TransMsg("自投数"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.NoControl, "", "", "", "");
			this.FDate.SetField(MessageTranslator.TransMsg("入庫日付"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			this.GDate.SetField(MessageTranslator.TransMsg("出庫日付"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			this.Haiki.SetField(MessageTranslator.TransMsg("発生拍数"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off);
			// TUVol and KariUVol pair TRequired.NullOK with TNotNull.NullNG, the opposite of the
			// name fields, which use NullNG with NullOK.
			this.TUVol.SetField(MessageTranslator.TransMsg("当累計材料使用量"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off);
			this.KariUVol.SetField(MessageTranslator.TransMsg("下期繰越使用量"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off);
			this.ADTime.SetField(MessageTranslator.TransMsg("累計標時間"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off);
			this.ATime.SetField(MessageTranslator.TransMsg("累計時間"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off);
			this.APrice.SetField(MessageTranslator.TransMsg("累計経費"), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank, 0, null, ImeMode.Off);
			this.Bumo.SetField(MessageTranslator.TransMsg("部門コード"), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
			this.BumoName.SetField(MessageTranslator.TransMsg("部門名"), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
			this.Vendor.SetField(MessageTranslator.TransMsg("外注先コード"), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
			this.VendorName.SetField(MessageTranslator.TransMsg("外注先名"), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
			// AKubu and AKubu2 leave both flags as Misettei and get their captions from numeric
			// message ids; their column values are what the ViewSelect filter tests.
			this.AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");
			this.AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");
			this.IDate.SetField(MessageTranslator.TransMsg("入力日付"), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
			// fromPS is seeded from Teigi.TempFieldDefs.fromPS and has no choice list; its value
			// is the S or P literal each union branch in ViewSelect writes.
			this.fromPS.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg("実績/予定"), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg("実績(S)/予定(P)"));
			this.Note.SetField(MessageTranslator.TransMsg("備考"), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
			this.DoRirekiKo.SetFieldFromField(Teigi.Slip.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null);
			this.DoSeiban.SetFieldFromField(Teigi.Slip.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null);
		}

		/// <summary>
		/// Only the base initialisation runs; unlike OrderRequestTable, no PrimaryIndex is defined
		/// for this view.
		/// </summary>
		public override void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Column names in the same order as the field declarations and as the SELECT list in
		/// ViewSelect.
		/// </summary>
		public override string ViewList
		{
			get
			{
                return "CODE,NAME,LOTNAME,HOKAN,HOKANNAME,PORDER,PEDA,KBAN,BUN,VCODE,ZAN,JITU,JITU0,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL,ADTIME,ATIME,APRICE,BUMO,BUMONAME,VENDOR,VENDORNAME,AKUBU,AKUBU2,IDATE,FROMPS,NOTE,DORIREKIKO,DOSEIBAN";
			}
        }

        public override string ViewSelect
        {
            get
            {
                // The AKUBU filter starts from IdSource.SikaJituKubu; when TextExtensions.isNull
                // reports it empty, the list I,J,K,L,T,Z is used instead, and
                // Database.MakeAKubuJyokenStr turns the list into the condition s2.
                string kb = IdSource.SikaJituKubu;
                if (TextExtensions.isNull(kb)) { kb = "I,J,K,L,T,Z"; }
                string s1 = ""; string sS1 = "";
                string s2 = Database.MakeAKubuJyokenStr(kb, "");

                kb = "";
                // An optional second list, IdSource.SikaJituKubuHojyo, adds a condition on AKUBU2;
                // when it is empty, s1 stays empty and only s2 filters the rows.
                kb = IdSource.SikaJituKubuHojyo;
                if (TextExtensions.isNotNull(kb))
                {
                    // Because kb is passed by ref, each CutStr call can shorten it; the loop runs
                    // until kb is empty, adding one AKUBU2 test per entry returned.
                    sS1 = AppStartup.Ui.CutStr(ref kb);
                    s1 = " and (" + Database.NotEqOrNull("AKUBU2", SQL.QuoteValue(sS1));
                    while (TextExtensions.isNotNull(kb))
                    {
                        sS1 = AppStartup.Ui.CutStr(ref kb);
                        s1 += " and " + Database.NotEqOrNull("AKUBU2", SQL.QuoteValue(sS1));
                    }
                    // The closing OR sits inside the parenthesis, and since SQL evaluates AND
                    // before OR the group means every NotEqOrNull test passes, or the SQL.IsNull
                    // test on AKUBU2 holds; with entries x and y it reads: and (test x and test y
                    // or AKUBU2 null test).
                    s1 += " or " + SQL.IsNull("AKUBU2") + ")";
                }

                // s1 begins with and, so appending it to s2 yields one combined condition; the
                // KakkoChk result ss is used only in the SActTbl branch's WHERE clause.
                string ss = AppStartup.Ui.KakkoChk(s2 + s1);

				// Each cast ends with DecimalTypeSuffix because the text after it is the column
				// alias, so the suffix has to close the CAST with its type. Quantities use
				// IdSource.PeriodVol, times use PeriodTime and APRICE uses PeriodTanka. Aliases
				// come from the FieldDef names except ZAN, which is written literally and
				// recomputed from s.JITU0-s.TUVOL.
				string sel = "Select s.CODE,n.NAME,s.LOTNAME,s.HOKAN,sh.BNAME as HOKANNAME,s.PORDER,s.PEDA,s.KBAN,s.BUN,s.VCODE,"
							+ "cast(s.JITU0-s.TUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as ZAN"
							+ ",cast(s.JITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Jitu.Name
							+ ",cast(s.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Jitu0.Name
							+ ",s.FDATE,s.GDATE,s.HAIKI"
							+ ",cast(s.TUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + TUVol.Name
							+ ",cast(s.KARIUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + KariUVol.Name
							+ ",cast(s.ADTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + ADTime.Name
							+ ",cast(s.ATIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + ATime.Name
							+ ",cast(s.APRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + APrice.Name
							+ ",s.BUMO,sb.BNAME as BUMONAME,s.VENDOR,sv.BNAME as VENDORNAME,s.AKUBU,s.AKUBU2,s.IDATE,s.FROMPS,s.NOTE,s.DORIREKIKO,s.DOSEIBAN";
				// UNION ALL matches columns by position, so the P branch fills the same 28 slots
				// as the S branch: empty strings for VCODE, BUMO, VENDOR, AKUBU and AKUBU2, JITU0
				// in place of JITU, zero for ADTIME, ATIME and KBAN, HPRICE for APRICE and FDATE
				// for IDATE. Both branches need DORIREKIKO 1 or 2 or a nonzero DOSEIBAN. Only the
				// S branch applies ss and the NotEqOrNull test on JITU0, while P rows need JITU0
				// above 0. The three SectTbl left joins keep rows with no matching code, leaving
				// that name null.
				string fro = "From (" 
							+ SQL.MakeUnionSQLStr("Union all", new string[] {
							"(Select CODE,VCODE,LOTNAME,HOKAN,JITU0-TUVOL as ZAN,JITU,JITU0,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL,ADTIME,ATIME,APRICE,BUMO,VENDOR,AKUBU,AKUBU2,PORDER,PEDA,KBAN,BUN,IDATE," 
							+ Database.MojiIns("S") + " as FROMPS,NOTE,DORIREKIKO,DOSEIBAN\r\n"
							+ "  from " + AppStartup.SActTbl + " where " + ss + " and (DORIREKIKO in(1,2)  or DOSEIBAN<>0) and " + Database.NotEqOrNull("JITU0", "0") + ")",

							"(Select CODE," + Database.MojiIns_Cast("") + " ,LOTNAME,HOKAN,JITU0 -TUVOL as ZAN,JITU0,JITU0 ,FDATE,GDATE,HAIKI,TUVOL,KARIUVOL"
								+ ", 0, 0,HPRICE," + Database.MojiIns_Cast("") + "," + Database.MojiIns_Cast("") + "," + Database.MojiIns_Cast("") + "," + Database.MojiIns_Cast("") + ",PORDER,PEDA,0,BUN,FDATE,"
							+ Database.MojiIns("P") + " as FROMPS,NOTE,DORIREKIKO,DOSEIBAN\r\n from " + AppStartup.PActTbl
							+ " where (DORIREKIKO in(1,2)  or DOSEIBAN<>0) and JITU0>0)" }
							, "") + ") s\r\n"

							+ " left join " + AppStartup.SectTbl + " sh on s.HOKAN=sh.BUMO\r\n"
							+ " left join " + AppStartup.SectTbl + " sb on s.BUMO=sb.BUMO\r\n"
							+ " left join " + AppStartup.SectTbl + " sv on s.VENDOR=sv.BUMO\r\n"
							+ "," + AppStartup.HeadTbl + " n";
				// HeadTbl is joined by listing it after a comma and matching CODE here, so stock
				// rows whose CODE has no HeadTbl row drop out; the item must also have DORIREKIKO
				// 1 or 2 or a nonzero DOSEIBAN. KBAN=0 passes every P row, whose KBAN is the
				// literal 0, but only S rows with KBAN 0.
				string whe = " where s.CODE=n.CODE and (n.DORIREKIKO in(1,2)  or n.DOSEIBAN<>0) and KBAN=0";
				return sel + "\r\n" + fro + "\r\n" + whe;
			}
		}
	}
}
