/*
 * Defines a log copy of the receipt table and a view over it. ReceiptLogTable keeps every column
 * ReceiptTable3 defines and adds an auto-increment LID, a two-character MKubu and an OrgDate
 * copied from the shared field master. Its Init lets the parent build its key first, then replaces
 * that key with OrgDate plus LID. ReceiptLogView inherits these definitions unchanged and only
 * renames the object and supplies the SELECT text.
 */
namespace AlneNix {
    ///<summary>入出金残ログ</summary>
    public class ReceiptLogTable : ReceiptTable3 {
        public ReceiptLogTable(SqlBuilder dbLib) : base(dbLib) {
            TableName = "XLNYK";
            TableCaption = MessageTranslator.TransMsg(46139);
            TableType = TTableType.Table;
            TableKind = TTableKind.TransactionLog;
        }
        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();
        public override void setFieldAll() {
            LID.SetField(   "LID",   TFieldKind.UnKind, TFieldType.AutoIncLong,       0,  0, false, null,  TRequired.NullOK, TNotNull.NullNG,                 "", "", TFieldTp.tpId, 000, null, System.Windows.Forms.ImeMode.Off,       "", "", "", MessageTranslator.TransMsg(21867), null, null);
            MKubu.SetField(MessageTranslator.TransMsg(33183),  TFieldKind.UnKind, TFieldType.String,                2, 0, false, null,  TRequired.NullOK, TNotNull.NullNG,                 "", "", TFieldTp.tpNon,000,  null, System.Windows.Forms.ImeMode.Off,       "", "", "",MessageTranslator.TransMsg(33184), null, null);
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 000,  null, System.Windows.Forms.ImeMode.NoControl, "", null,null, MessageTranslator.TransMsg(33186), null, "");
            // Runs after the three log columns are set, so the shared receipt columns come from
            // ReceiptTable3.
            base.setFieldAll();
        }
        public override void Init() {
            base.Init();
            // base.Init has just keyed the table on NNum and NEda and built the index list;
            // clearing here discards that so the log is keyed by OrgDate and LID instead.
            Indexs.Clear();
            Index1 = null;
            PrimaryIndex = new IndexDef(new FieldDef[]{OrgDate,LID},true);
            setIndexList();
        }
    }
    ///<summary>入出金残ログビュー</summary>
    public class ReceiptLogView : ReceiptLogTable {
        public ReceiptLogView(SqlBuilder dbLib) : base(dbLib) {
            TableName = "VNYUK";
            TableCaption = MessageTranslator.TransMsg(46140);
            TableType = TTableType.View;
            TableKind = TTableKind.TransactionView;
        }
        public override string ViewSelect {
            get {
                // The SELECT is built from the log and receipt table names held by AppStartup.
                return MakeLogViewSQL(AppStartup.LNykTbl, AppStartup.NyukTbl);
            }
        }

    }
}
