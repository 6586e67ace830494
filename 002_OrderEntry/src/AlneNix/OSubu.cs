/*
 * Describes one transaction table to the AlneNix field framework. The constructor fixes its name
 * XATRN, caption, table type and kind. setFieldAll gives each column its caption, type, length,
 * default, null flags, input mode and choice list. Init replaces the index list with a single
 * primary index on ZID. Every column is an inherited member, set up either from scratch with
 * SetField or from a shared Teigi definition with SetFieldFromField, and both setFieldAll and Init
 * run their base version before their own settings.
 */
using System.Collections.Generic;

using System.Windows.Forms;



namespace AlneNix
{

	/// <summary>
	/// 事前支給・詳細（手付）フィールドデータ_O_subu.cs
	/// </summary>
	public class OSubu : TransactionTable3
	{	

		/// <summary>
		/// フィールド定義のセット
		/// </summary>
		public override void setFieldAll()
		{
			// The base definitions run first. If the base also sets up any of the columns below,
			// the call made here is the one that runs last for that column.
			base.setFieldAll();	

			//
			//独自の内部管理フィールド
			//
			DKubu.SetField(MessageTranslator.TransMsg(10737), TFieldKind.UnKind, TFieldType.String, 10, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(36805), null, null);
			// AStatus is an Int with default 0 and a translated note. DKubu, just above, is a
			// 10-character string. Both use tpNon rather than one of the key modes used by the
			// input group.
			AStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32183), null, null);
			//
			//入力フィールド
			//
			POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1040), null, "");
			// PEda, KBan and Bun, like POrder above, use tpKeyField; each is an Int with default
			// 0. All four pass NullOK for both null flags, unlike Code below, which passes NullNG
			// for both.
			PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32085), null, null);
			KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32184), null, null);
			Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9958), null, null);
			// Code is required and not-null, and it uses the checked-code key field mode, so every
			// detail row must carry a code of up to IdSource.CodeLen characters.
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "",TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// AKubu and AKubu2 both start from Teigi.SAct definitions and pass TRequired.Misettei.
			// AKubu keeps TNotNull.NullOK while AKubu2 passes TNotNull.Misettei, so apart from
			// caption and source the two differ only in that flag.
			AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// In SetFieldFromField calls like this one the type argument is TFieldType.Unknown and
			// the length 0, whereas SetField calls state a concrete type and size. The default
			// IdSource.AActFloatDefVal recurs on most quantity, time and money columns in this
			// table.
			Jitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(32086), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// FuryouVol is built from the same source as Jitu, Teigi.SAct.Jitu, and every other
			// argument matches Jitu except the caption message.
			FuryouVol.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(32185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// Jitu0 differs from Jitu in its source, Teigi.SAct.Jitu0, and in its input mode,
			// tpZaiTai instead of tpNon.
			Jitu0.SetFieldFromField(Teigi.SAct.Jitu0, MessageTranslator.TransMsg(32088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpZaiTai, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// VCode has the same length as Code, IdSource.CodeLen, but stays optional and uses
			// tpNon rather than either checked-code mode.
			VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// These location and party codes all share IdSource.BumoLen and the checked-code
			// input mode.
			Bumo.SetField(MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Vendor.SetField(MessageTranslator.TransMsg(17636), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Hokan.SetField(MessageTranslator.TransMsg(34669), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Moto.SetField(MessageTranslator.TransMsg(12984), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			NextBumo.SetField(MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13898), null, null);
			Ema.SetField(MessageTranslator.TransMsg(3233), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1043), null, null);
			// PDate is a 9-character string with tpDate. The same shape repeats for ODate, YDate,
			// DDate, GDDate, IDate, BDate, FDate, GDate, CDate, NDate, HDate and JDate.
			PDate.SetField(MessageTranslator.TransMsg(3231), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// DTime and STime start from Teigi.FieldMaster.FloatTime as Decimal with tpTime, the
			// same source later used by ADTime, ATime and MTime. VMTime is the tpTime column that
			// draws on Teigi.SAct.ATime instead.
			DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "");
			STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "");
			// JCode and WCode carry the same translated note and pass null in the three text slots
			// before it, where most SetField calls pass empty strings.
			JCode.SetFieldFromField(Teigi.Item.JCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777), null, "");
			// WCode is the only field here with a string default, "NONE". It is also not-null, so
			// a row written without a work code still gets this value rather than null. Its length
			// comes from IdSource.WCodeLen.
			WCode.SetFieldFromField(Teigi.Kout.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, false, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777), null, "");
			WMan.SetFieldFromField(Teigi.SAct.WMan, MessageTranslator.TransMsg(33060), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
			// Hand passes FieldDef.NotCons in the text slot where KEda passes its range expression
			// and most columns pass an empty string. PickKu, SPickKu, Rate, LinkSlip and SLevel
			// pass FieldDef.NotCons there as well.
			Hand.SetFieldFromField(Teigi.Denp.Hand, MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			ODate.SetField(MessageTranslator.TransMsg(21996), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			PickKu.SetFieldFromField(Teigi.Item.PickKu, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			// SPickKu is built from the same Teigi.Item.PickKu source as PickKu and differs from
			// it only in caption.
			SPickKu.SetFieldFromField(Teigi.Item.PickKu, MessageTranslator.TransMsg(44563), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			// ApproveKey holds at most 5 characters. Approver's length follows
			// IdSource.InputUserLen.
			ApproveKey.SetField(MessageTranslator.TransMsg(22478), TFieldKind.UnKind, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Approver's length follows IdSource.InputUserLen, and ApproveKey, just above, is
			// capped at 5.
			Approver.SetField(MessageTranslator.TransMsg(21994), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// ApproveDate is a String of length IdSource.NumKeta with tpNon. It is not set up like
			// the 9-character tpDate columns.
			ApproveDate.SetField(MessageTranslator.TransMsg(22569), TFieldKind.UnKind, TFieldType.String, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

			//
			//条件フィールド
			//
			DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu , MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			// In the condition group DoFukusuu, DoRirekiOya and DoRirekiKo pass NullOK for both
			// null flags, while DoSeiban passes Misettei for both.
			DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban , MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// LinkSlip has default 0 and two choices. Value 0 has empty texts and value 1 carries
			// two translated texts, so a row left at its default maps to the blank entry.
			LinkSlip.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33167), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "",TFieldTp.tpNon, 0,
				new List<ChoiceItem>{
					new ChoiceItem(0, "", ""),
					new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33168))
				}, ImeMode.NoControl, "", null, null, "", null, "");
			DoRirekiOya.SetFieldFromField(Teigi.Head.DoRirekiOya, MessageTranslator.TransMsg(3118), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			YDate.SetField(MessageTranslator.TransMsg(32026), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			DDate.SetField(MessageTranslator.TransMsg(3241), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			GDDate.SetField(MessageTranslator.TransMsg(45420), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(45421), null, null);
			IDate.SetField(MessageTranslator.TransMsg(3258), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3397), null, null);
			BDate.SetField(MessageTranslator.TransMsg(3252), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35288), null, null);
			// BTime and FTime are 5-character strings using tpJikoku. They differ from the Decimal
			// tpTime columns such as DTime in both type and mode.
			BTime.SetField(MessageTranslator.TransMsg(3253), TFieldKind.UnKind, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpJikoku, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35289), null, null);
			FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32089), null, null);
			FTime.SetField(MessageTranslator.TransMsg(8759), TFieldKind.UnKind, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpJikoku, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32090), null, null);
			// MinasiZaik, CVol and KVol are the only columns that pass true in the boolean slot
			// after the two numeric arguments; every other column passes false there.
			MinasiZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(20473), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, true, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20475), null, "");
			// Haiki and MinasiZaik both use tpVol but come from different sources,
			// Teigi.FieldMaster.FloatVol and Teigi.StockFieldDefinitions.Zaik.
			Haiki.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3276), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1060), null, "");
			ADTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3270), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "");
			ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "");
			VMTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(10858), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(14115), null, "");
			// LotName is capped at 25 characters and Rev, two lines down, at 4.
			LotName.SetField(MessageTranslator.TransMsg(3261), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1052), null, null);
			Opt.SetFieldFromField(Teigi.Slip.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			Rev.SetField(MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Each money column chooses its TFieldTp separately. APrice and HPrice use tpFTank,
			// KounyuuGaku uses tpFGaku and Tax uses tpNGaku. In the detail group Price uses
			// tpJCTank, and UriageGaku and Discount use tpJFGaku.
			APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3271), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpFTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
			HPrice.SetFieldFromField(Teigi.StockFieldDefinitions.ATumiPrice, MessageTranslator.TransMsg(3305), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpFTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(17641), null, "");
			KounyuuGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3272), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
			Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
			// Rate comes from Teigi.Sect.Rate with tpRate. CRate, on the next line, passes
			// Misettei for both null flags and uses tpNon.
			Rate.SetFieldFromField(Teigi.Sect.Rate, MessageTranslator.TransMsg(1182), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "",TFieldTp.tpRate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950), null, "");
			CRate.SetFieldFromField(Teigi.SAct.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.Misettei, TNotNull.Misettei, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// OyaCode shares Code's length, IdSource.CodeLen, but uses tpChkCode rather than
			// tpChkCodeKeyField and passes NullOK for both flags.
			OyaCode.SetField(MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);

			//
			//出力フィールド
			//
			iPOrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1079), null, "");
			// The output group repeats the order keys under i-prefixed names. iPOrder uses the
			// same Teigi.SAct.POrder source as POrder, and iEda and iBun are Int with default 0.
			// All three use tpNon instead of tpKeyField and share one translated note.
			iEda.SetField(MessageTranslator.TransMsg(33703), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1079), null, null);
			iBun.SetField(MessageTranslator.TransMsg(33704), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1079), null, null);
			Kubu.SetField(MessageTranslator.TransMsg(14616), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(15190), null, null);
			GDate.SetField(MessageTranslator.TransMsg(23278), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// HID, ZID, AID and BID pass a literal name as caption instead of a translated
			// message. HID is the only column typed TFieldType.Long.
			HID.SetField("HID", TFieldKind.UnKind, TFieldType.Long, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35457), null, null);

			//
			//抽象フィールド
			//
			Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// JEda shares caption message 2278 with PEda. Among the tpKeyField columns it is the
			// only one passing NullNG for both null flags.
			JEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// Kahi passes NullNG for both flags and has default 0. Its choices are 0 and 1, each
			// with one translated label, so the default selects the first choice.
			Kahi.SetField(MessageTranslator.TransMsg(18697), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",TFieldTp.tpNon, 0,
				new List<ChoiceItem>{
					new ChoiceItem(0, MessageTranslator.TransMsg(32162), ""),
					new ChoiceItem(1, MessageTranslator.TransMsg(18696), "")
				}, ImeMode.Off, "", "", "", "", null, null);

			//
			//明細フィールド
			//
			ItemKubu.SetField(MessageTranslator.TransMsg(18537), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0,
				new List<ChoiceItem>{
					new ChoiceItem(0, "", ""),
					new ChoiceItem(1, "", ""),
					new ChoiceItem(2, "", ""),
					new ChoiceItem(5, "", "")
				}, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32166), null, null);
			// ItemKubu, above, defaults to 1 and lists only the values 0, 1, 2 and 5, all with
			// empty labels, so 3 and 4 are not among its choices. DKaku passes NullNG for both
			// flags with default 0.
			DKaku.SetFieldFromField(Teigi.Item.DKaku, MessageTranslator.TransMsg(18788), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32164), null, "");
			Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
			Tani.SetField(MessageTranslator.TransMsg(3128), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(24359), null, null);
			// MTime, MPrice and MGaku default to 0. Most other decimal fields in this table use
			// IdSource.AActFloatDefVal instead.
			MTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(18666), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, "");
			MPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18667), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, "");
			MGaku.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18668), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, "");
			// HVol uses the same stock source as MinasiZaik, Teigi.StockFieldDefinitions.Zaik,
			// with tpVol, but passes false in the boolean slot where MinasiZaik passes true.
			HVol.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(15177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836), null, "");
			// SeibHku and HikiKu pass Misettei for both null flags, like DoSeiban and Opt.
			SeibHku.SetFieldFromField(Teigi.Head.SeibHku, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			HikiKu.SetFieldFromField(Teigi.Item.HikiKu, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
			// PickVol and Need start from FloatVol with tpZaik and default 0. Haiki, built from
			// the same FloatVol source, defaults to IdSource.AActFloatDefVal.
			PickVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(24519), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, "");
			Need.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6768), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, "");
			CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344), null, null);
			Cust.SetField(MessageTranslator.TransMsg(3340), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			RStatus.SetField(MessageTranslator.TransMsg(18579), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32186), null, null);
			SLevel.SetField(MessageTranslator.TransMsg(3352), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32187), null, null);
			CDate.SetField(MessageTranslator.TransMsg(3353), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			NDate.SetField(MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32145), null, null);
			HDate.SetField(MessageTranslator.TransMsg(3317), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32146), null, null);
			CVol.SetFieldFromField(Teigi.Rece.CVol, MessageTranslator.TransMsg(34643), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			KVol.SetFieldFromField(Teigi.Rece.KVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			Price.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(1177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpJCTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1093), null, "");
			UriageGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3368), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpJFGaku, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32188), null, "");
			// Nouba uses the shared length IdSource.BumoLen with tpChkCode. Eigyou, two lines
			// down, has the same length but tpNon.
			Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			JDate.SetField(MessageTranslator.TransMsg(3357), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Eigyou.SetField(MessageTranslator.TransMsg(3358), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			Discount.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3367), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpJFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
			// Note and SysNote allow 1000 characters and EResult 2000. These three are the only
			// columns with ImeMode.On; all others use Off or NoControl.
			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
			SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
			EResult.SetField(MessageTranslator.TransMsg(17642), TFieldKind.UnKind, TFieldType.String, 2000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(17643), null, null);
			// ZID is the auto-increment identity: TFieldKind.ID, TFieldType.AutoIncLong and tpId.
			// It passes NullOK for required but NullNG for not-null. Init makes it the sole field
			// of the primary index.
			ZID.SetField("ZID", TFieldKind.ID, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "",TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);
			// AID and BID carry the same note as ZID and pass NullNG for both flags with default
			// 0. BID is also marked TFieldKind.ID but is typed Int rather than AutoIncLong.
			AID.SetField("AID", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);

			//
			//仕様上減らす項目
			//
			KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "",TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");
			// KEda, just above, builds its range text at run time. The lower bound names KEDA
			// literally and the upper bound reads KEda.Name before that call runs, because
			// arguments are evaluated first. With a name of KEDA the text reads KEDA>=0 and
			// KEDA<=9999, so 0 and 9999 lie inside the range and 10000 does not. KVol0 passes
			// NullNG for required but NullOK for not-null, the reverse pairing from ZID.
			KVol0.SetFieldFromField(Teigi.TempFieldDefs.KVol0  , MessageTranslator.TransMsg(44421), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "",TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
			//
			//独自の内部管理フィールド
			//
			BID.SetField("BID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);
		}

		/// <summary>
		/// テーブル定義のセット
		/// </summary>
		public override void Init()
		{
			// The base setup runs before the index list is touched. The clear below therefore
			// drops whatever entries Indexs holds at that point, including any the base added.
			base.Init();

			// With Indexs emptied, ZID alone, passed together with true, makes up the primary
			// index.
			Indexs.Clear();
			PrimaryIndex = new
				IndexDef(new FieldDef[]
			{
				ZID
			},true);
			// setIndexList runs only after PrimaryIndex is assigned, so anything it reads from
			// PrimaryIndex already sees the ZID index.
			setIndexList();
		}



		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dbLib"></param>
		public OSubu(SqlBuilder dbLib) : base(dbLib)
		{
			// The constructor hands dbLib to the base and then fixes the physical name XATRN and a
			// translated caption, the same for every OSubu instance.
			TableName = "XATRN";
			TableCaption = MessageTranslator.TransMsg(28439);
			// TableType and TableKind mark it as a Table of kind Transaction, in line with its
			// base TransactionTable3.
			TableType = TTableType.Table;
			TableKind = TTableKind.Transaction;
		}

	}
}
