/*
 * Maps the sales link record LinkSRow to and from rows of the table named by AppStartup.LnkSTbl,
 * through DataRowEditor. SetAll copies a record onto the current row, stamps the input date and
 * user, and posts in add mode or under AutoCommit. Insert builds and runs a literal SQL insert,
 * and GetAll reads the row back.
 */
namespace AlneNix
{
    /// <summary>データアクセスクラス</summary>
    public class SalesLinkLedger : DataRowEditor
    {
        /// <summary>
        /// All constructors bind to AppStartup.LnkSTbl and call SetDefValInTeigi. Only the
        /// SqlBuilder and AutoCommit arguments differ.
        /// </summary>
        public SalesLinkLedger() : base() { tName = AppStartup.LnkSTbl; SetDefValInTeigi(); }
        public SalesLinkLedger(SqlBuilder _DBL) : base() { DbControl = _DBL; tName = AppStartup.LnkSTbl; SetDefValInTeigi(); }
        public SalesLinkLedger(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.LnkSTbl; SetDefValInTeigi(); }
        public SalesLinkLedger(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.LnkSTbl; SetDefValInTeigi(); }

        #region Columns Only This File Used Members ↓

        #region Function Methods ↓
        public bool Add(LinkSRow rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.LnkSTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TLnkSData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// If no columns are loaded, a 1=2 query fetches the layout without rows. SetAll then adds
        /// and posts rc.
        /// </summary>
        public bool AddSumi(LinkSRow rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.LnkSTbl + " where 1=2");
            return SetAll(rc, true);
        }
        public bool Put(LinkSRow rc)
        {
            return SetAll(rc, false);
        }
        /// <summary>
        /// SOrder and Seiban are quoted by DbControl.QuoteValue, while SEda, BEda and HVol are
        /// appended as plain text. The leading commas are stripped so, e.g., ",SORDER,SEDA" becomes
        /// "SORDER,SEDA". Returns true when at least one row was affected.
        /// </summary>
        public bool Insert(LinkSRow rc)
        {
            FStr = "";
            VStr = "";
            FStr += ",SORDER" ; VStr += "," + DbControl.QuoteValue(rc.SOrder); 
            FStr += ",SEDA" ; VStr += "," + rc.SEda; 
            FStr += ",SEIBAN" ; VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA"; VStr += "," + rc.BEda; 
            FStr += ",HVOL"; VStr += "," + rc.HVol; 
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate() + "'"; 
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID); 
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // False selects the main-table form of user field handling.
            InsertUserFldOnMemory(false, rc);
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        /// <summary>
        /// Builds a one-row SalesLinkLedger from rc. It makes the user field list from that row
        /// only when UserfldList is empty, then calls UserFldInsertStr.
        /// </summary>
        private void InsertUserFldOnMemory(bool Insert, LinkSRow rc)
        {
            SalesLinkLedger B = new SalesLinkLedger();
            B.GetNoData();
            B.AddRow(true);
            B.Put(rc);
            if (UserfldList.Count == 0) MakeUserFldList(B);
            UserFldInsertStr(Insert, B);
        }
        #endregion Function Methods ↑

        #region Method Get and Set All
        /// <summary>
        /// Assigning All writes without add mode and always posts.
        /// </summary>
        public LinkSRow All { get { return GetAll(this, false); } set { SetAll(value); Post(); } }
        public LinkSRow AllOrg { get { return GetAll(this,true); } }

        public static LinkSRow GetAll(DataRowEditor ad, bool Org)
        {
            return new LinkSRow
            {
                SOrder = ad.GetStr("SORDER",Org), SEda = ad.GetInt("SEDA",Org),
                Seiban = ad.GetStr("SEIBAN",Org), BEda = ad.GetInt("BEDA",Org),
                HVol = ad.GetDcm("HVOL",Org), InputDate = ad.GetDcm("INPUTDATE",Org),
                InputUser = ad.GetStr("INPUTUSER",Org),
            };
        }
        /// <summary>
        /// Maps SEda to SlipNumber and HVol to HVolume, and stamps the input date and user. It
        /// posts under AutoCommit or add mode, resets AddMode and returns true.
        /// </summary>
        private bool SetAll(LinkSRow rc, bool _AddMode=false)
        {
            AddMode = _AddMode;
            SOrder = rc.SOrder; SlipNumber = rc.SEda; Seiban = rc.Seiban; BEda = rc.BEda; HVolume = rc.HVol;
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;
            if (AutoCommit |_AddMode) Post();
            AddMode = false;
            return true;
        }
        #endregion Method Get and Set All
        #endregion Columns Only This File Used Members ↑
    }
}
