/*
 * Maps three database tables, the lot cost table, the cost summary table and the purchase order
 * table, to and from plain record objects, with one DataRowEditor subclass per table. Each class
 * sets tName from AppStartup and calls SetDefValInTeigi when constructed. Reading goes through the
 * static GetAll, which pulls every column from any DataRowEditor. Writing goes two ways: Add,
 * AddSumi, Put and the All setter copy a record into the current row through the shared SetFields,
 * while Insert builds a literal INSERT statement from the record and runs it directly through
 * DbControl.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// 原価データ、共通データ
    /// </summary>
	public class LotRecordTable : DataRowEditor
    {
		/// <summary>
		/// Uses the base class's own default for AutoCommit and leaves DbControl to the base class,
		/// then binds the instance to the lot table named by AppStartup.GnkLTbl.
		/// </summary>
		public LotRecordTable()
        {
			tName = AppStartup.GnkLTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// Assigns DbControl and tName before SetDefValInTeigi runs, so that call already sees the
        /// supplied SqlBuilder and the lot table name.
        /// </summary>
        public LotRecordTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.GnkLTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// AutoCommit（既定false)
        /// </summary>
        public LotRecordTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.GnkLTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// Combines the two overloads above: the base constructor takes the AutoCommit flag, then
        /// the connection and table name are set before SetDefValInTeigi.
        /// </summary>
        public LotRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
			DbControl = _DBL;
			tName = AppStartup.GnkLTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// データ行追加＆移動
        /// </summary>
        public bool Add(ProductionCostLot rc)
        {
            // A query with the always-false condition 1=2 returns no rows but still loads the
            // column layout, so Table gets its columns only once, on the first Add, and the field
            // setters have columns to write to.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.GnkLTbl + " where 1=2");
            // Before any field is set, Add calls AppStartup.Err.ExitEmg with message 31790 and the
            // record-type name, then shows message 31791 through AppStartup.Ui.MsgS, and only then
            // copies the record.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TGnkLData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // Passing true puts SetFields in add mode, so the row is always posted, whatever
            // AutoCommit is set to.
            return this.SetFields(rc, true);
        }

	    /// <summary>
	    /// データ行追加（現在ポジションが）
	    /// Add(all)と同じ
	    /// </summary>
	    public bool AddSumi(ProductionCostLot rc)
        {
			// Same schema load and add-mode SetFields as Add, but without the ExitEmg and MsgS
			// calls, so this is the path that just appends the record.
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.GnkLTbl + " where 1=2");
			return this.SetFields(rc, true);
        }

        /// <summary>
        /// データ行更新
        /// </summary>
        public bool Put(ProductionCostLot rc)
        {
            // Edits the current row with AddMode false, so SetFields posts only when AutoCommit is
            // on; otherwise the change stays pending until Post is called.
            return this.SetFields(rc, false);
        }

        /// <summary>
        /// SQLのINSERT
        /// </summary>
        public bool Insert(ProductionCostLot rc)
        {
            // FStr holds the column list and VStr the value list; both are shared fields, so they
            // are cleared first to drop anything left from an earlier Insert.
            FStr = ""; VStr = "";

            // Every column and value is appended with a leading comma, and the first comma of each
            // list is stripped after the last column, so the two lists stay the same length and in
            // the same order.
            FStr += ",LID";
            // LID is an integer written as quoted text, so the database receives it as a string
            // literal such as '42'.
            VStr += ",'" + rc.LID.ToString() + "'";

            FStr += ",TREE";
            // String fields go through DbControl.QuoteValue, which builds the SQL literal for that
            // text, instead of being wrapped in quotes here.
            VStr += "," + DbControl.QuoteValue(rc.Tree);

            FStr += ",PORDER";
            VStr += "," + DbControl.QuoteValue(rc.POrder);

            FStr += ",PEDA";
            // Numeric fields like PEDA are appended bare: PEda 3 adds ",3" to VStr, while IEDA two
            // steps below would add ",'3'" for the same value.
            VStr += "," + rc.PEda.ToString();

            FStr += ",BUN";
            VStr += "," + rc.Bun.ToString();

            FStr += ",OYACODE";
            VStr += "," + DbControl.QuoteValue(rc.OyaCode);

            FStr += ",IPORDER";
            VStr += "," + DbControl.QuoteValue(rc.iPOrder);

            FStr += ",IEDA";
            // The IEDA and IBUN columns take the ParentLineNo and ParentSplitNo properties and are
            // quoted, unlike PEDA and BUN above.
            VStr += ",'" + rc.ParentLineNo.ToString() + "'";

            FStr += ",IBUN";
            VStr += ",'" + rc.ParentSplitNo.ToString() + "'";

            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);

            FStr += ",BUMO";
            VStr += "," + DbControl.QuoteValue(rc.Bumo);

            FStr += ",VENDOR";
            VStr += "," + DbControl.QuoteValue(rc.Vendor);

            FStr += ",HIMOKU";
            VStr += "," + rc.Himoku.ToString();

            FStr += ",FROMPS";
            VStr += "," + DbControl.QuoteValue(rc.fromPS);

            FStr += ",AKUBU";
            VStr += "," + DbControl.QuoteValue(rc.AKubu);

            FStr += ",AKUBU2";
            VStr += "," + DbControl.QuoteValue(rc.AKubu2);

            FStr += ",VOL";
            VStr += "," + rc.Vol.ToString();

            FStr += ",JITU0";
            VStr += "," + rc.Jitu0.ToString();

            FStr += ",ATank";
            VStr += "," + rc.ATank.ToString();

            FStr += ",AGAKU";
            VStr += "," + rc.AGaku.ToString();

            FStr += ",ATIME";
            VStr += "," + rc.ATime.ToString();

            FStr += ",ADTIME";
            VStr += "," + rc.ADTime.ToString();

            FStr += ",ARATE";
            VStr += "," + rc.ARate.ToString();

            FStr += ",STANK";
            // The STANK column is filled from the LOBut property; GetAll and SetFields use the
            // same pairing, so the value goes back to LOBut when read.
            VStr += "," + rc.LOBut.ToString();

            FStr += ",SGAKU";
            VStr += "," + rc.SGaku.ToString();

            FStr += ",STIME";
            VStr += "," + rc.STime.ToString();

            FStr += ",DTIME";
            VStr += "," + rc.DTime.ToString();

            FStr += ",RATE";
            VStr += "," + rc.Rate.ToString();

            FStr += ",LOTNAME";
            VStr += "," + DbControl.QuoteValue(rc.LotName);

            FStr += ",FDATE";
            VStr += "," + DbControl.QuoteValue(rc.FDate);

            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);

            FStr += ",MK";
            VStr += "," + DbControl.QuoteValue(rc.MK);

            // Drops the leading comma from each list: ",LID,TREE" becomes "LID,TREE".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            #region ユーザーフィールド処理
            bool flg = false;
            // A separate scratch LotRecordTable is loaded with no rows, given one new row, and
            // filled from rc through Put, so the user-field helpers can read the record's values
            // from a real row.
            LotRecordTable dz = new LotRecordTable();
            dz.GetNoData();
            dz.AddRow(true);
            // Put on the scratch table runs SetFields in edit mode, so the row is posted only if
            // the scratch instance has AutoCommit on.
            dz.Put(rc);

            // The user-field list is built from the scratch row only while it is empty, so later
            // Inserts on the same instance reuse the first list.
            if (UserfldList.Count == 0)
                MakeUserFldList(dz);

            // Runs after the leading commas are stripped and before the statement is built from
            // FStr and VStr, so any text it adds to those lists goes into the INSERT; flg is
            // always false here.
            UserFldInsertStr(flg, dz);
            #endregion
            // Returns true when ExeSQLNoCheck reports at least 1, and false for 0 or a negative
            // result.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " ("
                + FStr + ")\r\n values \r\n("
                + VStr + ")"
                ));
        }

        /// <summary>
        /// フィールド設定値の取得
        /// </summary>
        public static ProductionCostLot GetAll(DataRowEditor ad, bool Org)
        {
            // Static, so it can read a lot record from any DataRowEditor positioned on a suitable
            // row; Org is passed to every getter, with AllOrg passing true and All passing false.
            ProductionCostLot rc=new ProductionCostLot();
            rc.LID = ad.GetInt("LID", Org);
            rc.Tree = ad.GetStr("TREE", Org);
            rc.POrder = ad.GetStr("PORDER", Org);
            rc.PEda = ad.GetInt("PEDA", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            rc.OyaCode = ad.GetStr("OYACODE", Org);
            rc.iPOrder = ad.GetStr("IPORDER", Org);
            rc.ParentLineNo = ad.GetInt("IEDA", Org);
            rc.ParentSplitNo = ad.GetInt("IBUN", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.Himoku = ad.GetInt("HIMOKU", Org);
            rc.fromPS = ad.GetStr("FROMPS", Org);
            rc.AKubu = ad.GetStr("AKUBU", Org);
            rc.AKubu2 = ad.GetStr("AKUBU2", Org);
            rc.Jitu0 = ad.GetDcm("JITU0", Org);
            rc.ATank = ad.GetDcm("ATANK", Org);
            rc.AGaku = ad.GetDcm("AGAKU", Org);
            rc.ATime = ad.GetDcm("ATIME", Org);
            rc.ADTime = ad.GetDcm("ADTIME", Org);
            rc.ARate = ad.GetDcm("ARATE", Org);
            // The STANK column is read into LOBut, the same pairing that Insert and SetFields use.
            rc.LOBut = ad.GetDcm("STANK", Org);
            rc.SGaku = ad.GetDcm("SGAKU", Org);
            rc.STime = ad.GetDcm("STIME", Org);
            rc.DTime = ad.GetDcm("DTIME", Org);
            rc.Rate = ad.GetDcm("RATE", Org);
            rc.LotName = ad.GetStr("LOTNAME", Org);
            rc.FDate = ad.GetStr("FDATE", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.MK = ad.GetStr("MK", Org);
            return rc;
        }
        /// <summary>
        /// フィールド設定値をまとめて設定
        /// </summary>
        private bool SetFields(ProductionCostLot rc, bool add)
        {
            // AddMode is set before any field is assigned, so the property setters below act on a
            // new row when add is true and on the current row when it is false.
            AddMode = add;
            LedgerId = rc.LID;
            Tree = rc.Tree;
            POrder = rc.POrder;
            ProcessBranch = rc.PEda;
            Portion = rc.Bun;
            OyaCode = rc.OyaCode;
            iPOrder = rc.iPOrder;
            iEda = rc.ParentLineNo;
            iBun = rc.ParentSplitNo;
            Code = rc.Code;
            Bumo = rc.Bumo;
            Vendor = rc.Vendor;
            Himoku = rc.Himoku;
            fromPS = rc.fromPS;
            AccountClass = rc.AKubu;
            AccountClass2 = rc.AKubu2;
            OriginalUnitPrice = rc.Jitu0;
            ATank = rc.ATank;
            AdjustedAmount = rc.AGaku;
            ATime = rc.ATime;
            ADTime = rc.ADTime;
            ARate = rc.ARate;
            SurplusTank = rc.LOBut;
            SubtotalAmount = rc.SGaku;
            STime = rc.STime;
            DTime = rc.DTime;
            Rate = rc.Rate;
            LotName = rc.LotName;
            FDate = rc.FDate;
            Note = rc.Note;
            // Posting happens for every add, but for an edit only when AutoCommit is on.
            if (AutoCommit || add) this.Post();		//テーブルにAddNewやEdit後、PostしたのをAddやPutで参照できるように
            // Reset to false after each call, so a later field assignment outside SetFields edits
            // the current row rather than adding one.
            AddMode = false;
            // Always returns true; the return value does not report whether Post succeeded.
            return true;
        }

        #region 「フィールド設定値をまとめて取得/設定」プロパティ


        /// <summary>
        /// フィールド設定値を一つのTGnkLDataクラスにまとめて取得/設定
        /// </summary>
        public ProductionCostLot All
        {
            // Unlike Put, the setter always calls Post after SetFields, so the change is posted
            // even when AutoCommit is off; with AutoCommit on, Post runs twice.
            set { this.SetFields(value, false); Post(); }
            get { return GetAll(this, false); }
        }

        /// <summary>
        /// フィールド設定値を一つのTGnkLDataクラスにまとめて取得(オリジナル値をも取得)
        /// </summary>
        public ProductionCostLot AllOrg
        {
            // Reads the row through GetAll with Org true, the variant the summary calls the
            // original values.
            get { return GetAll(this, true); }
        }
        #endregion

    }
    /// <summary>
    /// 集計（材料費、管理材料費、外注費、管理外注費、経費、管理経費、間接費、入出、収支差）
    /// </summary>
	public class CostRecordTable : DataRowEditor
    {
        /// <summary>
		/// 集計（材料費、管理材料費、外注費、管理外注費、経費、管理経費、間接費、入出、収支差）
        /// </summary>
		public CostRecordTable() 
        {
			// Binds to the summary table named by AppStartup.GnkSTbl; the three other overloads
			// add the connection and the AutoCommit flag in the same order as the lot table's
			// constructors.
			tName = AppStartup.GnkSTbl;
            SetDefValInTeigi();
        }

        public CostRecordTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.GnkSTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// AutoCommit（既定false)
        /// </summary>
		public CostRecordTable(bool _AutoCommit) : base(_AutoCommit)
        {
			tName = AppStartup.GnkSTbl;
            SetDefValInTeigi();
        }

        public CostRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.GnkSTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// データ行追加＆移動
        /// </summary>
        public bool Add(ProductionCostSummary rc)
        {
            // Loads the summary table's column layout with the 1=2 query, so the row has columns
            // before fields are set.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.GnkSTbl + " where 1=2");
            // Same order as the lot table's Add: ExitEmg with message 31790 and the record-type
            // name, then MsgS with 31791, then an add-mode SetFields.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TGnkSData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return this.SetFields(rc, true);
        }

        /// <summary>
        /// データ行追加（現在ポジションが）
        /// Add(all)と同じ
        /// </summary>
        public bool AddSumi(ProductionCostSummary rc)
        {
            // The plain append path: schema load if needed, then SetFields in add mode, which
            // always posts.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.GnkSTbl + " where 1=2");
            return this.SetFields(rc, true);
        }

        /// <summary>
        /// データ行更新
        /// </summary>
        public bool Put(ProductionCostSummary rc)
        {
            // Edit mode: the current row is changed, and posted only when AutoCommit is on.
            return this.SetFields(rc, false);
        }

        /// <summary>
        /// SQLのINSERT
        /// </summary>
        public bool Insert(ProductionCostSummary rc)
        {
            // Both shared builder strings are reset, so text from an earlier Insert on this
            // instance cannot leak in.
            FStr = ""; VStr = "";

            FStr += ",GENKA";
            VStr += "," + DbControl.QuoteValue(rc.Genka);

            FStr += ",ZENZAN";
            // Numeric summary values are all wrapped in single quotes, so a Zenzan of 12.5 adds
            // ",'12.5'" to VStr; only the string columns go through QuoteValue.
            VStr += ",'" + rc.Zenzan.ToString() + "'";

            FStr += ",ZENZANGAKU";
            VStr += ",'" + rc.ZenzanGaku.ToString() + "'";

            FStr += ",HARAI";
            VStr += ",'" + rc.Harai.ToString() + "'";

            FStr += ",HARAIGAKU";
            VStr += ",'" + rc.HaraiGaku.ToString() + "'";

            FStr += ",KANSEI";
            VStr += ",'" + rc.Kansei.ToString() + "'";

            FStr += ",KAKOUHI";
            VStr += ",'" + rc.Kakouhi.ToString() + "'";

            FStr += ",STKAKOUHI";
            VStr += ",'" + rc.StKakouhi.ToString() + "'";

            FStr += ",SAKAKOUHI";
            VStr += ",'" + rc.SaKakouhi.ToString() + "'";

            FStr += ",HIKI";
            VStr += ",'" + rc.Hiki.ToString() + "'";
            
            FStr += ",HIKIGAKU";
            VStr += ",'" + rc.HikiGaku.ToString() + "'";
            
            FStr += ",URI";
            VStr += ",'" + rc.Uri.ToString() + "'";
            
            FStr += ",URIGAKU";
            VStr += ",'" + rc.UriGaku.ToString() + "'";
            
            FStr += ",STURIGAKU";
            VStr += ",'" + rc.StUriGaku.ToString() + "'";
            
            FStr += ",RIEKI";
            VStr += ",'" + rc.Rieki.ToString() + "'";
            
            FStr += ",OTHER";
            VStr += ",'" + rc.Other.ToString() + "'";
            
            FStr += ",OTHERGAKU";
            VStr += ",'" + rc.OtherGaku.ToString() + "'";
            
            FStr += ",ZAIK";
            VStr += ",'" + rc.Zaik.ToString() + "'";

            FStr += ",ZAIKGAKU";
            VStr += ",'" + rc.ZaikGaku.ToString() + "'";

            FStr += ",PORDER";
            VStr += "," + DbControl.QuoteValue(rc.POrder);

            FStr += ",PEDA";
            VStr += ",'" + rc.PEda.ToString() + "'";

            FStr += ",KBAN";
            VStr += ",'" + rc.KBan.ToString() + "'";

            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);

            FStr += ",HIMOKU";
            VStr += ",'" + rc.Himoku.ToString() + "'";

            FStr += ",GKUBU";
            VStr += "," + DbControl.QuoteValue(rc.GKubu);

            FStr += ",KCODE";
            VStr += "," + DbControl.QuoteValue(rc.KCode);

            FStr += ",HOKAN";
            VStr += "," + DbControl.QuoteValue(rc.Hokan);

            FStr += ",AKUBU";
            VStr += "," + DbControl.QuoteValue(rc.AKubu);

            FStr += ",AKUBU2";
            VStr += "," + DbControl.QuoteValue(rc.AKubu2);

            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);

            FStr += ",FDATE";
            VStr += "," + DbControl.QuoteValue(rc.FDate);

            // Strips the single leading comma from each list, leaving matched column and value
            // lists.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // This Insert has no user-field step; it runs the statement at once and returns true
            // when ExeSQLNoCheck reports at least 1.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " ("
                + FStr + ")\r\n values \r\n("
                + VStr + ")"
                ));
        }

        /// <summary>
        /// フィールド設定値の取得
        /// </summary>
        public static ProductionCostSummary GetAll(DataRowEditor ad, bool Org)
        {
            // Static reader for the summary columns; the quantity and amount columns come back
            // through GetDcm, the branch, batch and Himoku columns through GetInt.
            ProductionCostSummary rc=new ProductionCostSummary();
            rc.Genka = ad.GetStr("GENKA", Org);
            rc.Zenzan = ad.GetDcm("ZENZAN", Org);
            rc.ZenzanGaku = ad.GetDcm("ZENZANGAKU", Org);
            rc.Harai = ad.GetDcm("HARAI", Org);
            rc.HaraiGaku = ad.GetDcm("HARAIGAKU", Org);
            rc.Kansei = ad.GetDcm("KANSEI", Org);
            rc.Kakouhi = ad.GetDcm("KAKOUHI", Org);
            rc.StKakouhi = ad.GetDcm("STKAKOUHI", Org);
            rc.SaKakouhi = ad.GetDcm("SAKAKOUHI", Org);
            rc.Hiki = ad.GetDcm("HIKI", Org);
            rc.HikiGaku = ad.GetDcm("HIKIGAKU", Org);
            rc.Uri = ad.GetDcm("URI", Org);
            rc.UriGaku = ad.GetDcm("URIGAKU", Org);
            rc.StUriGaku = ad.GetDcm("STURIGAKU", Org);
            rc.Rieki = ad.GetDcm("RIEKI", Org);
            rc.Other = ad.GetDcm("OTHER", Org);
            rc.OtherGaku = ad.GetDcm("OTHERGAKU", Org);
            rc.Zaik = ad.GetDcm("ZAIK", Org);
            rc.ZaikGaku = ad.GetDcm("ZAIKGAKU", Org);
            rc.POrder = ad.GetStr("PORDER", Org);
            rc.PEda = ad.GetInt("PEDA", Org);
            rc.KBan = ad.GetInt("KBAN", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.Himoku = ad.GetInt("HIMOKU", Org);
            rc.GKubu = ad.GetStr("GKUBU", Org);
            rc.KCode = ad.GetStr("KCODE", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.AKubu = ad.GetStr("AKUBU", Org);
            rc.AKubu2 = ad.GetStr("AKUBU2", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.FDate = ad.GetStr("FDATE", Org);
            return rc;
        }

        /// <summary>
        /// フィールド設定値をまとめて設定
        /// </summary>
        private bool SetFields(ProductionCostSummary rc, bool add)
        {
            // AddMode is set first so the property writes below go to a new row in add mode and to
            // the current row in edit mode.
            AddMode = add;
            Genka = rc.Genka;
            Zenzan = rc.Zenzan;
            ZenzanGaku = rc.ZenzanGaku;
            Harai = rc.Harai;
            HaraiGaku = rc.HaraiGaku;
            Kansei = rc.Kansei;
            ProcessingCost = rc.Kakouhi;
            StockProcessingCost = rc.StKakouhi;
            SalesProcessingCost = rc.SaKakouhi;
            Hiki = rc.Hiki;
            HikiGaku = rc.HikiGaku;
            Uri = rc.Uri;
            UriGaku = rc.UriGaku;
            StUriGaku = rc.StUriGaku;
            Rieki = rc.Rieki;
            Other = rc.Other;
            OtherGaku = rc.OtherGaku;
            StockQuantity2 = rc.Zaik;
            InventoryAmount = rc.ZaikGaku;
            POrder = rc.POrder;
            ProcessBranch = rc.PEda;
            BatchNumber = rc.KBan;
            Code = rc.Code;
            Himoku = rc.Himoku;
            GroupDivision = rc.GKubu;
            KCode = rc.KCode;
            Hokan = rc.Hokan;
            AccountClass = rc.AKubu;
            AccountClass2 = rc.AKubu2;
            Note = rc.Note;
            FDate = rc.FDate;
            // Posts after every add, and after an edit only with AutoCommit on.
            if (AutoCommit || add) this.Post();		//テーブルにAddNewやEdit後、PostしたのをAddやPutで参照できるように
            AddMode = false;
            return true;
        }

        #region 「フィールド設定値をまとめて取得/設定」プロパティ


        /// <summary>
        /// フィールド設定値を一つのTGnkSDataクラスにまとめて取得/設定
        /// </summary>
        public ProductionCostSummary All
        {
            // Always posts after the edit, even when AutoCommit is off.
            set { this.SetFields(value, false); Post(); }
            get { return GetAll(this, false); }
        }

        /// <summary>
        /// フィールド設定値を一つのTGnkSDataクラスにまとめて取得(オリジナル値をも取得)
        /// </summary>
        public ProductionCostSummary AllOrg
        {
            // Same field set as All, read with Org true.
            get { return GetAll(this, true); }
        }
        #endregion

    }
    /// <summary>
    /// 入庫予定一覧から登録更新用
    /// </summary>
	public class OrderRecordTable : DataRowEditor
    {
		public OrderRecordTable()
        {
			// Binds to the purchase order table named by AppStartup.GnkBTbl; the overloads differ
			// only in how DbControl and AutoCommit are supplied.
			tName = AppStartup.GnkBTbl;
            SetDefValInTeigi();
        }

        public OrderRecordTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.GnkBTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// AutoCommit（既定false)
        /// </summary>
		public OrderRecordTable(bool _AutoCommit) : base(_AutoCommit)
        {
			tName = AppStartup.GnkBTbl;
            SetDefValInTeigi();
        }

        public OrderRecordTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
			DbControl = _DBL;
			tName = AppStartup.GnkBTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// データ行追加＆移動
        /// </summary>
        public bool Add(PurchaseOrderRecord rc)
        {
            // Runs the 1=2 schema query once, when Table has no columns yet, so SetFields has
            // columns to write to.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.GnkBTbl + " where 1=2");
            // Calls ExitEmg with message 31790 and the record-type name, then MsgS with 31791,
            // before the add-mode SetFields.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TGnkBData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return this.SetFields(rc, true);
        }

	    /// <summary>
	    /// The purchase order append path: schema load if needed, then SetFields in add mode, with
	    /// no ExitEmg or MsgS call.
	    /// </summary>
	    public bool AddSumi(PurchaseOrderRecord rc)
        {
			if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.GnkBTbl + " where 1=2");
			return this.SetFields(rc, true);
        }

        /// <summary>
        /// データ行更新
        /// </summary>
        public bool Put(PurchaseOrderRecord rc)
        {
            // Edits the current row; it is posted only when AutoCommit is on.
            return this.SetFields(rc, false);
        }

        /// <summary>
        /// SQLのINSERT
        /// </summary>
        public bool Insert(PurchaseOrderRecord rc)
        {
            // Clears the shared builder strings; MK is the first column here, and the lists are
            // built in the same comma-prefixed way as the other two tables.
            FStr = ""; VStr = "";

            FStr += ",MK";
            VStr += "," + DbControl.QuoteValue(rc.MK);

            FStr += ",PORDER";
            VStr += "," + DbControl.QuoteValue(rc.POrder);

            FStr += ",PEDA";
            // Integer and decimal values are all wrapped in single quotes, so PEda 2 adds ",'2'"
            // to VStr.
            VStr += ",'" + rc.PEda.ToString() + "'";

            FStr += ",KBAN";
            VStr += ",'" + rc.KBan.ToString() + "'";

            FStr += ",SEIBAN";
            VStr += "," + DbControl.QuoteValue(rc.Seiban);

            FStr += ",BEDA";
            VStr += ",'" + rc.BEda.ToString() + "'";

            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);

            FStr += ",NAME";
            VStr += "," + DbControl.QuoteValue(rc.Name);

            FStr += ",VENDOR";
            VStr += "," + DbControl.QuoteValue(rc.Vendor);

            FStr += ",VENDORNAME";
            VStr += "," + DbControl.QuoteValue(rc.VendorName);

            FStr += ",PDATE";
            VStr += "," + DbControl.QuoteValue(rc.PDate);

            FStr += ",NDATE";
            VStr += "," + DbControl.QuoteValue(rc.NDate);

            FStr += ",HIMOKU";
            VStr += ",'" + rc.Himoku.ToString() + "'";

            FStr += ",REV";
            VStr += "," + DbControl.QuoteValue(rc.Rev);

            FStr += ",KVOL";
            VStr += ",'" + rc.KVol.ToString() + "'";

            FStr += ",HVOL";
            VStr += ",'" + rc.HVol.ToString() + "'";

            FStr += ",TJITU";
            VStr += ",'" + rc.TJitu.ToString() + "'";

            FStr += ",JITU";
            VStr += ",'" + rc.Jitu.ToString() + "'";
            
            FStr += ",JITU0";
            VStr += ",'" + rc.Jitu0.ToString() + "'";
            
            FStr += ",PRICE";
            VStr += ",'" + rc.Price.ToString() + "'";
            
            FStr += ",VMSTIME";
            VStr += ",'" + rc.VMSTime.ToString() + "'";
            
            FStr += ",SKAKOUHI";
            VStr += ",'" + rc.SKakouhi.ToString() + "'";
            
            FStr += ",STANK";
            // As in the lot table, the STANK column carries the LOBut property.
            VStr += ",'" + rc.LOBut.ToString() + "'";
            
            FStr += ",RATE";
            VStr += ",'" + rc.Rate.ToString() + "'";
            
            FStr += ",CRATE";
            VStr += ",'" + rc.CRate.ToString() + "'";
            
            FStr += ",APRICE";
            VStr += ",'" + rc.APrice.ToString() + "'";
            
            FStr += ",VMTIME";
            VStr += ",'" + rc.VMTime.ToString() + "'";
            
            FStr += ",AKAKOUHI";
            VStr += ",'" + rc.AKakouhi.ToString() + "'";
            
            FStr += ",ATANK";
            VStr += ",'" + rc.ATank.ToString() + "'";
            
            FStr += ",KOUNYUUGAKU";
            VStr += ",'" + rc.KounyuuGaku.ToString() + "'";
            
            FStr += ",SHPRICE";
            VStr += ",'" + rc.SHPrice.ToString() + "'";
            
            FStr += ",AHPRICE";
            VStr += ",'" + rc.AHPrice.ToString() + "'";
            FStr += ",DOSEIBAN";
            VStr += ",'" + rc.DoSeiban.ToString() + "'";

            // Removes the leading comma from each list so the statement gets "MK,PORDER,..." and a
            // matching value list.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // There is no user-field step here; the statement is built and run, and true means
            // ExeSQLNoCheck reported at least 1.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " ("
                + FStr + ")\r\n values \r\n("
                + VStr + ")"
                ));
        }

        /// <summary>
        /// フィールド設定値の取得
        /// </summary>
		public static PurchaseOrderRecord GetAll(DataRowEditor ad, bool Org)
        {
            // The column names passed here are mostly mixed case, unlike the upper-case names in
            // Insert, so each getter is given them exactly as written.
            PurchaseOrderRecord rc=new PurchaseOrderRecord();
            rc.MK = ad.GetStr("MK", Org);
            rc.POrder = ad.GetStr("POrder", Org);
			rc.PEda = ad.GetInt("PEda", Org);
			rc.KBan = ad.GetInt("KBan", Org);
			rc.Seiban = ad.GetStr("Seiban", Org);
			rc.BEda = ad.GetInt("BEda", Org);
            rc.Code = ad.GetStr("Code", Org);
            rc.Name = ad.GetStr("Name", Org);
			rc.Vendor = ad.GetStr("Vendor", Org);
            rc.VendorName = ad.GetStr("VendorName", Org);
            rc.PDate = ad.GetStr("PDate", Org);
            rc.NDate = ad.GetStr("NDate", Org);
            rc.Himoku = ad.GetInt("Himoku", Org);
            rc.Rev = ad.GetStr("Rev", Org);
            rc.KVol = ad.GetDcm("KVol", Org);
            rc.HVol = ad.GetDcm("HVol", Org);
            rc.TJitu = ad.GetDcm("TJitu", Org);
            rc.Jitu = ad.GetDcm("Jitu", Org);
            rc.Jitu0 = ad.GetDcm("Jitu0", Org);
            rc.Price = ad.GetDcm("Price", Org);
            rc.VMSTime = ad.GetDcm("VMSTime", Org);
            rc.SKakouhi = ad.GetDcm("SKakouhi", Org);
            // Reads the STank column back into LOBut, matching the STANK column written by Insert
            // and SetFields.
            rc.LOBut = ad.GetDcm("STank", Org);
            rc.Rate = ad.GetDcm("RATE", Org);
            rc.CRate = ad.GetDcm("CRATE", Org);
            rc.APrice = ad.GetDcm("APrice", Org);
            rc.VMTime = ad.GetDcm("VMTime", Org);
            rc.AKakouhi = ad.GetDcm("AKakouhi", Org);
            rc.ATank = ad.GetDcm("ATank", Org);
            rc.KounyuuGaku = ad.GetDcm("KounyuuGaku", Org);
            rc.SHPrice = ad.GetDcm("SHPrice", Org);
            rc.AHPrice = ad.GetDcm("AHPrice", Org);
            // DOSEIBAN is read as an integer and is the last column, matching the last column
            // Insert writes.
            rc.DoSeiban = ad.GetInt("DOSEIBAN", Org);
            return rc;
        }

        /// <summary>
        /// フィールド設定値をまとめて設定
        /// </summary>
		private bool SetFields(PurchaseOrderRecord rc, bool add)
        {
            // AddMode is set before the writes, so they go to a new row for add and to the current
            // row for edit.
            AddMode = add;
            // MK and several cost and rate columns are written by column name through SetVal,
            // while the rest go through typed properties on this class.
            SetVal("MK", rc.MK);
            POrder = rc.POrder;
			ProcessBranch = rc.PEda;
			BatchNumber = rc.KBan;
			Seiban = rc.Seiban;
			BEda = rc.BEda;
            Code = rc.Code;
            Name = rc.Name;
            Vendor = rc.Vendor;
            VendorName = rc.VendorName;
            PDate = rc.PDate;
            NDate = rc.NDate;
            Himoku = rc.Himoku;
            Revision = rc.Rev;
            KeyVolume = rc.KVol;
            HVolume = rc.HVol;
            ActualQuantity = rc.TJitu;
            UnitPrice = rc.Jitu;
            OriginalUnitPrice = rc.Jitu0;
            Price = rc.Price;
            // This run of SetVal calls writes the cost and rate fields straight into the named
            // columns, including STANK, which gets LOBut.
            SetVal("VMSTIME", rc.VMSTime);
            SetVal("SKAKOUHI", rc.SKakouhi);
            SetVal("STANK", rc.LOBut);
            SetVal("RATE", rc.Rate);
            SetVal("CRATE", rc.CRate);
            APrice = rc.APrice;
            SetVal("VMTIME", rc.VMTime);
            SetVal("AKAKOUHI", rc.AKakouhi);
            SetVal("ATANK", rc.ATank);
            SetVal("KounyuuGaku", rc.KounyuuGaku);
            SetVal("SHPrice", rc.SHPrice);
            SetVal("AHPrice", rc.AHPrice);
            DoSeiban = rc.DoSeiban;
            // Posts every add, and an edit only when AutoCommit is on, then leaves AddMode false
            // for later writes.
            if (AutoCommit || add) this.Post();		//テーブルにAddNewやEdit後、PostしたのをAddやPutで参照できるように
            AddMode = false;
            return true;
        }

        #region 「フィールド設定値をまとめて取得/設定」プロパティ


        /// <summary>
        /// フィールド設定値を一つのTGnkBDataクラスにまとめて取得/設定
        /// </summary>
        public PurchaseOrderRecord All
        {
            // The setter forces a Post after SetFields even when AutoCommit is off.
            set { this.SetFields(value, false); Post(); }
            get { return GetAll(this, false); }
        }

        /// <summary>
        /// フィールド設定値を一つのTGnkBDataクラスにまとめて取得(オリジナル値をも取得)
        /// </summary>
        public PurchaseOrderRecord AllOrg
        {
            // Same fields as All, read through GetAll with Org true.
            get { return GetAll(this, true); }
        }
        #endregion

    }
}
