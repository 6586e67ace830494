/*
 * Maps rows of the table named by AppStartup.KaikTbl to and from PurchaseOrderLine records. GetAll
 * reads a record from a row's current or original values. The private SetAll copies a record into
 * the row and posts it when adding or when AutoCommit is on, and the All and AllOrg properties
 * wrap the two. Insert builds and runs a plain insert into tName, with no log-table routing,
 * user-defined columns or input stamp, and reports whether any row was written.
 */
namespace AlneNix
{
    /// <summary>
    ///K買掛テーブル
    /// </summary>
    public class VendorPurchaseTable : DataRowEditor
    {
        /// <summary>
        /// Every constructor assigns tName before SetDefValInTeigi. The other overloads add a
        /// DbControl taken from a SqlBuilder, the AutoCommit flag passed to the base class, or
        /// both.
        /// </summary>
        public VendorPurchaseTable()
        {
            tName = AppStartup.KaikTbl;
            SetDefValInTeigi();
        }

        public VendorPurchaseTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.KaikTbl;
            SetDefValInTeigi();
        }

        public VendorPurchaseTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.KaikTbl;
            SetDefValInTeigi();
        }

        public VendorPurchaseTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.KaikTbl;
            SetDefValInTeigi();
        }

        public bool Add(PurchaseOrderLine rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.KaikTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TKaikData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }

        public bool AddSumi(PurchaseOrderLine rc)
        {
            if (Table.Columns.Count == 0)
            {
                // With no columns loaded, the always-false condition 1=2 brings back the column
                // layout and no rows, so SetAll has fields to fill.
                GetSQL("select * from " + AppStartup.KaikTbl + " where 1=2");
            }
            // Add mode makes SetAll post the row even when AutoCommit is off.
            return SetAll(rc, true);
        }

        public bool Put(PurchaseOrderLine rc)
        {
            // Put edits the current row and posts it only when AutoCommit is on.
            return SetAll(rc, false);
        }

        /// <summary>
        /// Insert leaves the DataTable untouched: it builds the SQL straight from rc and executes
        /// it through DbControl at once.
        /// </summary>
        public bool Insert(PurchaseOrderLine rc)
        {
            // FStr and VStr are shared fields. Each column is appended with a leading comma that
            // is stripped at the end; for example ",VENDOR,PORDER" becomes "VENDOR,PORDER".
            FStr = "";
            VStr = "";

            FStr = FStr + ",VENDOR";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Vendor);
            FStr = FStr + ",PORDER";
            VStr = VStr + "," + DbControl.QuoteValue(rc.POrder);
            FStr = FStr + ",PEDA";
            // Text values pass through DbControl.QuoteValue, while numeric ones are wrapped in
            // single quotes around their ToString text; for example, a PEda of 3 becomes '3'.
            VStr = VStr + ",'" + rc.PEda + "'";
            FStr = FStr + ",KBAN";
            VStr = VStr + ",'" + rc.KBan + "'";
            FStr = FStr + ",BUN";
            VStr = VStr + ",'" + rc.Bun + "'";
            FStr = FStr + ",CODE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Code);
            FStr = FStr + ",NAME";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Name);
            FStr = FStr + ",BUMO";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Bumo);
            FStr = FStr + ",VCODE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.VCode);
            FStr = FStr + ",OPT";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Opt);
            FStr = FStr + ",AKUBU";
            VStr = VStr + "," + DbControl.QuoteValue(rc.AKubu);
            FStr = FStr + ",AKUBU2";
            VStr = VStr + "," + DbControl.QuoteValue(rc.AKubu2);
            FStr = FStr + ",FDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.FDate);
            FStr = FStr + ",KDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.KDate);
            FStr = FStr + ",APRICE";
            VStr = VStr + ",'" + rc.APrice + "'";
            FStr = FStr + ",JITU";
            VStr = VStr + ",'" + rc.Jitu + "'";
            FStr = FStr + ",BUY";
            VStr = VStr + ",'" + rc.Buy + "'";
            FStr = FStr + ",BUYGAKU";
            VStr = VStr + ",'" + rc.BuyGaku + "'";
            FStr = FStr + ",BUYTAX";
            VStr = VStr + ",'" + rc.BuyTax + "'";
            FStr = FStr + ",TIMEGAKU";
            VStr = VStr + ",'" + rc.TimeGaku + "'";
            FStr = FStr + ",VMTIME";
            VStr = VStr + ",'" + rc.VMTime + "'";
            FStr = FStr + ",CONS";
            VStr = VStr + ",'" + rc.Cons + "'";
            FStr = FStr + ",CONSGAKU";
            VStr = VStr + ",'" + rc.ConsGaku + "'";
            FStr = FStr + ",CONSTAX";
            VStr = VStr + ",'" + rc.ConsTax + "'";
            FStr = FStr + ",LOTNAME";
            VStr = VStr + "," + DbControl.QuoteValue(rc.LotName);
            FStr = FStr + ",HOKAN";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Hokan);
            FStr = FStr + ",KEIRI";
            VStr = VStr + ",'" + rc.Keiri + "'";
            FStr = FStr + ",DOFUKUSUU";
            VStr = VStr + ",'" + rc.DoFukusuu + "'";
            FStr = FStr + ",HIMOKU";
            VStr = VStr + ",'" + rc.Himoku + "'";
            FStr = FStr + ",GAKUJ";
            VStr = VStr + ",'" + rc.GakuJ + "'";
            FStr = FStr + ",NOTE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Note);
            FStr = FStr + ",SEIBAN";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Seiban);
            FStr = FStr + ",BEDA";
            VStr = VStr + ",'" + rc.BEda + "'";
            FStr = FStr + ",PAYORDER";
            VStr = VStr + "," + DbControl.QuoteValue(rc.PayOrder);
            FStr = FStr + ",TAXRATE";
            VStr = VStr + ",'" + rc.TaxRate + "'";

            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // ExeSQLNoCheck returns an affected-row count, and the method reports success when at
            // least one row was inserted.
            return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }

        /// <summary>
        /// Reads each column into a new record, taking original values when Org is true. Being
        /// static, it accepts any DataRowEditor with these columns and backs both All and AllOrg.
        /// </summary>
        public static PurchaseOrderLine GetAll(DataRowEditor ad, bool Org)
        {
            PurchaseOrderLine rc = new PurchaseOrderLine();
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.POrder = ad.GetStr("PORDER", Org);
            rc.PEda = ad.GetInt("PEDA", Org);
            rc.KBan = ad.GetInt("KBAN", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            rc.KBan = ad.GetInt("KBAN", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.Name = ad.GetStr("NAME", Org);
            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.VCode = ad.GetStr("VCODE", Org);
            rc.Opt = ad.GetStr("OPT", Org);
            rc.AKubu = ad.GetStr("AKUBU", Org);
            rc.AKubu2 = ad.GetStr("AKUBU2", Org);
            rc.FDate = ad.GetStr("FDATE", Org);
            rc.KDate = ad.GetStr("KDATE", Org);
            rc.APrice = ad.GetDcm("APRICE", Org);
            rc.Jitu = ad.GetDcm("JITU", Org);
            rc.Buy = ad.GetDcm("BUY", Org);
            rc.BuyGaku = ad.GetDcm("BUYGAKU", Org);
            rc.BuyTax = ad.GetDcm("BUYTAX", Org);
            rc.TimeGaku = ad.GetDcm("TIMEGAKU", Org);
            rc.VMTime = ad.GetDcm("VMTIME", Org);
            rc.Cons = ad.GetDcm("CONS", Org);
            rc.ConsGaku = ad.GetDcm("CONSGAKU", Org);
            rc.ConsTax = ad.GetDcm("CONSTAX", Org);
            rc.LotName = ad.GetStr("LOTNAME", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.Keiri = ad.GetInt("KEIRI", Org);
            rc.DoFukusuu = ad.GetInt("DOFUKUSUU", Org);
            rc.Himoku = ad.GetInt("HIMOKU", Org);
            rc.GakuJ = ad.GetInt("GAKUJ", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.Seiban = ad.GetStr("SEIBAN", Org);
            rc.BEda = ad.GetInt("BEDA", Org);
            rc.PayOrder = ad.GetStr("PAYORDER", Org);
            rc.TaxRate = ad.GetDcm("TAXRATE", Org);
            return rc;
        }

        private bool SetAll(PurchaseOrderLine rc, bool _AddMode)
        {
            // AddMode is set before the field writes and reset after the optional Post, so it
            // holds only for this call.
            AddMode = _AddMode;
            Vendor = rc.Vendor;
            POrder = rc.POrder;
            ProcessBranch = rc.PEda;
            BatchNumber = rc.KBan;
            Portion = rc.Bun;
            BatchNumber = rc.KBan;
            Code = rc.Code;
            Name = rc.Name;
            Bumo = rc.Bumo;
            VCode = rc.VCode;
            Opt = rc.Opt;
            AccountClass = rc.AKubu;
            AccountClass2 = rc.AKubu2;
            FDate = rc.FDate;
            KDate = rc.KDate;
            APrice = rc.APrice;
            UnitPrice = rc.Jitu;
            Buy = rc.Buy;
            PurchaseAmount = rc.BuyGaku;
            BuyTax = rc.BuyTax;
            TimeGaku = rc.TimeGaku;
            VMTime = rc.VMTime;
            Cons = rc.Cons;
            ConsGaku = rc.ConsGaku;
            ConsTax = rc.ConsTax;
            LotName = rc.LotName;
            Hokan = rc.Hokan;
            Keiri = rc.Keiri;
            DoMultiplicity = rc.DoFukusuu;
            Himoku = rc.Himoku;
            AmountJ = rc.GakuJ;
            Note = rc.Note;
            Seiban = rc.Seiban;
            BEda = rc.BEda;
            PayOrder = rc.PayOrder;
            // Unlike the sales tables' SetAll, no input date or user is stamped here; only values
            // from rc are written.
            TaxRate = rc.TaxRate;

            // The row is posted when AutoCommit is on or a new row is being added; otherwise the
            // edit waits for a later Post. The method always returns true.
            if (AutoCommit | _AddMode) Post(true);
            AddMode = false;
            return true;
        }

        public PurchaseOrderLine All
        {
            get
            {
                return GetAll(this, false);
            }

            set
            {
                // Assigning All posts after SetAll even when AutoCommit is off, so the current row
                // is always saved.
                SetAll(value, false);
                Post(true);
            }
        }

        public PurchaseOrderLine AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }
    }
}
