/*
 * Defines the read-only VSLHI view, which unions XSLIP rows paired with XSACT rows and XHIKI rows
 * paired with XHACT rows. Each pair is joined with a full outer join, so a row that exists on only
 * one side still appears. setFieldAll configures the FieldDef members: their Teigi template,
 * caption, constraint text, field role and input mode. The constructor names the view and its
 * kind, and Init builds the primary index over POrder, PEda and KBan. ViewSelect returns the SQL
 * that produces the rows, and its KB column tells which branch and which kind of row each one is.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlneNix
{
    public class SlipHistoryView : SelectView
    {
        /// <summary>
        /// Configures the view's columns one call at a time. Most calls pass a Teigi definition as
        /// the first argument and a MessageTranslator message as the caption, then override
        /// requiredness, null handling, check text, field role and IME mode. Where the check text
        /// is built from a field's own Name, C# evaluates that argument before the call runs. The
        /// check therefore uses the name the field already held when its line started.
        /// </summary>
        public override void setFieldAll()
        {
            // Runs before the per-field calls below, so within this method these calls are the
            // last to configure each field.
            base.setFieldAll();
            // KB holds the branch marker computed in ViewSelect (0, 1 or 2). It is set up from the
            // same Teigi.FieldMaster.KBan definition as KBan, but with its own caption and no
            // check text.
            KB.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullNG, TNotNull.NullNG, null, "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, null, null, null, "", null, "");
            // POrder, PEda and KBan are marked tpKeyField and form the primary index that Init
            // builds.
            POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1033), null, "");
            PEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1033), null, "");
            // The check is built from KBan.Name as it stood before this call. For a field named
            // KBAN it reads "KBAN>=0", so a negative KBan fails the check. In rows from the second
            // ViewSelect branch KBAN is null rather than a number.
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullNG, TNotNull.NullNG, null, KBan.Name + ">=0", TFieldTp.tpKeyField, 0, null, ImeMode.Off, null, null, null, MessageTranslator.TransMsg(32079), null, "");
            // In the second ViewSelect branch, the column at CODE's position holds OYACODE. The
            // item's own code appears in KCode.
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            Bumo.SetFieldFromField(Teigi.Item.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // The length comes from IdSource.WCodeLen, where most neighbouring calls pass 0. Both
            // union branches fill WCODE from their pair of tables.
            WCode.SetFieldFromField(Teigi.Kout.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, false, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777), null, "");
            Vendor.SetFieldFromField(Teigi.Item.Vendor, MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            Seiban.SetFieldFromField(Teigi.Seib.Seiban, MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            BEda.SetFieldFromField(Teigi.Seib.BEda, MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            Name.SetFieldFromField(Teigi.Head.Name, MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // SetField is used instead of SetFieldFromField because these columns have no Teigi
            // template, so the String type and length source are given directly. BumoName and
            // VendorName come from XSECT.BNAME lookups in the first branch and are empty text in
            // the second.
            BumoName.SetField(MessageTranslator.TransMsg(3225), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899), null, null);
            VendorName.SetField(MessageTranslator.TransMsg(13969), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            Bun.SetFieldFromField(Teigi.FieldMaster.Bun, MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(9958), null, "");
            FDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3259), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32089), null, "");
            KCode.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1808), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // KoName uses IdSource.NameLen. It is empty text in the first branch and the
            // XHEAD.NAME of the XHIKI or XHACT code in the second.
            KoName.SetField(MessageTranslator.TransMsg(18259), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899), null, null);
            NDate.SetFieldFromField(Teigi.Denp.NDate, MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // KVol and KVol0 are filled only by the first branch, from XSLIP. The second branch
            // leaves them null.
            KVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1034), null, "");
            KVol0.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(34632), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1034), null, "");
            // HVol is the only quantity here set with TFieldKind.FloatVol, TFieldType.Decimal and
            // tpVol rather than UnKind, Unknown and tpNon. It carries XSLIP.HVOL in the first
            // branch and null in the second.
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15211), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836), null, "");
            // HikiKVol and HikiKVol0 share KVol's template but are filled only by the second
            // branch, from XHIKI.KVOL and KVOL0. The first branch sets them to null.
            HikiKVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(35022), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1034), null, "");
            HikiKVol0.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(44421), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1034), null, "");
            // The union matches columns by position. In the first branch, XSACT.JITU and JITU0
            // land in Jitu and Jitu0, and HJitu and HJitu0 are null. In the second branch, Jitu
            // and Jitu0 are null and XHACT.JITU and JITU0 land in HJitu and HJitu0.
            Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(34633), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
            Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
            HJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(33700), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
            HJitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(33701), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
            // TUVol and KariUVol come from XSACT in the first branch and are null in the second.
            TUVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(35023), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
            KariUVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(35024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32087), null, "");
            AKubu.SetFieldFromField(Teigi.Item.dfAKu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, null, null, null, "", null, "");
            // iPOrder, iEda, iBun, fromPS and PickVol are empty or null in the first branch. Only
            // the second branch fills them, from XHIKI or XHACT.
            iPOrder.SetFieldFromField(Teigi.TempFieldDefs.iPOrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(14051), null, "");
            iEda.SetFieldFromField(Teigi.TempFieldDefs.iEda, MessageTranslator.TransMsg(33703), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            iBun.SetFieldFromField(Teigi.Hiki.iEda, MessageTranslator.TransMsg(33704), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1079), null, "");
            fromPS.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(15187), null, "");
            PickVol.SetFieldFromField(Teigi.TempFieldDefs.PickVol, MessageTranslator.TransMsg(24519), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            Bunr.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(3050), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // DoSeiban, DoRirekiKo and DoRirekiOya come from XSLIP or XSACT in the first branch.
            // In the second branch DoRirekiOya is always the constant 0.
            DoSeiban.SetFieldFromField(Teigi.Denp.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            DoRirekiKo.SetFieldFromField(Teigi.Denp.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            DoRirekiOya.SetFieldFromField(Teigi.Denp.DoRirekiOya, MessageTranslator.TransMsg(3118), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // The check limits LINKSLIP to 0 or 1, and the choice list pairs 0 with an empty label
            // and 1 with translated text. The first branch reads XSLIP.LINKSLIP, while the second
            // always supplies 0.
            LINKSLIP.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33167), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LINKSLIP.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33168)) }, ImeMode.NoControl, "", null, null, "", null, "");
            DoFukusuu.SetFieldFromField(Teigi.Denp.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // Price, DTime, STime and Tax come from XSLIP and exist only in the first branch; the
            // second branch supplies null for each.
            Price.SetFieldFromField(Teigi.Denp.Price, MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            DTime.SetFieldFromField(Teigi.Denp.DTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            STime.SetFieldFromField(Teigi.Denp.STime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            Tax.SetFieldFromField(Teigi.Denp.Tax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // ATax is read from XSACT.TAX. It is marked Misettei for both requiredness and null
            // handling, like Name, Bunr and APrice.
            ATax.SetFieldFromField(Teigi.FieldMaster.FloatFTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // In ViewSelect, Rate and CRate pass the a alias before the s alias. The other
            // two-alias columns of that branch pass s first.
            Rate.SetFieldFromField(Teigi.Sect.Rate, MessageTranslator.TransMsg(1182), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(950), null, "");
            CRate.SetFieldFromField(Teigi.Denp.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            APrice.SetFieldFromField(Teigi.FieldMaster.FloatFTank, MessageTranslator.TransMsg(3271), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ADTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(3270), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            VMTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(10858), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(14115), null, "");
            // HPrice is null in the first branch and XHACT.HPRICE in the second.
            HPrice.SetFieldFromField(Teigi.StockFieldDefinitions.ATumiPrice, MessageTranslator.TransMsg(3305), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVTank, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1073), null, "");
            Himoku.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
            // The caption is the literal "HID" rather than a translated message. ViewSelect fills
            // HID with 0 in the first branch and XHIKI.HID in the second.
            HID.SetFieldFromField(Teigi.FieldMaster.ID, "HID", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20551), null, "");
            // The check limits KEda to the range 0 to 9999 inclusive, so 10000 or -1 fails. The
            // first branch supplies null, and the second takes KEDA from XHIKI and XHACT through
            // the ledger database helper.
            KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");
        }
        /// <summary>
        /// Field initializers run before any constructor body, including SelectView's. These
        /// objects therefore already exist whenever setFieldAll runs, even if base code triggers it
        /// during construction.
        /// </summary>
        public FieldDef KB = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        /// <summary>
        /// Third part of the primary index, after POrder and PEda.
        /// </summary>
        public FieldDef KBan = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef WCode = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef Name = new FieldDef();
        public FieldDef BumoName = new FieldDef();
        public FieldDef VendorName = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef KCode = new FieldDef();
        public FieldDef KoName = new FieldDef();
        public FieldDef NDate = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef KVol0 = new FieldDef();
        public FieldDef HVol = new FieldDef();
        public FieldDef HikiKVol = new FieldDef();
        public FieldDef HikiKVol0 = new FieldDef();
        public FieldDef Jitu = new FieldDef();
        public FieldDef Jitu0 = new FieldDef();
        public FieldDef HJitu = new FieldDef();
        public FieldDef HJitu0 = new FieldDef();
        public FieldDef TUVol = new FieldDef();
        public FieldDef KariUVol = new FieldDef();
        public FieldDef AKubu = new FieldDef();
        public FieldDef iPOrder = new FieldDef();
        public FieldDef iEda = new FieldDef();
        public FieldDef iBun = new FieldDef();
        public FieldDef fromPS = new FieldDef();
        public FieldDef PickVol = new FieldDef();
        public FieldDef Bunr = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef DoRirekiOya = new FieldDef();
        /// <summary>
        /// Holds only 0 or 1 under its check constraint, and 0 for every row of the second branch.
        /// </summary>
        public FieldDef LINKSLIP = new FieldDef();
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef Price = new FieldDef();
        public FieldDef DTime = new FieldDef();
        public FieldDef STime = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef ATax = new FieldDef();
        public FieldDef Rate = new FieldDef();
        public FieldDef CRate = new FieldDef();
        public FieldDef APrice = new FieldDef();
        public FieldDef ADTime = new FieldDef();
        public FieldDef ATime = new FieldDef();
        public FieldDef VMTime = new FieldDef();
        public FieldDef HPrice = new FieldDef();
        public FieldDef Himoku = new FieldDef();
        public FieldDef HID = new FieldDef();

        public FieldDef KEda = new FieldDef();
        /// <summary>
        /// Hands the SqlBuilder to SelectView, then sets the view's identity. The name VSLHI, the
        /// translated caption and the ViewTransaction kind describe the row set that ViewSelect
        /// defines.
        /// </summary>
        public SlipHistoryView(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "VSLHI";
            TableCaption = MessageTranslator.TransMsg(33705);
            TableKind = TTableKind.ViewTransaction;
        }
        /// <summary>
        /// Completes the base initialization, then declares the key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Builds the primary index over POrder, PEda and KBan, in that order. Rows from the
            // second union branch carry a null KBAN in this key.
            PrimaryIndex = new IndexDef(new FieldDef[] { POrder, PEda, KBan }, true);
            // Runs after PrimaryIndex is assigned, so the key is already set when the index list
            // is built.
            setIndexList();
        }


        /// <summary>
        /// Builds the view's SQL as two SELECT branches joined by UNION. UNION removes duplicate
        /// rows, and the result takes its column names from the first branch, so the second
        /// branch's aliases do not name anything. Both branches must produce the same number of
        /// columns in the same order, currently fifty-six with KEDA last. Adding a column means
        /// placing it at the same position in both branches. Alias pairs such as s/a and k/b passed
        /// to the Database helpers tell which joined table a column is read from first.
        /// </summary>
        public override string ViewSelect
        {
            // In the first branch, KB is 0 when s.KBAN is 0 and 1 otherwise. For example, KBAN 3
            // gives 1, and an XSACT row with no matching XSLIP row also gives 1 because the
            // comparison with null is not true. Each cast text supplies only "cast(column"; the
            // DecimalTypeSuffix for the period must close it with the target type, and the text
            // after it is the column alias. Names come from XHEAD and XSECT lookups made
            // separately for each side, and the XITEM join uses the code and BUMO taken from
            // either side.
            get
            {
                // The second branch stamps KB as 2 and fills the branch-specific columns: OYACODE
                // at CODE's position, KCODE and KONAME, the XHIKI quantities, the XHACT results
                // and the XHIKI-only fields. Vendor and name columns are empty text, and the price
                // and time columns are null. XHIKI and XHACT are matched on PORDER, PEDA, CODE,
                // WCODE and HID. The final KEDA call passes false where the others pass true,
                // because nothing follows KEDA before "from". The other calls are followed by more
                // columns with no separating comma.
                return "select " + SQL.Case("", new WhenThenPair("s.KBAN=0", "0"), "1") + " as KB,"
                    + Database.NullFuncMultiField("PORDER,PEDA,CODE,BUMO,WCODE", "s", "a", true)
                    + Database.NullFuncMultiField("KBAN,VENDOR", "s", "a", true)
                    + "s.SEIBAN,s.BEDA,"
                    + Database.NullFuncMultiField("NAME", "h", "ha", true)
                    + Database.NullFuncStrAs("ssb.BNAME", "sab.BNAME", "BUMONAME", true)
                    + Database.NullFuncStrAs("v.BNAME", "sav.BNAME", "VENDORNAME", true)
                    + "a.BUN,a.FDATE,N'' as KCODE,N'' as KONAME,\r\n"
                    + "s.NDATE as NDATE,cast(s.KVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL,cast(s.KVOL0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL0,cast(s.HVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as HVOL,null as HIKIKVOL,null as HIKIKVOL0,cast(a.JITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as JITU,cast(a.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as JITU0,null as HJITU,null as HJITU0,cast(a.TUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as TUVOL,cast(a.KARIUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KARIUVOL,a.AKUBU,N'' as IPORDER,null as IEDA,null as IBUN,null as FROMPS,null as PICKVOL,i.BUNR,i.HIMOKU,"
                    + Database.NullFuncMultiField("DOSEIBAN,DORIREKIKO,DORIREKIOYA", "s", "a", true)
                    + "s.LINKSLIP,s.DOFUKUSUU,\r\n"
                    + "cast(s.PRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as PRICE,cast(s.DTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as DTIME,cast(s.STIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as STIME,cast(s.TAX" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as TAX,cast(a.APRICE" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as APRICE,cast(a.ADTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as ADTIME,cast(a.ATIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as ATIME,cast(a.VMTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as VMTIME,cast(a.TAX" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as ATAX,"
                    + Database.NullFuncMultiField("RATE", "a", "s", true)
                    + Database.NullFuncMultiField("CRATE", "a", "s", true)
                    + "null as HPRICE,0 as HID\r\n"
                    + ",null as KEDA\r\n"
                    + "from XSLIP s full outer join XSACT a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN and s.CODE=a.CODE\r\n"
                    + " left join XHEAD h on s.CODE=h.CODE left join XSECT ssb on s.BUMO=ssb.BUMO left join XSECT v on s.VENDOR=v.BUMO\r\n"
                    + " left join XHEAD ha on a.CODE=ha.CODE left join XSECT sab on a.BUMO=sab.BUMO left join XSECT sav on a.VENDOR=sav.BUMO\r\n"
                    + " left join XITEM i on " + Database.NullFuncDefStrField("s.CODE", "a.CODE") + "=i.CODE and " + Database.NullFuncDefStrField("s.BUMO", "a.BUMO") + "=i.BUMO\r\n"
                    + "union\r\n"
                    + "select 2,"
                    + Database.NullFuncMultiField("PORDER,PEDA,OYACODE,BUMO,WCODE", "k", "b", true)
                    + "null as KBAN," + Database.MojiIns_Cast("") + " as VENDOR,k.SEIBAN,k.BEDA," + Database.MojiIns_Cast("") + "  as NAME," + Database.MojiIns_Cast("") + "  as BUMONAME," + Database.MojiIns_Cast("") + "  as VENDORNAME,\r\n"
                    + " b.BUN,b.FDATE,"
                    + Database.NullFuncStrAs("k.CODE", "b.CODE", "KCODE", true)
                    + Database.NullFuncStrAs("hk.NAME", "hb.NAME", "KONAME", true)
                    + "\r\nk.NDATE,null as KVOL,null as KVOL0,null as HVOL,cast(k.KVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as HIKIKVOL,cast(k.KVOL0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as HIKIKVOL0,null as JITU,null as JITU0,\r\n"
                    + "cast(b.JITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as JITU,cast(b.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as JITU0,null as TUVOL,null as KARIVOL,b.AKUBU,"
                    + Database.NullFuncOrgField("k.IPORDER", "IPORDER", "k", "b", true)
                    + Database.NullFuncOrgField("k.IPORDER", "IEDA", "k", "b", true)
                    + Database.NullFuncOrgField("k.IPORDER", "IBUN", "k", "b", true)
                    + Database.NullFuncOrgField("k.IPORDER", "FROMPS", "k", "b", true)
                    + "cast(k.PICKVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as PICKKVOL,i.BUNR,i.HIMOKU,"
                    + Database.NullFuncMultiField("DOSEIBAN,DORIREKIKO", "k", "b", true)
                    + "0 as DORIREKIOYA,0 as LINKSLIP,k.DOFUKUSUU,\r\n"
                    + "null as PRICE,null as DTIME,null as STIME,null as TAX,null as APRICE,null as ADTIME,null as ATIME,null as VMTIME,null as ATAX,null as RATE,null as CRAET,b.HPRICE,k.HID\r\n"
                    + "," + AppStartup.LedgerDb.NullFuncMultiField("KEDA", "k", "b", false) + "\r\n"
                    + " from XHIKI k\r\n left join XHEAD hk on k.CODE=hk.CODE \r\n"
                    + " full outer join XHACT b on k.PORDER=b.PORDER and k.PEDA=b.PEDA and k.CODE=b.CODE and k.WCODE=b.WCODE and k.HID=b.HID\r\n left join XHEAD hb on b.CODE=hb.CODE \r\n left join XITEM i on " + Database.NullFuncDefStrField("k.CODE", "b.CODE") + "=i.CODE and " + Database.NullFuncDefStrField("k.BUMO", "b.BUMO") + "=i.BUMO";
            }
        }
    }
}
