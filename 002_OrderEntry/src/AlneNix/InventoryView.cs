/*
 * Builds a read-only aggregated inventory view named VUKEB. Its SQL stacks many sub-selects with
 * union all, each tagged with a numeric kubu. InventoryView declares one FieldDef per output
 * column and configures them in setFieldAll. ViewList and ViewSelect expose the column list and
 * the SQL text. Every branch of the union fills the same column set in the same order. Each branch
 * puts its quantity into one or two of the eight in/out columns and zero into the rest. The outer
 * query casts those quantities and joins the head table to supply NAME.
 */
using System;
using System.Windows.Forms;


namespace AlneNix
{
    // クラス定義
    public class InventoryView : SelectView
    {
        /// <summary>
        /// Holds the numeric branch tag that ViewSelect writes as the first column of every
        /// sub-select. Examples are -1, 0 and 1 for closing stock and 2 through 33 for movement
        /// rows.
        /// </summary>
        public FieldDef Kubu = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Name = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef AKubu = new FieldDef();
        public FieldDef AKubu2 = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef ZaikIn = new FieldDef();
        public FieldDef ZaikOut = new FieldDef();
        public FieldDef ZaikKIn = new FieldDef();
        public FieldDef ZaikKOut = new FieldDef();
        public FieldDef ZaikSIn = new FieldDef();
        public FieldDef ZaikSOut = new FieldDef();
        public FieldDef ZaikMIn = new FieldDef();
        public FieldDef ZaikMOut = new FieldDef();
        public FieldDef OyaOrder = new FieldDef();
        public FieldDef OyaEda = new FieldDef();
        public FieldDef OyaKBan = new FieldDef();
        public FieldDef OyaBun = new FieldDef();
        public FieldDef OyaCode = new FieldDef();
        public FieldDef OyaBumo = new FieldDef();
        public FieldDef OyaVendor = new FieldDef();
        public FieldDef KEda = new FieldDef();

        // 初期化
        public InventoryView(SqlBuilder dbLib) : base(dbLib)
        {
            // The view's name and kind are fixed here. The caption is looked up through
            // MessageTranslator by message number rather than held as a literal.
            TableName = "VUKEB";
            TableCaption= MessageTranslator.TransMsg(11291);
            TableKind = TTableKind.ViewShuukei;
        }


        // ---------
        // 配列設定
        // ---------

