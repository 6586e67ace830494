/*
 * Defines three tables on top of TransactionTable. KindTable is named XKIND and marked ClassOnly,
 * and declares a long list of code, date, division, integer and decimal column definitions.
 * ContentTable, named XCONT, stores values under a four-part key of UserID, Section, Entry and
 * CKey. LicenseTable reuses ContentTable's columns and primary index under XMNGE. Constructors set
 * the name, caption, type and kind, setFieldAll fills in each FieldDef after the base class has
 * filled its own, and Init builds indexes after base initialisation.
 */
using System;
using System.Windows.Forms;

namespace AlneNix{	///<summary>XKIND</summary>
/// <summary>
/// Many columns here are copied from a Teigi.FieldMaster definition with SetFieldFromField, passing
/// 0, Unknown, UnKind or null in the slots they leave unchanged. Others are described in full with
/// SetField.
/// </summary>
public class KindTable: TransactionTable{
	///<summary>Init Field 
	///</summary>
	public override void setFieldAll(){
		// The base columns are configured before this table's own, and every call below targets a
		// FieldDef declared in this class.
		base.setFieldAll();
		// StrCode is the only code column spelled out in full here: string type, length
		// IdSource.CodeLen and IME off. The other code columns copy Teigi.FieldMaster.StrCode, not
		// this field.
		StrCode.SetField(MessageTranslator.TransMsg(2247),TFieldKind.StrCode, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 32,null,ImeMode.Off,"","","","",null,null);
		// The reference string is built as table(column): with a HeadTbl of T and a code column
		// named C it becomes "T(C)". HeadCode and ItemCode share the same caption message.
		HeadCode.SetFieldFromField(Teigi.FieldMaster.StrCode,MessageTranslator.TransMsg(1739), TFieldKind.StrItem, TFieldType.Unknown, IdSource.CodeLen, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "",AppStartup.HeadTbl + "(" + Teigi.Head.Code.Name + ")",TFieldTp.tpChkCodeKeyField, 0,null,ImeMode.NoControl,"","","","",null,"");

		// Here the reference lists two columns joined by a comma, Code then Bumo, so a table T
		// gives "T(C,B)".
		ItemCode.SetFieldFromField(Teigi.FieldMaster.StrCode,MessageTranslator.TransMsg(1739), TFieldKind.StrItem, TFieldType.Unknown, IdSource.CodeLen, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "",AppStartup.ItemTbl + "(" + Teigi.Item.Code.Name + "," + Teigi.Item.Bumo.Name + ")",TFieldTp.tpChkCodeKeyField, 0,null,ImeMode.NoControl,"",null,null,"",null,"");

		// Bumo takes length IdSource.BumoLen and default IdSource.DefaultBumo, and uses tpChkCode.
		// Of the four columns carrying a reference string, it is the only one not typed
		// tpChkCodeKeyField.
		Bumo.SetFieldFromField(Teigi.FieldMaster.StrCode,MessageTranslator.TransMsg(1916), TFieldKind.StrBumo, TFieldType.Unknown, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "",AppStartup.SectTbl + "(" + Teigi.Sect.Bumo.Name + ")",TFieldTp.tpChkCode, 0,null,ImeMode.NoControl,"",null,null,"",null,"");

		// Customer codes take IdSource.BumoLen as their length, not IdSource.CodeLen.
		Cust.SetFieldFromField(Teigi.FieldMaster.StrCode,MessageTranslator.TransMsg(3316), TFieldKind.StrCode, TFieldType.Unknown, IdSource.BumoLen, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "",AppStartup.CustTbl + "(" + Teigi.Cust.Cust.Name + ")",TFieldTp.tpChkCodeKeyField, 0,null,ImeMode.NoControl,"",null,null,"",null,"");

		// Curre has no reference string. It is typed tpKeyField with length IdSource.CurreLen, a
		// width of 6 and IME off.
		Curre.SetFieldFromField(Teigi.FieldMaster.StrCode,MessageTranslator.TransMsg(3328), TFieldKind.StrCode, TFieldType.Unknown, IdSource.CurreLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpKeyField, 6,null,ImeMode.Off,"",null,null,"",null,"");

		// Name is the widest plain text column after Note: length 64 with IME on.
		Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, 64, 0, false, "", TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 64,null,ImeMode.On,"","","","",null,null);

		// Date and OrgDate share caption, kind StrDateShift and length 9, and differ only in
		// tpDate versus tpSDate.
		Date.SetField(MessageTranslator.TransMsg(2849), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpDate, 9,null,ImeMode.Off,"",null,null,null,null,null);
		OrgDate.SetField(MessageTranslator.TransMsg(2849), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpSDate, 9,null,ImeMode.Off,"",null,null,null,null,null);

