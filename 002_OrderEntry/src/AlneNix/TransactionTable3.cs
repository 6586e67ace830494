/*
 * Declares the field layout of a transaction table stored as XAACT: the constructor sets the
 * table's name, caption, type and kind, setFieldAll configures each FieldDef declared below, and
 * Init builds the primary index from ZID before calling setIndexList. setFieldAll lets the base
 * class define its own fields first, then returns early for an OSubu instance, which keeps only
 * the base layout. Each field is set up once, in declaration order, either by SetField with an
 * explicit data type and size or by SetFieldFromField, which starts from a definition held in
 * Teigi. The FieldDef objects come from field initializers, so they already exist before any of
 * these methods run.
 */
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// Table: ACT / Definition Class
    /// </summary>
    public class TransactionTable3 : TransactionTable
    {
        /// <summary>
        /// Base definitions are applied before any of this class's, so nothing below can be
        /// overwritten by the base call. After the OSubu check, the calls follow the declaration
        /// order of the fields and each field is configured by exactly one call. Changing a field
        /// therefore means editing its single call, and adding a field means both declaring it
        /// below and adding a call here.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
            // An OSubu instance stops here and keeps only what the base class set, so every
            // FieldDef below stays as freshly constructed. Init in this class still builds
            // PrimaryIndex from ZID whether or not ZID was configured here.
            if (this is OSubu) return;
            _ = IdSource.AllowModToDefault;

            // DKubu and AStatus use the longest SetField form. Going by the calls themselves, it
            // takes a caption, field kind, data type, length (10 characters for DKubu), a second
            // size, a flag, a default value, TRequired, TNotNull, two strings, a TFieldTp, a
            // number, a choice list, an ImeMode, three more strings and a final translated text.
            // Calls that stop earlier rely on the overloads for the remaining values.
            DKubu.SetField(MessageTranslator.TransMsg(10737), TFieldKind.UnKind, TFieldType.String, 10, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(36805));
            // Int fields pass 0 as their length throughout, as AStatus does here, and most of them
            // also default to 0.
            AStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32183));

            // POrder, PEda, KBan and Bun are marked tpKeyField, Code further down is
            // tpChkCodeKeyField, and JEda is also tpKeyField, but none of them goes into
            // PrimaryIndex, which Init builds from ZID alone. POrder copies Teigi.SAct.POrder and
            // passes TFieldType.Unknown with length 0 rather than naming its own type, as most
            // SetFieldFromField calls here do.
            POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1040));
            // PEda takes the same translated caption, message 2278, as JEda, so changing that
            // message renames both fields.
            PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32085));
            KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32184));
            Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9958));
            // Code also checks its value as a code lookup (tpChkCodeKeyField), and its length
            // follows IdSource.CodeLen.
            Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCodeKeyField);

            // AKubu and AKubu2 differ in source, caption and TNotNull: AKubu passes NullOK while
            // AKubu2 passes Misettei. Misettei for both TRequired and TNotNull also appears on
            // DoSeiban, Opt, CRate, SeibHku and HikiKu, and all of them are copied from Teigi
            // definitions.
            AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");
            AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");

            // Jitu, FuryouVol and Jitu0 are tpIVol fields that default to IdSource.AActFloatDefVal
            // and leave their type as TFieldType.Unknown, taking it from the Teigi source.
            Jitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(32086), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");
            // FuryouVol is built from Teigi.SAct.Jitu, the same source Jitu uses, so a change to
            // that definition reaches both fields. Only the caption and final text keep them
            // apart.
            FuryouVol.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(32185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");
            Jitu0.SetFieldFromField(Teigi.SAct.Jitu0, MessageTranslator.TransMsg(32088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");

            // VCode has the same length setting, IdSource.CodeLen, as Code but uses the short
            // overload that ends at TNotNull, so it passes no TFieldTp. Code and the tpChkCode
            // fields that follow do pass one.
            VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK);
            // Bumo, Vendor, Hokan, Moto and NextBumo share IdSource.BumoLen and tpChkCode. Cust,
            // Nouba and Eigyou use the same length too, so changing BumoLen resizes all eight
            // fields together.
            Bumo.SetField(MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            Vendor.SetField(MessageTranslator.TransMsg(17636), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            Hokan.SetField(MessageTranslator.TransMsg(34669), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);

            Moto.SetField(MessageTranslator.TransMsg(12984), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            NextBumo.SetField(MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13898));
            Ema.SetField(MessageTranslator.TransMsg(3233), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1043));

            // PDate, ODate, YDate, DDate, GDDate, IDate, BDate, FDate, GDate, CDate, NDate, HDate
            // and JDate are all 9-character strings marked tpDate; ApproveDate is not one of them.
            // BTime and FTime are 5-character strings marked tpJikoku. DTime, STime, ADTime,
            // ATime, VMTime and MTime are Decimal fields marked tpATime.
            PDate.SetField(MessageTranslator.TransMsg(3231), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            // DTime and STime start from Teigi.FieldMaster.FloatTime but name TFieldType.Decimal
            // outright. They default to IdSource.AActFloatDefVal, the default used by most decimal
            // amounts in this table.
            DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATime, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");
            STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATime, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");

            // SetFieldFromField calls that pass TFieldType.Unknown and give an ImeMode, like JCode
            // here, pass NoControl, which leaves the input method as the user has it. Those that
            // name Decimal pass ImeMode.Off instead.
            JCode.SetFieldFromField(Teigi.Item.JCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777));
            // WCode is copied from Teigi.Kout.WCode but still passes its own length,
            // IdSource.WCodeLen. It pairs TNotNull.NullNG with the default "NONE", and it is the
            // only field here whose default is a text value; every other string field passes null
            // or an empty string.
            WCode.SetFieldFromField(Teigi.Kout.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, false, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777));
            WMan.SetFieldFromField(Teigi.SAct.WMan, MessageTranslator.TransMsg(33060), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "");
            // Hand, PickKu and SPickKu end their call with FieldDef.NotCons, in the slot where
            // most calls pass an empty string and KEda passes a check expression. LinkSlip, Rate
            // and SLevel pass the same value there.
            Hand.SetFieldFromField(Teigi.Denp.Hand, MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons);
            ODate.SetField(MessageTranslator.TransMsg(21996), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);

            PickKu.SetFieldFromField(Teigi.Item.PickKu, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons);
            // SPickKu is copied from the same Teigi.Item.PickKu definition as PickKu and differs
            // from it only by caption.
            SPickKu.SetFieldFromField(Teigi.Item.PickKu, MessageTranslator.TransMsg(44563), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons);

            // ApproveKey, Approver and ApproveDate use the short SetField form that ends at
            // TNotNull, so none of them carries a TFieldTp. ApproveKey is fixed at 5 characters,
            // while Approver's length follows IdSource.InputUserLen.
            ApproveKey.SetField(MessageTranslator.TransMsg(22478), TFieldKind.UnKind, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK);
            Approver.SetField(MessageTranslator.TransMsg(21994), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK);
            // ApproveDate is a string sized by IdSource.NumKeta, yet it is given the integer 0 as
            // its default.
            ApproveDate.SetField(MessageTranslator.TransMsg(22569), TFieldKind.UnKind, TFieldType.String, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK);

            // DoFukusuu, DoRirekiOya and DoRirekiKo copy their Teigi.Head definitions and pass
            // nothing beyond TNotNull. DoSeiban, from the same group, uses the full argument list
            // with Misettei for both rules.
            DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK);

            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");

            // LinkSlip starts from the generic Teigi.FieldMaster.IntKubun. Its choices are 0, with
            // empty texts, and 1, with two translated texts. The default 0 therefore matches the
            // blank choice, and a stored value other than 0 or 1 has no entry in the list.
            LinkSlip.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33167), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
                new ChoiceItem(0, "", ""),
                new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33168)),
            }, System.Windows.Forms.ImeMode.NoControl, "", null, null, "");
            DoRirekiOya.SetFieldFromField(Teigi.Head.DoRirekiOya, MessageTranslator.TransMsg(3118), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK);
            DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK);
            YDate.SetField(MessageTranslator.TransMsg(32026), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            DDate.SetField(MessageTranslator.TransMsg(3241), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            // GDDate, IDate, BDate and FDate end with a translated text that YDate and DDate,
            // right above, do not pass.
            GDDate.SetField(MessageTranslator.TransMsg(45420), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(45421));
            IDate.SetField(MessageTranslator.TransMsg(3258), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3397));
            BDate.SetField(MessageTranslator.TransMsg(3252), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35288));
            BTime.SetField(MessageTranslator.TransMsg(3253), TFieldKind.UnKind, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJikoku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35289));
            FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32089));
            FTime.SetField(MessageTranslator.TransMsg(8759), TFieldKind.UnKind, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJikoku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32090));

            // MinasiZaik passes true in the flag slot that is false for nearly every field; CVol
            // and KVol are the only others that pass true. MinasiZaik and HVol both start from
            // Teigi.StockFieldDefinitions.Zaik with tpIVol.
            MinasiZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(20473), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, true, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20475));
            Haiki.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3276), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1060));

            ADTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3270), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATime, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");

            ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATime, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");
            // VMTime is built from Teigi.SAct.ATime, whereas ATime on the line above comes from
            // Teigi.FieldMaster.FloatTime. The two share tpATime and the same default but follow
            // different sources, so a change to one source reaches only one of them.
            VMTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(10858), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATime, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(14115));
            // LotName is a fixed 25-character string with tpNon.
            LotName.SetField(MessageTranslator.TransMsg(3261), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1052));

            Opt.SetFieldFromField(Teigi.Slip.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");
            Rev.SetField(MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK);

            // APrice, HPrice, KounyuuGaku, Tax, Price, UriageGaku and Discount are tpATank
            // decimals that default to IdSource.AActFloatDefVal. Their sources are, in that order,
            // FloatTank, ATumiPrice, FloatGaku, FloatTax, ASumPrice, FloatGaku and FloatGaku.
            // KounyuuGaku, UriageGaku and Discount therefore share one base definition.
            APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3271), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");
            HPrice.SetFieldFromField(Teigi.StockFieldDefinitions.ATumiPrice, MessageTranslator.TransMsg(3305), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(17641));
            KounyuuGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3272), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");
            // Rate is the only tpRate field, built from Teigi.Sect.Rate, and the only decimal
            // amount that passes FieldDef.NotCons. CRate, below it, stays TFieldType.Unknown with
            // tpNon and Misettei for both rules.
            Rate.SetFieldFromField(Teigi.Sect.Rate, MessageTranslator.TransMsg(1182), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "", TFieldTp.tpRate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950));
            CRate.SetFieldFromField(Teigi.SAct.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.AActFloatDefVal, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");

            // OyaCode has Code's length setting but is marked tpChkCode, not tpChkCodeKeyField.
            OyaCode.SetField(MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);

            // iPOrder, iEda and iBun match POrder, PEda and Bun in type: iPOrder shares the
            // Teigi.SAct.POrder source, and iEda and iBun are Int fields that default to 0. All
            // three use tpNon instead of tpKeyField and share one final translated text, message
            // 1079.
            iPOrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1079));
            iEda.SetField(MessageTranslator.TransMsg(33703), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1079));
            iBun.SetField(MessageTranslator.TransMsg(33704), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1079));
            Kubu.SetField(MessageTranslator.TransMsg(14616), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(15190));

            GDate.SetField(MessageTranslator.TransMsg(23278), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            // HID, ZID, AID and BID pass their own names as captions instead of a translated
            // message, so their captions read the same whatever the translation. HID is a Long
            // that defaults to 0.
            HID.SetField("HID", TFieldKind.UnKind, TFieldType.Long, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35457));
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK);
            BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK);
            // JEda is the only key-marked field with NullNG for both TRequired and TNotNull.
            // POrder, PEda, KBan, Bun and Code pass NullOK for both.
            JEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField);
            // Kahi is NullNG for both rules and offers two choices, 0 and 1, each with a
            // translated label; its default 0 is the first.
            Kahi.SetField(MessageTranslator.TransMsg(18697), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
                new ChoiceItem(0, MessageTranslator.TransMsg(32162), ""),
                new ChoiceItem(1, MessageTranslator.TransMsg(18696), ""),
            });
            // ItemKubu lists 0, 1, 2 and 5 as choices, with no 3 or 4, all with empty labels. Its
            // default is 1 rather than 0, so a row that takes the default starts at the second
            // entry of the list.
            ItemKubu.SetField(MessageTranslator.TransMsg(18537), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
                new ChoiceItem(0, "", ""),
                new ChoiceItem(1, "", ""),
                new ChoiceItem(2, "", ""),
                new ChoiceItem(5, "", ""),
            }, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32166));
            // DKaku, copied from Teigi.Item.DKaku, is NullNG for both rules and defaults to 0.
            DKaku.SetFieldFromField(Teigi.Item.DKaku, MessageTranslator.TransMsg(18788), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32164));

            Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450));
            Tani.SetField(MessageTranslator.TransMsg(3128), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(24359));
            // MTime, MPrice and MGaku default to 0, unlike the other decimal amounts, which
            // default to IdSource.AActFloatDefVal.
            MTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(18666), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATime, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779));
            MPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18667), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019));
            MGaku.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18668), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019));

            // HVol takes the same Teigi.StockFieldDefinitions.Zaik source as MinasiZaik, but with
            // the flag false, where MinasiZaik passes true.
            HVol.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(15177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836));
            SeibHku.SetFieldFromField(Teigi.Head.SeibHku, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");
            HikiKu.SetFieldFromField(Teigi.Item.HikiKu, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "");
            // PickVol and Need start from Teigi.FieldMaster.FloatVol like Haiki, but they default
            // to 0 rather than IdSource.AActFloatDefVal.
            PickVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(24519), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");
            Need.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6768), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");

            // CCode has the same length setting as Code but is marked tpNon. Cust, on the next
            // line, is sized by BumoLen and marked tpChkCode.
            CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344));
            Cust.SetField(MessageTranslator.TransMsg(3340), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            RStatus.SetField(MessageTranslator.TransMsg(18579), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32186));
            // SLevel is the only Int field given FieldDef.NotCons.
            SLevel.SetField(MessageTranslator.TransMsg(3352), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, FieldDef.NotCons, "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32187));
            CDate.SetField(MessageTranslator.TransMsg(3353), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            NDate.SetField(MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32145));
            HDate.SetField(MessageTranslator.TransMsg(3317), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32146));
            // CVol and KVol use the short form from Teigi.Rece with the true flag and
            // IdSource.AActFloatDefVal but no TFieldTp. Unlike KVol0 they carry neither tpZaik nor
            // tpIVol.
            CVol.SetFieldFromField(Teigi.Rece.CVol, MessageTranslator.TransMsg(34643), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK);
            KVol.SetFieldFromField(Teigi.Rece.KVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK);

            Price.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(1177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1093));
            UriageGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3368), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32188));

            Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            JDate.SetField(MessageTranslator.TransMsg(3357), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate);
            // Eigyou shares BumoLen with Nouba but uses the short form, so it passes no tpChkCode.
            Eigyou.SetField(MessageTranslator.TransMsg(3358), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK);

            Discount.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3367), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, IdSource.AActFloatDefVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpATank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "");

            // Note and SysNote hold up to 1000 characters and EResult up to 2000. These three are
            // the only fields that pass ImeMode.On; the other SetField calls that give an ImeMode
            // pass Off.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "");
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "");
            EResult.SetField(MessageTranslator.TransMsg(17642), TFieldKind.UnKind, TFieldType.String, 2000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", MessageTranslator.TransMsg(17643));

            // ZID is the auto-incrementing Long marked TFieldKind.ID and tpId, and the only field
            // Init puts into PrimaryIndex. It passes NullOK for TRequired but NullNG for TNotNull.
            ZID.SetField("ZID", TFieldKind.ID, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551));
            AID.SetField("AID", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551));

            // KEda starts from Teigi.FieldMaster.PEda and is the only field given a check
            // expression. The expression bounds the value to 0 through 9999 inclusive, so 0 and
            // 9999 meet it while -1 and 10000 do not.
            KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760));
            // KVol0 is the only field marked tpZaik. It is NullNG for TRequired but NullOK for
            // TNotNull, the reverse of ZID.
            KVol0.SetFieldFromField(Teigi.TempFieldDefs.KVol0, MessageTranslator.TransMsg(44421), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "");
            // BID is also TFieldKind.ID like ZID, but it is a plain Int that defaults to 0, not an
            // auto-increment type, and it is not part of PrimaryIndex.
            BID.SetField("BID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551));
        }

        /// <summary>
        /// Lets the base class initialise first, then assigns PrimaryIndex a one-field index on
        /// ZID, and only after that calls setIndexList. setIndexList therefore runs with the ZID
        /// index already in place; swapping the last two steps would run it against whatever
        /// PrimaryIndex the base left.
        /// </summary>
        public override void Init()
        {
            base.Init();
            PrimaryIndex = new IndexDef(new FieldDef[] { ZID }, true);
            setIndexList();
        }
        #region Field Property
        /// <summary>
        /// Each FieldDef here is created by a field initializer, and C# runs those before the base
        /// constructor. The objects therefore exist even if base construction reaches setFieldAll
        /// or Init, and setFieldAll configures them in this same order.
        /// </summary>
        public FieldDef DKubu = new FieldDef();
        public FieldDef AStatus = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef AKubu = new FieldDef();
        public FieldDef AKubu2 = new FieldDef();
        public FieldDef Jitu = new FieldDef();
        public FieldDef FuryouVol = new FieldDef();
        public FieldDef Jitu0 = new FieldDef();
        public FieldDef VCode = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef Moto = new FieldDef();
        public FieldDef NextBumo = new FieldDef();
        public FieldDef Ema = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef DTime = new FieldDef();
        public FieldDef STime = new FieldDef();
        public FieldDef JCode = new FieldDef();
        public FieldDef WCode = new FieldDef();
        public FieldDef WMan = new FieldDef();
        public FieldDef Hand = new FieldDef();
        public FieldDef ODate = new FieldDef();
        public FieldDef PickKu = new FieldDef();
        public FieldDef SPickKu = new FieldDef();
        public FieldDef ApproveKey = new FieldDef();
        public FieldDef Approver = new FieldDef();
        public FieldDef ApproveDate = new FieldDef();
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef LinkSlip = new FieldDef();
        public FieldDef DoRirekiOya = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef YDate = new FieldDef();
        public FieldDef DDate = new FieldDef();
        public FieldDef GDDate = new FieldDef();
        public FieldDef IDate = new FieldDef();
        public FieldDef BDate = new FieldDef();
        public FieldDef BTime = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef FTime = new FieldDef();
        public FieldDef MinasiZaik = new FieldDef();
        public FieldDef Haiki = new FieldDef();
        public FieldDef ADTime = new FieldDef();
        public FieldDef ATime = new FieldDef();
        public FieldDef VMTime = new FieldDef();
        public FieldDef LotName = new FieldDef();
        public FieldDef Opt = new FieldDef();
        public FieldDef Rev = new FieldDef();
        public FieldDef APrice = new FieldDef();
        public FieldDef HPrice = new FieldDef();
        public FieldDef KounyuuGaku = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef Rate = new FieldDef();
        public FieldDef CRate = new FieldDef();
        public FieldDef OyaCode = new FieldDef();
        public FieldDef iPOrder = new FieldDef();
        public FieldDef iEda = new FieldDef();
        public FieldDef iBun = new FieldDef();
        public FieldDef Kubu = new FieldDef();
        public FieldDef GDate = new FieldDef();
        public FieldDef HID = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef JEda = new FieldDef();
        public FieldDef Kahi = new FieldDef();
        public FieldDef ItemKubu = new FieldDef();
        public FieldDef DKaku = new FieldDef();
        public FieldDef Himoku = new FieldDef();
        public FieldDef Tani = new FieldDef();
        public FieldDef MTime = new FieldDef();
        public FieldDef MPrice = new FieldDef();
        public FieldDef MGaku = new FieldDef();
        public FieldDef HVol = new FieldDef();
        public FieldDef SeibHku = new FieldDef();
        public FieldDef HikiKu = new FieldDef();
        public FieldDef PickVol = new FieldDef();
        public FieldDef Need = new FieldDef();
        public FieldDef CCode = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef RStatus = new FieldDef();
        public FieldDef SLevel = new FieldDef();
        public FieldDef CDate = new FieldDef();
        public FieldDef NDate = new FieldDef();
        public FieldDef HDate = new FieldDef();
        public FieldDef CVol = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef Price = new FieldDef();
        public FieldDef UriageGaku = new FieldDef();
        public FieldDef Nouba = new FieldDef();
        public FieldDef JDate = new FieldDef();
        public FieldDef Eigyou = new FieldDef();
        public FieldDef Discount = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        public FieldDef EResult = new FieldDef();
        public FieldDef ZID = new FieldDef();
        public FieldDef AID = new FieldDef();
        public FieldDef KEda = new FieldDef();
        public FieldDef KVol0 = new FieldDef();
        public FieldDef BID = new FieldDef();
        #endregion

        #region<<<New/Dispose>>>
        /// <summary>
        /// The base constructor runs before this body, so TableName, TableCaption, TableType and
        /// TableKind are set only afterwards. Any work the base constructor does sees the values
        /// these properties had before the assignments below.
        /// </summary>
        public TransactionTable3(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XAACT";
            TableCaption = MessageTranslator.TransMsg(28438);
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }
        #endregion
    }
}
