/*
 * Defines three table schemas on top of TransactionTable: XKANP and XKANM, which both hold
 * per-item, per-department quantities, and XTRCE, which holds order lines. Each constructor passes
 * the SqlBuilder to the base and then sets the table name, caption, type and kind. setFieldAll
 * calls the base first and then configures each public FieldDef, either with SetField (type and
 * size given directly) or with SetFieldFromField (copied from a Teigi definition). Init calls the
 * base, builds the indexes from those same FieldDef objects, and ends with setIndexList. The
 * FieldDef objects are created by field initializers, which C# runs before any constructor body,
 * including the base constructor's.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// Schema for XKANP. A row is identified by the integer MID rather than by item and department.
    /// Any number of rows may therefore share one Code/Bumo pair, and Index1 groups them.
    /// </summary>
    public class PendingStockTable : TransactionTable
    {
        /// <summary>
        /// The braces around each call only group it; they declare no locals. Fields are set in
        /// declaration order. The base call comes first so that the inherited columns are
        /// configured before these ones.
        /// </summary>
        public override void setFieldAll()
        {
            // Without this call the columns that TransactionTable defines for itself would keep
            // their unset FieldDef state.
            base.setFieldAll();

            {
                // The caption is the literal "MID" rather than a translated message. The column is
                // a required Int with default 0. TransMsg(20551) sits in a trailing slot of this
                // longer overload; RID in OrderLineTable passes the same message in the same
                // place.
                MID.SetField("MID", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0,
                             TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                             ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);
            }

            {
                // Passing TFieldType.Unknown and zero sizes gives this column no type or length of
                // its own beyond what it takes from Teigi.FieldMaster.ItemCode. It is required
                // (NullNG for both flags), like Bumo.
                Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind,
                                       TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "",
                                       TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            }

            {
                // Bumo defaults to IdSource.DefaultBumo. Because it is part of Index1, a row
                // entered without a department is grouped under that default.
                Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind,
                                       TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG,
                                       TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                                       null, null, null, "", null, "");
            }

            {
                // Every quantity column in both stock tables uses this same argument shape: built
                // from FieldMaster.FloatVol, explicit Decimal, tpVol input, nullable, default 0.
                // Only the caption message differs, so a change to the volume format has to be
                // repeated in each call.
                Zaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(4246), TFieldKind.UnKind,
                                        TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                        TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Same shape as Zaik, with caption 3054. StockBalanceTable uses the same caption
                // for StZaik.
                StZaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3054), TFieldKind.UnKind,
                                                TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                                TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Built from Teigi.Item.Furyou rather than from FieldMaster and is optional.
                // TransMsg(925) is passed in the slot where Code and Bumo pass an empty string.
                // StockBalanceTable configures Furyou identically.
                Furyou.SetFieldFromField(Teigi.Item.Furyou, MessageTranslator.TransMsg(3102), TFieldKind.UnKind,
                                         TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                         TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,
                                         MessageTranslator.TransMsg(925), null, "");
            }

            {
                // Caption 7644 here, while the HZan column in StockBalanceTable uses 6766. The two
                // tables share the column name but not the label.
                HZan.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(7644), TFieldKind.UnKind,
                                                  TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                                  TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Need and MiOrikomi exist only in this table. StockBalanceTable has Hiki and HVol
                // in their place.
                Need.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6764), TFieldKind.UnKind,
                                       TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                       TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                MiOrikomi.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6765), TFieldKind.UnKind,
                                            TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                            TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // SVol has caption 2920 in both stock tables.
                SVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(2920), TFieldKind.UnKind,
                                                TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                                TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Caption 6533 here, while KVol in StockBalanceTable uses 3227.
                KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6533), TFieldKind.UnKind,
                                              TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                              TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Held as a 9-character String with tpDate input rather than as a date type. The
                // columns are stored and compared as text. IDate and FDate in OrderLineTable use
                // the same shape.
                NDate.SetField(MessageTranslator.TransMsg(3232), TFieldKind.UnKind, TFieldType.String,
                               9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "",
                               "", TFieldTp.tpDate, 0, null, ImeMode.Off);
            }

            {
                // Free text up to 1000 characters. This is one of the few columns here with the
                // IME switched on; code and quantity columns set ImeMode.Off.
                Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String,
                              1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                              "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }

            {
                // Same shape as Note but with its own caption, 45037. OrderLineTable defines
                // SysNote the same way.
                SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String,
                                 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }
        }
        /// <summary>
        /// base.Init runs before the index assignments. setIndexList runs last, after both
        /// PrimaryIndex and Index1 are in place. Any new index assignment belongs above that call.
        /// </summary>
        public override void Init()
        {
            base.Init();

            #region OBASEDIT
            // MID alone is the primary index. This is why duplicate Code/Bumo pairs are allowed
            // here.
            PrimaryIndex = new IndexDef(new FieldDef[] { MID }, true);
            // Index1 keys rows by Code, then Bumo. For example, three rows for item A in
            // department D1 all carry the key (A, D1) and are told apart only by MID.
            Index1 = new IndexDef(new FieldDef[] { Code, Bumo }, false);
            setIndexList();
            #endregion
        }

        /// <summary>
        /// Each column is a public FieldDef that callers reach by name. Init indexes these exact
        /// instances, so replacing one after Init would leave the index holding the old object.
        /// </summary>
        public AlneNix.FieldDef MID = new AlneNix.FieldDef();
        public AlneNix.FieldDef Code = new AlneNix.FieldDef();
        public AlneNix.FieldDef Bumo = new AlneNix.FieldDef();
        public AlneNix.FieldDef Zaik = new AlneNix.FieldDef();
        public AlneNix.FieldDef StZaik = new AlneNix.FieldDef();
        public AlneNix.FieldDef Furyou = new AlneNix.FieldDef();
        public AlneNix.FieldDef HZan = new AlneNix.FieldDef();
        public AlneNix.FieldDef Need = new AlneNix.FieldDef();
        public AlneNix.FieldDef MiOrikomi = new AlneNix.FieldDef();
        public AlneNix.FieldDef SVol = new AlneNix.FieldDef();
        public AlneNix.FieldDef KVol = new AlneNix.FieldDef();
        public AlneNix.FieldDef NDate = new AlneNix.FieldDef();
        public AlneNix.FieldDef Note = new AlneNix.FieldDef();
        public AlneNix.FieldDef SysNote = new AlneNix.FieldDef();

        /// <summary>
        /// The base constructor runs before this body. Anything it does therefore sees TableName
        /// and the other properties before they are assigned here.
        /// </summary>
        public PendingStockTable(SqlBuilder dbLib)
            : base(dbLib)  //基本クラスのコンストラクタを呼び出す
        {
            TableName = "XKANP";
            TableCaption = MessageTranslator.TransMsg(8955);
            TableType = TTableType.Table;
            // MikanTran is shared with StockBalanceTable. OrderLineTable uses Shuukei.
            TableKind = TTableKind.MikanTran;
        }
    }

    /// <summary>
    /// Schema for XKANM. There is no surrogate column: the Code/Bumo pair is the primary index. The
    /// table has Hiki and HVol where PendingStockTable has Need and MiOrikomi, and it has no Note
    /// or SysNote.
    /// </summary>
    public class StockBalanceTable : TransactionTable
    {
        /// <summary>
        /// The order is the same as in PendingStockTable: base columns first, then each local
        /// column in declaration order.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            {
                // Identical to Code in PendingStockTable: built from FieldMaster.ItemCode and
                // required.
                Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind,
                                       TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "",
                                       TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            }

            {
                // Required and defaulting to IdSource.DefaultBumo, as in PendingStockTable. This
                // call also passes TransMsg(904) in the slot where the other table passes an empty
                // string. Because Bumo is part of the primary index, a row saved without a
                // department is keyed under the default department.
                Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind,
                                       TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG,
                                       TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                                       null, null, null, MessageTranslator.TransMsg(904), null, "");
            }

            {
                // Same FloatVol/Decimal/tpVol shape as the quantity columns in PendingStockTable,
                // with caption 4246.
                Zaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(4246), TFieldKind.UnKind,
                                        TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                        TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                StZaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3054), TFieldKind.UnKind,
                                                TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                                TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Configured exactly like Furyou in PendingStockTable, including TransMsg(925).
                Furyou.SetFieldFromField(Teigi.Item.Furyou, MessageTranslator.TransMsg(3102), TFieldKind.UnKind,
                                         TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                         TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null,
                                         MessageTranslator.TransMsg(925), null, "");
            }

            {
                // Caption 6766, which differs from the 7644 used for HZan in PendingStockTable.
                HZan.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6766), TFieldKind.UnKind,
                                                  TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                                  TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Hiki and HVol appear only in this table and follow the common quantity shape.
                Hiki.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6767), TFieldKind.UnKind,
                                       TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                       TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(6768), TFieldKind.UnKind,
                                             TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                             TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                SVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(2920), TFieldKind.UnKind,
                                                TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                                TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // Caption 3227, which differs from the 6533 used for KVol in PendingStockTable.
                KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind,
                                              TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                              TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // A 9-character tpDate text column, as in PendingStockTable.
                NDate.SetField(MessageTranslator.TransMsg(3232), TFieldKind.UnKind, TFieldType.String,
                               9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "",
                               "", TFieldTp.tpDate, 0, null, ImeMode.Off);
            }
        }
        /// <summary>
        /// This table defines no secondary index. setIndexList receives only the primary index.
        /// </summary>
        public override void Init()
        {
            base.Init();

            #region OBASEDIT
            // The primary index is the Code/Bumo pair. Item A in department D1 and item A in
            // department D2 are separate keys. A second row for (A, D1) would have the same key as
            // the first.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code, Bumo }, true);
            setIndexList();
            #endregion
        }
        /// <summary>
        /// These FieldDef instances are the ones placed into PrimaryIndex by Init.
        /// </summary>
        public AlneNix.FieldDef Code = new AlneNix.FieldDef();
        public AlneNix.FieldDef Bumo = new AlneNix.FieldDef();
        public AlneNix.FieldDef Zaik = new AlneNix.FieldDef();
        public AlneNix.FieldDef StZaik = new AlneNix.FieldDef();
        public AlneNix.FieldDef Furyou = new AlneNix.FieldDef();
        public AlneNix.FieldDef HZan = new AlneNix.FieldDef();
        public AlneNix.FieldDef Hiki = new AlneNix.FieldDef();
        public AlneNix.FieldDef HVol = new AlneNix.FieldDef();
        public AlneNix.FieldDef SVol = new AlneNix.FieldDef();
        public AlneNix.FieldDef KVol = new AlneNix.FieldDef();
        public AlneNix.FieldDef NDate = new AlneNix.FieldDef();

        /// <summary>
        /// As in the other constructors, the table properties are set after the base constructor
        /// has returned.
        /// </summary>
        public StockBalanceTable(SqlBuilder dbLib)
            : base(dbLib)  //基本クラスのコンストラクタを呼び出す
        {
            TableName = "XKANM";
            TableCaption = MessageTranslator.TransMsg(8956) ;
            TableType = TTableType.Table;
            TableKind = TTableKind.MikanTran;
        }
    }

    /// <summary>
    /// Schema for XTRCE. RID is the primary index. Two three-part groups identify order positions:
    /// POrder/PEda/Bun, and the i-prefixed iPOrder/iEda/iBun. Each group has its own secondary
    /// index. The rest of the row carries code/name pairs, flags copied from Teigi.SAct, dates,
    /// prices, times and lot names.
    /// </summary>
    public class OrderLineTable : TransactionTable
    {
        public override void setFieldAll()
        {
            base.setFieldAll();
            {
                // Same shape as MID in PendingStockTable: literal caption, required Int, default
                // 0, and TransMsg(20551) in the trailing slot.
                RID.SetField("RID", TFieldKind.UnKind, TFieldType.Int, 0, 0,
                             false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",
                             TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);
            }

            {
                // The order number is a required string limited to IdSource.OrderLen.
                POrder.SetField(MessageTranslator.TransMsg(3297), TFieldKind.UnKind, TFieldType.String,
                                IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // PEda and Bun are required Ints with default 0. Together with POrder they form
                // the Index1 key.
                PEda.SetField(MessageTranslator.TransMsg(3311), TFieldKind.UnKind, TFieldType.Int,
                                     0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",
                                     TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                Bun.SetField(MessageTranslator.TransMsg(3312), TFieldKind.UnKind, TFieldType.Int,
                                 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",
                                 TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // Optional, but uses the same CodeLen and tpChkCode input as Code. OyaName
                // likewise mirrors Name with NameLen and the IME on.
                OyaCode.SetField(MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.String,
                                 IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
            }

            {
                OyaName.SetField(MessageTranslator.TransMsg(9967), TFieldKind.UnKind, TFieldType.String,
                                 IdSource.NameLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }

            {
                // Built from Teigi.SAct.POrder and optional. iEda and iBun are both required, so
                // an Index2 key may have an empty first part while its other two parts are filled.
                iPOrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind,
                                          TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                          TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            }

            {
                // Copied from Teigi.SAct.PEda, while the matching PEda column above is set
                // directly as an Int.
                iEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(33703), TFieldKind.UnKind,
                                               TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "",
                                               TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            }

            {
                // Set directly as a required Int with default 0, like Bun. Unlike its two
                // neighbours, it does not come from Teigi.SAct.
                iBun.SetField(MessageTranslator.TransMsg(33704), TFieldKind.UnKind, TFieldType.Int,
                                       0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",
                                       TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // Here the item code is set directly as a required string of IdSource.CodeLen
                // with tpChkCode input, not copied from FieldMaster as in the stock tables.
                Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String,
                              IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                              "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
            }

            {
                // Optional, NameLen long, with the IME on for typed names. OyaName uses the same
                // settings.
                Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0,
                              false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,
                              0, null, ImeMode.On);
            }

            {
                // Same length as Code but with tpNon input, so it does not get the tpChkCode
                // handling used by Code and OyaCode.
                VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String,
                               IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                               "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // In this table Bumo is optional and has no default, unlike in the stock tables
                // where it is required and defaults to IdSource.DefaultBumo.
                Bumo.SetField(MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.String,
                              IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                              TFieldTp.tpChkCode, 0, null, ImeMode.Off);
            }

            {
                // The name columns use IdSource.CompLen with the IME on, while their code columns
                // use IdSource.BumoLen with the IME off.
                BumoName.SetField(MessageTranslator.TransMsg(3066), TFieldKind.UnKind, TFieldType.String,
                                  IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                  "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }

            {
                // Vendor, Hokan and Nouba share one shape: optional, IdSource.BumoLen, tpChkCode
                // input and the IME off. Each is followed by its name column.
                Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String,
                                IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
            }

            {
                VendorName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.UnKind, TFieldType.String,
                                    IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                    "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }

            {
                // Same shape as Vendor, with caption 3009.
                Hokan.SetField(MessageTranslator.TransMsg(3009), TFieldKind.UnKind, TFieldType.String,
                               IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                               "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off);
            }

            {
                HokanName.SetField(MessageTranslator.TransMsg(3313), TFieldKind.UnKind, TFieldType.String,
                                   IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }

            {
                // Same shape as Vendor, with caption 13796.
                Nouba.SetField(MessageTranslator.TransMsg(13796), TFieldKind.UnKind, TFieldType.String,
                               IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                               TFieldTp.tpChkCode, 0, null, ImeMode.Off);
            }

            {
                NoubaName.SetField(MessageTranslator.TransMsg(13797), TFieldKind.UnKind, TFieldType.String,
                                   IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                   TFieldTp.tpNon, 0, null, ImeMode.On);
            }

            {
                // AKubu, AKubu2, Jitu and Jitu0 are the only columns in this file that pass
                // TRequired.Misettei and TNotNull.Misettei instead of the NullOK or NullNG values
                // used everywhere else. All four are copied from Teigi.SAct.
                AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind,
                                         TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",
                                         TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            }

            {
                AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind,
                                         TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",
                                         TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            }

            {
                // Same pattern as AKubu: copied from Teigi.SAct with both flags Misettei.
                Jitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(3302), TFieldKind.UnKind,
                                         TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",
                                         TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            }

            {
                Jitu0.SetFieldFromField(Teigi.SAct.Jitu0, MessageTranslator.TransMsg(3303), TFieldKind.UnKind,
                                             TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "",
                                             TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            }

            {
                // IDate and FDate are 9-character tpDate strings, like NDate in the stock tables.
                // SFDate and GDate are instead built from FieldMaster.Date.
                IDate.SetField(MessageTranslator.TransMsg(3258), TFieldKind.UnKind, TFieldType.String,
                               9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                               "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
            }

            {
                FDate.SetField(MessageTranslator.TransMsg(3304), TFieldKind.UnKind, TFieldType.String,
                               9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                               "", "", TFieldTp.tpDate, 0, null, ImeMode.Off);
            }

            {
                // HPrice and APrice are built from FieldMaster.FloatTank as Decimals with tpVTank
                // input, nullable and defaulting to 0.
                HPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3305), TFieldKind.UnKind,
                                         TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                         TFieldTp.tpVTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3271), TFieldKind.UnKind,
                                         TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                         TFieldTp.tpVTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // ADTime and ATime use FieldMaster.FloatTime with tpTime input. Otherwise they
                // share the price columns' nullable Decimal settings.
                ADTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3270), TFieldKind.UnKind,
                                         TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                         TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                ATime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3168), TFieldKind.UnKind,
                                        TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "",
                                        TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", "", null, "");
            }

            {
                // A fixed literal length of 25 rather than an IdSource constant. OyaLotName uses
                // the same 25, so the two lot columns keep the same width only as long as both
                // literals are changed together.
                LotName.SetField(MessageTranslator.TransMsg(34647), TFieldKind.UnKind, TFieldType.String,
                                 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                 TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // Takes its type from FieldMaster.Date (Unknown, size 0). This differs from IDate
                // and FDate, which are explicit 9-character strings.
                SFDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(8758), TFieldKind.UnKind,
                                         TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                         TFieldTp.tpNon, 0, null, ImeMode.Off, "", null, null, "", null, "");
            }

            {
                GDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(23278), TFieldKind.UnKind,
                                        TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                        TFieldTp.tpNon, 0, null, ImeMode.Off, "", null, null, "", null, "");
            }

            {
                OyaLotName.SetField(MessageTranslator.TransMsg(21540), TFieldKind.UnKind, TFieldType.String,
                                    25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                                    TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // A required Long with default 0 and a literal caption. It uses the shorter
                // SetField overload, so it has no trailing message argument as RID does.
                AID.SetField("AID", TFieldKind.UnKind, TFieldType.Long, 0, 0,
                             false, 0, TRequired.NullNG, TNotNull.NullNG, "", "",
                             TFieldTp.tpNon, 0, null, ImeMode.Off);
            }

            {
                // Same 1000-character, IME-on free-text shape as Note in PendingStockTable.
                Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false,
                              null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
                              ImeMode.On);
            }

            {
                // Same shape as SysNote in PendingStockTable, with caption 45037.
                SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String,
                                 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            }
        }
        /// <summary>
        /// As in the other tables, base.Init comes first and setIndexList last, after all three
        /// indexes are assigned.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // RID alone is the primary index. Neither three-part group takes part in it.
            PrimaryIndex = new IndexDef(new FieldDef[] { RID }, true);
            // Index1 orders by POrder, then PEda, then Bun. For example, order P1 with PEda 2 and
            // Bun 1 gives the key (P1, 2, 1).
            Index1 = new IndexDef(new FieldDef[] { POrder, PEda, Bun }, false);
            // Index2 mirrors Index1 over the i-prefixed columns, in the same order.
            Index2 = new IndexDef(new FieldDef[] { iPOrder, iEda, iBun }, false);
            setIndexList();
        }
        /// <summary>
        /// The index definitions in Init refer to these instances, so the fields must keep the
        /// objects they were created with.
        /// </summary>
        public AlneNix.FieldDef RID = new AlneNix.FieldDef();
        public AlneNix.FieldDef POrder = new AlneNix.FieldDef();
        public AlneNix.FieldDef PEda = new AlneNix.FieldDef();
        public AlneNix.FieldDef Bun = new AlneNix.FieldDef();
        public AlneNix.FieldDef OyaCode = new AlneNix.FieldDef();
        public AlneNix.FieldDef OyaName = new AlneNix.FieldDef();
        public AlneNix.FieldDef iPOrder = new AlneNix.FieldDef();
        public AlneNix.FieldDef iEda = new AlneNix.FieldDef();
        public AlneNix.FieldDef iBun = new AlneNix.FieldDef();
        public AlneNix.FieldDef Code = new AlneNix.FieldDef();
        public AlneNix.FieldDef Name = new AlneNix.FieldDef();
        public AlneNix.FieldDef VCode = new AlneNix.FieldDef();
        public AlneNix.FieldDef Bumo = new AlneNix.FieldDef();
        public AlneNix.FieldDef BumoName = new AlneNix.FieldDef();
        public AlneNix.FieldDef Vendor = new AlneNix.FieldDef();
        public AlneNix.FieldDef VendorName = new AlneNix.FieldDef();
        public AlneNix.FieldDef Hokan = new AlneNix.FieldDef();
        public AlneNix.FieldDef HokanName = new AlneNix.FieldDef();
        public AlneNix.FieldDef Nouba = new AlneNix.FieldDef();
        public AlneNix.FieldDef NoubaName = new AlneNix.FieldDef();
        public AlneNix.FieldDef AKubu = new AlneNix.FieldDef();
        public AlneNix.FieldDef AKubu2 = new AlneNix.FieldDef();
        public AlneNix.FieldDef Jitu = new AlneNix.FieldDef();
        public AlneNix.FieldDef Jitu0 = new AlneNix.FieldDef();
        public AlneNix.FieldDef IDate = new AlneNix.FieldDef();
        public AlneNix.FieldDef FDate = new AlneNix.FieldDef();
        public AlneNix.FieldDef HPrice = new AlneNix.FieldDef();
        public AlneNix.FieldDef APrice = new AlneNix.FieldDef();
        public AlneNix.FieldDef ADTime = new AlneNix.FieldDef();
        public AlneNix.FieldDef ATime = new AlneNix.FieldDef();
        public AlneNix.FieldDef LotName = new AlneNix.FieldDef();
        public AlneNix.FieldDef SFDate = new AlneNix.FieldDef();
        public AlneNix.FieldDef GDate = new AlneNix.FieldDef();
        public AlneNix.FieldDef OyaLotName = new AlneNix.FieldDef();
        public AlneNix.FieldDef AID = new AlneNix.FieldDef();
        public AlneNix.FieldDef Note = new AlneNix.FieldDef();
        public AlneNix.FieldDef SysNote = new AlneNix.FieldDef();

        /// <summary>
        /// The base constructor runs before this body sets the table name and kind.
        /// </summary>
        public OrderLineTable(SqlBuilder dbLib)
            : base(dbLib)  //基本クラスのコンストラクタを呼び出す
        {
            TableName = "XTRCE";
            TableCaption = MessageTranslator.TransMsg(777);
            TableType = TTableType.Table;
            // Shuukei, unlike the MikanTran kind shared by the two stock tables.
            TableKind = TTableKind.Shuukei;
        }
    }
}
