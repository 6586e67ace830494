/*
 * Defines the XDLVM transaction table on the TransactionTable base. The constructor sets its name,
 * caption and kinds, setFieldAll declares the order columns after the base class's columns, and
 * Init builds the indexes from them. A column is declared in one of two ways. SetField gives an
 * explicit type and length. SetFieldFromField names a source definition in Teigi.FieldMaster or
 * Teigi.Denp and passes Unknown and 0 for type and length, except the volume columns, which pass
 * Decimal. A row is keyed by order number, IraiEda, ProcDate, ProcNum and JEda, and a second
 * non-unique index leads with EntryUser.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Data.SqlClient;

namespace AlneNix
{
    /// <summary>
    /// XDLVMテーブルアクセスクラス
    /// </summary>
    public class OrderTable:TransactionTable
    {
        public FieldDef SOrder = new FieldDef();
        public FieldDef IraiEda = new FieldDef();
        public FieldDef ProcDate = new FieldDef();
        public FieldDef ProcNum = new FieldDef();
        public FieldDef OyaCode = new FieldDef();
        public FieldDef JEda = new FieldDef();
        public FieldDef NextEda = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef dAPDate = new FieldDef();
        public FieldDef dANDate = new FieldDef();
        public FieldDef dCDate = new FieldDef();
        public FieldDef AKVol = new FieldDef();
        public FieldDef AHVol = new FieldDef();
        public FieldDef dPDate = new FieldDef();
        public FieldDef dNDate = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef HVol = new FieldDef();
        public FieldDef Siyou = new FieldDef();
        public FieldDef SiyouW = new FieldDef();
        public FieldDef SiyouF = new FieldDef();
        public FieldDef SEda = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef EntryUser = new FieldDef();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OrderTable(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XDLVM";
            TableCaption = MessageTranslator.TransMsg(43273);
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }

        public override void setFieldAll()
        {
            base.setFieldAll();
            // Order number, the first part of the primary key. Its length comes from
            // IdSource.OrderLen, so changing that constant resizes this column too.
            SOrder.SetField(MessageTranslator.TransMsg(42587), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082), null, null);
            // Key column defined from Teigi.FieldMaster.PEda, like SEda below; it shares message
            // 1082 in the trailing argument with SOrder and SEda.
            IraiEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(42588), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1082), null, "");
            // The processing dates here are strings of length 9 marked tpDate; ProcDate is
            // required and not null, and it appears in both indexes.
            ProcDate.SetField(MessageTranslator.TransMsg(42589), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
            // Defaults to 1, and follows ProcDate in both indexes.
            ProcNum.SetField(MessageTranslator.TransMsg(24492), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 1,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
            OyaCode.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(43402), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null);
            // Defaults to 0 and is the last primary key column, so rows that match on the first
            // four key columns differ only by JEda.
            JEda.SetField(MessageTranslator.TransMsg(43406), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
            // Marked tpKeyField like the key columns but included in neither index; defaults to 0.
            NextEda.SetField(MessageTranslator.TransMsg(43414), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "");
            // OyaCode and Code are both defined from Teigi.FieldMaster.HeadCode, with different
            // captions and no key role.
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null);
            // Defined from Teigi.Denp.Bumo; unlike the other columns derived from a definition, it
            // passes true in the boolean before the default value.
            Bumo.SetFieldFromField(Teigi.Denp.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null);
            // Vendor is sized by IdSource.BumoLen, which is the department length and not a
            // vendor-specific constant. It is checked as a code (tpChkCode) and may be null.
            Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null,
                TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "");
            // The three dA dates and the two d dates below are NullNG for TRequired but NullOK for
            // TNotNull, unlike ProcDate, which is NullNG for both.
            dAPDate.SetField(MessageTranslator.TransMsg(42590), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
            dANDate.SetField(MessageTranslator.TransMsg(42591), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
            dCDate.SetField(MessageTranslator.TransMsg(42592), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
            // AKVol and KVol pass UnKind and false. AHVol and HVol pass TFieldKind.FloatVol, true
            // and message 39836 in the trailing arguments. AKVol is the only one marked
            // tpNoKanzanVol instead of tpVol. All four default to 0 and allow null.
            AKVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(42593), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "",
                "", null, "");
            AHVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(42594), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, true, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "",
                MessageTranslator.TransMsg(39836), null, "");
            dPDate.SetField(MessageTranslator.TransMsg(42595), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
            dNDate.SetField(MessageTranslator.TransMsg(42596), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "");
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(1176), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "",
                "", null, "");
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(42597), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, true, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "",
                MessageTranslator.TransMsg(39836), null, "");
            // The three Siyou columns derive from Teigi.FieldMaster.FloatSiyou and are marked
            // tpSiyou. Siyou and SiyouW default to 1 and SiyouF to 0, and each carries its own
            // trailing message.
            Siyou.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(1809), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyou, 0, null, ImeMode.NoControl, "", null, null,
                MessageTranslator.TransMsg(31945));
            // The only column here with a non-empty string after the null flags: its own Name
            // followed by "<>0", a condition that the column is not zero.
            SiyouW.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(3177), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
                TRequired.NullOK, TNotNull.NullOK, SiyouW.Name + "<>0" , "", TFieldTp.tpSiyou, 0, null, ImeMode.NoControl, "", "", "",
                MessageTranslator.TransMsg(31946));
            SiyouF.SetFieldFromField(Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(21737), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyou, 0, null, ImeMode.NoControl, "", null, null,
                MessageTranslator.TransMsg(31947));
            // Defaults to -1, the only negative default in this table; marked tpKeyField but part
            // of neither index.
            SEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(43408), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, -1,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1082), null, "");
            // POrder comes from Teigi.Denp.POrder and may be null, while PEda is a plain Int that
            // defaults to 0 and must be set.
            POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null);
            PEda.SetField(MessageTranslator.TransMsg(12881), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "");
            // The only column of kind Str here, a string of length 40, and the only one passing 10
            // after the tpNon argument; it leads Index1.
            EntryUser.SetField(MessageTranslator.TransMsg(43183), TFieldKind.Str, TFieldType.String, 40, 0, true, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 10, null, ImeMode.NoControl, "", null, null,
                "");
        }

        public override void Init()
        {
            base.Init();
            // Unique over SOrder, IraiEda, ProcDate, ProcNum and JEda; NextEda and SEda are marked
            // tpKeyField yet are not in this key.
            PrimaryIndex = new IndexDef(new FieldDef[]{ SOrder , IraiEda , ProcDate , ProcNum , JEda  }, true);
            // Non-unique, so many rows may share the same EntryUser, ProcDate and ProcNum.
            Index1 = new IndexDef(new FieldDef[] { EntryUser, ProcDate, ProcNum }, false);
            // Runs after both index properties are assigned.
            setIndexList();
        }
    }
}
