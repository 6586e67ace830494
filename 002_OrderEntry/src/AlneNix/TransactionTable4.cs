/*
 * Describes the main transaction table. The constructor names it XSACT, setFieldAll lays out each
 * column, and Init builds the indexes over those columns. Most columns copy their definition from
 * a master field in Teigi. They then add a caption, nullability flags, a field-type tag and
 * sometimes a condition text or a choice list. setFieldAll calls the base first, so the base's
 * columns are set up before these. Init wraps the same FieldDef objects in IndexDef instances, so
 * the index members are the columns configured here. TransactionLogTable derives from this class
 * and overrides the name and the indexes again.
 */
namespace AlneNix
{
    using System.Windows.Forms;

    public class TransactionTable4 : TransactionTable
    {
        /// <summary>
        /// Calls the base first and then configures each column. TransactionLogTable sets its own
        /// columns before calling this, so for a log table LID, MKubu and OrgDate are already set
        /// when this runs.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
            // POrder, PEda and KBan take their definitions from Slip master fields and, together
            // with Bun, form the primary index in Init. PEda and KBan are tagged tpKeyField, while
            // POrder stays tpNon.
            this.POrder.SetFieldFromField(Teigi.Slip.POrder, MessageTranslator.TransMsg(0xc9a), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(0x410), null, "");
            this.PEda.SetFieldFromField(Teigi.Slip.PEda, MessageTranslator.TransMsg(0x8e6), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(0x7d55), null, "");
            this.KBan.SetFieldFromField(Teigi.Slip.KBan, MessageTranslator.TransMsg(0x7c37), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(0x7d55), null, "");
            // Bun comes from FieldMaster.Bun rather than Slip. Its condition text is built from
            // the field's Name, so a name X gives "X>=0". Name is read while the argument list is
            // evaluated, before SetFieldFromField runs.
            this.Bun.SetFieldFromField(Teigi.FieldMaster.Bun, MessageTranslator.TransMsg(0xcb7), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, this.Bun.Name + ">=0", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(0x26e6), null, "");
            // Code and Vendor are the single columns of the two secondary indexes that Init
            // builds.
            this.Code.SetFieldFromField(Teigi.Slip.Code, MessageTranslator.TransMsg(0x6cb), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            this.Bumo.SetFieldFromField(Teigi.Slip.Bumo, MessageTranslator.TransMsg(0x77c), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            this.Vendor.SetFieldFromField(Teigi.Slip.Vendor, MessageTranslator.TransMsg(0x6cd), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // WMan is built from FieldMaster.Bumo, not from Slip.Bumo like the Bumo column above.
            // Of Bumo, Vendor and WMan, it is the only one that is NullOK on both flags.
            this.WMan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(0x8124), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // AKubu and AKubu2 come from Item master fields and pass 10 in the number slot after
            // the field-type tag, where every other column in this method passes 0. AKubu2 differs
            // only in being NullOK for TNotNull.
            this.AKubu.SetFieldFromField(Teigi.Item.dfAKu, MessageTranslator.TransMsg(0xc1f), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, null, null, null, "", null, "");
            this.AKubu2.SetFieldFromField(Teigi.Item.dfAKu2, MessageTranslator.TransMsg(0xc21), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, null, null, null, "", null, "");
            // Jitu and Jitu0 share FieldMaster.FloatVol with MinasiZaik, TUVol, KariUVol, Haiki
            // and FuryouVol, so these columns have one master definition and differ in caption,
            // flags and checks. Each passes 0 after the boolean flag. Jitu is the only one of them
            // with TRequired.NullNG, and Jitu0 alone is tagged tpZaiTai.
            this.Jitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0x7d56), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x7d57), null, "");
            this.Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0x7d58), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x418), null, "");
            // IDate, FDate, GDate and GDDate all use FieldMaster.Date, and FDate alone is NullNG
            // on both flags. BDate and BTime come from Slip instead, and BTime carries the
            // tpJikoku tag.
            this.IDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(0xcba), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0xd45), null, "");
            this.BDate.SetFieldFromField(Teigi.Slip.BDate, MessageTranslator.TransMsg(0xcb4), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x89d8), null, "");
            this.BTime.SetFieldFromField(Teigi.Slip.BTime, MessageTranslator.TransMsg(0xcb5), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJikoku, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x89d9), null, "");
            this.FDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(0x2236), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x7d59), null, "");
            // FTime takes FieldMaster.StrTime, while ATime uses FieldMaster.FloatTime, and ADTime
            // and VMTime both reuse SAct.ATime. The time-like columns therefore do not share one
            // master field.
            this.FTime.SetFieldFromField(Teigi.FieldMaster.StrTime, MessageTranslator.TransMsg(0x2237), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x7d5a), null, "");
            this.ADTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(0xcc6), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            this.ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(0xc60), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            this.VMTime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(0x2a6a), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x3723), null, "");
            // SetTAct pairs a condition limiting it to 0 or 1 with a matching choice list. Choice
            // 0 has empty texts and choice 1 gets translated texts. The condition is built from
            // SetTAct.Name as read before this call, so a name X gives "X in (0,1)".
            this.SetTAct.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(0x83aa), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, this.SetTAct.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new System.Collections.Generic.List<ChoiceItem> { new ChoiceItem(0, "", ""), new ChoiceItem(1, MessageTranslator.TransMsg(0x83ab), MessageTranslator.TransMsg(0x83ac)) }, ImeMode.NoControl, "", null, null, "", null, "");
            // Tax, APrice and KounyuuGaku leave both nullability settings at Misettei instead of
            // choosing NullOK or NullNG.
            this.Tax.SetFieldFromField(Teigi.FieldMaster.FloatFTax, MessageTranslator.TransMsg(0xcd6), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            this.Rate.SetFieldFromField(Teigi.Slip.Rate, MessageTranslator.TransMsg(0x49e), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x3b6), null, "");
            this.CRate.SetFieldFromField(Teigi.Slip.CRate, MessageTranslator.TransMsg(0x16d3), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // LotName is the only column here that passes TFieldKind.StrCode and an explicit
            // length of 25. The other master-based columns pass UnKind and 0.
            this.LotName.SetFieldFromField(Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(0xcbd), TFieldKind.StrCode, TFieldType.Unknown, 25, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x41c), null, "");
            this.Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(0xc89), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // Note and SysNote both reuse FieldMaster.Note and differ only in their caption
            // message.
            this.SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(0xafed), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // Keiri is one of three columns, with WCode and WAtrn, that pass true for the boolean
            // flag. Its condition accepts 0, 1, 2 and 9, and its choice list has entries for 0, 1
            // and 2, each with an empty second text.
            this.Keiri.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(0x3e32), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, this.Keiri.Name + " in(0,1,2,9)", "", TFieldTp.tpNon, 0, new System.Collections.Generic.List<ChoiceItem> { new ChoiceItem(0, MessageTranslator.TransMsg(0x45d8), ""), new ChoiceItem(1, MessageTranslator.TransMsg(0x7d5b), ""), new ChoiceItem(2, MessageTranslator.TransMsg(0x7d5c), "") }, ImeMode.NoControl, "", null, null, "", null, "");
            this.APrice.SetFieldFromField(Teigi.FieldMaster.FloatFTank, MessageTranslator.TransMsg(0xcc7), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            this.KounyuuGaku.SetFieldFromField(Teigi.FieldMaster.FloatFGaku, MessageTranslator.TransMsg(0xcc8), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // WCode passes a length of IdSource.WCodeLen and "NONE" after the boolean flag, where
            // other columns pass null, an empty string or 0. It is NullOK for TRequired but NullNG
            // for TNotNull.
            this.WCode.SetFieldFromField(Teigi.Work.WCode, MessageTranslator.TransMsg(0xbf9), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            this.Rev.SetFieldFromField(Teigi.Slip.Rev, MessageTranslator.TransMsg(0x3b46), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            this.VCode.SetFieldFromField(Teigi.Slip.VCode, MessageTranslator.TransMsg(0x2238), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // Hokan reuses FieldMaster.Bumo like WMan but is tagged tpChkCode, the same tag as
            // Vendor.
            this.Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(0xcc9), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // MinasiZaik, TUVol and KariUVol are NullNG for TNotNull and pass 0 after the boolean
            // flag. KariUVol also gets a ">=0" condition built from its Name the same way as
            // Bun's.
            this.MinasiZaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0x4ff9), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x4ffb), null, "");
            // HVol comes from Slip.HVol rather than the shared FloatVol definition used by the
            // neighbouring columns.
            this.HVol.SetFieldFromField(Teigi.Slip.HVol, MessageTranslator.TransMsg(0x3b49), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0xaefa), null, "");
            this.TUVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0x88cf), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x41a), null, "");
            this.KariUVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0x88d0), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, this.KariUVol.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x7d5d), null, "");
            // Haiki and FuryouVol differ only in caption and pass the same trailing message id.
            this.Haiki.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0xccc), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x424), null, "");
            this.FuryouVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(0x7d5e), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x424), null, "");
            // DoSeiban, DoRirekiOya and DoRirekiKo come from Slip and pass null in the trailing
            // slots, where most other columns pass a translated message or an empty string.
            this.DoSeiban.SetFieldFromField(Teigi.Slip.DoSeiban, MessageTranslator.TransMsg(0x3d4f), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            this.DoRirekiOya.SetFieldFromField(Teigi.Slip.DoRirekiOya, MessageTranslator.TransMsg(0xc2e), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            this.DoRirekiKo.SetFieldFromField(Teigi.Slip.DoRirekiKo, MessageTranslator.TransMsg(0xc2f), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            this.GDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(0x5aee), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            this.WAtrn.SetFieldFromField(Teigi.Slip.WAtrn, MessageTranslator.TransMsg(0x88d1), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(0xb16b), null, "");
            // PayOrder is the only column defined directly with SetField instead of from a master
            // field, so its type is fixed as a string of IdSource.OrderLen characters with the
            // IME turned off.
            this.PayOrder.SetField(MessageTranslator.TransMsg(0xad87), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // Himoku comes from Item.Himoku, one of three Item master fields used here along with
            // dfAKu and dfAKu2.
            this.Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(0x8c8), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x4042), null, "");
            this.GDDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(0xb16c), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0xb16d), null, "");
        }

        /// <summary>
        /// Calls base.Init first and then assigns the indexes, so these settings replace whatever
        /// the base put in PrimaryIndex, Index1 and Index2. TransactionLogTable discards them again
        /// in its own override.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Builds the primary index over the four key columns in this order and passes true.
            // Index1 and Index2 below pass false in the same position.
            this.PrimaryIndex = new IndexDef(new FieldDef[] { this.POrder, this.PEda, this.KBan, this.Bun }, true);
            this.Index1 = new IndexDef(new FieldDef[] { this.Code }, false);
            this.Index2 = new IndexDef(new FieldDef[] { this.Vendor }, false);
            // setIndexList runs after all three assignments, so its list is built from the indexes
            // just set.
            this.setIndexList();
        }

        /// <summary>
        /// These FieldDef objects are created by field initializers, which in C# run before any
        /// constructor body. The references are therefore non-null before the base constructor's
        /// body executes.
        /// </summary>
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef WMan = new FieldDef();
        public FieldDef AKubu = new FieldDef();
        public FieldDef AKubu2 = new FieldDef();
        public FieldDef Jitu = new FieldDef();
        public FieldDef Jitu0 = new FieldDef();
        public FieldDef IDate = new FieldDef();
        public FieldDef BDate = new FieldDef();
        public FieldDef BTime = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef FTime = new FieldDef();
        public FieldDef ADTime = new FieldDef();
        public FieldDef ATime = new FieldDef();
        public FieldDef VMTime = new FieldDef();
        public FieldDef SetTAct = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef Rate = new FieldDef();
        public FieldDef CRate = new FieldDef();
        public FieldDef LotName = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        public FieldDef Keiri = new FieldDef();
        public FieldDef APrice = new FieldDef();
        public FieldDef KounyuuGaku = new FieldDef();
        public FieldDef WCode = new FieldDef();
        public FieldDef Rev = new FieldDef();
        public FieldDef VCode = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef MinasiZaik = new FieldDef();
        public FieldDef HVol = new FieldDef();
        public FieldDef TUVol = new FieldDef();
        public FieldDef KariUVol = new FieldDef();
        public FieldDef Haiki = new FieldDef();
        public FieldDef FuryouVol = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef DoRirekiOya = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef WAtrn = new FieldDef();
        public FieldDef GDate = new FieldDef();
        public FieldDef PayOrder = new FieldDef();
        public FieldDef Himoku = new FieldDef();
        public FieldDef GDDate = new FieldDef();

        /// <summary>
        /// Sets the table identity after base(dbLib) returns. Derived constructors overwrite
        /// TableName, TableCaption, TableType and TableKind again, so for a TransactionLogTable the
        /// final name is XLSAC.
        /// </summary>
        public TransactionTable4(SqlBuilder dbLib)
            : base(dbLib)
        {
            this.TableName = "XSACT";
            this.TableCaption = MessageTranslator.TransMsg(0x2ef);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.Transaction;
        }
    }
}
