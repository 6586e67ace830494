/*
 * Describes a set of database tables and views as classes built on shared table bases. A
 * constructor sets the SQL name, a caption looked up through MessageTranslator, the table type and
 * the kind. setFieldAll configures the columns held as FieldDef members. Init then replaces index
 * definitions and ends with setIndexList, so the list is rebuilt from the indexes just assigned.
 * Most overrides call the base first and then add or re-set entries, so the inherited columns and
 * indexes exist before a class changes them. TransactionTable, LocalTable and SelectView act as
 * bases for the other tables and views here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// Organization table under the name XTORG, keyed by CID alone. It declares no FieldDef members
    /// of its own and only re-configures CID and EndItem, which come from ProductStructureTable.
    /// </summary>
    public class OrganizationMaster : ProductStructureTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            // Runs first so the inherited columns are set up before CID and EndItem are configured
            // again below.
            base.setFieldAll();

            // CID is a Long with default 0. It may be left empty on input (NullOK) but not in the
            // table (NullNG), and Init makes it the only primary-index field.
            CID.SetField("CID", TFieldKind.UnKind, TFieldType.Long, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // EndItem is a string whose length comes from IdSource.CodeLen, and it is marked
            // tpChkCodeKeyField.
            EndItem.SetField(MessageTranslator.TransMsg(44454), TFieldKind.StrItem, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCodeKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Clearing first discards whatever the base Init put in Indexs, so only the indexes
            // assigned below reach setIndexList.
            Indexs.Clear();

            // Primary index on CID alone. Its flag is true, as in every primary index in this
            // file, while the secondary indexes here pass false.
            PrimaryIndex = new IndexDef(new FieldDef[] { CID }, true);
            // Null drops any Index1 the base Init may have set, leaving the primary index as the
            // only entry.
            Index1 = null;

            // Called last so the list is built from PrimaryIndex and Index1 as they now stand.
            setIndexList();
        }

        #endregion
        #region "コンストラクタ、デストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public OrganizationMaster(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "XTORG";
            TableCaption = MessageTranslator.TransMsg(44458);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }

        #endregion
    }

    /// <summary>
    /// Organization log table under the name XLTOG. Each row has its own auto-increment LID as the
    /// key, and CID appears only in a secondary index, so the primary key does not stop rows from
    /// sharing a CID.
    /// </summary>
    public class OrganizationLog : ProductStructureTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // LID is typed AutoIncLong with kind ID and default 0, and it is the sole
            // primary-index field.
            LID.SetField("LID", TFieldKind.ID, TFieldType.AutoIncLong, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);
            // OrgDate has kind FloatTimeStamp but type String, with length from IdSource.NumKeta.
            // It must be filled on input and in the table (both NullNG).
            OrgDate.SetField(MessageTranslator.TransMsg(44627), TFieldKind.FloatTimeStamp, TFieldType.String, IdSource.NumKeta, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpTeis, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(33186), null, null);
            // RevNum is an optional string sized by IdSource.ZubanLen.
            RevNum.SetField(MessageTranslator.TransMsg(44460), TFieldKind.Str, TFieldType.String, IdSource.ZubanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", null, null, "", null);
            // Configured with the same arguments as OrganizationMaster's CID.
            CID.SetField("CID", TFieldKind.UnKind, TFieldType.Long, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // Runs ProductStructureTable's Init; the index assignments after it replace what it
            // set.
            base.Init();

            Indexs.Clear();

            // The primary key is the auto-increment LID, not CID.
            PrimaryIndex = new IndexDef(new FieldDef[] { LID }, true);
            // Secondary index on CID with the flag false, used to reach the log rows of one CID.
            Index1 = new IndexDef(new FieldDef[] { CID }, false);

            setIndexList();
        }

        #endregion
        #region "フィールド"

        /// <summary>
        /// These three columns exist only in the log; CID is inherited from ProductStructureTable.
        /// </summary>
        public FieldDef LID = new FieldDef();
        public FieldDef OrgDate = new FieldDef();
        public FieldDef RevNum = new FieldDef();

        #endregion
        #region "コンストラクタ、デストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public OrganizationLog(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "XLTOG";
            TableCaption = MessageTranslator.TransMsg(44461);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }

        #endregion
    }

    /// <summary>
    /// Item table under XMMST. It adds no columns beyond ProductStructureTable's and keeps only a
    /// CID primary index.
    /// </summary>
    public class ItemMaster2 : ProductStructureTable
    {
        #region "コンストラクタ、デストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public ItemMaster2(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "XMMST";
            TableCaption = MessageTranslator.TransMsg(44462);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
        #endregion

        #region "クラス初期化処理"
        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            // Only forwards to the base, so the columns are exactly those of
            // ProductStructureTable.
            base.setFieldAll();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Same index reset as OrganizationMaster: Indexs is cleared, the primary index is CID
            // alone, and Index1 is set to null.
            Indexs.Clear();
            PrimaryIndex = new IndexDef(new FieldDef[] { CID }, true);
            Index1 = null;

            setIndexList();
        }
        #endregion
    }

    /// <summary>
    /// Template table under XTMPL, set up like ItemMaster2 except that Init does not assign Index1.
    /// </summary>
    public class TemplateTable2 : ProductStructureTable
    {
        #region "コンストラクタ、デストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public TemplateTable2(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "XTMPL";
            TableCaption = MessageTranslator.TransMsg(44679);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
        #endregion

        #region "クラス初期化処理"
        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            base.Init();

            Indexs.Clear();
            // Index1 is left untouched, so whatever base.Init put there is what setIndexList sees.
            PrimaryIndex = new IndexDef(new FieldDef[] { CID }, true);

            setIndexList();
        }
        #endregion
    }

    /// <summary>
    /// Table XZLOT of kind Shuukei. Because it derives from TransactionTable it also carries
    /// InputDate and InputUser, and its primary key spans five fields.
    /// </summary>
    public class StockLotTable : TransactionTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            // TransactionTable.setFieldAll runs first and sets up InputDate and InputUser before
            // the columns below.
            base.setFieldAll();

            // Code is a required, non-null string sized by IdSource.CodeLen and checked as a code
            // (tpChkCode). It is the first primary-key field.
            Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // SetFieldFromField takes Teigi.SAct.POrder as its source definition and passes
            // TFieldType.Unknown and zero sizes instead of stating a type here. The field is
            // required and non-null.
            POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            // Same pattern as POrder, with Teigi.SAct.PEda as the source.
            PEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            // Bun is a required Int defaulting to 0. As a key field it tells apart rows that share
            // Code, POrder and PEda.
            Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9970), null, null);
            // fromPS is sourced from Teigi.TempFieldDefs.fromPS and is the fifth and last key
            // field.
            fromPS.SetFieldFromField(Teigi.TempFieldDefs.fromPS, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(15189), null, "");
            // Hokan is an optional checked-code string sized by IdSource.BumoLen.
            Hokan.SetField(MessageTranslator.TransMsg(3216), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // TanaZen and ZaikTana both use Teigi.StockFieldDefinitions.Zaik as their source, with
            // default 0. They differ in caption, in the flag after the sizes (true here, false for
            // ZaikTana) and in the later message argument.
            TanaZen.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(17545), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(17546), null, "");
            ZaikTana.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(11440), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31978), null, "");

            // Seiban and BEda are optional; BEda is an Int defaulting to 0.
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // EResult is an optional string of length 2000, and it is the only field here that
            // switches the IME on for input.
            EResult.SetField(MessageTranslator.TransMsg(17642), TFieldKind.UnKind, TFieldType.String, 2000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", MessageTranslator.TransMsg(17643), null, null);
            // ZStatus is a required Int limited to three choices with values 0, 1 and 2, each
            // carrying two translated texts. Its default 0 matches the first choice.
            ZStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, (object)0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(46539), MessageTranslator.TransMsg(46540)), new ChoiceItem(1, MessageTranslator.TransMsg(19801), MessageTranslator.TransMsg(46541)), new ChoiceItem(2, MessageTranslator.TransMsg(30783), MessageTranslator.TransMsg(46542)) }, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Note is an optional string of length 1000; SysNote below takes its definition from
            // Teigi.FieldMaster.Note instead.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // Goes through TransactionTable.Init, whose Inited check limits its base work to one
            // run; the lines after it still run on every call.
            base.Init();

            // Composite primary key. For example, rows (C1, P1, 1, 1, X) and (C1, P1, 1, 2, X)
            // differ only in Bun, so they are distinct keys. Indexs is not cleared here, unlike
            // the ProductStructureTable classes.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code, POrder, PEda, Bun, fromPS }, true);

            // Must follow the PrimaryIndex assignment so the composite key is in the list.
            setIndexList();
        }

        #endregion
        #region "フィールド"

        public FieldDef Code = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef fromPS = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef TanaZen = new FieldDef();
        public FieldDef ZaikTana = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef EResult = new FieldDef();
        public FieldDef ZStatus = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        #endregion
        #region "コンストラクタ、デストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public StockLotTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "XZLOT";
            TableCaption = MessageTranslator.TransMsg(46333);
            TableType = TTableType.Table;
            TableKind = TTableKind.Shuukei;
        }

        #endregion
    }

    #region SampleTable
    /// <summary>
    /// テンプレートフォーム作成支援ソフト用クラス
    /// </summary>
    public class SampleTable : TransactionTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // Passes through TransactionTable.Init and its one-time Inited check. The setFieldAll
            // above defines no columns and does not call the base.
            base.Init();

            // The primary index and both secondary indexes are given empty field lists.
            PrimaryIndex = new IndexDef(new FieldDef[] { }, true);
            Index1 = new IndexDef(new FieldDef[] { }, false);
            Index2 = new IndexDef(new FieldDef[] { }, false);

            setIndexList();
        }

        #endregion

        #region "コンストラクタ、デストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public SampleTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "XSAMPLE";
            TableCaption = MessageTranslator.TransMsg(32197);
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }

        #endregion
    }
    #endregion

    #region SampleView
    /// <summary>
    /// テンプレートフォーム作成支援ソフト用クラス for View
    /// </summary>
    public class SampleView : SelectView
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
        }

        /// <summary>
        /// ViewSelect
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                return "" ;
            }
        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // Runs SelectView.Init, which calls TxTable's Init and then chkViewSelect.
            base.Init();
        }

        #endregion

        #region "コンストラクタ、デストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public SampleView(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "VSAMPLE";
            TableCaption = MessageTranslator.TransMsg(32198);
            // Only the kind is replaced here, with Transaction in place of SelectView's UnKind.
            // TableType stays View as set by the SelectView constructor.
            TableKind = TTableKind.Transaction;
        }

        #endregion
    }
    #endregion

    #region TransactionTable
    /// <summary>
    /// ファイルクラス　テンプレート
    /// </summary>
    public class TransactionTable : TxTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            // TxTable's columns are set up first, then the input date and input PC columns shared
            // by the tables derived from this class.
            base.setFieldAll();

            //●●●●●●●●「入力日時」項目作成
            InputDate.SetField(MessageTranslator.TransMsg(3026), TFieldKind.FloatTimeStamp, TFieldType.Decimal, IdSource.NumKeta, 0, true , 0, TRequired.NullOK, TNotNull.NullOK, "", "" , TFieldTp.tpTeis, 10, null, ImeMode.NoControl, "", "all", "", MessageTranslator.TransMsg(13748), null , null );
            //●●●●●●●●「入力PC」項目作成
            InputUser.SetField(MessageTranslator.TransMsg(13749), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, true , ""  , TRequired.NullOK, TNotNull.NullOK, "", "" , TFieldTp.tpNon  , 10, null, System.Windows.Forms.ImeMode.NoControl, "", "all", "", "", null , null );

        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // After the first complete run Inited is true, and later calls return at once. The
            // flag is set only after base.Init returns, so if base.Init throws, the flag stays
            // false and the next call tries again.
            if (Inited) return;
            base.Init();

            Inited = true;
        }

        #endregion

        #region "フィールド"

        /// <summary>
        /// Declared per class; LocalTable derives from TxTable directly and so declares its own
        /// InputDate and InputUser.
        /// </summary>
        public FieldDef InputDate = new FieldDef();
        public FieldDef InputUser = new FieldDef();

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TransactionTable()
        {
        }

        #region "コンストラクタ、デストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public TransactionTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "CTABLE";
            TableCaption = MessageTranslator.TransMsg(2967);
            TableType = TTableType.Table;
            // Defaults for the class; derived constructors run after this and overwrite the name,
            // caption and kind.
            TableKind = TTableKind.Transaction;
        }
        #endregion
    }
    #endregion

    #region LocalTable
    /// <summary>
    /// ファイルクラス　独自テーブル用テンプレート
    /// </summary>
    public class LocalTable : TxTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            // TxTable's columns are set up first. Then UserID is taken from
            // Teigi.FieldMaster.UserID with TRequired.Misettei and non-null, and InputDate and
            // InputUser get the same arguments as in TransactionTable.
            base.setFieldAll();

            //●●●●●●●●「UserId」
            UserID.SetFieldFromField(Teigi.FieldMaster.UserID, MessageTranslator.TransMsg(24780), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.NullNG, "" , "" , TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "" , "", "", null, "");

            //●●●●●●●●「入力日時」項目作成
            InputDate.SetField(MessageTranslator.TransMsg(3026), TFieldKind.FloatTimeStamp, TFieldType.Decimal, IdSource.NumKeta, 0, true , 0, TRequired.NullOK, TNotNull.NullOK, "", "" , TFieldTp.tpTeis, 10, null, ImeMode.NoControl, "", "all", "", MessageTranslator.TransMsg(13748), null , null );
            //●●●●●●●●「入力PC」項目作成
            InputUser.SetField(MessageTranslator.TransMsg(13749), TFieldKind.UnKind, TFieldType.String, IdSource.InputUserLen, 0, true , ""  , TRequired.NullOK, TNotNull.NullOK, "", "" , TFieldTp.tpNon  , 10, null, System.Windows.Forms.ImeMode.NoControl, "", "all", "", "", null , null );

        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // There is no Inited check here, so each call runs the base Init again.
            base.Init();
        }

        #endregion

        #region "フィールド"
        /// <summary>
        /// UserID exists only in LocalTable; the other two repeat TransactionTable's columns for
        /// this separate branch.
        /// </summary>
        public FieldDef UserID = new FieldDef();
        public FieldDef InputDate = new FieldDef();
        public FieldDef InputUser = new FieldDef();
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LocalTable()
        {
        }

        #region "コンストラクタ、デストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public LocalTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            //初期化処理
            TableName = "CLOCALTABLE";
            TableCaption = MessageTranslator.TransMsg(32199);
            TableType = TTableType.Table;
            // Kind Kanri sets these local tables apart from the Master and Transaction kinds.
            TableKind = TTableKind.Kanri;
        }
        #endregion
    }
    #endregion

    #region SelectView
    /// <summary>
    /// ファイルクラス　基本View
    /// </summary>
    public class SelectView : TxTable
    {
        #region "クラス初期化処理"

        /// <summary>
        /// 項目作成
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();
        }

        /// <summary>
        ///初期化
        /// </summary>
        public override void Init()
        {
            // chkViewSelect is called only after the base Init has finished.
            base.Init();

            chkViewSelect();
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectView()
        {
        }

        #region "コンストラクタ、デストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">ライブラリ</param>
        public SelectView(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "VIEW";
            TableCaption = MessageTranslator.TransMsg(18656);
            // TableType View separates this branch from the Table classes. The name VIEW and kind
            // UnKind are defaults that derived views such as SampleView replace.
            TableType = TTableType.View;
            TableKind = TTableKind.UnKind;
        }
        #endregion

        public string SelectFields
        {
            get
            {
                // Starts empty and is rebuilt once per field, so the result follows the order in
                // which _fields.Values enumerates.
                string Rslt = "";

                foreach (FieldDef Fld in this._fields.Values)
                {
                    // For each field, the inner BetweenAddStr call combines TableBetu and Name
                    // with ".". The outer call then adds that piece to the running result with
                    // ",".
                    Rslt = AppStartup.Ui.BetweenAddStr(",", Rslt, AppStartup.Ui.BetweenAddStr(".", Fld.TableBetu, Fld.Name));
                }
                

                return Rslt;
            }
        }

        public void chkViewSelect()
        {
        }

    }
    #endregion
}