		// SDate copies this table's own Date rather than a FieldMaster field, so Date must already
		// be set by the line above when this runs. Its default "000000011" is nine characters,
		// matching Date's length.
		SDate.SetFieldFromField(Date,MessageTranslator.TransMsg(3178), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "000000011", TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"","","",MessageTranslator.TransMsg(939),null,"");
		// EDate follows SDate's pattern with the nine-character default "999999991" and its own
		// message.
		EDate.SetFieldFromField(Date,MessageTranslator.TransMsg(3179), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "999999991", TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"","","",MessageTranslator.TransMsg(942),null,"");
		// StrTime is a short string of length 5 shown with width 6, typed tpJikoku.
		StrTime.SetField(MessageTranslator.TransMsg(10709), TFieldKind.StrTime, TFieldType.String, 5, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpJikoku, 6,null,ImeMode.NoControl,null,null,null,null,null,null);
		// Datetime is the only column here using TFieldType.DateTime, so it passes length 0.
		Datetime.SetField(MessageTranslator.TransMsg(24501), TFieldKind.DateTime, TFieldType.DateTime, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 2,null,ImeMode.Off,"","","","",null,null);
		DateShift.SetField(MessageTranslator.TransMsg(3212), TFieldKind.Int, TFieldType.Int, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 2,null,ImeMode.Off,"","","",null,null,null);
		// DesName matches StrBunr's kind, length 12 and width 10, but leaves IME uncontrolled
		// where StrBunr turns it off.
		DesName.SetField(MessageTranslator.TransMsg(13059), TFieldKind.StrBunr, TFieldType.String, 12, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"","","","",null,null);

		// Note allows 1000 characters but is given a width of 100, with IME on for free text.
		Note.SetField(MessageTranslator.TransMsg(2332), TFieldKind.StrBikou, TFieldType.String, 1000, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 100,null,ImeMode.On,"","","","",null,null);
		StrBunr.SetField(MessageTranslator.TransMsg(3050), TFieldKind.StrBunr, TFieldType.String, 12, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 10,null,ImeMode.Off,"","","","",null,null);
		// StrTani takes the StrKubun master definition and changes only its caption and kind.
		StrTani.SetFieldFromField(Teigi.FieldMaster.StrKubun,MessageTranslator.TransMsg(3128), TFieldKind.StrTani, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"","","","",null,"");
		CharKubun.SetField(MessageTranslator.TransMsg(31793), TFieldKind.CharKubun, TFieldType.String, 1, 0, false, "", TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 4,null,ImeMode.Off,"","","","",null,null);
		StrKubun.SetField(MessageTranslator.TransMsg(31794), TFieldKind.StrKubun, TFieldType.String, 4, 0, false, "", TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 8,null,ImeMode.Off,"","","","",null,null);
		IntKubun.SetField(MessageTranslator.TransMsg(31795), TFieldKind.IntKubun, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 4,null,ImeMode.Off,"","","","",null,null);
		IntParam.SetField(MessageTranslator.TransMsg(31796), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 4,null,ImeMode.Off,"","","","",null,null);
		// Among the SetField calls in this method, only IntCount and UserID pass true in the flag
		// after the scale.
		IntCount.SetField(MessageTranslator.TransMsg(31797), TFieldKind.IntCount, TFieldType.Int, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 4,null,ImeMode.Off,"","","","",null,null);

