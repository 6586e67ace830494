/*
 * Describes three master tables, XTANK, XBUNK and XDIVI, each in three inherited layers. The
 * master class declares its columns, and the log class inherits them and adds LID, MKubu and
 * OrgDate. The view class inherits the log shape and supplies its SELECT through MakeLogViewSQL.
 * Constructors set only name, caption, type and kind, setFieldAll configures each FieldDef, and
 * Init assigns indexes and ends with setIndexList. A derived constructor runs after its base and
 * overwrites that identity, and each override calls its base to reuse the parent's setup.
 */
namespace AlneNix
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// 単位車載データマスター
    /// </summary>
    public class TankMaster : TransactionTable
    {
        /// <summary>
        /// Unique key of the tank master, and the only primary-index column.
        /// </summary>
        public FieldDef TID = new FieldDef();

        /// <summary>
        /// Belongs to no unique key here, only to Index1 with TDate; its definition is taken from
        /// Teigi.FieldMaster.HeadCode and it passes Misettei for both required and not-null.
        /// </summary>
        public FieldDef Code = new FieldDef();

        /// <summary>
        /// Set directly with SetField rather than from a shared definition: a nullable string sized
        /// by IdSource.CodeLen with IME off.
        /// </summary>
        public FieldDef VCode = new FieldDef();

        /// <summary>
        /// Required and not-null; its definition is taken from Teigi.Sect.Bumo with an empty-string
        /// default.
        /// </summary>
        public FieldDef Vendor = new FieldDef();

        /// <summary>
        /// Passes the literal "NONE" as its default and tpChkCode as its tp value, and is marked
        /// NullOK for required but NullNG for not-null.
        /// </summary>
        public FieldDef WCode = new FieldDef();

        /// <summary>
        /// The only column here with IME on, sized by IdSource.CompLen and nullable.
        /// </summary>
        public FieldDef MakerName = new FieldDef();

        /// <summary>
        /// Required date built from Teigi.FieldMaster.SDate with tpSDate; EDate mirrors it from
        /// FieldMaster.EDate with tpEDate.
        /// </summary>
        public FieldDef TDate = new FieldDef();

        public FieldDef EDate = new FieldDef();

        /// <summary>
        /// Taken from Teigi.FieldMaster.FloatVol with default 0; optional as input but not-null.
        /// </summary>
        public FieldDef TVol = new FieldDef();

        /// <summary>
        /// Integer kind limited to 0 or 1 twice over, by the check text and by a two-item choice
        /// list, with default 0; adding a value means changing both.
        /// </summary>
        public FieldDef TEMA = new FieldDef();

        /// <summary>
        /// Required value taken from Teigi.FieldMaster.FloatTank and tagged tpTTank, default 0.
        /// </summary>
        public FieldDef SPrice = new FieldDef();

        /// <summary>
        /// Takes its definition from Teigi.Tank.SPrice, another table's column, rather than from
        /// FieldMaster, and is tagged tpNTank.
        /// </summary>
        public FieldDef Price = new FieldDef();

        /// <summary>
        /// Nullable, default 0, with a check text requiring the value to be zero or more.
        /// </summary>
        public FieldDef TaxRate = new FieldDef();

        /// <summary>
        /// Choice of 0 or 1 like TEMA, but it is the one choice column whose default is 1 rather
        /// than 0.
        /// </summary>
        public FieldDef TaxKubu = new FieldDef();

        /// <summary>
        /// One of three columns, with SousuuIn and APrice, that pass true as the seventh argument
        /// where every other column passes false.
        /// </summary>
        public FieldDef SouKingaku = new FieldDef();

        public FieldDef SousuuIn = new FieldDef();

        /// <summary>
        /// Shares its source definition, Teigi.Tank.SPrice, with Price, but is optional and carries
        /// no tp value.
        /// </summary>
        public FieldDef APrice = new FieldDef();

        /// <summary>
        /// Definition taken from Teigi.StockFieldDefinitions.Hokan with an empty-string default.
        /// </summary>
        public FieldDef Hokan = new FieldDef();

        /// <summary>
        /// Note and SysNote both derive from Teigi.FieldMaster.Note and differ only in caption.
        /// </summary>
        public FieldDef Note = new FieldDef();

        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// Tank master table. Most fields copy their type from shared field definitions and
        /// override only caption, default and constraints.
        /// </summary>
        public TankMaster( SqlBuilder dbLib) : base( dbLib)
        {
            this.TableName = "XTANK";
            this.TableCaption = MessageTranslator.TransMsg( 759);
            this.TableType = TTableType.Table;
            // TankLog and TankView overwrite all four values set here, since their constructors
            // run after this one.
            this.TableKind = TTableKind.Master;
        }

        public override void setFieldAll()
        {
            // Base fields are set first, unlike the log subclasses, which set their own log
            // columns before calling base.
            base.setFieldAll();

            //車載番号
            TID.SetField("TID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                 "", "", "", MessageTranslator.TransMsg( 20551));

            //所属コード
            Code.SetFieldFromField(
                Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg( 1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");

            //管理コード
            VCode.SetField(MessageTranslator.TransMsg( 8760), TFieldKind.StrItem, TFieldType.String, IdSource.CodeLen, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg( 3172));

            //所属コード
            Vendor.SetFieldFromField(
                Teigi.Sect.Bumo, MessageTranslator.TransMsg( 1741), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "",
                TRequired.NullNG, TNotNull.NullNG, "", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                 null, null,
                null, "", null, "");

            //倉庫コード
            WCode.SetFieldFromField(
                Teigi.Work.WCode, MessageTranslator.TransMsg( 3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, false, "NONE",
                TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 997), null, "");

            //メーカ名
            MakerName.SetField(MessageTranslator.TransMsg( 18720), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false,
                null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
                ImeMode.On, "", "", "", "", null, null);

            //入庫日付
            TDate.SetFieldFromField(
                Teigi.FieldMaster.SDate, MessageTranslator.TransMsg( 3173), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpSDate, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg( 939), null, "");

            //出庫日付
            EDate.SetFieldFromField(
                Teigi.FieldMaster.EDate, MessageTranslator.TransMsg( 17000), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, 
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpEDate, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg( 942), null, "");

            //水増し量
            TVol.SetFieldFromField(
                Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 1001), null, "");

            //タンクの環境区分
            TEMA.SetFieldFromField(
                Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg( 3175), TFieldKind.UnKind, TFieldType.Unknown, 0, 0,
                false, 0, TRequired.NullNG, TNotNull.NullOK,
                TEMA.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {new ChoiceItem(0, MessageTranslator.TransMsg( 31949), ""),
                                                new ChoiceItem(1,MessageTranslator.TransMsg( 31950), "")},
                ImeMode.NoControl, "", null, null, "", null, "");

            //収納時単価
            SPrice.SetFieldFromField(
                Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg( 3091), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpTTank, 0, null,
                ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg( 16451), null, "");

            //標準払出単価
            Price.SetFieldFromField(
                Teigi.Tank.SPrice, MessageTranslator.TransMsg( 3176), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNTank, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 1005), null, "");

            //消費税率
            TaxRate.SetFieldFromField(
                Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg( 24113), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", "", TFieldTp.tpNon, 0, null,
                ImeMode.NoControl, "", null, null, "", null, "");

            //消費税区分
            TaxKubu.SetFieldFromField(
                Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg( 24114), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
                TRequired.NullOK, TNotNull.NullOK, TaxKubu.Name + " in (0,1)", "",
                TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                                                new ChoiceItem(
                                                    0, MessageTranslator.TransMsg( 31951), ""),
                                                new ChoiceItem(
                                                    1, MessageTranslator.TransMsg( 31952), "")
                },
                ImeMode.NoControl, "", null, null, "", null, "");

            //採用金額
            SouKingaku.SetFieldFromField(
                Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg( 11224), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTGaku, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 11225), null, "");

            //想定入数
            SousuuIn.SetFieldFromField(
                Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 11226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 11227), null, "");

            //引当金額
            APrice.SetFieldFromField(
                Teigi.Tank.SPrice, MessageTranslator.TransMsg( 3157), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 31953), null, "");

            //契約品名
            Hokan.SetFieldFromField(
                Teigi.StockFieldDefinitions.Hokan, MessageTranslator.TransMsg( 3216), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "",
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg( 13766), null, "");

            //摘要
            Note.SetFieldFromField(
                Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");

            //内容
            SysNote.SetFieldFromField(
                Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");
        }

        /// <summary>
        /// Builds the key definitions from the FieldDef objects declared above; TankLog calls this
        /// first and then discards what it set.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // TID alone is unique. Index1 on (Code, TDate) is non-unique and supports lookup by
            // code in date order.
            this.PrimaryIndex = new IndexDef(new FieldDef[] { TID }, true);
            this.Index1 = new IndexDef(new FieldDef[] { Code, TDate}, false);
            // Must be called after the indexes are assigned so the index list reflects them.
            setIndexList();
        }
    }

    /// <summary>
    /// 単位車載データマスターのログ用マスター
    /// </summary>
    public class TankLog: TankMaster
    {
        /// <summary>
        /// Auto-incrementing long that forms the log key with OrgDate; marked NullOK for required
        /// but NullNG for not-null.
        /// </summary>
        public FieldDef LID = new FieldDef();

        /// <summary>
        /// Two-character string, not-null, configured directly with SetField.
        /// </summary>
        public FieldDef MKubu = new FieldDef();

        /// <summary>
        /// First column of the log primary key, built from Teigi.FieldMaster.OrgDate and required.
        /// </summary>
        public FieldDef OrgDate = new FieldDef();

        /// <summary>
        /// TankMaster's constructor runs first, so these four assignments replace the XTANK
        /// identity with the log table's.
        /// </summary>
        public TankLog(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "XLTNK";
            this.TableCaption = MessageTranslator.TransMsg( 37667);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.MasterLog;
        }

        /// <summary>
        /// Unlike the master, the three log columns are configured before calling base.
        /// </summary>
        public override void setFieldAll()
        {
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong,
                0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0,
                null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 21867));

            MKubu.SetField(MessageTranslator.TransMsg( 33183), TFieldKind.UnKind, TFieldType.String, 2, 0,
                false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 33184));

            OrgDate.SetFieldFromField(
                Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg( 36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 33186), null, "");

            // Runs TankMaster.setFieldAll, which itself starts with TransactionTable's, so every
            // inherited column is configured after LID, MKubu and OrgDate.
            base.setFieldAll();
        }

        public override void Init()
        {
            // Runs TankMaster.Init in full, including its own setIndexList call, before the reset
            // below replaces its indexes.
            base.Init();
            // Both the index list and Index1 are reset, because the inherited (Code, TDate) index
            // would otherwise be re-added by setIndexList.
            this.Indexs.Clear();
            this.Index1 = null;
            // Unique on (OrgDate, LID). TID is not unique here, since one tank can have many log
            // rows.
            this.PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            // Called a second time, after the reset, so the index list is rebuilt from the log key
            // alone.
            setIndexList();
        }
    }

    /// <summary>
    /// 単位車載データマスターのログ用ビュー
    /// </summary>
    public class TankView: TankLog
    {
        /// <summary>
        /// Inherits every TankLog column and, through the inherited Init, the (OrgDate, LID) key;
        /// only the name, caption, type and kind change to mark it as a view.
        /// </summary>
        public TankView(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "VTANK";
            this.TableCaption = MessageTranslator.TransMsg( 37668);
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.MasterView;
        }

        /// <summary>
        /// Only the view classes override this; the SQL is built from the log table object and the
        /// master table object held by AppStartup.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                // Log table first, master table second, as with the other views.
                return MakeLogViewSQL(AppStartup.LTnkTbl, AppStartup.TankTbl);
            }
        }
    }

    
    /// <summary>
    /// 単位分類データマスター
    /// </summary>
    public class BunkMaster : TransactionTable
    {
        /// <summary>
        /// Second column of the unique key and the only column of Index1.
        /// </summary>
        public FieldDef Code = new FieldDef();

        /// <summary>
        /// First column of the unique key; the check text and the three choice items both allow
        /// only 0, 1 or 2, and the default is 0.
        /// </summary>
        public FieldDef BKubu = new FieldDef();

        /// <summary>
        /// SDate and EDate are required key columns built from the shared FieldMaster date
        /// definitions with tpSDate and tpEDate.
        /// </summary>
        public FieldDef SDate = new FieldDef();

        public FieldDef EDate = new FieldDef();

        public FieldDef Taishou = new FieldDef();

        /// <summary>
        /// Last key column; defaults to IdSource.DefaultBumo and is required.
        /// </summary>
        public FieldDef Vendor = new FieldDef();

        /// <summary>
        /// Required integer from Teigi.FieldMaster.IntParam with default 0.
        /// </summary>
        public FieldDef CJyun = new FieldDef();

        /// <summary>
        /// Default 1 satisfies its own check text of greater than zero; a default of 0 would not.
        /// </summary>
        public FieldDef LotS = new FieldDef();

        /// <summary>
        /// Default -1, which is also the only value given a choice item, so it displays with that
        /// item's caption.
        /// </summary>
        public FieldDef BMax = new FieldDef();

        /// <summary>
        /// Set directly as a Decimal sized by IdSource.NumKeta with IME off; its default is 1 while
        /// its only choice item is for 0.
        /// </summary>
        public FieldDef BRitu = new FieldDef();

        public FieldDef Note = new FieldDef();

        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// BunkLog and BunkView overwrite these four values, because their constructors run after
        /// this one.
        /// </summary>
        public BunkMaster(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "XBUNK";
            this.TableCaption = MessageTranslator.TransMsg( 4468);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.Master;
        }

        /// <summary>
        /// Master pattern: the TransactionTable columns are configured first, then this table's
        /// own.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
            // Unlike TankMaster.Code, which passes Misettei from the same source, this column is
            // required and not-null, as the unique key needs.
            Code.SetFieldFromField(
                Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg( 1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, "", null, "");

            //区分
            BKubu.SetFieldFromField(
                Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg( 3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullOK,
                BKubu.Name + " in(0,1,2)", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>() {
                                                new ChoiceItem(0, MessageTranslator.TransMsg( 31954), MessageTranslator.TransMsg( 31955)),
                                                new ChoiceItem(1, MessageTranslator.TransMsg( 4066), MessageTranslator.TransMsg( 31956)),
                                                new ChoiceItem(2,MessageTranslator.TransMsg( 2099)  , MessageTranslator.TransMsg( 31957)) }, ImeMode.NoControl, "", null, null, "", null, "");

            //開始期限
            SDate.SetFieldFromField(
                Teigi.FieldMaster.SDate, MessageTranslator.TransMsg( 3178), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpSDate, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg( 955), null, "");

            //終了期限
            EDate.SetFieldFromField(
                Teigi.FieldMaster.EDate, MessageTranslator.TransMsg( 3179), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpEDate, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg( 958), null, "");

            //対象量
            Taishou.SetFieldFromField(
                Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3205), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 956), null, "");


            //運送会社コード
            Vendor.SetFieldFromField(
                Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg( 1741), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg(9942), null, "");

            //チェック順
            CJyun.SetFieldFromField(
                Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg( 3206), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 965), null, "");

            //割増し設定刻み止め
            LotS.SetFieldFromField(
                Teigi.Item.LotS, MessageTranslator.TransMsg( 3075), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
                TRequired.NullOK, TNotNull.NullOK, LotS.Name + " >0 ", "", TFieldTp.tpNon, 0, null,
                ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg( 960), null, "");

            //割増し上限
            BMax.SetFieldFromField(
                Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3207), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, -1,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                { new ChoiceItem(-1, MessageTranslator.TransMsg( 31958), "")}, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg( 966), null, "");

            //割増し率
            BRitu.SetField(
                MessageTranslator.TransMsg( 3208), TFieldKind.FloatRitu, TFieldType.Decimal, IdSource.NumKeta, 0, false, 1, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                { new ChoiceItem(0,MessageTranslator.TransMsg( 31959), "") }, ImeMode.Off,
                "", null, null, MessageTranslator.TransMsg( 961), null, null);


            //摘要
            Note.SetFieldFromField(
                Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");

            //SysNote
            SysNote.SetFieldFromField(
                Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");
        }

        /// <summary>
        /// Builds the indexes that BunkLog later discards; BunkMaster itself keeps both of them.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Unique key (BKubu, Code, SDate, EDate, Vendor). Two rows may share a code only if
            // kind, dates or vendor differ. Changing this order changes the physical key.
            this.PrimaryIndex = new IndexDef(new FieldDef[]{BKubu, Code , SDate , EDate , Vendor }, true);
            // Non-unique index for fetching every row of one code regardless of period.
            this.Index1 = new IndexDef(new FieldDef[] { Code }, false);
            // Runs after both indexes are assigned, matching the order used by every Init in these
            // classes.
            setIndexList();
        }
    }

    /// <summary>
    /// 単位分類データマスターのログ用マスター
    /// </summary>
    public class BunkLog : BunkMaster
    {
        /// <summary>
        /// Same log key column as TankLog.LID: an auto-incrementing long paired with OrgDate.
        /// </summary>
        public FieldDef LID = new FieldDef();

        /// <summary>
        /// Two-character not-null string, defined exactly as in the other log classes.
        /// </summary>
        public FieldDef MKubu = new FieldDef();

        /// <summary>
        /// First column of the (OrgDate, LID) log key.
        /// </summary>
        public FieldDef OrgDate = new FieldDef();

        /// <summary>
        /// Runs after BunkMaster's constructor, so the XBUNK identity is replaced with the log
        /// table's.
        /// </summary>
        public BunkLog(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "XLBNK";
            this.TableCaption = MessageTranslator.TransMsg( 37669);
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.MasterLog;
        }

        /// <summary>
        /// The log columns are configured first, then base sets up the inherited BunkMaster
        /// columns.
        /// </summary>
        public override void setFieldAll()
        {
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong,
                0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0,
                null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 21867));

            MKubu.SetField(MessageTranslator.TransMsg( 33183), TFieldKind.UnKind, TFieldType.String, 2, 0,
                false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 33184));

            OrgDate.SetFieldFromField(
                Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg( 36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 33186), null, "");

            // Runs BunkMaster.setFieldAll, which calls TransactionTable's before configuring the
            // master columns.
            base.setFieldAll();
        }

        public override void Init()
        {
            // Runs BunkMaster.Init completely, including its setIndexList, before the reset below.
            base.Init();
            // Both the inherited five-column unique key and the Code index are dropped, since
            // repeated log rows for the same key must be allowed.
            this.Indexs.Clear();
            this.Index1 = null;
            this.PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            // Rebuilds the index list from the single log key left after the reset.
            setIndexList();
        }
    }

    /// <summary>
    /// 単位分類データビュー
    /// </summary>
    public class BunkView : BunkLog
    {
        /// <summary>
        /// Inherits the BunkLog columns and (OrgDate, LID) key; only the identity changes to a
        /// view.
        /// </summary>
        public BunkView(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "VBUNK";
            this.TableCaption = MessageTranslator.TransMsg( 37670);
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.MasterView;
        }

        /// <summary>
        /// As in the other views, the log table object and the master table object come from
        /// AppStartup.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                // Log table first, master table second, as with the other views.
                return MakeLogViewSQL(AppStartup.LBnkTbl, AppStartup.BunkTbl);
            }
        }
    }

    /// <summary>
    /// Jw単位分類マスター
    /// </summary>
    public class DiviMaster : TransactionTable
    {
        /// <summary>
        /// Unlike the other two Code columns, taken from Teigi.FieldMaster.ItemCode and given an
        /// empty-string default.
        /// </summary>
        public FieldDef Code = new FieldDef();

        /// <summary>
        /// SDate and EDate take their definitions from Teigi.Bunk rather than FieldMaster and pass
        /// tpNon instead of tpSDate and tpEDate.
        /// </summary>
        public FieldDef SDate = new FieldDef();

        public FieldDef EDate = new FieldDef();

        /// <summary>
        /// Taken from Teigi.Bunk.Taishou with null passed as the default argument.
        /// </summary>
        public FieldDef Taishou = new FieldDef();

        /// <summary>
        /// Plays the part Vendor plays in BunkMaster: taken from Teigi.Bunk.Vendor, defaulting to
        /// IdSource.DefaultBumo, and the last key column.
        /// </summary>
        public FieldDef Bumo = new FieldDef();

        /// <summary>
        /// Taken from Teigi.Bunk.CJyun, required, with null passed as the default argument.
        /// </summary>
        public FieldDef CJyun = new FieldDef();

        /// <summary>
        /// BMax and BRitu come from their Teigi.Bunk counterparts but pass null as the default
        /// argument and no choice list, where BunkMaster passes -1 and 1 with choice items.
        /// </summary>
        public FieldDef BMax = new FieldDef();

        public FieldDef BRitu = new FieldDef();

        public FieldDef Note = new FieldDef();

        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// DiviLog and DiviView overwrite these values when their constructors run.
        /// </summary>
        public DiviMaster(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "XDIVI";
            this.TableCaption = MessageTranslator.TransMsg( 13057);
            this.TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
        /// <summary>
        /// Master pattern: base columns first, then the division columns.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
            // Required and not-null, since it leads both the unique key and Index1.
            Code.SetFieldFromField(
                Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg( 1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0,
                false, "",
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, "", null, "");

            //開始期限
            SDate.SetFieldFromField(
                Teigi.Bunk.SDate, MessageTranslator.TransMsg( 3178), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, null, null, "");

            //終了期限
            EDate.SetFieldFromField(
                Teigi.Bunk.EDate, MessageTranslator.TransMsg( 3179), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, null, null, "");

            //対象量
            Taishou.SetFieldFromField(
                Teigi.Bunk.Taishou, MessageTranslator.TransMsg( 3205), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, null, null, "");

            //所属コード
            Bumo.SetFieldFromField(
                Teigi.Bunk.Vendor, MessageTranslator.TransMsg( 1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                IdSource.DefaultBumo,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg( 9942), null, "");

            //チェック順
            CJyun.SetFieldFromField(
                Teigi.Bunk.CJyun, MessageTranslator.TransMsg( 3206), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, null, null, "");


            //割増し上限
            BMax.SetFieldFromField(
                Teigi.Bunk.BMax, MessageTranslator.TransMsg( 3207), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, null, null, "");

            //割増し率
            BRitu.SetFieldFromField(
                Teigi.Bunk.BRitu, MessageTranslator.TransMsg( 3208), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, null, null, "");

            //摘要
            Note.SetFieldFromField(
                Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");

            //SysNote
            SysNote.SetFieldFromField(
                Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", "", "", "", null, "");
        }

        /// <summary>
        /// Builds the indexes that DiviLog later discards.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Unique on (Code, SDate, EDate, Bumo). There is no kind column, so one code per
            // period and Bumo.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code, SDate, EDate, Bumo }, true);
            // Non-unique, so it allows every period and Bumo row of one code.
            Index1 = new IndexDef(new FieldDef[] { Code }, false);
            // Runs after both indexes are assigned, as in the other Init methods.
            setIndexList();
        }
    }

    /// <summary>
    /// Jw単位分類のログ用マスター
    /// </summary>
    public class DiviLog : DiviMaster
    {
        /// <summary>
        /// Auto-incrementing long paired with OrgDate in the log key, defined as in the other log
        /// classes.
        /// </summary>
        public FieldDef LID = new FieldDef();

        /// <summary>
        /// Two-character not-null string, defined as in the other log classes.
        /// </summary>
        public FieldDef MKubu = new FieldDef();

        /// <summary>
        /// First column of the (OrgDate, LID) log key.
        /// </summary>
        public FieldDef OrgDate = new FieldDef();

        /// <summary>
        /// Runs after DiviMaster's constructor and replaces the XDIVI identity.
        /// </summary>
        public DiviLog(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "XLDIV";
            this.TableCaption = MessageTranslator.TransMsg( 37671);
            this.TableType = TTableType.Table;
            TableKind = TTableKind.MasterLog;
        }

        /// <summary>
        /// Log columns are configured before the inherited DiviMaster columns.
        /// </summary>
        public override void setFieldAll()
        {
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong,
                0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0,
                null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 21867));

            MKubu.SetField(MessageTranslator.TransMsg( 33183), TFieldKind.UnKind, TFieldType.String, 2, 0,
                false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
                ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 33184));

            OrgDate.SetFieldFromField(
                Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg( 36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                "", null, null, MessageTranslator.TransMsg( 33186), null, "");

            // Runs DiviMaster.setFieldAll, which starts with TransactionTable's.
            base.setFieldAll();
        }

        public override void Init()
        {
            // Runs DiviMaster.Init fully, including its setIndexList, before the reset below.
            base.Init();
            // Both inherited indexes are removed so that log rows with the same division key can
            // coexist.
            this.Indexs.Clear();
            this.Index1 = null;
            this.PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            // Rebuilds the index list from the single (OrgDate, LID) key.
            setIndexList();
        }
    }

    /// <summary>
    /// Jw分類のログ用ビュー
    /// </summary>
    public class DiviView : DiviLog
    {
        /// <summary>
        /// Inherits the DiviLog columns and key; only the identity changes to a view.
        /// </summary>
        public DiviView(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "VDIVI";
            this.TableCaption = MessageTranslator.TransMsg( 37672);
            this.TableType = TTableType.View;
            TableKind = TTableKind.MasterView;
        }
        /// <summary>
        /// Built from the division log table object and master table object held by AppStartup.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                // Log table first, master table second, as with the other views.
                return MakeLogViewSQL(AppStartup.LDivTbl, AppStartup.DiviTbl);
            }
        }
    }
}
