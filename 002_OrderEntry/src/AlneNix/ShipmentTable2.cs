/*
 * Declares the field layout of a second transaction table, stored as "XTMFC" and, like the receipt
 * table, keyed only by POrder. The constructor fixes the table's name, caption, type and kind.
 * setFieldAll calls the TransactionTable version, then configures each FieldDef declared here.
 * Init then puts a unique primary index on POrder before calling setIndexList. Compared with the
 * receipt layout, this one adds RefState, Name, Cust, Nouba, AHito and TranFile. It also turns
 * Code and Bumo into plain optional strings instead of copies of master definitions.
 */
using System;
using System.Data;
using System.Windows.Forms;
namespace AlneNix
{
    /// <summary>
    /// Column objects are public fields. Their settings are filled in only when setFieldAll runs.
    /// </summary>
    public class ShipmentTable2 : TransactionTable
    {
        #region FieldMaster

        /// <summary>
        /// base.setFieldAll must come first so the inherited columns exist before this class
        /// configures its own.
        /// </summary>
        public override void setFieldAll()
        {

            base.setFieldAll();

            DState.SetField(MessageTranslator.TransMsg(16834), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32119), null, null);
            ComState.SetField(MessageTranslator.TransMsg(16535), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(41017), null, null);
            // RefState is an extra 4-character optional status-like string that the receipt layout
            // does not have.
            RefState.SetField(MessageTranslator.TransMsg(16452), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16537), null, null);
            Cmmd.SetField(MessageTranslator.TransMsg(4500), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16538), null, null);

            // Here Code is a plain string of IdSource.CodeLen tagged tpChkCodeKeyField and marked
            // NullOK. In the receipt table it is copied from ItemCode and must be filled.
            Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // Name is sized by IdSource.NameLen, not CompLen, unlike the other name columns.
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // KVol, RCVol and LastRCVol are Decimal columns built from FloatVol with default 0.
            // RCVol and LastRCVol share message number 1034 for their later text argument.
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16215), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpPlusMinusVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3228), null, "");
            RCVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16934), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1034), null, "");
            LastRCVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16935), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1034), null, "");

            // Both date columns are 9-character strings tagged tpDate.
            RNDate.SetField(MessageTranslator.TransMsg(16936), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            LastRNDate.SetField(MessageTranslator.TransMsg(16937), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // RDateTime keeps a date-time in a decimal column derived from FloatVol, tagged
            // tpDateTime.
            RDateTime.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15631), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDateTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16539), null, "");
            // Cust is a checked code sized by BumoLen. CustName turns the IME on, while VendorName
            // leaves it off.
            Cust.SetField(MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16548), null, null);
            CustName.SetField(MessageTranslator.TransMsg(3345), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(16549), null, null);
            // POrder is the only column here marked NullNG, and Init makes it the unique primary
            // key.
            POrder.SetFieldFromField(Teigi.Host.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541), null, "");
            // Bumo is defined directly as a checked code string of BumoLen, not copied from the
            // Bumo master definition as in the receipt table.
            Bumo.SetField(MessageTranslator.TransMsg(15889), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            BumoName.SetField(MessageTranslator.TransMsg(15890), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            RHito.SetField(MessageTranslator.TransMsg(15633), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // Nouba uses caption message number 3238, the same number as the receipt table's Hokan
            // column, and is likewise a checked code sized by BumoLen.
            Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            NoubaName.SetField(MessageTranslator.TransMsg(3239), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            Vendor.SetField(MessageTranslator.TransMsg(15891), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            VendorName.SetField(MessageTranslator.TransMsg(15892), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // RHito and AHito are both 25-character free-text fields with the IME switched on.
            AHito.SetField(MessageTranslator.TransMsg(15634), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            DDate.SetField(MessageTranslator.TransMsg(17195), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // TranFile holds up to 64 characters and plays the slot that AttachFile has in the
            // receipt layout.
            TranFile.SetField(MessageTranslator.TransMsg(41015), TFieldKind.UnKind, TFieldType.String, 64, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(41016), null, null);

            // Note and SysNote copy the Note master definition and leave the required and not-null
            // settings as Misettei.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null, "");
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null, "");

        }
        #endregion
        /// <summary>
        /// Same sequence as the receipt table: base.Init, then PrimaryIndex, then setIndexList, so
        /// the index list is built after the key is set.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The unique index contains only POrder, so two rows with the same POrder count as one
            // key.
            PrimaryIndex = new IndexDef(new FieldDef[] { POrder }, true);
            setIndexList();
        }
        #region Field

        /// <summary>
        /// Field initializers create every instance before any constructor body runs, so
        /// setFieldAll and Init can use them without null checks.
        /// </summary>
        public FieldDef DState = new FieldDef();
        public FieldDef ComState = new FieldDef();
        public FieldDef RefState = new FieldDef();
        public FieldDef Cmmd = new FieldDef();

        public FieldDef Code = new FieldDef();
        public FieldDef Name = new FieldDef();

        public FieldDef KVol = new FieldDef();
        public FieldDef RCVol = new FieldDef();
        public FieldDef LastRCVol = new FieldDef();
        public FieldDef RNDate = new FieldDef();
        public FieldDef LastRNDate = new FieldDef();
        public FieldDef RDateTime = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef CustName = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef BumoName = new FieldDef();
        public FieldDef RHito = new FieldDef();
        public FieldDef Nouba = new FieldDef();
        public FieldDef NoubaName = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef VendorName = new FieldDef();
        public FieldDef AHito = new FieldDef();
        public FieldDef DDate = new FieldDef();
        public FieldDef TranFile = new FieldDef();

        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();


        #endregion
        #region New Delete

        /// <summary>
        /// Hands dbLib to TransactionTable, then names and classifies the table.
        /// </summary>
        public ShipmentTable2(SqlBuilder dbLib)
            : base(dbLib)
        {

            // The table name is a literal, while the caption comes from message number 28437
            // through MessageTranslator.
            TableName = "XTMFC";                                                ////表示名
            TableCaption = MessageTranslator.TransMsg(28437);                                            ////代表表示名
            TableType = TTableType.Table;                                    ////テーブル
            TableKind = TTableKind.MikanTran;                                    ////伝票
        }



        #endregion
    }
}