		// ID is the only integer column set with SetField whose required setting is NullNG, and it
		// carries an extra message in a later slot.
		ID.SetField(MessageTranslator.TransMsg(31798), TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 4,null,ImeMode.Off,"","","",MessageTranslator.TransMsg(20551),null,null);
		// StrOrder sets its length from IdSource.OrderLen; POrder and Seiban copy the master
		// StrOrder rather than this field.
		StrOrder.SetField(MessageTranslator.TransMsg(3226), TFieldKind.StrOrder, TFieldType.String, IdSource.OrderLen, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 32,null,ImeMode.Off,"",null,null,"",null,null);
		POrder.SetFieldFromField(Teigi.FieldMaster.StrOrder,MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		// PEda, Bun, KBan and BEda all derive from the master IntParam, each with its own kind.
		// Only Bun and KBan use NullNG for both required settings.
		PEda.SetFieldFromField(Teigi.FieldMaster.IntParam,MessageTranslator.TransMsg(2278), TFieldKind.IntEda, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		Bun.SetFieldFromField(Teigi.FieldMaster.IntParam,MessageTranslator.TransMsg(3255), TFieldKind.IntBun, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		KBan.SetFieldFromField(Teigi.FieldMaster.IntParam,MessageTranslator.TransMsg(31799), TFieldKind.IntKBan, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		// Seiban changes the length to IdSource.SeibanLen. Every other setting comes from
		// StrOrder.
		Seiban.SetFieldFromField(Teigi.FieldMaster.StrOrder,MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		BEda.SetFieldFromField(Teigi.FieldMaster.IntParam,MessageTranslator.TransMsg(12880), TFieldKind.IntEda, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		// All decimal kinds use IdSource.NumKeta digits. Only their scale constant differs per
		// kind.
		FloatVol.SetField(MessageTranslator.TransMsg(1176), TFieldKind.FloatVol, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodVol, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpVol, 4,null,ImeMode.Off,"","","","",null,null);
		// FloatIVol keeps the master FloatVol's digits and scale and changes only its caption and
		// type, to tpIVol.
		FloatIVol.SetFieldFromField(Teigi.FieldMaster.FloatVol,MessageTranslator.TransMsg(31800), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpIVol, 0,null,ImeMode.NoControl,null,null,null,null,null,"");
		// FloatSiyou copies FloatVol but replaces the scale with IdSource.PeriodSiyou and uses 1
		// as the default.
		FloatSiyou.SetFieldFromField(Teigi.FieldMaster.FloatVol,MessageTranslator.TransMsg(1809), TFieldKind.UnKind, TFieldType.Unknown, 0, IdSource.PeriodSiyou, false, 1, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpSiyouKo, 4,null,ImeMode.NoControl,null,null,null,null,null,"");
		// FloatLead and FloatCurrRate are the decimal columns set with SetField whose default is
		// 1; the others default to 0.
		FloatLead.SetField(MessageTranslator.TransMsg(31801), TFieldKind.FloatOiage, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodLead, false, 1, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpLead, 4,null,ImeMode.Off,"",null,null,"",null,null);
		FloatLoad.SetField(MessageTranslator.TransMsg(1181), TFieldKind.FloatLoad, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodLoad, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpLoad, 4,null,ImeMode.Off,"",null,null,"",null,null);
		FloatRitu.SetField(MessageTranslator.TransMsg(2919), TFieldKind.FloatRitu, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodFuryou, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpFuryou, 4,null,ImeMode.Off,"",null,null,"",null,null);
		FloatTime.SetField(MessageTranslator.TransMsg(3019), TFieldKind.FloatTime, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodTime, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpTime, 8,null,ImeMode.Off,"",null,null,"",null,null);
		FloatCale.SetField(MessageTranslator.TransMsg(31802), TFieldKind.Float, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodCale, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpCale, 4,null,ImeMode.Off,"",null,null,null,null,null);
		FloatGaku.SetField(MessageTranslator.TransMsg(1179), TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpGaku, 16,null,ImeMode.Off,"",null,null,"",null,null);
		// FloatTank is the only decimal column set to NullNG for both required settings.
		FloatTank.SetField(MessageTranslator.TransMsg(1177), TFieldKind.FloatTank, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodTanka, false, 0, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpTank, 12,null,ImeMode.Off,"",null,null,"",null,null);
		// FloatTax copies the master FloatGaku but sets its own kind FloatTax and a width of 12,
		// where FloatGaku uses 16.
		FloatTax.SetFieldFromField(Teigi.FieldMaster.FloatGaku,MessageTranslator.TransMsg(3286), TFieldKind.FloatTax, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 12,null,ImeMode.NoControl,"",null,null,"",null,"");
		// FloatFGaku and FloatFTank copy the master FloatGaku and FloatTank, adding only their own
		// caption and type.
		FloatFGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku,MessageTranslator.TransMsg(3272), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpFGaku, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		FloatFTank.SetFieldFromField(Teigi.FieldMaster.FloatTank,MessageTranslator.TransMsg(3271), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpFTank, 0,null,ImeMode.NoControl,"",null,null,"",null,"");
		// FloatFTax derives from the master FloatFGaku, which itself follows FloatGaku, and uses
		// Misettei for both required settings rather than NullOK or NullNG.
		FloatFTax.SetFieldFromField(Teigi.FieldMaster.FloatFGaku,MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"","","","",null,"");
		FloatTaxRate.SetField(MessageTranslator.TransMsg(24113), TFieldKind.FloatTaxRate, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodTaxRate, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpTaxRate, 8,null,ImeMode.Off,"",null,null,"",null,null);
		FloatCurrRate.SetField(MessageTranslator.TransMsg(5843), TFieldKind.FloatKeisu, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodCurrRate, false, 1, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 8,null,ImeMode.Off,"",null,null,"",null,null);
		// FloatRate, FloatKanzan and FloatCurrRate share kind FloatKeisu and differ in scale
		// constant, default and type.
		FloatRate.SetField(MessageTranslator.TransMsg(1182), TFieldKind.FloatKeisu, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodRate, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 8,null,ImeMode.Off,"",null,null,"",null,null);
		FloatKanzan.SetField(MessageTranslator.TransMsg(1180), TFieldKind.FloatKeisu, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodKanzan, false, 0, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpKanzan, 16,null,ImeMode.Off,"",null,null,"",null,null);
		// UserID uses the literal caption "UserID" rather than a translated message, with a string
		// length of 40 and "all" in a later slot.
		UserID.SetField("UserID", TFieldKind.Str, TFieldType.String, 40, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"","all",null,"",null,null);
	}
	/// <summary>
	/// KindTable sets no primary index of its own. Init only rebuilds the index list once base
	/// initialisation has finished.
	/// </summary>
	public override void Init(){
		base.Init();
		setIndexList();
	}

	/// <summary>
	/// Each FieldDef is created by its initializer. C# runs field initializers before the base
	/// constructor, so these objects exist before any constructor or virtual method touches them.
	/// </summary>
	public FieldDef StrCode = new FieldDef();
	public FieldDef HeadCode = new FieldDef();
	public FieldDef ItemCode = new FieldDef();
	public FieldDef Bumo = new FieldDef();
	public FieldDef Cust = new FieldDef();
	public FieldDef Curre = new FieldDef();

	public FieldDef Name = new FieldDef();
	public FieldDef Date = new FieldDef();
	public FieldDef OrgDate = new FieldDef();
	public FieldDef SDate = new FieldDef();
	public FieldDef EDate = new FieldDef();
	public FieldDef StrTime = new FieldDef();
	public FieldDef Datetime = new FieldDef();
	public FieldDef DateShift = new FieldDef();
	public FieldDef StrBunr = new FieldDef();
	public FieldDef DesName = new FieldDef();

	public FieldDef Note = new FieldDef();
	public FieldDef StrTani = new FieldDef();

	public FieldDef CharKubun = new FieldDef();
	public FieldDef StrKubun = new FieldDef();
	public FieldDef IntKubun = new FieldDef();
	public FieldDef IntParam = new FieldDef();
	public FieldDef IntCount = new FieldDef();
	public FieldDef ID = new FieldDef();

	public FieldDef StrOrder = new FieldDef();
	public FieldDef POrder = new FieldDef();
	public FieldDef PEda = new FieldDef();

	public FieldDef Bun = new FieldDef();
	public FieldDef KBan = new FieldDef();

	public FieldDef Seiban = new FieldDef();
	public FieldDef BEda = new FieldDef();

	public FieldDef FloatVol = new FieldDef();
	public FieldDef FloatIVol = new FieldDef();
	public FieldDef FloatSiyou = new FieldDef();
	public FieldDef FloatLead = new FieldDef();
	public FieldDef FloatLoad = new FieldDef();
	public FieldDef FloatRitu = new FieldDef();
	public FieldDef FloatTime = new FieldDef();
	public FieldDef FloatCale = new FieldDef();
	public FieldDef FloatTank = new FieldDef();
	public FieldDef FloatGaku = new FieldDef();
	public FieldDef FloatTax = new FieldDef();
	public FieldDef FloatTaxRate = new FieldDef();
	public FieldDef FloatCurrRate = new FieldDef();
	public FieldDef FloatFGaku = new FieldDef();
	public FieldDef FloatFTank = new FieldDef();
	public FieldDef FloatFTax = new FieldDef();
	public FieldDef FloatKanzan = new FieldDef();
	public FieldDef FloatRate = new FieldDef();


	public FieldDef UserID = new FieldDef();


	/// <summary>
	/// The base constructor runs first, and then these assignments set the table's identity.
	/// </summary>
	public KindTable(SqlBuilder dbLib): base(dbLib){
		TableName = "XKIND";
		TableCaption = MessageTranslator.TransMsg(31803);
		// ClassOnly sets this table apart from ContentTable and LicenseTable, which both use
		// TTableType.Table.
		TableType = TTableType.ClassOnly;
		TableKind = TTableKind.System;
	}
}

	///<summary>XCONT</summary>
public class ContentTable: TransactionTable{
	///<summary>Init Field 
	///</summary>
	public override void setFieldAll(){
		// The base columns are set first; this table then configures its nine columns.
		base.setFieldAll();

		// UserID here copies the master UserID definition with every other setting left unchanged,
		// including Misettei for both required settings.
		UserID.SetFieldFromField(Teigi.FieldMaster.UserID, "UserID", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "","",TFieldTp.tpNon, 0,null,ImeMode.NoControl,"","","","",null,"");

		// GroupLevel is an int of length 4 with an extra message, and is the only column in this
		// table passing true in the flag after the scale.
		GroupLevel.SetField(MessageTranslator.TransMsg(31804), TFieldKind.UnKind, TFieldType.Int, 4, 0, true, 0, TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,MessageTranslator.TransMsg(31805),null,null);
		// Section, Entry and CKey are string key parts of length 40, each with NullNG for both
		// required settings, since together with UserID they form the primary key.
		Section.SetField(MessageTranslator.TransMsg(21283), TFieldKind.UnKind, TFieldType.String, 40, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
		Entry.SetField(MessageTranslator.TransMsg(31806), TFieldKind.UnKind, TFieldType.String, 40, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
		CKey.SetField("CKey", TFieldKind.UnKind, TFieldType.String, 40, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
		// StrVal, FloatVal, IntVal and TextVal hold a value in different types for the same key.
		StrVal.SetField(MessageTranslator.TransMsg(11243), TFieldKind.UnKind, TFieldType.String, 250, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
		// FloatVal fixes its scale at 2 rather than using an IdSource constant, and passes the
		// decimal literal 0m as the default to match TFieldType.Decimal.
		FloatVal.SetField(MessageTranslator.TransMsg(11244), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 2, false, 0m, TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
		IntVal.SetField(MessageTranslator.TransMsg(11245), TFieldKind.UnKind, TFieldType.Int, 4, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
		// TextVal uses TFieldType.Memo with length 3000 for text longer than StrVal's 250.
		TextVal.SetField(MessageTranslator.TransMsg(21284), TFieldKind.UnKind, TFieldType.Memo, 3000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "","",TFieldTp.tpNon, 10,null,ImeMode.NoControl,"",null,null,"",null,null);
	}
	public override void Init(){
		base.Init();
		// The primary index is built from this table's FieldDef objects in key order UserID,
		// Section, Entry, CKey. It is assigned after base.Init and before setIndexList, so that
		// setIndexList runs with it already in place.
		PrimaryIndex = new IndexDef(new FieldDef[]{UserID, Section, Entry, CKey},true);
		setIndexList();
	}

	/// <summary>
	/// These FieldDef objects belong to ContentTable alone and are separate from KindTable's fields
	/// of the same names.
	/// </summary>
	public FieldDef UserID = new FieldDef();
	public FieldDef GroupLevel = new FieldDef();
	public FieldDef Section = new FieldDef();
	public FieldDef Entry = new FieldDef();
	public FieldDef CKey = new FieldDef();
	public FieldDef StrVal = new FieldDef();
	public FieldDef FloatVal = new FieldDef();
	public FieldDef IntVal = new FieldDef();
	public FieldDef TextVal = new FieldDef();
	/// <summary>
	/// ContentTable's constructor sets name XCONT and TTableType.Table; LicenseTable's constructor
	/// then overwrites these values after this runs.
	/// </summary>
	public ContentTable(SqlBuilder dbLib): base(dbLib){
		TableName = "XCONT";
		TableCaption = MessageTranslator.TransMsg(10929);
		TableType = TTableType.Table;
		TableKind = TTableKind.System;
	}
}//class 

	///<summary>XMNGE</summary>
public class LicenseTable: ContentTable{
	/// <summary>
	/// LicenseTable adds no columns and does not override setFieldAll or Init, so it inherits
	/// ContentTable's columns and UserID, Section, Entry, CKey primary key.
	/// </summary>
	public LicenseTable(SqlBuilder dbLib): base(dbLib){
		// These assignments run after ContentTable's constructor, replacing the name XCONT, its
		// caption and its System kind.
		TableName = "XMNGE";
		TableCaption = MessageTranslator.TransMsg(39485);
		TableType = TTableType.Table;
		// Only the table kind, LicenseKanri, and the name and caption set it apart from
		// ContentTable; the TTableType.Table assignment repeats the base constructor's value.
		TableKind = TTableKind.LicenseKanri;
	}
}//class 

}//namespace
