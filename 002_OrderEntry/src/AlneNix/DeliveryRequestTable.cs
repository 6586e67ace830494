/*
 * Defines the columns and indexes of the table named XDELV, a transaction table built on a
 * SqlBuilder. Each column is a public FieldDef object created along with the table. setFieldAll
 * fills in each column's caption, type, size, choice list and check expression, and Init then
 * builds a two-field primary key and one secondary index from those same objects. Visible text
 * comes from MessageTranslator message numbers rather than literals, both in setFieldAll and in
 * the constructor's caption.
 */
using System.Windows.Forms;

namespace AlneNix {
    public class DeliveryRequestTable : TransactionTable {
        //********************************************************************
        /// <summary>フィールド宣言</summary>
        //********************************************************************
        public override void setFieldAll() {
            // base.setFieldAll runs before any field of this table is configured, so the
            // base-class definitions are already in place when the ones below follow.
            base.setFieldAll();

            // RStatus is an Int column whose choice list holds exactly five codes, 0 through 4,
            // each paired with two translated texts. The 0 passed just before TRequired matches
            // the first choice. Both TRequired and TNotNull are NullNG here.
            RStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG,
                            TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                            new System.Collections.Generic.List<ChoiceItem> {
                                new ChoiceItem(0, MessageTranslator.TransMsg(42578), MessageTranslator.TransMsg(42579)),
                                new ChoiceItem(1, MessageTranslator.TransMsg(42580), MessageTranslator.TransMsg(42581)),
                                new ChoiceItem(2, MessageTranslator.TransMsg(18949), MessageTranslator.TransMsg(42582)),
                                new ChoiceItem(3, MessageTranslator.TransMsg(43180), MessageTranslator.TransMsg(42584)),
                                new ChoiceItem(4, MessageTranslator.TransMsg(30189), MessageTranslator.TransMsg(42586))
                            }, ImeMode.Off);

