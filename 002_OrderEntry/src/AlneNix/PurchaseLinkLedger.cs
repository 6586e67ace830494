/*
 * Maps the purchase link record LinkPRecord to and from rows of the table named by
 * AppStartup.LnkPTbl, through DataRowEditor. SetAll copies a record onto the current row and
 * stamps the input date and user. Insert builds and runs a literal SQL insert, and GetAll reads a
 * row back into a new record.
 */
namespace AlneNix
{
    /// <summary>データアクセスクラス</summary>
    public class PurchaseLinkLedger : DataRowEditor
    {
        /// <summary>
        /// Every constructor binds to AppStartup.LnkPTbl and calls SetDefValInTeigi. The overloads
        /// differ only in the optional SqlBuilder and AutoCommit arguments.
        /// </summary>
        public PurchaseLinkLedger() : base() { tName = AppStartup.LnkPTbl; SetDefValInTeigi(); }
        public PurchaseLinkLedger(SqlBuilder _DBL) : base() { DbControl = _DBL; tName = AppStartup.LnkPTbl; SetDefValInTeigi(); }
        public PurchaseLinkLedger(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.LnkPTbl; SetDefValInTeigi(); }
        public PurchaseLinkLedger(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.LnkPTbl; SetDefValInTeigi(); }

        #region Columns Only This File Used Members ↓

        #region Function Methods ↓
        public bool Add(LinkPRecord rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.LnkPTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TLnkPData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// Loads the column layout with a 1=2 query that returns no rows if none is loaded, then
        /// writes and posts rc in add mode.
        /// </summary>
        public bool AddSumi(LinkPRecord rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.LnkPTbl + " where 1=2");
            return SetAll(rc, true);
        }
        public bool Put(LinkPRecord rc)
        {
            return SetAll(rc, false);
        }
        /// <summary>
        /// Builds column and value lists in step with leading commas, then strips the first comma
        /// of each. POrder and Seiban are quoted by DbControl.QuoteValue; PEda, BEda and HVol are
        /// appended as plain text. Input date and user come from today and AppGlobals.MyUserID.
        /// </summary>
        public bool Insert(LinkPRecord rc)
        {
            FStr = "";
            VStr = "";
            FStr += ",PORDER" ; VStr += "," + DbControl.QuoteValue(rc.POrder); 
            FStr += ",PEDA" ; VStr += "," + rc.PEda; 
            FStr += ",SEIBAN" ; VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA"; VStr += "," + rc.BEda; 
            FStr += ",HVOL"; VStr += "," + rc.HVol; 
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate() + "'"; 
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID); 
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // False selects the main-table form for the user field handling.
            InsertUserFldOnMemory(false, rc);
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        /// <summary>
        /// Builds the user field list once, from a separate one-row ledger filled with rc, and then
        /// calls UserFldInsertStr.
        /// </summary>
        private void InsertUserFldOnMemory(bool Insert, LinkPRecord rc)
        {
            PurchaseLinkLedger B = new PurchaseLinkLedger();
            B.GetNoData();
            B.AddRow(true);
            B.Put(rc);
            if (UserfldList.Count == 0) MakeUserFldList(B);
            UserFldInsertStr(Insert, B);
        }
        #endregion Function Methods ↑

        #region Method Get and Set All
        /// <summary>
        /// Assigning All copies without add mode and then always posts.
        /// </summary>
        public LinkPRecord All { get { return GetAll(this, false); } set { SetAll(value); Post(); } }
        public LinkPRecord AllOrg { get { return GetAll(this,true); } }

        public static LinkPRecord GetAll(DataRowEditor ad, bool Org)
        {
            return new LinkPRecord
            {
                POrder = ad.GetStr("PORDER",Org), PEda = ad.GetInt("PEDA",Org),
                Seiban = ad.GetStr("SEIBAN",Org), BEda = ad.GetInt("BEDA",Org),
                HVol = ad.GetDcm("HVOL",Org), InputDate = ad.GetDcm("INPUTDATE",Org),
                InputUser = ad.GetStr("INPUTUSER",Org),
            };
        }
        /// <summary>
        /// Maps PEda to ProcessBranch and HVol to HVolume. It posts under AutoCommit or add mode,
        /// clears AddMode and returns true.
        /// </summary>
        private bool SetAll(LinkPRecord rc, bool _AddMode=false)
        {
            AddMode = _AddMode;
            POrder = rc.POrder; ProcessBranch = rc.PEda; Seiban = rc.Seiban; BEda = rc.BEda; HVolume = rc.HVol;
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
