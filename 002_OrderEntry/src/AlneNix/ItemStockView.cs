/*
 * Defines the read-only view VMITU as a SelectView. The constructor names the view, setFieldAll
 * describes the columns it exposes, and ViewSelect returns the SQL text that produces its rows.
 * That SQL is one union of six selects. Two of them give detail rows: qualifying rows from the
 * project table, and item-priced rows for branches that have none. The other four give totals at
 * successively higher levels over those same two sources. Each total level fills the key columns
 * it rolls up with 9999, or 99999, so its rows still carry values in all four key positions.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace AlneNix {
    //■■■ VU:各種実行予算計算用 VMITU ――――――――――――――
    public class ItemStockView : SelectView {   // ビューの定義
        /// <summary>
        /// Four of these eleven fields (Seiban, JobBranch, ItemBranch and NextEda) are set up in
        /// setFieldAll as tpKeyField and NullNG. The other seven are NullOK value columns.
        /// </summary>
        public FieldDef Seiban = new FieldDef();
        public FieldDef JobBranch = new FieldDef();
        public FieldDef Name = new FieldDef();
        /// <summary>
        /// The first select in ViewSelect aliases its four numeric columns with the Name of KVol,
        /// MTime, MPrice and MGaku. Every later select uses the literal names KVOL, MTIME, MPRICE
        /// and MGAKU instead.
        /// </summary>
        public FieldDef KVol = new FieldDef();
        public FieldDef Tani = new FieldDef();
        public FieldDef MTime = new FieldDef();
        public FieldDef MPrice = new FieldDef();
        public FieldDef MGaku = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef ItemBranch = new FieldDef();
        public FieldDef NextEda = new FieldDef();

        /// <summary>
        /// Only sets the view's identity: name VMITU, a translated caption and the ViewTransaction
        /// kind. No TableType is assigned here, unlike OrderLink and SalesOrder, and the columns
        /// are defined later in setFieldAll.
        /// </summary>
        public ItemStockView(SqlBuilder dbLib)
            : base(dbLib) {
            //ターゲットテーブル名("データベース名.テーブル名")またはビュー名
            TableName = "VMITU";
            //テーブルキャプション　ビューの意味
            TableCaption = MessageTranslator.TransMsg(18671);
            //テーブル種別
            TableKind = TTableKind.ViewTransaction;
        }//Fn

        /// <summary>
        /// Adds nothing to the base setup. Unlike the two table classes, it assigns no PrimaryIndex
        /// and makes no setIndexList call.
        /// </summary>
        public override void Init() {
            base.Init();
        }//Sb

        public override void setFieldAll() {
            // The base definition runs before any field of this view is filled in.
            base.setFieldAll();
            // The caption text of every field comes from MessageTranslator.TransMsg. Seiban is a
            // required key string whose length is IdSource.SeibanLen.
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen,
                0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField,
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // Integer key, passing 0 in the slot where the string fields pass null.
            JobBranch.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0,
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField,
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // Name is the only field in this view with ImeMode.On. Its length comes from
            // IdSource.NameLen.
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,
                0, null, ImeMode.On, "", "", "", "", null, null);
            // Decimal sized by IdSource.NumKeta and typed tpVolMitu. KVol, MTime, MPrice and MGaku
            // all share this sizing.
            KVol.SetField(MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta,
                0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVolMitu,
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // Tani has a fixed length of 4. Like MTime, MPrice and MGaku, it passes a translated
            // text in the last string argument, which the key fields leave empty.
            Tani.SetField(MessageTranslator.TransMsg(3128), TFieldKind.UnKind, TFieldType.String, 4,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,
                0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(24359), null, null);
            // MTime is the only field typed tpTime.
            MTime.SetField(MessageTranslator.TransMsg(18666), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta,
                0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime,
                0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13779), null, null);
            // MPrice and MGaku are set up identically apart from their captions: both are tpNTank
            // and carry the same translated text.
            MPrice.SetField(MessageTranslator.TransMsg(18667), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta,
                0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank,
                0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, null);
            MGaku.SetField(MessageTranslator.TransMsg(18668), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta,
                0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank,
                0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1019), null, null);
            // Vendor reuses the IdSource.BumoLen length and is typed tpChkCode.
            Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode,
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // ItemBranch and NextEda are integer keys set up like JobBranch.
            ItemBranch.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0,
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField,
                0, null, ImeMode.Off, "", "", "", "", null, null);
            NextEda.SetField(MessageTranslator.TransMsg(18208), TFieldKind.UnKind, TFieldType.Int, 0,
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField,
                0, null, ImeMode.Off, "", "", "", "", null, null);
        }//Sb

        /// <summary>
        /// Rebuilds the whole statement on every get from AppStartup table names and Database
        /// helpers, with no caching. The first column list casts each numeric column using the
        /// suffix that Database.DecimalTypeSuffix returns for its period setting.
        /// </summary>
        public override string ViewSelect {
            get {
                //発注
                string sh = " SEIBAN, BEDA, JEDA, NEXTEDA, h.NAME" +
                    ", cast(KVOL" +
                    Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " +
                    KVol.Name +
                    ", h.TANI1 as TANI"+
                    ", cast(MTIME" +
                    Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + MTime.Name +
                    ", cast(MPRICE" +
                    Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + MPrice.Name +
                    ", cast(MGAKU" +
                    Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + MGaku.Name +
                    ", VENDOR";
                // Column list for item-priced rows. MTIME is a cast zero, and MPRICE is the item
                // table's STUMIPRICE. MGAKU is STUMIPRICE times the project row's KVOL, for
                // example 250 × 4 = 1000. VENDOR comes from the item table rather than the project
                // row.
                string sm = "m.SEIBAN, m.BEDA, m.JEDA, m.NEXTEDA, h.NAME" +
                    ", cast(m.KVOL" +
                    Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as KVOL" +
                    ",h.TANI1 as TANI" +
                    ",cast(0" +
                    Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as MTIME" +
                    ",cast(i.STUMIPRICE" +
                    Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as MPRICE" +
                    ",cast((i.STUMIPRICE*m.KVOL)" +
                    Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as MGAKU" +
                    ", i.VENDOR";

                //一階層上部 納期なし部分での集計
                //発注
                string sh2 = " SEIBAN, BEDA, 9999 as JEDA, NEXTEDA," +
                    Database.MojiIns_Cast(MessageTranslator.TransMsg(2110)) +
                    " as NAME" +
                    ",cast(0" +
                    Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL" +
                    "," + Database.MojiIns_Cast("") + " as TANI" +
                    ",cast(sum(MTIME)" +
                    Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as MTIME" +
                    ", cast(sum(MPRICE)" +
                    Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as MPRICE" +
                    ",cast(sum(MGAKU)" +
                    Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as MGAKU" +
                    "," + Database.MojiIns_Cast("") + " as VENDOR";

                // Uncast columns for the inner union of the first total level. It adds ITEMKUBU,
                // RBAN and PSTATUS so the outer where clause can filter on them.
                string sh3 = " SEIBAN, BEDA, JEDA, NEXTEDA, h.NAME, KVOL, h.TANI1 as TANI" +
                    ", MTIME, MPRICE, MGAKU, VENDOR, ITEMKUBU, RBAN, PSTATUS";
                // Item-priced counterpart of sh3, with constants 0, 0 and 1 in the three filter
                // positions. The outer filter reads these through the first select's column names,
                // so 0, 0 and 1 always pass ITEMKUBU<>2, RBAN=0 and the PSTATUS exclusion.
                string sm2 = "m.SEIBAN, m.BEDA, m.JEDA, m.NEXTEDA, h.NAME, m.KVOL" +
                    ",h.TANI1 as TANI,0 as MTIME,i.STUMIPRICE as MPRICE,i.STUMIPRICE*m.KVOL as MGAKU" +
                    ", i.VENDOR,0 as ITEMKUBU,0 as RBAN,1 as STATUS";

                //1階層上分
                //発注

                string sh4 = " SEIBAN, BEDA, 9999 as JEDA, 9999 as NEXTEDA," +
                    Database.MojiIns_Cast(MessageTranslator.TransMsg(2111)) +
                    " as NAME" +
                    ",cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL" +
                    "," + Database.MojiIns_Cast("") + " as TANI" +
                    ",cast(sum(MTIME)" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as MTIME" +
                    ", cast(sum(MPRICE)" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as MPRICE" +
                    ",cast(sum(MGAKU)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as MGAKU" +
                    "," + Database.MojiIns_Cast("") + " as VENDOR";

                // Same text as sh3, repeated for the second total level.
                string sm3 = " SEIBAN, BEDA, JEDA, NEXTEDA, h.NAME, KVOL, h.TANI1 as TANI" +
                    ", MTIME, MPRICE, MGAKU, VENDOR, ITEMKUBU, RBAN, PSTATUS";

                // Same text as sm2, repeated for the second total level.
                string sm4 = "m.SEIBAN, m.BEDA, m.JEDA, m.NEXTEDA, h.NAME, m.KVOL" +
                    ",h.TANI1 as TANI,0 as MTIME,i.STUMIPRICE as MPRICE,i.STUMIPRICE*m.KVOL as MGAKU" +
                    ", i.VENDOR,0 as ITEMKUBU,0 as RBAN,1 as STATUS";


                //2階層上分
                //発注
                string sh5 = " SEIBAN,9999 as BEDA, 9999 as JEDA, 9999 as NEXTEDA," +
                    Database.MojiIns_Cast(MessageTranslator.TransMsg(32370)) +
                    " as NAME" +
                    ",cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL" +
                    "," + Database.MojiIns_Cast("") + " as TANI" +
                    ",cast(sum(MTIME)" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as MTIME" +
                    ",cast(sum(MPRICE)" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as MPRICE" +
                    ",cast(sum(MGAKU)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as MGAKU" +
                    "," + Database.MojiIns_Cast("") + " as VENDOR";
                // Same text as sh3, repeated for the third total level.
                string sm5 = " SEIBAN, BEDA, JEDA, NEXTEDA, h.NAME, KVOL, h.TANI1 as TANI" +
                    ", MTIME, MPRICE, MGAKU, VENDOR, ITEMKUBU, RBAN, PSTATUS";

                // Same text as sm2, repeated for the third total level.
                string sm6 = "m.SEIBAN, m.BEDA, m.JEDA, m.NEXTEDA, h.NAME, m.KVOL" +
                    ",h.TANI1 as TANI,0 as MTIME,i.STUMIPRICE as MPRICE,i.STUMIPRICE*m.KVOL as MGAKU" +
                    ", i.VENDOR,0 as ITEMKUBU,0 as RBAN,1 as STATUS";

                //3階層上
                //発注
                string sh6 = " SEIBAN,9999 as BEDA, 9999 as JEDA, 99999 as NEXTEDA," +
                    Database.MojiIns_Cast(MessageTranslator.TransMsg(17264)) +
                    " as NAME" +
                    ",cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as KVOL" +
                    "," + Database.MojiIns_Cast("") + " as TANI" +
                    ",cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as MTIME" +
                    ",cast(0" + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as MPRICE" +
                    ",cast(sum(MGAKU)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as MGAKU" +
                    "," + Database.MojiIns_Cast("") + " as VENDOR";
                // Same text as sh3, repeated for the fourth total level.
                string sm7 = " SEIBAN, BEDA, JEDA, NEXTEDA, h.NAME, KVOL, h.TANI1 as TANI" +
                    ", MTIME, MPRICE, MGAKU, VENDOR, ITEMKUBU, RBAN, PSTATUS";

                // Same text as sm2, repeated for the fourth total level.
                string sm8 = "m.SEIBAN, m.BEDA, m.JEDA, m.NEXTEDA, h.NAME, m.KVOL" +
                    ",h.TANI1 as TANI,0 as MTIME,i.STUMIPRICE as MPRICE,i.STUMIPRICE*m.KVOL as MGAKU" +
                    ", i.VENDOR,0 as ITEMKUBU,0 as RBAN,1 as STATUS";

                // Detail rows: project rows joined to the header table on CODE. A row is kept only
                // when ITEMKUBU is not 2, RBAN is 0 and PSTATUS is outside 7, 8, 77 and 88. This
                // same filter recurs in every part below.
                string sqlh =
                    "Select " + sh +
                    "\r\nfrom " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h " +
                    "\r\nwhere p.CODE=h.CODE and " +
                    " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ";
                // Fallback detail rows, covering only SEIBAN and BEDA pairs where no project row
                // passes that filter. Each such project row is priced from the item table, matched
                // on both CODE and BUMO; a row with no item match drops out of the join. For
                // example, a pair whose only rows have PSTATUS 7 appears here and not in sqlh.
                string sqlm =
                    "Select " + sm +
                    "\r\nfrom " + AppStartup.ProjTbl + " m," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
                    "\r\nwhere h.CODE=m.CODE and i.CODE=m.CODE and i.BUMO=m.BUMO " +
                    "\r\nand (not exists(select SEIBAN,BEDA from " + AppStartup.ProjTbl + " pp " +
                    "where pp.SEIBAN=m.SEIBAN and pp.BEDA=m.BEDA and " +
                    " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ) ) " +
                    "\r\nand BEDA in(select BEDA from " + AppStartup.ProjTbl + " mm where m.SEIBAN=mm.SEIBAN)";


                // First total level: both sources are unioned, refiltered, and grouped by SEIBAN,
                // BEDA and NEXTEDA. JEDA becomes 9999 and KVOL 0, TANI and VENDOR are empty, and
                // NAME is a translated label. MTIME, MPRICE and MGAKU are summed, so MGAKU values
                // of 300 and 700 give one row with 1000. MPRICE likewise becomes a sum of unit
                // prices.
                string nh2 =
                    "Select " + sh2 +
                    "\r\nfrom (" +
                    SQL.MakeUnionSQLStr("Union", new string[] { 
                        "Select " + sh3 + " from " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h " +
                            "where p.CODE=h.CODE and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ",
                        "Select " + sm2 + " from " + AppStartup.ProjTbl + " m," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
                            "where h.CODE=m.CODE and i.CODE=m.CODE and i.BUMO=m.BUMO " +
                            "and (not exists(select SEIBAN,BEDA from " + AppStartup.ProjTbl + " pp " +
                            "where pp.SEIBAN=m.SEIBAN and pp.BEDA=m.BEDA and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ) ) and BEDA in(select BEDA from " + AppStartup.ProjTbl + " mm where m.SEIBAN=mm.SEIBAN)"
                    }, "") +
                    ") tmp " +
                    "\r\nwhere " +
                    " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) " +
                    "\r\ngroup by SEIBAN,BEDA,NEXTEDA";


                // Second total level, grouped by SEIBAN and BEDA only. Both JEDA and NEXTEDA
                // become 9999, and the sums are built the same way.
                string nh4 =
                    "Select " + sh4 +
                    "\r\nfrom (" +
                    SQL.MakeUnionSQLStr("Union", new string[] { 
                        "Select " + sm3 + " from " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h " +
                            "where p.CODE=h.CODE and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ",
                        "Select " + sm4 + " from " + AppStartup.ProjTbl + " m," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
                            "where h.CODE=m.CODE and i.CODE=m.CODE and i.BUMO=m.BUMO " +
                            "and (not exists(select SEIBAN,BEDA from " + AppStartup.ProjTbl + " pp " +
                            "where pp.SEIBAN=m.SEIBAN and pp.BEDA=m.BEDA and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ) ) and BEDA in(select BEDA from " + AppStartup.ProjTbl + " mm where m.SEIBAN=mm.SEIBAN)"
                    }, "")  +
                    ") tmp " +
                    "\r\nwhere " +
                    " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) " +
                    "\r\ngroup by SEIBAN,BEDA";

                // Third total level, grouped by SEIBAN alone. BEDA, JEDA and NEXTEDA all become
                // 9999.
                string nh6 =
                    "Select " + sh5 +
                    "\r\nfrom (" +
                    SQL.MakeUnionSQLStr("Union", new string[] { 
                        "Select " + sm5 + " from " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h " +
                            "where p.CODE=h.CODE and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ",
                        "Select " + sm6 + " from " + AppStartup.ProjTbl + " m," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
                            "where h.CODE=m.CODE and i.CODE=m.CODE and i.BUMO=m.BUMO " +
                            "and (not exists(select SEIBAN,BEDA from " + AppStartup.ProjTbl + " pp " +
                            "where pp.SEIBAN=m.SEIBAN and pp.BEDA=m.BEDA and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ) ) and BEDA in(select BEDA from " + AppStartup.ProjTbl + " mm where m.SEIBAN=mm.SEIBAN)"
                    }, "") +
                    ") tmp1 " +
                    "\r\nwhere " +
                    " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) " +
                    "\r\ngroup by SEIBAN";

                // Fourth total level, also one row per SEIBAN. NEXTEDA is 99999, so this row's
                // keys differ from the third level's row, which has 9999 there. Only MGAKU is
                // summed; MTIME and MPRICE are zero. Its first inner branch filters only with
                // Database.NotEqOrNull on ITEMKUBU, but the outer where clause reapplies the full
                // filter.
                string nh8 =
                    "Select " + sh6 +
                    "\r\nfrom (" +
                    SQL.MakeUnionSQLStr("Union", new string[] { 
                        "Select " + sm7 + " from " + AppStartup.ProjTbl + " p," + AppStartup.HeadTbl + " h " +
                            "where p.CODE=h.CODE and " + Database.NotEqOrNull("ITEMKUBU", "2") + " ",
                        "Select " + sm8 + " from " + AppStartup.ProjTbl + " m," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
                            "where h.CODE=m.CODE and i.CODE=m.CODE and i.BUMO=m.BUMO " +
                            "and (not exists(select SEIBAN,BEDA from " + AppStartup.ProjTbl + " pp " +
                            "where pp.SEIBAN=m.SEIBAN and pp.BEDA=m.BEDA and " +
                            " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) ) ) and BEDA in(select BEDA from " + AppStartup.ProjTbl + " mm where m.SEIBAN=mm.SEIBAN)"
                    }, "") +
                    ") tmp2 " +
                    "\r\nwhere " +
                    " ITEMKUBU<>2 and RBAN=0 and (not(PSTATUS in(7,8,77,88))) " +
                    "\r\ngroup by SEIBAN";


                // Each of the six parts goes through Utils.KakkoChk before SQL.MakeUnionSQLStr
                // joins them with Union. Every total level sums the same filtered detail rows
                // directly, not the lower levels' totals.
                string rtn =
                    SQL.MakeUnionSQLStr("Union", new string[] { 
                        Utils.KakkoChk(sqlh), Utils.KakkoChk(sqlm), 
                        Utils.KakkoChk(nh2), Utils.KakkoChk(nh4), Utils.KakkoChk(nh6), Utils.KakkoChk(nh8)
                    }, "");

                return rtn;
            }
        }//Prp
    }//CL
}//NameSpc
