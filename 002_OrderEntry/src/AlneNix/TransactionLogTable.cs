/*
 * Extends the transaction table with three log columns and swaps its indexes for a single primary
 * index on OrgDate and LID. Each constructor runs after its base's, so the name XLSAC and the
 * TransactionLog kind replace what TransactionTable4 set.
 */
namespace AlneNix
{
    using System.Windows.Forms;

    public class TransactionLogTable : TransactionTable4
    {
        public override void setFieldAll()
        {
            this.LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(0x556b), null, null);
            this.MKubu.SetField(MessageTranslator.TransMsg(0x819f), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(0x81a0), null, null);
            this.OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(0x8eb4), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(0x81a2), null, "");
            // The log columns are configured before base.setFieldAll runs, which is the opposite
            // order to TransactionTable4.
            base.setFieldAll();
        }

        public override void Init()
        {
            base.Init();
            // base.Init has just built the POrder/PEda/KBan/Bun primary index and the Code and
            // Vendor indexes. These lines discard them before the new key is set.
            this.Indexs.Clear();
            this.Index1 = null;
            this.Index2 = null;
            this.PrimaryIndex = new IndexDef(new FieldDef[] { this.OrgDate, this.LID }, true);
            this.setIndexList();
        }

        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public TransactionLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            this.TableName = "XLSAC";
            this.TableCaption = MessageTranslator.TransMsg(0x7f71);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.TransactionLog;
        }
    }
}
