/*
 * Describes a read-only view named VRECE: one column definition per output column, the SQL text
 * that produces the rows, and the view's indexes. The constructor sets the table name, caption and
 * kind. setFieldAll configures every FieldDef, either with an explicit type and length or from a
 * master definition under Teigi. ViewSelect joins AppStartup.ReceTbl (alias r) with header,
 * customer, section, item and RHikTbl rows and with an action-table union, in two SELECT branches
 * merged by UNION. Init calls base.Init, then defines a primary index on SOrder+SEda and three
 * secondary indexes before calling setIndexList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AlneNix {
    /// <summary>
    /// Each public FieldDef below is named after one column alias of ViewSelect, apart from letter
    /// case; for example SOrder matches SORDER and KVolZan matches KVOLZAN. Renaming a field or a
    /// SELECT alias therefore means changing the other as well.
    /// </summary>
    public class ReceiptView : SelectView {
        #region ɶؿ

		/// <summary>
		/// SOrder and SEda together form the primary index built in Init. setFieldAll marks both as
		/// tpKeyField and not-null.
		/// </summary>
		public FieldDef SOrder = new FieldDef();
		public FieldDef SEda = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Cust = new FieldDef();
		/// <summary>
		/// Filled from c1.CNAME, the customer row joined on r.CUST.
		/// </summary>
		public FieldDef CustName = new FieldDef();
		public FieldDef CCode = new FieldDef();
		public FieldDef RStatus = new FieldDef();
		public FieldDef SLevel = new FieldDef();
		public FieldDef CDate = new FieldDef();
		public FieldDef HDate = new FieldDef();
		public FieldDef NDate = new FieldDef();
		/// <summary>
		/// Holds rh.KVOL when the joined RHikTbl row has IBUN&gt;0; otherwise it holds r.CVOL.
		/// </summary>
		public FieldDef CVol = new FieldDef();
		public FieldDef KVol = new FieldDef();
		/// <summary>
		/// Computed in SQL from i.KANZANJ and i.KANZANK. It is null when KANZANJ is anything other
		/// than 0, 1 or 2, because that CASE has no ELSE.
		/// </summary>
		public FieldDef KKVol = new FieldDef();
		/// <summary>
		/// Remaining quantity: rh.KVOL-rh.TJITU when rh.IBUN&gt;0, else r.KVOL-r.TJITU. For
		/// example, KVOL 50 and TJITU 20 give 30.
		/// </summary>
		public FieldDef KVolZan = new FieldDef();
		public FieldDef Opt = new FieldDef();
		/// <summary>
		/// Price, Tax, JyuchuGaku and TaxGaku are filled on only one row per SORDER/SEDA when
		/// several RHikTbl rows join. On the other rows they are null.
		/// </summary>
		public FieldDef Price = new FieldDef();
		public FieldDef CRate = new FieldDef();
		public FieldDef Tax = new FieldDef();
		/// <summary>
		/// Nouba is the key of a second copy of the customer table (c2). NoubaName, DesName,
		/// DesNameGenp and the Busho..Mail contact fields all come from that c2 row, not from the
		/// c1 row used for Cust.
		/// </summary>
		public FieldDef Nouba = new FieldDef();
		public FieldDef JDate = new FieldDef();
		public FieldDef KariVol = new FieldDef();
		public FieldDef TJitu = new FieldDef();
		public FieldDef TJituM = new FieldDef();
		public FieldDef Hokan = new FieldDef();
		public FieldDef Eigyou = new FieldDef();
		public FieldDef Mihanei = new FieldDef();
		public FieldDef DoFukusuu = new FieldDef();
		public FieldDef DoSeiban = new FieldDef();
		public FieldDef LinkSlip = new FieldDef();
		public FieldDef HVol = new FieldDef();
		public FieldDef PSumi = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef Custname = new FieldDef();
		public FieldDef JyuchuGaku = new FieldDef();
		public FieldDef TaxGaku = new FieldDef();
		public FieldDef Curre = new FieldDef();
		public FieldDef NoubaName = new FieldDef();
		public FieldDef HokanName = new FieldDef();
		public FieldDef DesName = new FieldDef();
		public FieldDef DesNameGenp = new FieldDef();
		public FieldDef Busho = new FieldDef();
		public FieldDef Hito = new FieldDef();
		public FieldDef Tel = new FieldDef();
		public FieldDef Fax = new FieldDef();
		public FieldDef Zip = new FieldDef();
		public FieldDef Adr1 = new FieldDef();
		public FieldDef Adr2 = new FieldDef();
		public FieldDef Mail = new FieldDef();
		/// <summary>
		/// Taken from h.TANI1 when i.KANZANJ = 0, else from i.TANI2. A null KANZANJ also yields
		/// TANI2, because "= 0" is not true for null.
		/// </summary>
		public FieldDef Tani = new FieldDef();
		public FieldDef PCapa = new FieldDef();
		public FieldDef InputDate = new FieldDef();
		public FieldDef Tani1 = new FieldDef();
		public FieldDef Vendor = new FieldDef();
		public FieldDef IPOrder = new FieldDef();
		public FieldDef IEda = new FieldDef();
		public FieldDef IBun = new FieldDef();
		/// <summary>
		/// Holds "S" or "P" from rh.FROMPS. The action-table join needs it to choose between XSACT
		/// and XPACT rows.
		/// </summary>
		public FieldDef FromPS = new FieldDef();
		/// <summary>
		/// RHikTbl row id. It is null when no rh row joined, and in that case the price columns
		/// fall back to r values.
		/// </summary>
		public FieldDef REID = new FieldDef();
		public FieldDef LotName = new FieldDef();
		public FieldDef GDate = new FieldDef();
		/// <summary>
		/// Built per SORDER/SEDA by Database.MakeReceIDStr in the r2 self-join. setFieldAll gives
		/// it a 2000-character string field.
		/// </summary>
		public FieldDef ReceID = new FieldDef();
		/// <summary>
		/// ReceVol always carries r.KVOL. RHikVol carries rh.KVOL, which is null when no rh row
		/// joined, whereas the KVol column switches between the two.
		/// </summary>
		public FieldDef ReceVol = new FieldDef();
		public FieldDef RHikVol = new FieldDef();
		public FieldDef InputUser = new FieldDef();
        #endregion

        /// <summary>
        /// Calls base.setFieldAll first, then configures each field. SetFieldFromField takes a
        /// master FieldDef from Teigi as its first argument and then overrides caption, required
        /// flags, field type and the other settings. SetField supplies the caption, kind, type and
        /// length directly. Most captions and the trailing text arguments come from
        /// MessageTranslator.TransMsg by number.
        /// </summary>
        public override void setFieldAll() {
            base.setFieldAll();

			// String key field whose length comes from IdSource.OrderLen. Input method is off and
			// the value is not nullable, as for SEda.
			SOrder.SetField(MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082));

			// Second half of the primary key. Its definition is copied from
			// Teigi.FieldMaster.PEda.
			SEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1082));

			Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

			CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344));

			Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

			// CustName and NoubaName share IdSource.CompLen as their length. CustName turns the
			// IME on, while HokanName, also CompLen, turns it off.
			CustName.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(899));

			// Int field with default 0 whose choice list holds exactly the values 0, 1 and 2. Each
			// choice carries two translated texts.
			RStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
					 new ChoiceItem( 0 , MessageTranslator.TransMsg(31962) , MessageTranslator.TransMsg(32136))
					,new ChoiceItem( 1 , MessageTranslator.TransMsg(7740) , MessageTranslator.TransMsg(32137))
					,new ChoiceItem( 2 , MessageTranslator.TransMsg(32138) , MessageTranslator.TransMsg(32139))
					 }, ImeMode.Off, "", "", "", "");

			// The check text is built from SLevel.Name as it stands before this SetField call
			// runs, since C# evaluates arguments before the call. If Name is "SLEVEL", the text
			// becomes "SLEVEL in(0,1,2,3)", which matches the four choices listed.
			SLevel.SetField(MessageTranslator.TransMsg(3352), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, SLevel.Name + " in(0,1,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
					 new ChoiceItem( 0 , MessageTranslator.TransMsg(32140) , MessageTranslator.TransMsg(32141))
					,new ChoiceItem( 1 , MessageTranslator.TransMsg(3232) , MessageTranslator.TransMsg(32142))
					,new ChoiceItem( 2 , MessageTranslator.TransMsg(14598) , MessageTranslator.TransMsg(32143))
					,new ChoiceItem( 3 , MessageTranslator.TransMsg(3723) , MessageTranslator.TransMsg(32144))
					 }, ImeMode.Off, "", "", "", "");

			// CDate, HDate, NDate and JDate are 9-character strings typed tpDate. CDate, HDate and
			// JDate are NullNG; only NDate is NullOK.
			CDate.SetField(MessageTranslator.TransMsg(3353), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "");

			HDate.SetField(MessageTranslator.TransMsg(3317), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32145));

			NDate.SetField(MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32146));

			// CVol, KVol, KKVol, ReceVol and RHikVol all copy Teigi.FieldMaster.FloatIVol and use
			// tpIVol.
			CVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(34643), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1087));

			KVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1092));

			KKVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(34645), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(33712));

			// Copied from FloatVol rather than FloatIVol, and typed tpNon instead of tpIVol.
			KVolZan.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(33165), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33165));

			Opt.SetFieldFromField(Teigi.Parts.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(1092), null, "");

			// Decimal copied from FloatTank with tpJCTank. The SQL casts it with the
			// IdSource.PeriodTanka precision, not PeriodGaku.
			Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3355), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJCTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1093));

			// Decimal tpJCGaku. The SQL value is r.PRICE * r.KVOL on the single row that carries
			// prices; for example, 120 * 5 gives 600.
			JyuchuGaku.SetField(MessageTranslator.TransMsg(3356), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJCGaku, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1088));

			Curre.SetField(MessageTranslator.TransMsg(3328), TFieldKind.UnKind, TFieldType.String, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899));

			// Copied from Teigi.Curr.CRateS with TRequired.Misettei. The SQL casts it with
			// IdSource.PeriodCurrRate.
			CRate.SetFieldFromField(Teigi.Curr.CRateS, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");

			Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");

			Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "");

			NoubaName.SetField(MessageTranslator.TransMsg(3239), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(899));

			JDate.SetField(MessageTranslator.TransMsg(3357), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);

			KariVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3247), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1036));

			// Passes true as the seventh argument, as InputUser does; every other field here
			// passes false.
			TJitu.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1094));

			TJituM.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(5243), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32147));

			Hokan.SetField(MessageTranslator.TransMsg(3361), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9965));

			HokanName.SetField(MessageTranslator.TransMsg(3362), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899));

			DesName.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(13059), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(13762));

			DesNameGenp.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(17034), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(17056));

			Eigyou.SetField(MessageTranslator.TransMsg(34644), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");

			// Int field restricted by its check text to 0 or 1, built from Mihanei.Name in the
			// same way as SLevel.
			Mihanei.SetField(MessageTranslator.TransMsg(3360), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, Mihanei.Name + " in(0,1)", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32148));

			DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");

			DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");

			HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836));

			// Check text allows 0 or 1. Choice 0 has empty captions, so only value 1 shows
			// translated text.
			LinkSlip.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33124), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LinkSlip.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
									 new ChoiceItem( 0 , "","")
									,new ChoiceItem( 1 , MessageTranslator.TransMsg(7829) , MessageTranslator.TransMsg(33171))
									 }, ImeMode.NoControl, "", null, null, "", null, "");

			// One-character string whose single listed choice is "L". Being NullOK, it may also be
			// empty.
			PSumi.SetField(MessageTranslator.TransMsg(31993), TFieldKind.UnKind, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
					 new ChoiceItem( "L" , MessageTranslator.TransMsg(32150),"")
					 }, ImeMode.Off, "", "", "", "");

			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");

			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(899));

			Busho.SetFieldFromField(Teigi.Sect.Busho, MessageTranslator.TransMsg(3191), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			Hito.SetFieldFromField(Teigi.Sect.Hito, MessageTranslator.TransMsg(3194), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			Tel.SetFieldFromField(Teigi.Sect.Tel, MessageTranslator.TransMsg(3195), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			Fax.SetFieldFromField(Teigi.Sect.Fax, MessageTranslator.TransMsg(3196), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			Zip.SetFieldFromField(Teigi.Sect.Zip, MessageTranslator.TransMsg(3200), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			Adr1.SetFieldFromField(Teigi.Sect.Adr1, MessageTranslator.TransMsg(3201), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			Adr2.SetFieldFromField(Teigi.Sect.Adr2, MessageTranslator.TransMsg(3202), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			Mail.SetFieldFromField(Teigi.Sect.Mail, MessageTranslator.TransMsg(7615), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

			PCapa.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3084), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1021));

			Tani.SetField(MessageTranslator.TransMsg(34646), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33714));

			TaxGaku.SetField(MessageTranslator.TransMsg(3372), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJCGaku, 0, null, ImeMode.Off, "", "", "", "");

			// InputDate is declared as a decimal of IdSource.NumKeta digits with tpTeis, not as a
			// tpDate string like the other dates.
			InputDate.SetField(MessageTranslator.TransMsg(3026), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTeis, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13748));

			// The only field here with kind TFieldKind.StrTani. It is fed from h.TANI1, unlike
			// Tani, which may come from i.TANI2.
			Tani1.SetField(MessageTranslator.TransMsg(3128), TFieldKind.StrTani, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(926));

			// Required field whose default value argument is IdSource.DefaultBumo. The SQL value
			// comes from i.VENDOR of the item row joined on CODE and h.MAINBUMO.
			Vendor.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(905));

			// IPOrder, IEda, IBun and FromPS come from the rh row. They are also the keys joining
			// rh to the action-table union sp.
			IPOrder.SetFieldFromField(Teigi.Hiki.iPOrder, MessageTranslator.TransMsg(3299), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIPOrder, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1079));
			IEda.SetFieldFromField(Teigi.HAct.iEda, MessageTranslator.TransMsg(8516), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1079));
			IBun.SetFieldFromField(Teigi.HAct.iBun, MessageTranslator.TransMsg(8515), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1079));
			FromPS.SetFieldFromField(Teigi.HAct.fromPS, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(15189));
			// Kind TFieldKind.ID and int type. Its caption is the literal "REID" instead of a
			// translated message.
			REID.SetFieldFromField(Teigi.Hiki.HID, "REID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20551));
			LotName.SetField(MessageTranslator.TransMsg(34647), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
			GDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(23278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", null, null, "", null, "");

			// Declared with TFieldKind.Str and length 2000, because RECEID is a generated string
			// rather than a stored key.
			ReceID.SetField(MessageTranslator.TransMsg(44558), TFieldKind.Str, TFieldType.String, 2000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", null, null, "", null);

			ReceVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(46004), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1087));
			RHikVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(46005), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1087));
			// Default value "", a 10 passed in the width-like slot that other fields leave 0, and
			// "all" in a trailing text argument.
			InputUser.SetField(MessageTranslator.TransMsg(13749), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, true, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, "", "all", "", "");
        }

        #region Selectʸ
        /// <summary>
        /// Rebuilt on every get. The text is two SELECTs with identical column lists, joined by
        /// UNION. The first branch takes header rows with h.DOFUKUSUU in 0,1,2 and joins only rh
        /// rows with IBUN&gt;0. The second takes DOFUKUSUU in 3,4,5 and joins every matching rh
        /// row. A receipt whose CODE has no header row is excluded from both branches, because a
        /// null DOFUKUSUU fails both IN tests despite the left join.
        /// </summary>
        public override string ViewSelect {
            get {
                // TmpSQL holds the column list and is reassigned for the second branch. SQL
                // accumulates the full statement, and TmpSQL2 holds the shared filter.
                string TmpSQL = "", TmpSQL2 = "", SQL = "";
                // Column list of the first branch. CVOL, KVOL, KVOLZAN and TJITU use rh values
                // when rh.IBUN>0, else r values. KKVOL example: KANZANJ=1, KARIVOL=0, KVOL=100,
                // TJITU=30, TJITUM=10, KANZANK=4 gives (100-30-10)/4 = 15. With KANZANJ=0 and
                // rh.IBUN>0, KKVOL is rh.KVOL. PRICE, TAX, JYUCHUGAKU and TAXGAKU appear only when
                // rh.REID is the smallest REID among rh rows for the same SORDER/SEDA with
                // KVOL>TJITU, or when no rh row joined. For REIDs 5 (fully done), 7 and 9 (open),
                // only row 7 shows them. CURRE becomes an empty quoted string when c1.CURRE is
                // null.
                TmpSQL = "SELECT \r\n" +
                     "r.SORDER,\r\n" +
                    " r.SEDA,\r\n" +
                    " r.CODE,\r\n" +
                    " r.CCODE,\r\n" +
                    "h.NAME,\r\n" +
                    " r.CUST,\r\n" +
                    " r.NOUBA,\r\n" +
                    "c1.CNAME AS CUSTNAME,\r\n" +
                    "c2.CNAME AS NOUBANAME,\r\n" +
                    "c2.DESNAME,\r\n" +
                    "c2.DESNAMEGENP,\r\n" +
                    " r.RSTATUS, \r\n" +
                    "r.SLEVEL,\r\n" +
                    " r.LINKSLIP, \r\n" +
                    " r.JDATE,\r\n" +
                    " r.CDATE,\r\n" +
                    " r.HDATE,\r\n" +
                    " r.NDATE,\r\n" +
                    "cast((case when rh.IBUN>0 then rh.KVOL else r.CVOL end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as CVOL,\r\n" +
                    "cast((CASE WHEN i.KANZANJ=0 THEN (CASE WHEN rh.IBUN>0 THEN rh.KVOL WHEN r.KARIVOL>0 THEN r.KARIVOL ELSE r.KVOL-r.TJITU-r.TJITUM END) WHEN i.KANZANJ=1 THEN (CASE WHEN r.KARIVOL>0 THEN r.KARIVOL/i.KANZANK ELSE (r.KVOL-r.TJITU-r.TJITUM)/i.KANZANK END) WHEN i.KANZANJ=2 THEN (CASE WHEN r.KARIVOL>0 THEN r.KARIVOL*i.KANZANK ELSE (r.KVOL-r.TJITU-r.TJITUM)*i.KANZANK END) END)"+Database.DecimalTypeSuffix(IdSource.PeriodVol)+" as KKVOL,\r\n" +
                    "(CASE WHEN i.KANZANJ = 0 THEN h.TANI1 ELSE i.TANI2 END) AS TANI,\r\n" +
                    "cast((case when rh.IBUN>0 then rh.KVOL else r.KVOL end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KVOL,\r\n" +
                    "cast((case when rh.IBUN>0 then (rh.KVOL-rh.TJITU) else (r.KVOL-r.TJITU) end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KVOLZAN,\r\n" +
                    " cast(r.KARIVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KARIVOL,\r\n" +
                    " cast((case when rh.IBUN>0 then rh.TJITU else r.TJITU end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITU,\r\n" +
                    " cast(r.TJITUM" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITUM,\r\n" +
                    "h.TANI1,\r\n" +
                    "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.PRICE else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + "as PRICE,\r\n" +
                    "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.TAX else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + "as TAX,\r\n" +
                    "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.PRICE * r.KVOL else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " AS JYUCHUGAKU,\r\n" +
                    "cast((case when rh.REID=(select MIN(rh2.REID) from "+AppStartup.RHikTbl+" rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.PRICE * r.KVOL +r.TAX else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " AS TAXGAKU,\r\n" +
                    Database.SQL.Case("", new WhenThenPair("c1.CURRE is null", Database.QuoteValue("")), "c1.CURRE") + " AS CURRE, \r\n" +
                    " cast(r.CRATE" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + "as CRATE,\r\n" +
                    " r.OPT,\r\n" +
                    "i.VENDOR,\r\n" +
                    " r.HOKAN,\r\n" +
                    "s.BNAME AS HOKANNAME,\r\n" +
                    " r.EIGYOU,\r\n" +
                    " r.MIHANEI,\r\n" +
                    " r.DOFUKUSUU,\r\n" +
                    " r.DOSEIBAN,\r\n" +
                    "cast(r.HVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as HVOL,\r\n" +
                    "cast(i.PCAPA" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as PCAPA,\r\n" +
                    "r.PSUMI,\r\n" +
                    "c2.BUSHO,\r\n" +
                    "c2.HITO,\r\n" +
                    "c2.TEL,\r\n" +
                    "c2.FAX,\r\n" +
                    "c2.ZIP,\r\n" +
                    "c2.ADR1,\r\n" +
                    "c2.ADR2,\r\n" +
                    "c2.MAIL,\r\n" +
                    "r.NOTE,\r\n"+
                    "r2.RECEID,\r\n" +
                    "rh.IPORDER,\r\n" +
                    "rh.IEDA,\r\n" +
                    "rh.IBUN,\r\n" +
                    "rh.FROMPS,\r\n" +
                    "rh.REID,\r\n"+
                    "r.KVOL as RECEVOL,\r\n" +
                    "rh.KVOL as RHIKVOL,\r\n"+
                    "sp.LOTNAME,\r\n" +
                    "sp.GDATE,\r\n"+
                    "r.INPUTDATE,\r\n" +
                    "r.INPUTUSER\r\n";
                // Shared WHERE condition, appended straight after "and", so it needs its leading
                // space. It tests r.KVOL and r.TJITU even on rows that display rh quantities.
                TmpSQL2 = " r.KVOL > r.TJITU";
                // Derived table combining XSACT rows (DORIREKIKO=1 and KBAN=0) with XPACT rows
                // (DORIREKIKO=1). Each side is tagged with a quoted "S" or "P" as FROMPS, so the
                // join on rh.FROMPS takes each rh row only from its own source. Being a UNION,
                // identical rows from both sides collapse into one.
                string spTbl = "(select PORDER,PEDA,BUN,LOTNAME,GDATE," + Database.QuoteValue("S") + " as FROMPS from XSACT where DORIREKIKO=1 and KBAN=0 union select PORDER,PEDA,BUN,LOTNAME,GDATE,"+Database.QuoteValue("P")+" as FROMPS from XPACT where DORIREKIKO=1)";

                // FROM clause of the first branch. c1 and c2 are the same customer table joined on
                // r.CUST and r.NOUBA respectively. The item row i depends on the header, since it
                // matches h.MAINBUMO. r2 is a self-join that yields RECEID per SORDER/SEDA. The rh
                // join keeps only IBUN>0, so a receipt with no such row still appears once, with
                // null rh columns and r-based values. A receipt with three such rows appears three
                // times.
                SQL = TmpSQL + "FROM\r\n" +
                      AppStartup.ReceTbl + " r LEFT OUTER JOIN\r\n" +
                      AppStartup.HeadTbl + " h ON r.CODE = h.CODE LEFT OUTER JOIN\r\n" +
                      AppStartup.CustTbl + " c1 ON r.CUST = c1.CUST LEFT OUTER JOIN\r\n" +
                      AppStartup.CustTbl + " c2 ON r.NOUBA = c2.CUST LEFT OUTER JOIN\r\n" +
                      AppStartup.SectTbl + " s ON r.HOKAN=s.BUMO LEFT OUTER JOIN\r\n" +
                      AppStartup.ItemTbl + " i on r.CODE=i.CODE and h.MAINBUMO=i.BUMO\r\n" +
                      " LEFT OUTER JOIN (select re.SORDER,re.SEDA," + Database.MakeReceIDStr("re.") + " as RECEID from " + AppStartup.ReceTbl + " re) r2 on r.SORDER=r2.SORDER and r.SEDA=r2.SEDA\r\n" +
                      " LEFT OUTER JOIN " + AppStartup.RHikTbl + " rh ON r.SORDER=rh.SORDER and r.SEDA=rh.SEDA and rh.IBUN>0"+
                    " LEFT OUTER JOIN " + spTbl + " sp ON rh.IPORDER=sp.PORDER and rh.IEDA=sp.PEDA and rh.IBUN=sp.BUN and rh.FROMPS=sp.FROMPS\r\n" +
                      "WHERE\r\n" +
                      "h.DOFUKUSUU in (0,1,2) and" + TmpSQL2;
                // Second branch's column list. UNION pairs columns by position, so any change in
                // count or order must be made in both lists.
                TmpSQL = "SELECT \r\n" +
                        "r.SORDER,\r\n" +
                        " r.SEDA,\r\n" +
                        " r.CODE,\r\n" +
                        " r.CCODE,\r\n" +
                        "h.NAME,\r\n" +
                        " r.CUST,\r\n" +
                        " r.NOUBA,\r\n" +
                        "c1.CNAME AS CUSTNAME,\r\n" +
                        "c2.CNAME AS NOUBANAME,\r\n" +
                        "c2.DESNAME,\r\n" +
                        "c2.DESNAMEGENP,\r\n" +
                        " r.RSTATUS, \r\n" +
                        "r.SLEVEL,\r\n" +
                        " r.LINKSLIP, \r\n" +
                        " r.JDATE,\r\n" +
                        " r.CDATE,\r\n" +
                        " r.HDATE,\r\n" +
                        " r.NDATE,\r\n" +
                        "cast((case when rh.IBUN>0 then rh.KVOL else r.CVOL end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as CVOL,\r\n" +
                        "cast((CASE WHEN i.KANZANJ=0 THEN (CASE WHEN rh.IBUN>0 THEN rh.KVOL WHEN r.KARIVOL>0 THEN r.KARIVOL ELSE r.KVOL-r.TJITU-r.TJITUM END) WHEN i.KANZANJ=1 THEN (CASE WHEN r.KARIVOL>0 THEN r.KARIVOL/i.KANZANK ELSE (r.KVOL-r.TJITU-r.TJITUM)/i.KANZANK END) WHEN i.KANZANJ=2 THEN (CASE WHEN r.KARIVOL>0 THEN r.KARIVOL*i.KANZANK ELSE (r.KVOL-r.TJITU-r.TJITUM)*i.KANZANK END) END)"+Database.DecimalTypeSuffix(IdSource.PeriodVol)+" as KKVOL,\r\n" +
                        "(CASE WHEN i.KANZANJ = 0 THEN h.TANI1 ELSE i.TANI2 END) AS TANI,\r\n" +
                        "cast((case when rh.IBUN>0 then rh.KVOL else r.KVOL end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KVOL,\r\n" +
                        "cast((case when rh.IBUN>0 then (rh.KVOL-rh.TJITU) else (r.KVOL-r.TJITU) end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KVOLZAN,\r\n" +
                        " cast(r.KARIVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KARIVOL,\r\n" +
                        " cast((case when rh.IBUN>0 then rh.TJITU else r.TJITU end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITU,\r\n" +
                        " cast(r.TJITUM" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITUM,\r\n" +
                        "h.TANI1,\r\n" +
                        "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.PRICE else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + "as PRICE,\r\n" +
                        "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.TAX else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + "as TAX,\r\n" +
                        "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.PRICE * r.KVOL else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " AS JYUCHUGAKU,\r\n" +
                        "cast((case when rh.REID=(select MIN(rh2.REID) from " + AppStartup.RHikTbl + " rh2 where rh2.SORDER=rh.SORDER and rh2.SEDA=rh.SEDA and rh2.KVOL>rh2.TJITU) or rh.REID is Null then r.PRICE * r.KVOL +r.TAX else Null end)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " AS TAXGAKU,\r\n" +
                        Database.SQL.Case("", new WhenThenPair("c1.CURRE is null", Database.QuoteValue("")), "c1.CURRE") + " AS CURRE, \r\n" +
                        " cast(r.CRATE" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + "as CRATE,\r\n" +
                        " r.OPT,\r\n" +
                        "i.VENDOR,\r\n" +
                        " r.HOKAN,\r\n" +
                        "s.BNAME AS HOKANNAME,\r\n" +
                        " r.EIGYOU,\r\n" +
                        " r.MIHANEI,\r\n" +
                        " r.DOFUKUSUU,\r\n" +
                        " r.DOSEIBAN,\r\n" +
                        "cast(r.HVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as HVOL,\r\n" +
                        "cast(i.PCAPA" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as PCAPA,\r\n" +
                        "r.PSUMI,\r\n" +
                        "c2.BUSHO,\r\n" +
                        "c2.HITO,\r\n" +
                        "c2.TEL,\r\n" +
                        "c2.FAX,\r\n" +
                        "c2.ZIP,\r\n" +
                        "c2.ADR1,\r\n" +
                        "c2.ADR2,\r\n" +
                        "c2.MAIL,\r\n" +
                        "r.NOTE,\r\n"+
                        "r2.RECEID,\r\n" +
                        "rh.IPORDER,\r\n" +
                        "rh.IEDA,\r\n" +
                        "rh.IBUN,\r\n" +
                        "rh.FROMPS,\r\n" +
                        "rh.REID,\r\n" +
                        "r.KVOL as RECEVOL,\r\n" +
                        "rh.KVOL as RHIKVOL,\r\n" +
                        "sp.LOTNAME,\r\n" +
                        "sp.GDATE,\r\n" +
                        "r.INPUTDATE,\r\n" +
                        "r.INPUTUSER\r\n";
                // UNION, not UNION ALL, so rows identical across or within the branches appear
                // only once.
                SQL += "\r\nUNION\r\n";
                // FROM clause of the second branch. It is the same as the first except that the rh
                // join has no IBUN>0 condition, so rh rows with IBUN of 0 or less also join. The
                // CASEs still test rh.IBUN>0, so for those rows CVOL, KVOL, KVOLZAN and TJITU come
                // from r.
                SQL += TmpSQL + "FROM\r\n" +
                      AppStartup.ReceTbl + " r LEFT OUTER JOIN\r\n" +
                      AppStartup.HeadTbl + " h ON r.CODE = h.CODE LEFT OUTER JOIN\r\n" +
                      AppStartup.CustTbl + " c1 ON r.CUST = c1.CUST LEFT OUTER JOIN\r\n" +
                      AppStartup.CustTbl + " c2 ON r.NOUBA = c2.CUST LEFT OUTER JOIN\r\n" +
                      AppStartup.SectTbl + " s ON r.HOKAN=s.BUMO LEFT OUTER JOIN\r\n" +
                      AppStartup.ItemTbl + " i on r.CODE=i.CODE and h.MAINBUMO=i.BUMO\r\n" +
                      " LEFT OUTER JOIN (select re.SORDER,re.SEDA," + Database.MakeReceIDStr("re.") + " as RECEID from " + AppStartup.ReceTbl + " re) r2 on r.SORDER=r2.SORDER and r.SEDA=r2.SEDA\r\n" +
                      " LEFT OUTER JOIN " + AppStartup.RHikTbl + " rh ON r.SORDER=rh.SORDER and r.SEDA=rh.SEDA"+
                    " LEFT OUTER JOIN "+spTbl+" sp ON rh.IPORDER=sp.PORDER and rh.IEDA=sp.PEDA and rh.IBUN=sp.BUN and rh.FROMPS=sp.FROMPS\r\n" +
                      "WHERE\r\n" +
                      "h.DOFUKUSUU in (3,4,5) and" + TmpSQL2;
                return SQL;
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Runs base.Init before defining this view's indexes, then calls setIndexList only after
        /// all four index properties are assigned.
        /// </summary>
        public override void Init() {
            base.Init();

            // Primary index over SOrder then SEda, with its flag set to true. The three secondary
            // indexes below, on Code, Cust and HDate, pass false.
            PrimaryIndex = new IndexDef(new FieldDef[] { SOrder, SEda }, true);
            Index1 = new IndexDef(new FieldDef[] { Code }, false);
            Index2 = new IndexDef(new FieldDef[] { Cust }, false);
            Index3 = new IndexDef(new FieldDef[] { HDate }, false);

            setIndexList();

        }
        #endregion

        /// <summary>
        /// Hands dbLib to the SelectView base, then names the view VRECE, gives it a translated
        /// caption, and marks it as TTableKind.ViewTransaction.
        /// </summary>
        public ReceiptView(SqlBuilder dbLib)
            : base(dbLib) {
            TableName = "VRECE";
            TableCaption = MessageTranslator.TransMsg(33715);
            TableKind = TTableKind.ViewTransaction;
        }
    }
}