        public override void setFieldAll()
        {
            // Base setup runs first; this view's columns are configured after it.
            base.setFieldAll();

            // Kubu gets only a column name and an Int type, with no caption or length. It carries
            // the branch tag from ViewSelect.
            Kubu.SetField("kubu", TFieldKind.UnKind, TFieldType.Int, 0, 0);
            // Code is the only SetField column marked NullNG here; the other plain columns accept
            // nulls.
            Code.SetField(MessageTranslator.TransMsg(1739), "s", TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG,
                TNotNull.NullNG, "", "", TFieldTp.tpChkCode);
            Name.SetField(MessageTranslator.TransMsg(1740), "n", TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpNon);
            Hokan.SetField(MessageTranslator.TransMsg(3068), "s", TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            // A length of 9 fits the FDATE that ClosingStockColumns builds: an 8-character key
            // followed by '9'. For kubu 1 the key is the literal 99999999, so FDATE becomes
            // 999999999.
            FDate.SetField(MessageTranslator.TransMsg(8758), "s", TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpDate);

            // AKubu and AKubu2 take their definition from the matching Teigi.SAct field. Type and
            // null rules are passed as Unknown and Misettei, with "s" as the final argument.
            AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,
                TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
            AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,
                TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");

            // Bumo and Vendor share the BumoLen length from IdSource.
            Bumo.SetField(MessageTranslator.TransMsg(1916), "s", TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            Vendor.SetField(MessageTranslator.TransMsg(1741), "s", TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpChkCode);

            // POrder, PEda and KBan are copied from Teigi.SAct definitions. PEda and KBan use the
            // same tpUkebEda kind as Bun below.
            POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,
                TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
            PEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(33703), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,
                TNotNull.Misettei, "", "", TFieldTp.tpUkebEda, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
            KBan.SetFieldFromField(Teigi.SAct.KBan, MessageTranslator.TransMsg(34642), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei,
                TNotNull.Misettei, "", "", TFieldTp.tpUkebEda, 0, null, ImeMode.NoControl, "", "", "", "", null, "s");
            // Bun is an Int with default 0; branches that have no order line select a literal 0
            // for it.
            Bun.SetField(MessageTranslator.TransMsg(8515), "s", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpUkebEda);

            // The eight quantity columns come in in/out pairs (plain, K, S, M), all Decimal with
            // NumKeta digits and default 0. ViewSelect casts them again to the PeriodVol
            // precision.
            ZaikIn.SetField(MessageTranslator.TransMsg(11534), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikOut.SetField(MessageTranslator.TransMsg(11535), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikKIn.SetField(MessageTranslator.TransMsg(11537), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikKOut.SetField(MessageTranslator.TransMsg(11538), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikSIn.SetField(MessageTranslator.TransMsg(38525), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikSOut.SetField(MessageTranslator.TransMsg(38526), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikMIn.SetField(MessageTranslator.TransMsg(38527), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);
            ZaikMOut.SetField(MessageTranslator.TransMsg(38528), "s", TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpZaiTai);

            // The Oya columns hold parent references. Only the branches built from tf5, tf6, tf7
            // and tf9 fill them; every other branch selects a blank string or 0.
            OyaOrder.SetField(MessageTranslator.TransMsg(12035), "s", TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpNon);
            OyaEda.SetField(MessageTranslator.TransMsg(12036), "s", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpUkebOyaEda);
            OyaKBan.SetField(MessageTranslator.TransMsg(38530), "s", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpUkebOyaEda);
            OyaBun.SetField(MessageTranslator.TransMsg(12037), "s", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpUkebOyaEda);
            OyaCode.SetField(MessageTranslator.TransMsg(3390), "s", TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpChkCode);
            OyaBumo.SetField(MessageTranslator.TransMsg(41283), "s", TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpNon);
            OyaVendor.SetField(MessageTranslator.TransMsg(41284), "s", TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpNon);
            // KEda copies Teigi.FieldMaster.PEda and is required. C# evaluates the check
            // expression before the call runs, so KEda.Name inside it is whatever name the field
            // held before this call.
            KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG,
                TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
                null, null, null, MessageTranslator.TransMsg(44760), null, "");
        }


        /// <summary>
        /// No view-specific initialisation; the override defers entirely to the base class.
        /// </summary>
        public override void Init()
        {
            base.Init();
        }

        // ------------
        // テーブル生成
        // ------------

        public override string ViewList
        {
            get
            {
                // The order matches the outer select in ViewSelect column for column, so a column
                // added to one needs adding to the other.
                return "kubu,CODE,NAME,HOKAN,FDATE,FTIME,AKUBU,AKUBU2,BUMO,VENDOR,PORDER,PEDA,KBAN,BUN,ZAIKIN,ZAIKOUT,ZAIKKIN,ZAIKKOUT,ZAIKSIN,ZAIKSOUT,ZAIKMIN,ZAIKMOUT, FURYOUVOL,OYAORDER,OYAEDA,OYAKBAN,OYABUN,OYACODE,OYABUMO,OYAVENDOR,KEDA";
            }
        }

        public override string ViewSelect
        {
            get
            {
                // vstr1 is the inner union, vstr2 the outer select list, vstr3 opens the derived
                // table and vstr4 closes it with the join.
                string vstr1;
                string vstr2;
                string vstr3;
                string vstr4;

                // Leading key columns shared by the branches over an aliased action table; they
                // must come first to line up with ClosingStockColumns.
                string tf1 = "a.CODE,a.HOKAN,a.AKUBU,a.AKUBU2,a.FDATE,a.FTIME";
                // tf3 passes the order references unqualified and blanks the parent columns. Only
                // branch 5 uses it: kind M, quantity into ZAIKKIN.
                string tf3 = ",BUMO,VENDOR,PORDER,PEDA,KBAN,BUN,\r\n" + Database.MojiIns_Cast("") + " as OYAORDER,0 as OYAEDA,0 as OYAKBAN,0 as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE," + Database.MojiIns_Cast("") + " as OYABUMO," + Database.MojiIns_Cast("") + " as OYAVENDOR";
                // tf4 is tf3 with a. prefixes. Branches 2, 22, 3 and 33 need the prefix because
                // the joined slip table s also has PORDER, PEDA and KBAN. Branches 4 and 7 use it
                // as well.
                string tf4 = ",a.BUMO,a.VENDOR,a.PORDER,a.PEDA,a.KBAN,a.BUN ,\r\n" + Database.MojiIns_Cast("") + " as OYAORDER,0 as OYAEDA,0 as OYAKBAN,0 as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE," + Database.MojiIns_Cast("") + " as OYABUMO," + Database.MojiIns_Cast("") + " as OYAVENDOR";
                // tf5 blanks the row's own references and moves them into the parent columns:
                // PORDER to OYAORDER, BUMO to OYABUMO, VENDOR to OYAVENDOR. Branches 8 (kinds B,U,
                // into ZAIKOUT) and 9 (D, into ZAIKKOUT) use it.
                string tf5 = "," + Database.MojiIns_Cast("") + " as BUMO," + Database.MojiIns_Cast("") + " as VENDOR," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,0 as BUN,\r\nPORDER as OYAORDER,PEDA as OYAEDA,KBAN as OYAKBAN,BUN as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE,BUMO as OYABUMO,VENDOR as OYAVENDOR";
                // tf6 does the same for the t0 to t2 branches over RActTbl, taking the parent from
                // SORDER, SEDA, CUST and NOUBA, with OYAKBAN fixed at 0.
                string tf6 = "," + Database.MojiIns_Cast("") + " as BUMO," + Database.MojiIns_Cast("") + " as VENDOR," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,0 as BUN,\r\nSORDER as OYAORDER,SEDA as OYAEDA,0 as OYAKBAN,BUN as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE,CUST as OYABUMO,NOUBA as OYAVENDOR";
                // tf7 serves branch 20 over HActTbl h. Keys and order references come from h;
                // OYAKBAN, OYACODE, OYABUMO and OYAVENDOR come from the left-joined action row s.
                string tf7 = "h.CODE,h.HOKAN,h.AKUBU,h.AKUBU2,h.FDATE,h.FTIME," + Database.MojiIns_Cast("") + " as BUMO," + Database.MojiIns_Cast("") + " as VENDOR," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,0 as BUN,\r\nh.PORDER as OYAORDER,h.PEDA as OYAEDA,s.KBAN as OYAKBAN,h.BUN as OYABUN,s.CODE as OYACODE,s.BUMO as OYABUMO,s.VENDOR as OYAVENDOR";
                // tf8 serves branch 10 over PActTbl. AKUBU is 'P' joined to KUBU, so a KUBU of X
                // becomes PX. KBAN is an unnamed literal 0; union all takes column names from the
                // first branch.
                string tf8 = "  CODE,HOKAN,'P'" + Database.SQL.Joint() + "KUBU as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2,FDATE,FTIME," + Database.MojiIns_Cast("") + " as BUMO," + Database.MojiIns_Cast("") + " as VENDOR,PORDER,PEDA,0,BUN,\r\n" + Database.MojiIns_Cast("") + " as OYAORDER,0 as OYAEDA,0 as OYAKBAN,0 as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE," + Database.MojiIns_Cast("") + " as OYABUMO," + Database.MojiIns_Cast("") + " as OYAVENDOR";
                // tf9 serves branch 11 and matches tf8, except HOKAN is read from MOTO and the
                // order references move into the parent columns.
                string tf9 = "  CODE,MOTO as HOKAN,'P'" + Database.SQL.Joint() + "KUBU as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2,FDATE,FTIME," + Database.MojiIns_Cast("") + " as BUMO," + Database.MojiIns_Cast("") + " as VENDOR," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,0 as BUN,\r\nPORDER as OYAORDER,PEDA as OYAEDA,0 as OYAKBAN,BUN as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE," + Database.MojiIns_Cast("") + " as OYABUMO," + Database.MojiIns_Cast("") + " as OYAVENDOR";

                // The three RActTbl branches differ only in where JITU0 lands. In 30 it goes to
                // ZAIKOUT, in 31 to both ZAIKOUT and ZAIKMIN, and in 32 to ZAIKMOUT.
                string t0 = "(Select 30," + tf1 + tf6 + "\r\n,0 as ZAIKIN,JITU0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,0 as FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.RActTbl + " a where " + Database.MakeKubu("S,R", "") + ")";
                string t1 = "(Select 31," + tf1 + tf6 + "\r\n,0 as ZAIKIN,JITU0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,JITU0 as ZAIKMIN,0 as ZAIKMOUT,0 as FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.RActTbl + " a where " + Database.MakeKubu("V", "") + ")";
                string t2 = "(Select 32," + tf1 + tf6 + "\r\n,0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,JITU0 as ZAIKMOUT,0 as FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.RActTbl + " a where " + Database.MakeKubu("X,Y", "") + ")";
                // union all keeps every row, duplicates included. The kubu alias appears only in
                // the first branch, which names the columns for all later bare "Select n"
                // branches. Branches 2 and 22 read action rows at the smallest positive KBAN of
                // their slip, and only when the slip header (KBAN=0) has KOUTHIKI=1. They differ
                // only in using JITU0 or JITU for ZAIKSIN. Branches 3 and 33 read KBAN=0 rows:
                // ZAIKKOUT gets JITU0 when AKUBU is K. ZAIKSOUT is 0 when KOUTHIKI is 0 or JCODE
                // is null; otherwise it is JITU0 (3) or JITU (33).
                vstr1 = Database.MakeUnionSQLStr("union all", new string[]{
                    "(Select -1 as kubu," + ClosingStockColumns(AppGlobals.ZengetuZ_1, "Y4MMDD") + "\r\n" +
                    " from " + AppStartup.ZOldTbl + " where " + SQL.Substr("Y4MMDD", 7, 2) + "=N'99' and \r\n" +
                    SQL.Substr("Y4MMDD", 1, 6) + "=(Select(Max(" + SQL.Substr("Y4MMDD", 1, 6) + ")) from " + AppStartup.ZOldTbl + " where " + SQL.Substr("Y4MMDD", 7, 2) + "=N'99'\r\n and " +
                    SQL.Substr("Y4MMDD", 1, 6) + "<(Select(Max(" + SQL.Substr("Y4MMDD", 1, 6) + ")) from " + AppStartup.ZOldTbl + " where " + SQL.Substr("Y4MMDD", 7, 2) + "=N'99')))",
                    "(Select 0," + ClosingStockColumns(AppGlobals.ZengetuZ0, "Y4MMDD") + "\r\n from " + AppStartup.ZOldTbl + " where " + SQL.Substr("Y4MMDD", 7, 2) + "=N'99' and \r\n" +
                    SQL.Substr("Y4MMDD", 1, 6) + "=(Select(Max(" + SQL.Substr("Y4MMDD", 1, 6) + ")) from " + AppStartup.ZOldTbl + " where " + SQL.Substr("Y4MMDD", 7, 2) + "=N'99'))",
                    "(Select 1," + ClosingStockColumns(AppGlobals.ZengetuZ1, Database.MojiIns_Cast("99999999")) + "\r\n from " + AppStartup.ZaikTbl + ")",
                    "(Select 2," + tf1 + tf4 + "\r\n,0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,JITU0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=0 where s.KOUTHIKI=1 and a.KBAN=(select min(KBAN) from " + AppStartup.SlipTbl + " s2 where s2.PORDER=a.PORDER and s2.PEDA=a.PEDA and s2.KBAN>0) and " + Database.MakeKubu("J,K", "") + ")",
                    "(Select 22," + tf1 + tf4 + "\r\n,0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,JITU as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=0 where s.KOUTHIKI=1 and a.KBAN=(select min(KBAN) from " + AppStartup.SlipTbl + " s2 where s2.PORDER=a.PORDER and s2.PEDA=a.PEDA and s2.KBAN>0) and " + Database.MakeKubu("J,K", "") + ")",
                    "(Select 3," + tf1 + tf4 + "\r\n,JITU0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN," +
                    SQL.Case("", new WhenThenPair("AKUBU=" + Database.QuoteValue("K"), "JITU0"), "0") + " as ZAIKKOUT,0 as ZAIKSIN," +
                    SQL.Case("", new WhenThenPair("s.KOUTHIKI=0 or " + Database.IsNull("s.JCODE", false), "0"), "JITU0") + " as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=0 where a.KBAN=0 and " + Database.MakeKubu("J,K", "") + ")",
                    "(Select 33," + tf1 + tf4 + "\r\n,JITU0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN," +
                    SQL.Case("", new WhenThenPair("AKUBU=" + Database.QuoteValue("K"), "JITU0"), "0") + " as ZAIKKOUT,0 as ZAIKSIN," +
                    SQL.Case("", new WhenThenPair("s.KOUTHIKI=0 or " + Database.IsNull("s.JCODE", false), "0"), "JITU") + " as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a left join " + AppStartup.SlipTbl + " s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=0 where a.KBAN=0 and " + Database.MakeKubu("J,K", "") + ")",
                    "(Select 4," + tf1 + tf4 + "\r\n,JITU0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a where KBAN=0 and " + Database.MakeKubu("I,L,T,Z,Q", "") + ")",
                    "(Select 5," + tf1 + tf3 + "\r\n,0 as ZAIKIN,0 as ZAIKOUT,JITU0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a where KBAN=0 and " + Database.MakeKubu("M", "") + ")",
                    "(Select 7," + tf1 + tf4 + "\r\n,JITU0 as ZAIKIN,JITU0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a where KBAN=0 and " + Database.MakeKubu("N,F", "") + ")",
                    "(Select 8," + tf1 + tf5 + "\r\n,0 as ZAIKIN,JITU0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a where KBAN=0 and " + Database.MakeKubu("B,U", "") + ")",
                    "(Select 9," + tf1 + tf5 + "\r\n,0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN,JITU0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,a.FURYOUVOL, null as KEDA \r\nfrom " + AppStartup.SActTbl + " a where KBAN=0 and " + Database.MakeKubu("D", "") + ")",
                    "(Select 20," + tf7 + "\r\n,0 as ZAIKIN,h.JITU0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,0 as FURYOUVOL,h.KEDA \r\nfrom " + AppStartup.HActTbl + " h left join " + AppStartup.SActTbl + " s on h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.BUN=s.BUN and h.WCODE=s.WCODE and h.AKUBU=s.AKUBU and h.AKUBU2=s.AKUBU2," + AppStartup.HeadTbl + " hd where h.CODE=hd.CODE and " + SQL.IsNotNull("h.IDATE", false) + ")",
                    "(Select 10," + tf8 + "\r\n,JITU0 as ZAIKIN,0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,0 as FURYOUVOL,KEDA \r\nfrom " + AppStartup.PActTbl + ")",
                    "(Select 11," + tf9 + "\r\n,0 as ZAIKIN,JITU0 as ZAIKOUT,0 as ZAIKKIN,0 as ZAIKKOUT,0 as ZAIKSIN,0 as ZAIKSOUT,0 as ZAIKMIN,0 as ZAIKMOUT,0 as FURYOUVOL,KEDA \r\nfrom " + AppStartup.PActTbl + ")",
                    t0, t1, t2}, "");

                // The outer select reads every column from the derived table s, except NAME, which
                // comes from the head table n. Each quantity's cast is closed by the text from
                // DecimalTypeSuffix, because nothing here supplies the target type or closing
                // parenthesis. FURYOUVOL is passed through uncast.
                vstr2 = "select s.kubu,s.CODE,n.NAME,s.HOKAN,s.FDATE,s.FTIME,s.AKUBU,s.AKUBU2,s.BUMO,s.VENDOR,s.PORDER,s.PEDA,s.KBAN,s.BUN,\r\n" +
                    "cast(s.ZAIKIN" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as ZAIKIN,cast(s.ZAIKOUT" + Database.DecimalTypeSuffix(IdSource.PeriodVol) +
                    " as ZAIKOUT,cast(s.ZAIKKIN" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as ZAIKKIN,cast(s.ZAIKKOUT" + Database.DecimalTypeSuffix(IdSource.PeriodVol) +
                    " as ZAIKKOUT,cast(s.ZAIKSIN" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as ZAIKSIN,cast(s.ZAIKSOUT" + Database.DecimalTypeSuffix(IdSource.PeriodVol) +
                    " as ZAIKSOUT,cast(s.ZAIKMIN" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as ZAIKMIN,cast(s.ZAIKMOUT" + Database.DecimalTypeSuffix(IdSource.PeriodVol) +
                    " as ZAIKMOUT, FURYOUVOL,\r\ns.OYAORDER,s.OYAEDA,s.OYAKBAN,s.OYABUN,s.OYACODE,s.OYABUMO,s.OYAVENDOR,s.KEDA";
                // The union runs as a derived table, so the outer list can cast and rename its
                // columns uniformly.
                vstr3 = "\r\n from (";
                // This comma join with a CODE condition acts as an inner join, so any union row
                // whose CODE has no head-table row is dropped from the view.
                vstr4 = ") s," + AppStartup.HeadTbl + " n \r\nwhere (s.CODE=n.CODE)";

                // Pieces are assembled as select list, "from (", union body, then the
                // alias-and-join tail.
                return vstr2 + "\r\n" + vstr3 + "\r\n" + vstr1 + "\r\n" + vstr4;
            }
        }

        /// <summary>
        /// Builds the column list for the three closing-stock branches. kbs is cast and placed in
        /// PORDER; kbt is an SQL expression that, joined with '9', becomes FDATE. Stock totals go
        /// to the in columns (ZAIK to ZAIKIN, ZAIKK to ZAIKKIN, SIKAZAIK to ZAIKSIN, ZAIKM to
        /// ZAIKMIN), and every out column is 0. Branch 0 reads ZOldTbl rows whose Y4MMDD ends in
        /// 99, taking the largest 6-character prefix. Branch -1 takes the largest prefix below that
        /// one: with prefixes P1&lt;P2&lt;P3 it reads P2 and branch 0 reads P3. Branch 1 reads
        /// ZaikTbl.
        /// </summary>
        private string ClosingStockColumns(string kbs, string kbt)
        {
            return "CODE,HOKAN," + Database.MojiIns_Cast("") + " as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2," + kbt + Database.SQL.Joint() + "'9' as FDATE," +
                Database.MojiIns_Cast("") + " as FTIME," + Database.MojiIns_Cast("") + " as BUMO," + Database.MojiIns_Cast("") + " as VENDOR," + Database.MojiIns_Cast(kbs) + " as PORDER,0 as PEDA,0 as KBAN,0 as BUN,\r\n" +
                Database.MojiIns_Cast("") + " as OYAORDER,0 as OYAEDA,0 as OYAKBAN,0 as OYABUN," + Database.MojiIns_Cast("") + " as OYACODE," + Database.MojiIns_Cast("") + " as OYABUMO," + Database.MojiIns_Cast("") + " as OYAVENDOR\r\n" +
                ",ZAIK as ZAIKIN,0 as ZAIKOUT,ZAIKK as ZAIKKIN,0 as ZAIKKOUT,SIKAZAIK as ZAIKSIN,0 as ZAIKSOUT,ZAIKM as ZAIKMIN,0 as ZAIKMOUT,0 as FURYOUVOL, null as KEDA";
        }


    }

}
