/*
 * Maps the quote record TMituRc to and from rows of the table named by AppStartup.MituTbl, through
 * DataRowEditor. SetAll copies a record onto the current row and posts in add mode or under
 * AutoCommit. Insert builds and runs a literal SQL insert, and GetAll reads a row back. Unlike the
 * other ledgers here, neither SetAll nor Insert writes an input date or user.
 */
namespace AlneNix
{
    /// <summary>データアクセスクラス</summary>
    public class QuoteLedger : DataRowEditor
    {
        /// <summary>
        /// Each constructor binds to AppStartup.MituTbl and calls SetDefValInTeigi, varying only in
        /// the SqlBuilder and AutoCommit arguments.
        /// </summary>
        public QuoteLedger() : base() { tName = AppStartup.MituTbl; SetDefValInTeigi(); }
        public QuoteLedger(SqlBuilder _DBL) : base() { DbControl = _DBL; tName = AppStartup.MituTbl; SetDefValInTeigi(); }
        public QuoteLedger(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.MituTbl; SetDefValInTeigi(); }
        public QuoteLedger(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.MituTbl; SetDefValInTeigi(); }

        #region Columns Only This File Used Members ↓

        #region Function Methods ↓
        public bool Add(TMituRc rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.MituTbl + " where 1=2");
            AppStartup.Err.ExitEmg( MessageTranslator.TransMsg(31790) + " TMituData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// A 1=2 query loads only the columns when none exist yet. SetAll then adds and posts rc.
        /// </summary>
        public bool AddSumi(TMituRc rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.MituTbl + " where 1=2");
            return SetAll(rc, true);
        }
        public bool Put(TMituRc rc)
        {
            return SetAll(rc, false);
        }
        /// <summary>
        /// Only nine columns are written. Seiban, Name, Tani and Vendor go through
        /// DbControl.QuoteValue. The remaining fields are wrapped in single quotes as text, so
        /// their plain text appears inside quotes in the statement.
        /// </summary>
        public bool Insert(TMituRc rc)
        {
            FStr = "";
            VStr = "";
            FStr += ",SEIBAN"; VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",NAME"; VStr += "," + DbControl.QuoteValue(rc.Name);
            FStr += ",KVOL"; VStr += ",'" + rc.KVol + "'";
            FStr += ",TANI"; VStr += "," + DbControl.QuoteValue(rc.Tani);
            FStr += ",MTIME"; VStr += ",'" + rc.MTime + "'";
            FStr += ",MPRICE"; VStr += ",'" + rc.MPrice + "'";
            FStr += ",MGAKU"; VStr += ",'" + rc.MGaku + "'";
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",BEDA"; VStr += ",'" + rc.BEda + "'";
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // False selects the main-table form for user field handling before the insert runs.
            InsertUserFldOnMemory(false, rc);
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        /// <summary>
        /// Fills a separate one-row QuoteLedger from rc, builds the user field list from it when
        /// UserfldList is empty, and passes it to UserFldInsertStr.
        /// </summary>
        private void InsertUserFldOnMemory(bool Insert, TMituRc rc)
        {
            QuoteLedger B = new QuoteLedger();
            B.GetNoData();
            B.AddRow(true);
            B.Put(rc);
            if (UserfldList.Count == 0) MakeUserFldList(B);
            UserFldInsertStr(Insert, B);
        }
        #endregion Function Methods ↑

        #region Method Get and Set All
        /// <summary>
        /// Assigning All writes without add mode, then always posts.
        /// </summary>
        public TMituRc All { get { return GetAll(this, false); } set { SetAll(value); Post(); } }
        public TMituRc AllOrg { get { return GetAll(this,true); } }

        /// <summary>
        /// Reads nine columns by name into a new TMituRc. Org true reads original values.
        /// </summary>
        public static TMituRc GetAll(DataRowEditor ad, bool Org)
        {
            return new TMituRc
            {
                Seiban = ad.GetStr("SEIBAN",Org), Name = ad.GetStr("NAME",Org),
                KVol = ad.GetDcm("KVOL",Org), Tani = ad.GetStr("TANI",Org),
                MTime = ad.GetDcm("MTIME",Org), MPrice = ad.GetDcm("MPRICE",Org),
                MGaku = ad.GetDcm("MGAKU",Org), Vendor = ad.GetStr("VENDOR",Org),
                BEda = ad.GetInt("BEDA",Org),
            };
        }
        /// <summary>
        /// KVol lands on KeyVolume and MGaku on MiscAmount. It posts under AutoCommit or add mode,
        /// then clears AddMode and returns true.
        /// </summary>
        private bool SetAll(TMituRc rc, bool _AddMode=false)
        {
            AddMode = _AddMode;
            Seiban = rc.Seiban; Name = rc.Name; KeyVolume = rc.KVol; Tani = rc.Tani; MTime = rc.MTime; MPrice = rc.MPrice; MiscAmount = rc.MGaku; Vendor = rc.Vendor; BEda = rc.BEda;
            if (AutoCommit | _AddMode) Post();
            AddMode = false;
            return true;
        }
        #endregion Method Get and Set All
        #endregion Columns Only This File Used Members ↑
    }
}