            // SOrder and IraiEda are both tpKeyField and together form the primary key in Init.
            // SOrder's width comes from IdSource.OrderLen, so it follows that shared length rather
            // than a literal.
            SOrder.SetField(MessageTranslator.TransMsg(42587), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082), null, null);
            // IraiEda starts from the FieldMaster.PEda definition. Like most SetFieldFromField
            // calls here, it passes TFieldType.Unknown and zero sizes, so this call does not set
            // its type or length.
            IraiEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(42588), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1082), null, "");

            // Code is built from FieldMaster.HeadCode and is the second key of Index1. Bumo comes
            // from Teigi.Denp.Bumo rather than a FieldMaster entry.
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            Bumo.SetFieldFromField(Teigi.Denp.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // KVol, AKVol and BAKVol all start from FieldMaster.FloatVol as Decimal, but KVol uses
            // tpVol while the other two use tpNoKanzanVol. Each heads a group of three tpDate
            // string fields of length 9: CDate/CHDate/CNDate, ADate/HDate/NDate and
            // BAADate/BAHDate/BANDate.
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(43161), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");

            // CDate is also the last key of Index1, so changing its type or length changes what
            // that index orders by.
            CDate.SetField(MessageTranslator.TransMsg(43160), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            CHDate.SetField(MessageTranslator.TransMsg(43181), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            CNDate.SetField(MessageTranslator.TransMsg(43182), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            // Cust and Nouba are both tpChkCode and NullOK. Cust takes the FieldMaster.Cust
            // definition, while Nouba is a plain string sized by IdSource.BumoLen.
            Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, tp: TFieldTp.tpChkCode, description: MessageTranslator.TransMsg(1103));
            // Opt is the only field here declared with TFieldKind.StrCode, with an explicit String
            // length of 12.
            Opt.SetFieldFromField(Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(3384), TFieldKind.StrCode, TFieldType.String, 12, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            // The check text is built from Ema.Name, and that name is read before SetField runs,
            // so the text uses the name the field already holds; a field named X gives "X in
            // (0,1,2)". The 0 passed just before TRequired lies inside that set.
            Ema.SetField(MessageTranslator.TransMsg(42103), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0,
                        TRequired.NullOK, TNotNull.NullOK, Ema.Name + " in (0,1,2)");
            // Ema2 allows only 0 and 1 and passes 1 in the slot where Ema passes 0. BunkatuH and
            // Judge below each allow 0 to 3, passing 1 and 0 respectively.
            Ema2.SetField(MessageTranslator.TransMsg(42104), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 1,
                        TRequired.NullOK, TNotNull.NullOK, Ema2.Name + " in (0,1)");
            BunkatuH.SetField(MessageTranslator.TransMsg(42105), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 1,
                        TRequired.NullOK, TNotNull.NullOK, BunkatuH.Name + " in (0,1,2,3)");
            Judge.SetField(MessageTranslator.TransMsg(43162), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0,
                        TRequired.NullOK, TNotNull.NullOK, Judge.Name + " in (0,1,2,3)");

            AKVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15538), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            ADate.SetField(MessageTranslator.TransMsg(43165), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            HDate.SetField(MessageTranslator.TransMsg(43164), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            NDate.SetField(MessageTranslator.TransMsg(43163), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);

            // BAKVol repeats AKVol's setup with only its caption changed, and its three date
            // fields follow the same length-9 tpDate pattern as ADate, HDate and NDate.
            BAKVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(43166), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            BAADate.SetField(MessageTranslator.TransMsg(43169), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            BAHDate.SetField(MessageTranslator.TransMsg(43168), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            BANDate.SetField(MessageTranslator.TransMsg(43167), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);

            // fromR is the only field built from Teigi.TempFieldDefs rather than FieldMaster.
            // IDate takes FieldMaster.Date instead of the length-9 tpDate strings used above.
            fromR.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(43413), null, "");
            IDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3258), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3397), null, "");
            // EntryUser is the only field here declared with TFieldKind.Str. It is a 40-character
            // string marked NullNG, and it is the first key of Index1.
            EntryUser.SetField(MessageTranslator.TransMsg(43183), TFieldKind.Str, TFieldType.String, 40, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, "", null, null, "", null, null);
            // Note and SysNote both come from FieldMaster.Note with TRequired and TNotNull set to
            // Misettei, and they differ only in caption and description.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null, "");
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null, "");

        }

        public FieldDef RStatus = new FieldDef();
        public FieldDef SOrder = new FieldDef();
        public FieldDef IraiEda = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef CDate = new FieldDef();
        public FieldDef CHDate = new FieldDef();
        public FieldDef CNDate = new FieldDef();

        public FieldDef Cust = new FieldDef();
        public FieldDef Nouba = new FieldDef();
        public FieldDef Opt = new FieldDef();

        public FieldDef Ema = new FieldDef();
        public FieldDef Ema2 = new FieldDef();
        public FieldDef BunkatuH = new FieldDef();
        public FieldDef Judge = new FieldDef();

        public FieldDef AKVol = new FieldDef();
        public FieldDef ADate = new FieldDef();
        public FieldDef HDate = new FieldDef();
        public FieldDef NDate = new FieldDef();

        public FieldDef BAKVol = new FieldDef();
        public FieldDef BAADate = new FieldDef();
        public FieldDef BAHDate = new FieldDef();
        public FieldDef BANDate = new FieldDef();

        public FieldDef fromR = new FieldDef();
        public FieldDef IDate = new FieldDef();
        public FieldDef EntryUser = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        //********************************************************************
        /// <summary>フィールドのインデックスの定義</summary>
        //********************************************************************
        public override void Init() {
            base.Init();
            // The primary key pairs SOrder and IraiEda and passes the flag true. Index1 passes
            // false and orders by EntryUser, then Code, then CDate.
            PrimaryIndex = new IndexDef(new FieldDef[] { SOrder, IraiEda }, true);
            Index1 = new IndexDef(new FieldDef[] { EntryUser, Code, CDate }, false);
            // setIndexList runs after both index assignments above, so any new index should be
            // assigned before this call.
            setIndexList();
        }

        /// <summary>
        /// The constructor sets only the table's identity: the name XDELV, a translated caption,
        /// TTableType.Table and TTableKind.Transaction. The SqlBuilder goes straight to the base
        /// constructor.
        /// </summary>
        public DeliveryRequestTable(SqlBuilder dbLib) : base(dbLib) {
            TableName = "XDELV";
            TableCaption = MessageTranslator.TransMsg(43272);
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }

    }
}
