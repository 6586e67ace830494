/*
 * Defines an aggregated view of work and purchase records. The constructor names the view.
 * setFieldAll gives each column its caption, type, length, input flags and display kind, and
 * ViewSelect supplies the SQL that produces those columns. The SQL joins three source tables into
 * one row set with UNION ALL and tags each row by MK as S, A or P. The S branch derives unit
 * prices and amounts such as STANK, ATANK, SGAKU, AGAKU and KAKOUHI. Each FieldDef declared below
 * has a selected column of the same name, ignoring case.
 */
using System;

namespace AlneNix
{
	/// <summary>
	/// 作（収集）－作業実績／＜作業実績＞
	/// </summary>
	public class PurchaseSummaryView3 : SelectView
	{
		/// <summary>
		/// フィールドの定義
		/// </summary>
		public override void setFieldAll()
		{
			// Runs the base class's field setup first; the calls that follow then fill in this
			// view's own FieldDef members, one call per field.
			base.setFieldAll();

			// SetFieldFromField calls name a Teigi definition as their source, and most of them
			// pass TFieldType.Unknown with zero length; SetField calls state the type and length
			// directly, such as IdSource.CodeLen for Code.
			POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
			// PEda, KBan and Code, like iBun further down, are flagged NullNG on both the required
			// and not-null flags; Jitu is NullNG only on the required flag.
			PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// Bun is the only field here given the tpKeyField display kind.
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9958), null, null);
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899), null, null);
			// The Vendor and VendorName captions join two translated messages with the [CrLf]
			// marker between them. In S rows these columns come from a.VENDOR and the joined
			// section's BNAME, in A rows from the item's vendor, and in P rows they are empty
			// strings.
			Vendor.SetField(MessageTranslator.TransMsg(1741) + "[CrLf]" + MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			VendorName.SetField(MessageTranslator.TransMsg(3067) + "[CrLf]" + MessageTranslator.TransMsg(13969), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899), null, null);
			Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
			DoRirekiKo.SetFieldFromField(Teigi.Slip.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			// AKubu and AKubu2 are strings of length 1 and 4; the P branch selects empty strings
			// for both.
			AKubu.SetField(MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			AKubu2.SetField(MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// Jitu and Jitu0 both start from the FloatVol definition; in P rows both columns are
			// taken from p.JITU0, so they hold the same value there.
			Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(39330), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(1176), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			// In S rows, ATANK converts KOUNYUUGAKU by CRATE, dividing by the magnitude of a
			// negative CRATE and otherwise multiplying. It then adds VMTIME*RATE and divides the
			// sum by JITU0, giving 0 when JITU0 is null or 0. Example: KOUNYUUGAKU 1000 with CRATE
			// -2 gives 500, VMTIME 3 at RATE 100 adds 300, and JITU0 4 gives 800/4 = 200. A and P
			// rows use HPRICE instead.
			ATank.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3157), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			// AGAKU is the same numerator as ATANK without the division, 800 in that example, so
			// it needs no zero check; A and P rows use HPRICE*JITU0.
			AGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3325), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			// ADTime and VMTime both start from the SAct ATime definition; A and P rows select 0
			// for ADTIME, ATIME and VMTIME.
			ADTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(3270), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			VMTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(34651), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(14115), null, "");
			// Kakouhi is the only field declared with IdSource.NumKeta digits and the tpFTank
			// display kind. Its column is VMTIME*a.RATE in S rows (3 at rate 100 gives 300) and 0
			// elsewhere.
			Kakouhi.SetField(MessageTranslator.TransMsg(3022), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// ARate carries the activity row's a.RATE, while Rate below carries cs.RATE from the
			// section joined on the vendor; both are 0 in A and P rows.
			ARate.SetFieldFromField(Teigi.Slip.Rate, MessageTranslator.TransMsg(33717), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(950), null, "");
			// In S rows, STANK depends on KBAN. When KBAN is non-zero, it is (PRICE*KVOL + (DTIME
			// + STIME*KVOL)*RATE)/KVOL from the slip row; otherwise it is the item's SSUMPRICE. A
			// null KBAN fails the <> test and also falls to SSUMPRICE. Example: PRICE 50, KVOL 10,
			// DTIME 20, STIME 2 and RATE 5 give (500 + 40*5)/10 = 70. A rows use SSUMPRICE and P
			// rows 0.
			STank.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			// SGAKU repeats the STANK expression times a.JITU0, so 70 with JITU0 4 gives 280; A
			// rows use SSUMPRICE*JITU0 and P rows 0.
			SGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3324), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
			// STIME and DTIME are read from the j table, joined on CODE, VENDOR and WCODE, in S
			// rows and are 0 in the other branches. When no j row matches, the left join leaves
			// them null.
			STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3236), null, "");
			DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(998), null, "");
			// Rate is the only field with the FloatKeisu kind and tpRate display, and it passes a
			// check expression built from Rate.Name that requires a value of at least 0.
			Rate.SetFieldFromField(Teigi.FieldMaster.FloatRate, MessageTranslator.TransMsg(1182), TFieldKind.FloatKeisu, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Rate.Name + ">=0", "", TFieldTp.tpRate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950), null, "");
			// LotName allows 25 characters and FDate 9; A rows select an empty LOTNAME.
			LotName.SetField(MessageTranslator.TransMsg(3261), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// Note is the one field that sets the input method On, with a length of 1000; the
			// other fields use Off or NoControl.
			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
			// MK uses the literal caption "MK" instead of a translated message, and its length of
			// 1 fits the S, A and P tags the view selects.
			MK.SetField("MK", TFieldKind.UnKind, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
			// WCode passes true and "NONE" in the slots where the other fields pass false and null
			// or 0. It is NullNG only on the not-null flag, and the P branch selects an empty
			// WCODE.
			WCode.SetFieldFromField(Teigi.Denp.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
			// iPOrder, iEda, iBun and fromPS are empty strings or 0 in S rows and come from the h
			// and p tables in A and P rows.
			iPOrder.SetFieldFromField(Teigi.TempFieldDefs.iPOrder, MessageTranslator.TransMsg(3299), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(14051), null, "");
			iEda.SetFieldFromField(Teigi.TempFieldDefs.iEda, MessageTranslator.TransMsg(8516), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			// iBun starts from the Teigi.Hiki.iEda definition and is NullNG on both flags.
			iBun.SetFieldFromField(Teigi.Hiki.iEda, MessageTranslator.TransMsg(8515), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1079), null, "");
			fromPS.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(15187), null, "");
			// CRate drives the conversion in ATANK and AGAKU; the S branch casts a.CRATE with the
			// PeriodCurrRate suffix, and the other branches select 0.
			CRate.SetFieldFromField(Teigi.Slip.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
			// KounyuuGaku is the only field whose required and not-null flags are Misettei; its
			// column is a.KOUNYUUGAKU in S rows and 0 elsewhere.
			KounyuuGaku.SetFieldFromField(Teigi.FieldMaster.FloatFGaku, MessageTranslator.TransMsg(3272), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
			// Rev comes from a.REV in S rows and p.REV in P rows; A rows select an empty string.
			Rev.SetFieldFromField(Teigi.Slip.Rev, MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
		}
		#region フィールド定義
		/// <summary>
		/// Each member is created with the instance and filled in by setFieldAll; each name matches
		/// a column alias in ViewSelect.
		/// </summary>
		public FieldDef POrder = new FieldDef(); public FieldDef PEda = new FieldDef();
		public FieldDef KBan = new FieldDef(); public FieldDef Bun = new FieldDef();
		public FieldDef Code = new FieldDef(); public FieldDef Name = new FieldDef();
		public FieldDef Vendor = new FieldDef(); public FieldDef VendorName = new FieldDef();
		public FieldDef Himoku = new FieldDef(); public FieldDef DoRirekiKo = new FieldDef();
		public FieldDef AKubu = new FieldDef(); public FieldDef AKubu2 = new FieldDef();
		public FieldDef Jitu = new FieldDef(); public FieldDef Jitu0 = new FieldDef();
		public FieldDef ATank = new FieldDef(); public FieldDef AGaku = new FieldDef();
		public FieldDef ATime = new FieldDef(); public FieldDef ADTime = new FieldDef();
		public FieldDef VMTime = new FieldDef(); public FieldDef Kakouhi = new FieldDef();
		public FieldDef ARate = new FieldDef(); public FieldDef STank = new FieldDef();
		public FieldDef SGaku = new FieldDef(); public FieldDef STime = new FieldDef();
		public FieldDef DTime = new FieldDef(); public FieldDef Rate = new FieldDef();
		public FieldDef LotName = new FieldDef(); public FieldDef FDate = new FieldDef();
		public FieldDef Note = new FieldDef(); public FieldDef MK = new FieldDef();
		public FieldDef WCode = new FieldDef(); public FieldDef iPOrder = new FieldDef();
		public FieldDef iEda = new FieldDef(); public FieldDef iBun = new FieldDef();
		public FieldDef fromPS = new FieldDef(); public FieldDef CRate = new FieldDef();
		public FieldDef KounyuuGaku = new FieldDef(); public FieldDef Rev = new FieldDef();
		#endregion

		/// <summary>
		/// 初期化
		/// </summary>
		public override void Init()
		{
			// Adds no setup beyond the base class.
			base.Init();
		}
		/// <summary>
		/// 生成時
		/// </summary>
		/// <param name="dbLib">使用するﾃﾞｰﾀﾍﾞｰｽのクラスを指定してください</param>
		public PurchaseSummaryView3(SqlBuilder dbLib)
			: base(dbLib)
		{
			// Sets the view name, a caption taken from the message table and the ViewShuukei kind;
			// dbLib goes to the base constructor.
			TableName = "VGNKL";
			TableCaption = MessageTranslator.TransMsg(33718);
			TableKind = TTableKind.ViewShuukei;
		}

		/// <summary>
		/// View表定義文
		/// </summary>
		public override string ViewSelect
		{
			// Builds the SQL text on each read. Table names come from AppStartup, and each cast's
			// decimal suffix comes from Database.DecimalTypeSuffix with the IdSource setting given
			// for that column.
			get
			{
				// UNION ALL keeps duplicates and lines the columns up by position, so a column
				// added or moved must go in the same place in all three SELECTs. Literal casts
				// from Database.MojiIns_Cast and cast(0 ...) fill columns a branch lacks. S rows
				// come from SActTbl, filtered by Database.NotEqOrNull on DORIREKIKO or
				// DORIREKIOYA. A rows come from HActTbl where DORIREKIKO is 0, and P rows from
				// PActTbl, filtered by NotEqOrNull on DORIREKIKO. JCODE is selected but has no
				// FieldDef.
				return
					"select " + Database.MojiIns_Cast("S") + @" as MK,a.PORDER,a.PEDA,a.KBAN,a.BUN,a.CODE,n.NAME,a.VENDOR,cs.BNAME as VENDORNAME,a.FDATE,a.AKUBU,a.AKUBU2,
a.REV,cast(a.JITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + @"as JITU,cast(a.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + @"as JITU0,cast(a.ADTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as ADTIME,cast(a.ATIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as ATIME,cast(a.VMTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as VMTIME,cast(a.VMTIME*a.RATE" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @" as KAKOUHI,cast(a.RATE" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + @" as ARATE,cast(cs.RATE" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + "as RATE,cast(a.CRATE" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + "as CRATE,cast(a.KOUNYUUGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as KOUNYUUGAKU,
cast((Case When a.KBAN<>0 Then (sl.PRICE*sl.KVOL+(sl.DTIME+sl.STIME*sl.KVOL)*sl.RATE)/sl.KVOL  Else i.SSUMPRICE End)" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + @"as STANK,cast((Case  When a.JITU0 is null or a.JITU0=0 Then 0 Else (((case when a.CRATE<0 then a.KOUNYUUGAKU/(-a.CRATE) else a.KOUNYUUGAKU*a.CRATE end)+a.VMTIME*a.RATE)/a.JITU0) End)" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + @"as ATANK,
cast((Case When a.KBAN<>0 Then (sl.PRICE*sl.KVOL+(sl.DTIME+sl.STIME*sl.KVOL)*sl.RATE)/sl.KVOL  Else i.SSUMPRICE End)*a.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as SGAKU,cast((case when a.CRATE<0 then a.KOUNYUUGAKU/(-a.CRATE) else a.KOUNYUUGAKU*a.CRATE end)+(a.VMTIME*a.RATE)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as AGAKU,
a.HIMOKU,a.DORIREKIKO,a.LOTNAME,a.NOTE,cast(j.DTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as DTIME,cast(j.STIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as STIME,a.WCODE,
" + Database.MojiIns_Cast("") + @" as IPORDER,0 as IEDA, 0 as IBUN," + Database.MojiIns_Cast("") + @" as FROMPS,sl.JCODE
from " + AppStartup.SActTbl + @" a
left join " + AppStartup.HeadTbl + @" n on n.CODE=a.CODE
left join " + AppStartup.ItemTbl + @" i on i.CODE=a.CODE and i.BUMO=a.BUMO
left join " + AppStartup.SectTbl + @" cs on cs.BUMO=a.VENDOR
left join " + AppStartup.JikaTbl + @" j on j.CODE=a.CODE and j.VENDOR=a.VENDOR and j.WCODE=a.WCODE
left join " + AppStartup.SlipTbl + @" sl on sl.PORDER=a.PORDER and sl.PEDA=a.PEDA and sl.KBAN=a.KBAN
where " + Database.NotEqOrNull("a.DORIREKIKO", "0") + @"  or " + Database.NotEqOrNull("a.DORIREKIOYA", "0") + @" 
union all
select " + Database.MojiIns_Cast("A") + @" as MK,h.PORDER,h.PEDA,null as KBAN,h.BUN,h.CODE,n.NAME,i.VENDOR,cs.BNAME as VENDORNAME,h.FDATE,h.AKUBU,h.AKUBU2,
" + Database.MojiIns_Cast("") + @" as REV,cast(h.JITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + @"as JITU,cast(h.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + @"as JITU0,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as ADTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as ATIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as VMTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as KAKOUHI,
cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + @"as ARATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + @"as RATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + @"as CRATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as KOUNYUUGAKU,cast(i.SSUMPRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + @"as STANK,cast(h.HPRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + @"as ATANK,cast(i.SSUMPRICE*h.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as SGAKU,cast(h.HPRICE*h.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as AGAKU,
i.HIMOKU,h.DORIREKIKO," + Database.MojiIns_Cast("") + @" as LOTNAME,h.NOTE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as DTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as STIME,h.WCODE,
h.IPORDER,h.IEDA,h.IBUN,h.FROMPS," + Database.MojiIns_Cast("") + @" as JCODE
from " + AppStartup.HActTbl + @" h
left join " + AppStartup.HeadTbl + @" n on n.CODE=h.CODE
left join " + AppStartup.ItemTbl + @" i on h.CODE=i.CODE and h.BUMO=i.BUMO
left join " + AppStartup.SectTbl + @" cs on i.VENDOR=cs.BUMO
where h.DORIREKIKO=0
union all
select " + Database.MojiIns_Cast("P") + @" as MK,p.PORDER,p.PEDA,null as KBAN,p.BUN,p.CODE,n.NAME," + Database.MojiIns_Cast("") + @" as VENDOR," + Database.MojiIns_Cast("") + @" as VENDORNAME,p.FDATE," + Database.MojiIns_Cast("") + @" as AKUBU," + Database.MojiIns_Cast("") + @" as AKUBU2,
p.REV,cast(p.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + @"as JITU,cast(p.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + @"as JITU0,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as ADTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as ATIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as VMTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as KAKOUHI,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + @"as ARATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + @"as RATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + @"as CRATE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as KOUNYUUGAKU,
0 as STANK,cast(p.HPRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + @"as ATANK,0 as SGAKU,cast(p.HPRICE*p.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + @"as AGAKU,
999 as HIMOKU,p.DORIREKIKO,p.LOTNAME,p.NOTE,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as DTIME,cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + @"as STIME, " + Database.MojiIns_Cast("") + @" as WCODE,
p.IPORDER,p.IEDA,p.IBUN,p.FROMPS," + Database.MojiIns_Cast("") + @" as JCODE
from " + AppStartup.PActTbl + @" p
left join " + AppStartup.HeadTbl + @" n on n.CODE=p.CODE
where " + Database.NotEqOrNull("p.DORIREKIKO", "0") + @" ";
			}
		}

	}
}
