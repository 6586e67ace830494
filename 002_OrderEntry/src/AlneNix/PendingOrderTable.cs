/*
 * Defines the columns and indexes of the table named XKENS, whose TableKind is MikanTran rather
 * than Transaction. Each column is a public FieldDef object, and setFieldAll configures them after
 * the base fields. Init then builds a single-field primary key on SlNo plus two secondary indexes
 * from the same objects. Several fields are marked tpKeyField, yet only SlNo is in the primary
 * key; POrder, PEda, KBan and Bun form Index1 instead.
 */
using System.Windows.Forms;

namespace AlneNix {
    public class PendingOrderTable : TransactionTable {
        //********************************************************************
        /// <summary>フィールド宣言</summary>
        //********************************************************************
        public override void setFieldAll() {
            base.setFieldAll();

            // SlNo alone is the primary key. Its width follows IdSource.OrderLen, and both its
            // TRequired and TNotNull are NullNG.
            SlNo.SetField(MessageTranslator.TransMsg(23706), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // Yurai is a 12-character tpKeyField string that appears in no index defined in Init.
            Yurai.SetField(MessageTranslator.TransMsg(23904), TFieldKind.UnKind, TFieldType.String, 12, tp: TFieldTp.tpKeyField);
            // Code takes FieldMaster.ItemCode, unlike the delivery table's HeadCode, and is the
            // only field of Index2.
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // Name, BumoName and VendorName share description 23831 and are plain strings sized by
            // IdSource.NameLen or IdSource.CompLen.
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, description: MessageTranslator.TransMsg(23831));
            // Jitu0 is a Decimal built from FieldMaster.FloatVol with tp set to tpZaiTai.
            Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(12990), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaiTai, 0, null, ImeMode.Off, "", "", "", "", null, "");
            LotName.SetField(MessageTranslator.TransMsg(3261), TFieldKind.UnKind, TFieldType.String, 25, description: MessageTranslator.TransMsg(1052));
            KSumi.SetField(MessageTranslator.TransMsg(16074), TFieldKind.UnKind, TFieldType.String, 8, description: MessageTranslator.TransMsg(21994));
            // Hito, Note and SysNote turn the IME on, whereas the key and numeric fields use Off
            // or NoControl.
            Hito.SetField(MessageTranslator.TransMsg(3194), TFieldKind.UnKind, TFieldType.String, 25, imeMode: ImeMode.On);
            // KDate is a length-9 tpDate string, while KTime is a 5-character string with no tp
            // given.
            KDate.SetField(MessageTranslator.TransMsg(3332), TFieldKind.UnKind, TFieldType.String, 9, tp: TFieldTp.tpDate);
            KTime.SetField(MessageTranslator.TransMsg(21528), TFieldKind.UnKind, TFieldType.String, 5);

            // POrder comes from Teigi.SAct.POrder. Together with PEda, KBan and Bun it is NullNG
            // and tpKeyField, and these four make up Index1 in that order.
            POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // KBan's check is its own Name followed by ">=0", so a field named X gets "X>=0". The
            // 0 passed before TRequired meets that check.
            KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, KBan.Name + ">=0", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, "");
            Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, "");
            VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen);

            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            BumoName.SetField(MessageTranslator.TransMsg(3225), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, description: MessageTranslator.TransMsg(23831));
            // Vendor is a tpChkCode string sized by IdSource.BumoLen, while VCode above uses
            // IdSource.CodeLen.
            Vendor.SetField(MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, tp: TFieldTp.tpChkCode);
            VendorName.SetField(MessageTranslator.TransMsg(13969), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, description: MessageTranslator.TransMsg(23831));

            // AKubu and AKubu2 take their definitions from Teigi.SAct and are NullOK.
            AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");

            // Note and SysNote here are plain 1000-character strings set with SetField, unlike the
            // delivery table's versions built from FieldMaster.Note.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, imeMode: ImeMode.On);
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, imeMode: ImeMode.On);

        }

        public FieldDef SlNo = new FieldDef();
        public FieldDef Yurai = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Name = new FieldDef();
        public FieldDef Jitu0 = new FieldDef();
        public FieldDef LotName = new FieldDef();
        public FieldDef KSumi = new FieldDef();
        public FieldDef Hito = new FieldDef();
        public FieldDef KDate = new FieldDef();
        public FieldDef KTime = new FieldDef();

        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef VCode = new FieldDef();

        public FieldDef Bumo = new FieldDef();
        public FieldDef BumoName = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef VendorName = new FieldDef();
        public FieldDef AKubu = new FieldDef();
        public FieldDef AKubu2 = new FieldDef();

        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        //********************************************************************
        /// <summary>フィールドのインデックスの定義</summary>
        //********************************************************************
        public override void Init() {
            base.Init();
            // SlNo alone, with the flag true, is the primary key. Index1 orders by POrder, PEda,
            // KBan and Bun, and Index2 covers Code; both pass false.
            PrimaryIndex = new IndexDef(new FieldDef[] { SlNo }, true);
            Index1 = new IndexDef(new FieldDef[] { POrder, PEda, KBan, Bun }, false);
            Index2 = new IndexDef(new FieldDef[] { Code }, false);
            // setIndexList runs after all three index assignments, so any added index belongs
            // above this line.
            setIndexList();
        }

        /// <summary>
        /// The constructor names the table XKENS with a translated caption and sets
        /// TTableKind.MikanTran, passing the SqlBuilder to the base.
        /// </summary>
        public PendingOrderTable(SqlBuilder dbLib) : base(dbLib) {
            TableName = "XKENS";
            TableCaption = MessageTranslator.TransMsg(783);
            TableType = TTableType.Table;
            TableKind = TTableKind.MikanTran;
        }

    }
}
