/*
 * Defines the schema for an order/receipt detail table, a log table derived from it, and a view
 * over that log. OrderReceiptTable declares one FieldDef per column. Its constructor sets the
 * table name and kind, setFieldAll fills in each column's attributes, and Init builds a unique key
 * on SOrder plus SEda along with three lookup indexes. OrderReceiptLogTable inherits every column,
 * adds LID, MKubu and OrgDate, renames the table, and replaces all inherited indexes with a single
 * key on OrgDate plus LID. OrderReceiptLogView keeps the log schema and returns view SQL built
 * from two AppStartup table objects.
 */
using System.Collections.Generic;

namespace AlneNix
{
    #region "設計部分・・・XRES専用（伝票明細）"
    /// <summary>
    /// Each FieldDef starts empty at construction and gets its caption, type, length, nullability
    /// and choices only when setFieldAll runs, so the table schema is incomplete until then.
    /// </summary>
    public class OrderReceiptTable : TransactionTable
    {
        //フィールド
        public FieldDef SOrder = new FieldDef();                //伝票№
        /// <summary>
        /// Paired with SOrder, this forms the unique primary key built in Init, so one document
        /// number can own many detail rows told apart by this branch number.
        /// </summary>
        public FieldDef SEda = new FieldDef();              //伝票枝番
        public FieldDef Code = new FieldDef();                  //商品記号
        public FieldDef CCode = new FieldDef();                 //相手商品記号
        public FieldDef Cust = new FieldDef();                  //取引先記号
        /// <summary>
        /// Takes only the values 0, 1 and 2, which are the choices defined in setFieldAll; unlike
        /// SLevel, no check expression restricts it.
        /// </summary>
        public FieldDef RStatus = new FieldDef();               //略記状態
        public FieldDef SLevel = new FieldDef();                //略記レベル
        public FieldDef CDate = new FieldDef();                 //取消日
        public FieldDef HDate = new FieldDef();                 //希望納期
        public FieldDef NDate = new FieldDef();                 //纏め納期
        /// <summary>
        /// CVol and KVol share one template field; KVol is also the upper bound for TJitu through
        /// the check expression in setFieldAll.
        /// </summary>
        public FieldDef CVol = new FieldDef();        //注文数
        public FieldDef KVol = new FieldDef();         //未欠数
        public FieldDef Opt = new FieldDef();                   //オプション記号
        public FieldDef Price = new FieldDef();                 //単価
        public FieldDef CRate = new FieldDef();                 //通貨レート
        public FieldDef Tax = new FieldDef();             //消費税額
        public FieldDef Nouba = new FieldDef();                 //調達納場
        public FieldDef JDate = new FieldDef();                 //日計をあげた日
        public FieldDef KariVol = new FieldDef();               //仮引当数
        /// <summary>
        /// Limited by the check "(TJITU&lt;=KVOL)", so this value may never exceed KVol on the same
        /// row.
        /// </summary>
        public FieldDef TJitu = new FieldDef();          //不良−引当完了数
        public FieldDef TJituM = new FieldDef();    //不良−返却完了数
        public FieldDef Hokan = new FieldDef();                 //出庫納場
        public FieldDef Eigyou = new FieldDef();           //営業担当者
        /// <summary>
        /// Restricted to 0 or 1 by its check expression; unlike RStatus, it has no choice list.
        /// </summary>
        public FieldDef Mihanei = new FieldDef();               //未反映管理
        public FieldDef DoFukusuu = new FieldDef();     //同時発行複数税抜単価://2010.07.15
        public FieldDef DoSeiban = new FieldDef();              //同時発行製番管理:////2010.07.15
        public FieldDef LinkSlip = new FieldDef();              //連携伝票
        public FieldDef SPickKu = new FieldDef();               //出庫登録状態
        public FieldDef HVol = new FieldDef();         //保留数
        public FieldDef PSumi = new FieldDef();                 //PDF作成状態
        /// <summary>
        /// Declared with TFieldKind.ID as a required integer, which sets it apart from the other
        /// columns, all of which use TFieldKind.UnKind.
        /// </summary>
        public FieldDef BID = new FieldDef();                   //XRESヘッダークラスへのポインタ（COS）
        public FieldDef Note = new FieldDef();                  //備考項目
        public FieldDef SysNote = new FieldDef();               //Tx管理備考
        public FieldDef WAtrn = new FieldDef();                 //倉庫在庫用

        //プロパティ
        public OrderReceiptTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // Because a base constructor runs before the derived one, the log table and log view
            // overwrite this name and the other table settings in their own constructors.
            this.TableName = "XRECE";
            this.TableCaption = MessageTranslator.TransMsg(784); //"受注・販売データ";
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.Transaction;
        }

