/*
 * Declares the field layout of a transaction table that is stored under the name "XHSFC" and keyed
 * by POrder. The constructor sets the table's name, caption, type and kind. setFieldAll first lets
 * TransactionTable set up its own fields, then gives each FieldDef of this class its caption,
 * type, length, null rules, input kind and IME mode. Init then builds a unique primary index over
 * POrder and calls setIndexList. Both methods work on the same FieldDef instances that are created
 * by the field initializers, so POrder must be configured and indexed as one object.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace AlneNix
{
    /// <summary>
    /// Each public FieldDef below is one column, and its settings come only from setFieldAll.
    /// </summary>
    public class   ReceiptTable2 : TransactionTable
    {
        #region FieldMaster
        /// <summary>
        /// Runs base.setFieldAll first, so fields inherited from TransactionTable are set up before
        /// this class's own columns.
        /// </summary>
        public override void setFieldAll()
        {

            base.setFieldAll();

            // DState, ComState and Cmmd are short optional strings of 4 characters with IME off.
            // Each gets its own message number for the caption and for a later text argument.
            DState.SetField(MessageTranslator.TransMsg(16834), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32117), null, null);
            ComState.SetField(MessageTranslator.TransMsg(16535), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32118), null, null);
            Cmmd.SetField(MessageTranslator.TransMsg(4500), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(17139), null, null);

            // Code is copied from the ItemCode master definition and is the only column besides
            // POrder marked NullNG for both required and not-null, so a receipt row needs it
            // filled.
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // VCode takes its length from IdSource.CodeLen instead of a literal, so it follows
            // whatever code length IdSource reports.
            VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // Each volume column starts from the FloatVol definition with Decimal type and default
            // 0 rather than null. KVol uses tpPlusMinusVol, while RCVol and LastRCVol use
            // tpNoKanzanVol.
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16215), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpPlusMinusVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(17140), null, "");
            RCVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16934), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(17141), null, "");
            LastRCVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16935), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(17142), null, "");

            // Dates are kept as 9-character strings tagged tpDate, not as date types. The Last
            // column pairs with the current one.
            RNDate.SetField(MessageTranslator.TransMsg(16936), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            LastRNDate.SetField(MessageTranslator.TransMsg(16937), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // RDateTime reuses the FloatVol decimal definition but is tagged tpDateTime, so it
            // holds a date-time value as a number.
            RDateTime.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15631), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDateTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16539), null, "");
            // Vendor is sized by IdSource.BumoLen and checked as a code (tpChkCode), while
            // VendorName is sized by IdSource.CompLen.
            Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            VendorName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // POrder is copied from Teigi.Host.POrder and is required and not-null. Init uses it
            // as the only key of the unique primary index.
            POrder.SetFieldFromField(Teigi.Host.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(17143), null, "");
            Hokan.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // Bumo passes an empty string as its default where the other string columns pass null.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            BumoName.SetField(MessageTranslator.TransMsg(3066), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            NextBumo.SetField(MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13898), null, null);
            NextBumoName.SetField(MessageTranslator.TransMsg(13375), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // RHito is a free-text field of 25 characters with ImeMode.On, unlike the code fields,
            // which switch the IME off.
            RHito.SetField(MessageTranslator.TransMsg(15633), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            DDate.SetField(MessageTranslator.TransMsg(17195), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // AttachFile is an optional string of up to 64 characters.
            AttachFile.SetField(MessageTranslator.TransMsg(16858), TFieldKind.UnKind, TFieldType.String, 64, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16545), null, null);

            // Note and SysNote both derive from the Note master definition with Misettei for the
            // required and not-null settings. Each uses one message number for both caption
            // arguments.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null, "");
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null, "");

        }
        #endregion FieldMaster
        /// <summary>
        /// The order matters: base.Init runs first, then the primary index is set, and setIndexList
        /// is called only after PrimaryIndex has been assigned.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The true flag marks a unique key, so each POrder value identifies a single row.
            PrimaryIndex = new IndexDef(new FieldDef[] { POrder }, true);
            setIndexList();
        }
        #region Field
        /// <summary>
        /// The instances are created by field initializers, which in C# run before any base
        /// constructor. A virtual call from the base into setFieldAll would therefore find them
        /// non-null.
        /// </summary>
        public FieldDef DState = new FieldDef();
        public FieldDef ComState = new FieldDef();
        public FieldDef Cmmd = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef VCode = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef RCVol = new FieldDef();
        public FieldDef LastRCVol = new FieldDef();
        public FieldDef RNDate = new FieldDef();
        public FieldDef LastRNDate = new FieldDef();
        public FieldDef RDateTime = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef VendorName = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef BumoName = new FieldDef();
        public FieldDef NextBumo = new FieldDef();
        public FieldDef NextBumoName = new FieldDef();
        public FieldDef RHito = new FieldDef();
        public FieldDef DDate = new FieldDef();
        public FieldDef AttachFile = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();


        #endregion Field
        #region New Delete
        /// <summary>
        /// Passes the SqlBuilder on to TransactionTable, then sets the table's identity.
        /// </summary>
        public ReceiptTable2(SqlBuilder dbLib)
            : base(dbLib)
        {
            // This is the name the table is stored under, as opposed to the translated caption set
            // next.
            TableName = "XHSFC";                                                ////表示名
            TableCaption = MessageTranslator.TransMsg(28435);                                            ////代表表示名
            TableType = TTableType.Table;                                       ////テーブル
            // MikanTran sets the kind, and TTableType.Table sets the type, of this transaction
            // table.
            TableKind = TTableKind.MikanTran;                                   ////伝票
        }
        #endregion New Delete
    }
}
