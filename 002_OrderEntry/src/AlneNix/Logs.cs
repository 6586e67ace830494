/*
 * Defines table and view schemas for two master/log pairs and for stock data: the XLJIK master log
 * and its VJIKA view, the XZAIK stock table, the XLZAI stock log and its VZAIK view, and the XZOLD
 * table. Each class follows the same cycle. Its constructor sets the table name, caption, type and
 * kind. setFieldAll fills its FieldDef members, mostly by copying shared definitions from Teigi.
 * Init then replaces the primary index and calls setIndexList. Log tables inherit every column of
 * their source class and add a log ID, an update kind and a creation time, which together make a
 * new key. Each view class inherits its log table's schema and builds its SELECT through
 * MakeLogViewSQL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    #region [テーブル構造関連 XLJIK（元帳）]

    /// <summary>
    /// Log table for the JikaMaster data. It inherits every JikaMaster column and adds three log
    /// columns: LID, MKubu and OrgDate. Its key is the creation time plus the log ID, so the same
    /// master row can appear many times, once per logged change.
    /// </summary>
    public class MasterLogTable : JikaMaster
    {
        #region [テーブル構造定義]
        public FieldDef LID = new FieldDef();    //	ログID
        public FieldDef MKubu = new FieldDef();  //	更新区分
        public FieldDef OrgDate = new FieldDef();    //	作成日時

        /// <summary>フィールド構造の定義
        /// </summary>
        public override void setFieldAll()
        {
            // LID is an auto-incrementing long that may not be null. It is named directly with the
            // literal "LID" rather than a translated message, and it is the second part of the
            // primary key set in Init.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null,
                           TRequired.NullOK, TNotNull.NullNG,
                           "", "", TFieldTp.tpId, 0, null, ImeMode.Off,
                           "", "", "", MessageTranslator.TransMsg(21867), null, null);

            // MKubu is a 2-character string that may not be null. It records which kind of update
            // produced the log row.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null,
                     TRequired.NullOK, TNotNull.NullNG,
                     "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                     "", "", "", MessageTranslator.TransMsg(33184), null, null);

            // OrgDate copies the shared Teigi.FieldMaster.OrgDate definition and is marked
            // required. It is the leading column of this table's primary key, so it must be filled
            // on every insert.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                              "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // base.setFieldAll runs after the three log fields are defined. This is the reverse of
            // StockTable, which calls its base first, so the two families differ in the order in
            // which their fields are set up.
            base.setFieldAll();
        }

        public override void Init()
        {
            base.Init();
            Indexs.Clear();   //親クラスでセットされているかもしれないから
            // Must come after base.Init and Indexs.Clear. Otherwise the master's own key, set by
            // the parent Init, would remain alongside this one. The key is OrgDate then LID, so
            // rows are identified by creation time first and log ID second.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            setIndexList();
        }
        #endregion

        /// <summary>
        /// Only fills in metadata; the fields and indexes are built later through setFieldAll and
        /// Init. The TTableKind.MasterLog kind marks this as the log side of a master.
        /// </summary>
        public MasterLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "XLJIK";
            TableCaption = MessageTranslator.TransMsg(37679);
            TableType = TTableType.Table;
            TableKind = TTableKind.MasterLog;
        }
    }

    /// <summary>
    /// View over the master log. It inherits all MasterLogTable fields and the OrgDate/LID key, and
    /// overrides only the name, caption, type, kind and the SELECT text.
    /// </summary>
    public class MasterLogView : MasterLogTable
    {
        public MasterLogView(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "VJIKA";
            TableCaption = MessageTranslator.TransMsg(37680);
            TableType = TTableType.View;
            TableKind = TTableKind.MasterView;
        }
        /// <summary>
        /// Recomputed on each read. It passes the log table instance first and the master table
        /// instance second, both taken from AppStartup, so those instances must exist before this
        /// property is read.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                return MakeLogViewSQL(AppStartup.LJikTbl, AppStartup.JikaTbl);
            }
        }
    }
    #endregion

    #region [テーブル構造関連 XZAIK（在庫マスターワーク）]

    /// <summary>
    /// Stock table keyed by code and department. It holds quantity counters, several unit prices
    /// and amounts, key dates and two note columns. StockLogTable and OldStockTable extend it and
    /// reuse all of these fields.
    /// </summary>
    public class StockTable : TransactionTable
    {
        #region [テーブル構造定義]
        public FieldDef Code = new FieldDef();  //	コード
        public FieldDef Rev = new FieldDef();  //	Ｒｅｖ
        public FieldDef Jyogai = new FieldDef();  //	除外区分
        public FieldDef Hokan = new FieldDef();  //	補完部門
        public FieldDef Zaik = new FieldDef();    //	在庫数浮動
        public FieldDef ZaikK = new FieldDef();    //	在庫数基準
        public FieldDef ZaikM = new FieldDef();    //	月繰越数
        public FieldDef MinasiZaik = new FieldDef();    //	みなし在庫
        public FieldDef TMIn = new FieldDef();    //	当入庫
        public FieldDef TMOut = new FieldDef();    //	当出庫
        public FieldDef TMOIn = new FieldDef();    //	補完入庫
        public FieldDef TMOOut = new FieldDef();    //	補完出庫
        public FieldDef TMHiki = new FieldDef();    //	当引当
        public FieldDef TMOHiki = new FieldDef();    //	補完引当
        public FieldDef TMKigenOut = new FieldDef();    //	期限切出庫数
        public FieldDef ChakushuZaik = new FieldDef();    //	着手在庫数
        public FieldDef SikaZaik = new FieldDef();    //	仕掛在庫数
        public FieldDef TanaZen = new FieldDef();    //	棚（在庫／滞留）前
        public FieldDef ZaikTana = new FieldDef();    //	棚（在庫数）補完
        public FieldDef SousuuIn = new FieldDef();    //	総数入(出数は不要)
        public FieldDef SousuuOut = new FieldDef();    //	総数出
        public FieldDef ASumPrice = new FieldDef();    //	Ａ総額
        public FieldDef ATumiPrice = new FieldDef();    //	Ａ積金
        public FieldDef TeikaSAct = new FieldDef();    //	標準原価
        public FieldDef TeikaTank = new FieldDef();    //	単価
        public FieldDef TeikaJika = new FieldDef();    //	時価
        public FieldDef TeikaBaik = new FieldDef();    //	売価
        public FieldDef TeikaRAct = new FieldDef();    //	評価単価(実際)
        public FieldDef Teika = new FieldDef();    //	評価単価
        public FieldDef TeikaFrom = new FieldDef();    //	評価単価適用先
        public FieldDef TeikaTumi = new FieldDef();    //	積金額
        public FieldDef SouKinGaku = new FieldDef();    //	総金額
        public FieldDef SouTumiKinGaku = new FieldDef();    //	総積金額
        public FieldDef SouOutKinGaku = new FieldDef();    //	総出金額
        public FieldDef Saigo = new FieldDef();    //	最後に使用した日付
        public FieldDef Genka = new FieldDef(); //原価引継部門
        public FieldDef FinalInDate = new FieldDef();    //	最終入庫日
        public FieldDef FinalOutDate = new FieldDef();    //	最終出庫日
        public FieldDef TanaSDate = new FieldDef();    //	棚卸日
        public FieldDef ZenTanaDate = new FieldDef();    //	前回棚卸日
        public FieldDef Note = new FieldDef();    //	備考
        public FieldDef SysNote = new FieldDef();    //	システム使用欄

        /// <summary>フィールド構造の定義
        /// </summary>
        public override void setFieldAll()
        {
            // base.setFieldAll runs first, so the TransactionTable fields are defined before the
            // stock fields. The derived log and old-stock classes define their extra fields before
            // calling this method.
            base.setFieldAll();

            // Code copies Teigi.FieldMaster.HeadCode, is required and may not be null. As the
            // first column of the primary key, it is required in every row.
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                       TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       null, null, null, "", null, "");

            Rev.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",
                      null, null, "", null, "");

            // Jyogai is an integer kind with a default of 0. The check expression limits it to 0
            // or 1, matching the two ChoiceItem entries, each of which carries two translated
            // texts. The expression reads Jyogai.Name at the point this call's arguments are
            // built.
            Jyogai.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(6416), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                       TRequired.NullOK, TNotNull.NullOK, Jyogai.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31972), MessageTranslator.TransMsg(31973)), new ChoiceItem(1, MessageTranslator.TransMsg(31974), MessageTranslator.TransMsg(31975)) }, ImeMode.NoControl, "",
                       null, null, "", null, "");

            // The department is required and defaults to IdSource.DefaultBumo. Since it is half
            // of the primary key, rows without an explicit department all fall under that default.
            Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3068), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo,
                       TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       null, null, null, MessageTranslator.TransMsg(3216), null, "");

            // Zaik copies Teigi.FieldMaster.FloatVol and uses the tpZaik display type. Unlike the
            // quantity fields below, its source is the shared master definition rather than the
            // stock definitions in Teigi.
            Zaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3126), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(31976), null, "");

            // ZaikK and every quantity field down to SousuuOut copy
            // Teigi.StockFieldDefinitions.Zaik, so they share its type and size. Each is nullable
            // with a default of 0, so a new row starts with all counters at zero.
            ZaikK.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3130), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(968), null, "");

            ZaikM.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3132), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, "", null, "");

            MinasiZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(20473), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(20474), null, "");

            TMIn.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3136), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                      "", null, null, MessageTranslator.TransMsg(13763), null, "");

            TMOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3138), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(964), null, "");

            TMOIn.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3140), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(970), null, "");
            // TMOOut, TMHiki and TMOHiki continue the same pattern from the shared Zaik
            // definition: optional, nullable and defaulting to 0. Only their captions and
            // descriptions differ.
            TMOOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3142), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(18661), null, "");
            TMHiki.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3144), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                      "", null, null, MessageTranslator.TransMsg(971), null, "");
            TMOHiki.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3146), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                      "", null, null, MessageTranslator.TransMsg(974), null, "");
            // TMKigenOut, ChakushuZaik, SikaZaik and TanaZen follow the same quantity pattern. Any
            // change to StockFieldDefinitions.Zaik in Teigi changes all of these columns together.
            TMKigenOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(23703), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(23704), null, "");
            ChakushuZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(21515), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(21516), null, "");
            SikaZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(4670), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(31977), null, "");
            TanaZen.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(17545), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                      "", null, null, MessageTranslator.TransMsg(17546), null, "");
            ZaikTana.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(11440), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                     TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                     "", null, null, MessageTranslator.TransMsg(31978), null, "");
            // Only an inbound total and an outbound total are kept. The field comments state that
            // no separate outbound count is needed here.
            SousuuIn.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3155), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                       "", null, null, MessageTranslator.TransMsg(982), null, "");
            SousuuOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(3156), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(977), null, "");

            // ASumPrice is the one price field taken from Teigi.Tank.SPrice, and it uses the
            // tpZTank display type. The price fields after it copy
            // Teigi.StockFieldDefinitions.ASumPrice instead, so they share that definition's type
            // and precision.
            ASumPrice.SetFieldFromField(Teigi.Tank.SPrice, MessageTranslator.TransMsg(3157), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZTank, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(978), null, "");
            ATumiPrice.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(3159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                         TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                         "", null, null, MessageTranslator.TransMsg(31979), null, "");
            // TeikaSAct through Teika are unit-price columns, each optional with a default of 0.
            // Because they share one source definition, their storage format can only be changed
            // there.
            TeikaSAct.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(23986), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(23987), null, "");
            TeikaTank.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(23988), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(23989), null, "");
            TeikaJika.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(23992), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(23993), null, "");
            TeikaBaik.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(23990), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(23991), null, "");
            TeikaRAct.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(24111), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(24112), null, "");
            Teika.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(24274), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                     TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                     "", null, null, MessageTranslator.TransMsg(23994), null, "");
            // TeikaFrom copies the string kind definition StrKubun and defaults to null, unlike
            // its numeric neighbours that default to 0. An unset value is therefore stored as
            // empty rather than zero.
            TeikaFrom.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(23995), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(23996), null, "");
            TeikaTumi.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, MessageTranslator.TransMsg(23997), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(24358), null, "");
            // SouKinGaku copies Teigi.Tank.SouKingaku and uses the tpGaku display type.
            // SouTumiKinGaku and SouOutKinGaku then copy Teigi.StockFieldDefinitions.SouKinGaku.
            // SouTumiKinGaku reuses description message 3161 from this field.
            SouKinGaku.SetFieldFromField(Teigi.Tank.SouKingaku, MessageTranslator.TransMsg(3160), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                         TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0, null, ImeMode.NoControl,
                         "", null, null, MessageTranslator.TransMsg(3161), null, "");
            SouTumiKinGaku.SetFieldFromField(Teigi.StockFieldDefinitions.SouKinGaku, MessageTranslator.TransMsg(14391), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                             TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                             "", null, null, MessageTranslator.TransMsg(3161), null, "");
            SouOutKinGaku.SetFieldFromField(Teigi.StockFieldDefinitions.SouKinGaku, MessageTranslator.TransMsg(3162), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,
                            TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                            "", null, null, MessageTranslator.TransMsg(25629), null, "");
            // Saigo and the four date fields below copy Teigi.FieldMaster.Date. They are optional
            // and default to null, so a stock row can exist before any movement or stocktake date
            // is known.
            Saigo.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3170), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                         TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                         "", null, null, MessageTranslator.TransMsg(45410), null, "");
            // Like Hokan, this department is required and falls back to IdSource.DefaultBumo when
            // no value is given.
            Genka.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(15628), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo,
                        TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                        "", null, null, MessageTranslator.TransMsg(15629), null, "");
            FinalInDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(45411), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                              "", null, null, MessageTranslator.TransMsg(45412), null, "");
            FinalOutDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(45413), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                               TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                               "", null, null, MessageTranslator.TransMsg(45414), null, "");
            TanaSDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(45415), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                            TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                            "", null, null, MessageTranslator.TransMsg(45416), null, "");
            ZenTanaDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(45417), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                              "", null, null, MessageTranslator.TransMsg(45418), null, "");
            // Note and SysNote use Misettei for both the required and not-null flags instead of
            // NullOK or NullNG. Each uses the same translated message for its caption and its
            // description.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                     TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                     "", "", "", MessageTranslator.TransMsg(3209), null, "");
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                          TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                          "", "", "", MessageTranslator.TransMsg(45037), null, "");
        }

        public override void Init()
        {
            base.Init();
            // The key is Code then Hokan, giving one row per code per department. Since Hokan
            // defaults to IdSource.DefaultBumo, two rows with the same code and no explicit
            // department would clash on this key.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code, Hokan }, true);
            setIndexList();
        }
        #endregion

        /// <summary>
        /// Sets the stock table metadata with TTableKind.Kanri. The field and index definitions
        /// come later through setFieldAll and Init.
        /// </summary>
        public StockTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "XZAIK";
            TableCaption = MessageTranslator.TransMsg(15923);
            TableType = TTableType.Table;
            TableKind = TTableKind.Kanri;
        }
    }
    #endregion

    #region [テーブル構造関連 XLZAI（在庫ログ）]

    /// <summary>
    /// Log of stock rows. It inherits every StockTable column, and so every TransactionTable column
    /// too, and adds LID, MKubu and OrgDate. Because Init replaces the key, each logged change to a
    /// code/department pair becomes its own row.
    /// </summary>
    public class StockLogTable : StockTable
    {
        #region [テーブル構造定義]
        public FieldDef LID = new FieldDef();    //	ログID
        public FieldDef MKubu = new FieldDef();  //	更新区分
        public FieldDef OrgDate = new FieldDef();    //	作成日時

        /// <summary>フィールド構造の定義
        /// </summary>
        public override void setFieldAll()
        {
            // Same three log fields as MasterLogTable: an auto-increment long ID, a 2-character
            // update kind and a required creation time. They are defined separately here because
            // this class derives from StockTable, not from MasterLogTable.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null,
                           TRequired.NullOK, TNotNull.NullNG,
                           "", "", TFieldTp.tpId, 0, null, ImeMode.Off,
                           "", "", "", MessageTranslator.TransMsg(21867), null, null);

            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null,
                     TRequired.NullOK, TNotNull.NullNG,
                     "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                     "", "", "", MessageTranslator.TransMsg(33184), null, null);

            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
                              TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                              "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // Calling base last means StockTable.setFieldAll, and through it
            // TransactionTable.setFieldAll, runs after the log fields are set.
            base.setFieldAll();
        }

        public override void Init()
        {
            base.Init();
            Indexs.Clear();   //親クラスでセットされているかもしれないから
            // StockTable.Init has already set Code/Hokan as the primary index and called
            // setIndexList. After Indexs is cleared, OrgDate/LID becomes the key and setIndexList
            // runs a second time with it. Code and Hokan therefore do not have to be unique here.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            setIndexList();
        }
        #endregion

        /// <summary>
        /// Uses TTableKind.KanriLog, the stock counterpart of MasterLog on MasterLogTable.
        /// </summary>
        public StockLogTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "XLZAI";
            TableCaption = MessageTranslator.TransMsg(37681);
            TableType = TTableType.Table;
            TableKind = TTableKind.KanriLog;
        }
    }

    /// <summary>
    /// View over the stock log. It keeps the StockLogTable fields and the OrgDate/LID key, and
    /// changes only the metadata and SELECT text.
    /// </summary>
    public class StockLogView : StockLogTable
    {
        public StockLogView(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "VZAIK";
            TableCaption = MessageTranslator.TransMsg(37682);
            TableType = TTableType.View;
            TableKind = TTableKind.KanriView;
        }
        /// <summary>
        /// Passes the stock log table first and the stock table second, both from AppStartup. This
        /// mirrors MasterLogView, which uses the master log and master tables.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                return MakeLogViewSQL(AppStartup.LZaiTbl, AppStartup.ZaikTbl);
            }
        }
    }
    #endregion

    #region [テーブル構造関連 ZOLD（旧在庫マスターワーク）]
    /// <summary>
    /// Copy of the stock table with one extra leading column, Y4mmdd. The same code and department
    /// can be stored once for each Y4mmdd value.
    /// </summary>
    public class OldStockTable : StockTable
    {
        #region [テーブル構造定義]
        /// <summary>
        /// 棚卸データの区分
        /// </summary>
        public FieldDef Y4mmdd = new FieldDef();    //	締日

        /// <summary>フィールド構造の定義
        /// </summary>
        public override void setFieldAll()
        {
            // Y4mmdd is a required 8-character string whose kind is set to DateTime. It has an
            // empty description and is named by a translated message like most fields here.
            Y4mmdd.SetField(MessageTranslator.TransMsg(23890), TFieldKind.DateTime, TFieldType.String, 8, 0,
                      false, null, TRequired.NullNG, TNotNull.NullNG,
                      "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                      "", "", "", "", null, null);

            // base.setFieldAll runs after Y4mmdd is defined, which gives the same ordering as the
            // log classes.
            base.setFieldAll();
        }

        public override void Init()
        {
            base.Init();
            Indexs.Clear();   //親クラスでセットされているかもしれないから
            // Replaces the Code/Hokan key from StockTable.Init with Y4mmdd, Code, Hokan. Without
            // the Clear above, the indexes built by the parent Init would remain in Indexs.
            PrimaryIndex = new IndexDef(new FieldDef[] { Y4mmdd, Code, Hokan }, true);
            setIndexList();
        }
        #endregion

        /// <summary>
        /// Uses the same TTableKind.Kanri kind as StockTable, not a log kind, under its own table
        /// name XZOLD.
        /// </summary>
        public OldStockTable(SqlBuilder dbLib)
            : base(dbLib)
        {
            TableName = "XZOLD";
            TableCaption = MessageTranslator.TransMsg(31981);
            TableType = TTableType.Table;
            TableKind = TTableKind.Kanri;
        }
    }
    #endregion
}