        // override関数
        public override void setFieldAll()
        {
            // Base definitions are applied first here; the log subclass reverses this order by
            // defining its own three columns before calling this method.
            base.setFieldAll();
            // Key column: a string whose length comes from IdSource.OrderLen, marked tpKeyField,
            // and required under both the TRequired and TNotNull settings.
            SOrder.SetField(MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082), null, null); //伝票No
            // SetFieldFromField takes its template from Teigi.FieldMaster.PEda, and type Unknown
            // with size 0 is passed. SetField calls, like the one above, instead spell out the
            // type and length explicitly.
            SEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1082), null, ""); //PAndel, DAndel,    '伝票枝番
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, ""); //HCode,            '商品記号
            CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344), null, null); //"CCode",           '相手商品記号;
            Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, ""); //'注文主記号
            // Three ChoiceItems with the values 0 to 2, each carrying a translated label and a
            // second translated text; the default argument is 0.
            RStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31962), MessageTranslator.TransMsg(32136)), new ChoiceItem(1, MessageTranslator.TransMsg(7740), MessageTranslator.TransMsg(32137)), new ChoiceItem(2, MessageTranslator.TransMsg(32138), MessageTranslator.TransMsg(32139)) }, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null); //"RSTATUS",         'レーシングステータス（未払い・発行済み・引当）
            // The check expression "in(0,1,2,3)" matches the four ChoiceItems, so the database and
            // the choice list accept the same value set.
            SLevel.SetField(MessageTranslator.TransMsg(3352), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, SLevel.Name + " in(0,1,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(32140), MessageTranslator.TransMsg(32141)), new ChoiceItem(1, MessageTranslator.TransMsg(3232), MessageTranslator.TransMsg(32142)), new ChoiceItem(2, MessageTranslator.TransMsg(14598), MessageTranslator.TransMsg(32143)), new ChoiceItem(3, MessageTranslator.TransMsg(3723), MessageTranslator.TransMsg(32144)) }, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null); //"SLEVEL",          '略記レベル（0:発注明細情報あり、1:発注明細出力済み、2:発注終了、3:納品完了、新規）;
            // Dates are stored as 9-character strings tagged tpDate. CDate and HDate are required,
            // while NDate below passes NullOK for both nullability settings.
            CDate.SetField(MessageTranslator.TransMsg(3353), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null); //'CDate, ADate2,    '取消処理日
            HDate.SetField(MessageTranslator.TransMsg(3317), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32145), null, null); //"Hdate, ADate3,    '希望納期
            NDate.SetField(MessageTranslator.TransMsg(4596), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32146), null, null); //"NDATE, ADate4,    '纏め納期
            // CVol and KVol (next line) use the FloatIVol template with TRequired.NullNG but
            // TNotNull.NullOK, so the two nullability flags differ here.
            CVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(34643), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1087), null, ""); //'出荷数
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpIVol, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1092), null, ""); //'返却数
            // Copies the option column definition from Teigi.Parts.Opt and leaves both nullability
            // settings as Misettei instead of choosing NullOK or NullNG.
            Opt.SetFieldFromField(Teigi.Parts.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(1092), null, ""); //OptCode,          'オプション記号
            // Price and Tax are passed as TFieldType.Decimal with a default of 0, while the
            // quantity columns above pass Unknown and take their type from the FloatIVol template.
            Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3355), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJCTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1093), null, ""); //JPrice,           '単価
            CRate.SetFieldFromField(Teigi.Curr.CRateS, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, ""); //CRate,            '通貨レート
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, ""); //JTax,             '消費税額
            Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null); //"Nouba",           '調達納場
            JDate.SetField(MessageTranslator.TransMsg(3357), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null); //"JDate",           '日計をあげた日
            KariVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3247), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1036), null, ""); //'出荷予約数
            // The check "(TJITU<=KVOL)" names the columns literally, whereas the other checks
            // build their column name from the field's Name, so a rename has to be reflected in
            // this string by hand.
            TJitu.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "(TJITU<=KVOL)", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1094), null, ""); //"TJitu",           '出荷登録済数
            TJituM.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(5243), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32147), null, ""); //"TJituM",          '不良−返却完了数
            Hokan.SetField(MessageTranslator.TransMsg(3361), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(9965), null, null); //"Hokan",           '出庫納場
            Eigyou.SetField(MessageTranslator.TransMsg(34644), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
            // Allows only 0 or 1 through its check expression and defaults to 0.
            Mihanei.SetField(MessageTranslator.TransMsg(3360), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, Mihanei.Name + " in(0,1)", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32148), null, null); //"MIHANEI",         '未反映管理 予定受注・発注のとき（0:残，1:振替）
            DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, ""); //'同時発行複数単価（同時発行・複数/税抜単価）
            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, ""); //2010.07.15
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15177), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836), null, ""); //HVol,             '保留数
            // The check expression allows 0 or 1; choice 0 has empty texts, so only value 1 shows
            // a label.
            LinkSlip.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33124), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LinkSlip.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33171)) }, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, ""); //'連携伝票
            // The check expression allows 0, 1 or 2, matching three ChoiceItems whose second text
            // is empty.
            SPickKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44552), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, SPickKu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(44553), ""), new ChoiceItem(1, MessageTranslator.TransMsg(44554), ""), new ChoiceItem(2, MessageTranslator.TransMsg(44555), "") }, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // A one-character string whose only listed choice is "L"; because it is NullOK, the
            // column may also stay empty.
            PSumi.SetField(MessageTranslator.TransMsg(31993), TFieldKind.UnKind, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("L", MessageTranslator.TransMsg(32150), "") }, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null); //'PSumi,            'PDF作成状態（L：レーザーアリ）
            // The caption is the literal "BID" rather than a translated message, and the field is
            // the only one here declared with TFieldKind.ID.
            BID.SetField("BID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);  //ポインタ項目
            // TRequired.NullOK is paired with TNotNull.NullNG, so the two nullability flags
            // disagree for this column.
            WAtrn.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(35025), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(45419), null, ""); //fDef.BID,         'ヘッダ見出しへ連携したかどうか;
            // Note and SysNote both allow 1000 characters and set ImeMode.On for free-text entry.
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null); //"Note",            '備考項目
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null); //"SysNote",         'TX管理備考
        }

        /// <summary>
        /// base.Init runs first, then the key and the three index properties are assigned, and
        /// setIndexList is called last so it sees every assignment.
        /// </summary>
        public override void Init()
        {
            //Index numbers
            base.Init();

            //テーブルに対する鍵を定義
            this.PrimaryIndex = new IndexDef(new FieldDef[] { this.SOrder, this.SEda }, true);
            // These three secondary indexes on Code, Cust and HDate are non-unique (false),
            // because many detail rows can share a product, customer or requested date.
            this.Index1 = new IndexDef(new FieldDef[] { this.Code }, false);
            this.Index2 = new IndexDef(new FieldDef[] { this.Cust }, false);
            this.Index3 = new IndexDef(new FieldDef[] { this.HDate }, false);
            // Must follow the index assignments above; the log subclass calls this method again
            // after replacing the indexes.
            this.setIndexList();
        }
    }
    #endregion

    #region "設計部分・・・XLRESE専用（伝票明細ログ）"
    /// <summary>
    /// Inherits every detail column and adds a log ID, an operation type and OrgDate, while reusing
    /// the detail table's field setup and index logic through base calls.
    /// </summary>
    public class OrderReceiptLogTable : OrderReceiptTable
    {
        //フィールド
        public FieldDef LID = new FieldDef();                   //論理削除要素
        /// <summary>
        /// A 2-character string that is NullNG under TNotNull.
        /// </summary>
        public FieldDef MKubu = new FieldDef();              //処理区分
        /// <summary>
        /// Part of the log table's primary key together with LID.
        /// </summary>
        public FieldDef OrgDate = new FieldDef();               //障害検知用：論理削除要素

        //プロパティ
        public OrderReceiptLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            // Replaces the "XRECE" name and the Transaction kind set by the base constructor,
            // which has already run.
            this.TableName = "XLREC";
            this.TableCaption = MessageTranslator.TransMsg(32620); //"受発注ログデータ";
            this.TableType = TTableType.Table;
            this.TableKind = TTableKind.TransactionLog;
        }
        // override関数
        public override void setFieldAll()
        {
            // TFieldType.AutoIncLong with tpId, so the database generates the value; it is
            // TRequired.NullOK but TNotNull.NullNG.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null); //"Auto increment";
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null); //処理区分（新規登録・変更・取消）
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");
            // Called after the three log columns are defined, so all inherited detail columns are
            // configured here as well.
            base.setFieldAll();
        }

        public override void Init()
        {
            // base.Init first builds the detail table's key on SOrder and SEda and its three
            // indexes, and the lines that follow discard them.
            base.Init();
            // Clearing Indexs and nulling Index1 to Index3 drops everything the base Init
            // registered, so the log table keeps none of the detail table's lookup indexes.
            this.Indexs.Clear();
            Index1 = null;
            Index2 = null;
            Index3 = null;
            //論理IDにPrimary keyを設定
            this.PrimaryIndex = new IndexDef(new FieldDef[] { this.OrgDate, this.LID }, true);
            // Registers the indexes again after the reset, leaving only the unique key on OrgDate
            // and LID.
            this.setIndexList();
        }
    }
    #endregion

    #region "設計部分・・・VLRESE専用（伝票明細ログ）"
    /// <summary>
    /// Keeps the full log schema but is marked as a view whose rows come from the SQL in ViewSelect
    /// instead of from its own stored table.
    /// </summary>
    public class OrderReceiptLogView : OrderReceiptLogTable
    {
        /// <summary>
        /// The SQL is rebuilt from AppStartup.LRecTbl and AppStartup.ReceTbl by MakeLogViewSQL each
        /// time this property is read.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                return MakeLogViewSQL(AppStartup.LRecTbl, AppStartup.ReceTbl);
            }
        }
        //プロパティ
        public OrderReceiptLogView(SqlBuilder dbLib)
            : base(dbLib)
        {
            // Overwrites the "XLREC" name set by the log table constructor, which ran first.
            this.TableName = "VLREC";
            this.TableCaption = MessageTranslator.TransMsg(36446);//"受発注ログデータ" '2016.04.17
            // TableType.View together with TableKind.TransactionView marks this object as a view
            // over the log.
            this.TableType = TTableType.View;
            this.TableKind = TTableKind.TransactionView;
        }
    }
    #endregion
}
