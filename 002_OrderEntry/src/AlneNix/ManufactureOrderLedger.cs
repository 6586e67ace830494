/*
 * Maps the manufacture order record ManufactureOrderRow to and from rows of the table named by
 * AppStartup.MfctTbl, through DataRowEditor. A record is written in one of two ways. SetAll copies
 * it onto the current row's column properties and posts in add mode or under AutoCommit. Insert
 * instead builds and runs a literal SQL insert statement. GetAll reads current or original column
 * values back into a new record, and All and AllOrg wrap these calls as properties.
 */
namespace AlneNix
{
    /// <summary>データアクセスクラス</summary>
    public class ManufactureOrderLedger : DataRowEditor
    {
        /// <summary>
        /// Each constructor binds the instance to AppStartup.MfctTbl and calls SetDefValInTeigi.
        /// The overloads vary only in an optional SqlBuilder for DbControl and the AutoCommit flag.
        /// </summary>
        public ManufactureOrderLedger() : base() { tName = AppStartup.MfctTbl; SetDefValInTeigi(); }
        public ManufactureOrderLedger(SqlBuilder _DBL) : base() { DbControl = _DBL; tName = AppStartup.MfctTbl; SetDefValInTeigi(); }
        public ManufactureOrderLedger(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.MfctTbl; SetDefValInTeigi(); }
        public ManufactureOrderLedger(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.MfctTbl; SetDefValInTeigi(); }

        #region Columns Only This File Used Members ↓

        #region Function Methods ↓
        public bool Add(ManufactureOrderRow rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.MfctTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TMfctData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// A 1=2 query matches no rows, so it loads only the column layout when the table is still
        /// empty of columns. SetAll then writes and posts in add mode.
        /// </summary>
        public bool AddSumi(ManufactureOrderRow rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.MfctTbl + " where 1=2");
            return SetAll(rc, true);
        }
        /// <summary>
        /// Not add mode, so the row is posted only under AutoCommit.
        /// </summary>
        public bool Put(ManufactureOrderRow rc)
        {
            return SetAll(rc, false);
        }
        /// <summary>
        /// Column names go into FStr and values into VStr with leading commas, keeping both lists
        /// in the same order. Strings, including the date fields, pass through
        /// DbControl.QuoteValue, while numeric fields are appended as plain text. Returns true when
        /// ExeSQLNoCheck reports at least one affected row.
        /// </summary>
        public bool Insert(ManufactureOrderRow rc)
        {
            FStr = "";
            VStr = "";
            FStr += ",SEIBAN" ; VStr += "," + DbControl.QuoteValue(rc.Seiban); 
            FStr += ",CDATE" ; VStr += "," + DbControl.QuoteValue(rc.CDate); 
            FStr += ",HDATE" ; VStr += "," + DbControl.QuoteValue(rc.HDate); 
            FStr += ",NDATE" ; VStr += "," + DbControl.QuoteValue(rc.NDate); 
            FStr += ",FDATE" ; VStr += "," + DbControl.QuoteValue(rc.FDate); 
            FStr += ",JDATE" ; VStr += "," + DbControl.QuoteValue(rc.JDate); 
            FStr += ",CUST" ; VStr += "," + DbControl.QuoteValue(rc.Cust); 
            FStr += ",NOUBA" ; VStr += "," + DbControl.QuoteValue(rc.Nouba); 
            FStr += ",SORDER" ; VStr += "," + DbControl.QuoteValue(rc.SOrder); 
            FStr += ",SEDA" ; VStr += "," + rc.SEda; 
            FStr += ",EIGYOU" ; VStr += "," + DbControl.QuoteValue(rc.Eigyou); 
            FStr += ",TANTOU" ; VStr += "," + DbControl.QuoteValue(rc.Tantou); 
            FStr += ",CRATE" ; VStr += "," + rc.CRate; 
            FStr += ",URIAGEGAKU" ; VStr += "," + rc.UriageGaku; 
            FStr += ",SGAKU" ; VStr += "," + rc.SGaku; 
            FStr += ",MGAKU" ; VStr += "," + rc.MGaku; 
            FStr += ",AGAKU" ; VStr += "," + rc.AGaku; 
            FStr += ",ZAN" ; VStr += "," + rc.Zan; 
            FStr += ",TAX" ; VStr += "," + rc.Tax; 
            FStr += ",NOTE" ; VStr += "," + DbControl.QuoteValue(rc.Note); 
            FStr += ",SYSNOTE" ; VStr += "," + DbControl.QuoteValue(rc.SysNote); 
            // The input date and user are taken from today and AppGlobals.MyUserID, not from rc.
            FStr += ",INPUTDATE" ; VStr += ",'" + LL_DBLib.TodayInputDate() + "'"; 
            FStr += ",INPUTUSER" ; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID); 
            // Drops the leading comma, e.g. ",SEIBAN,CDATE" becomes "SEIBAN,CDATE".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // Runs before the statement executes, with false meaning the main table.
            InsertUserFldOnMemory(false, rc);
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        /// <summary>
        /// Fills a fresh one-row ManufactureOrderLedger from rc via Put. It builds the user field
        /// list from that row only while UserfldList is empty, then passes the row to
        /// UserFldInsertStr.
        /// </summary>
        private void InsertUserFldOnMemory(bool Insert, ManufactureOrderRow rc)
        {
            ManufactureOrderLedger B = new ManufactureOrderLedger();
            B.GetNoData();
            B.AddRow(true);
            B.Put(rc);
            if (UserfldList.Count == 0) MakeUserFldList(B);
            UserFldInsertStr(Insert, B);
        }
        #endregion Function Methods ↑

        #region Method Get and Set All
        /// <summary>
        /// The setter passes false to SetAll and then posts, so assigning All always posts.
        /// </summary>
        public ManufactureOrderRow All { get { return GetAll(this, false); } set { SetAll(value, false); Post(); } }
        public ManufactureOrderRow AllOrg { get { return GetAll(this,true); } }

        /// <summary>
        /// Static reader that builds a record from any DataRowEditor. Org true reads original
        /// values instead of current ones.
        /// </summary>
        public static ManufactureOrderRow GetAll(DataRowEditor ad, bool Org)
        {
            return new ManufactureOrderRow
            {
                Seiban = ad.GetStr("SEIBAN",Org), CDate = ad.GetStr("CDATE",Org),
                HDate = ad.GetStr("HDATE",Org), NDate = ad.GetStr("NDATE",Org),
                FDate = ad.GetStr("FDATE",Org), JDate = ad.GetStr("JDATE",Org),
                Cust = ad.GetStr("CUST",Org), Nouba = ad.GetStr("NOUBA",Org),
                SOrder = ad.GetStr("SORDER",Org), SEda = ad.GetInt("SEDA",Org),
                Eigyou = ad.GetStr("EIGYOU",Org), Tantou = ad.GetStr("TANTOU",Org),
                CRate = ad.GetDcm("CRATE",Org), UriageGaku = ad.GetDcm("URIAGEGAKU",Org),
                SGaku = ad.GetDcm("SGAKU",Org), MGaku = ad.GetDcm("MGAKU",Org),
                AGaku = ad.GetDcm("AGAKU",Org), Zan = ad.GetDcm("ZAN",Org),
                Tax = ad.GetDcm("TAX",Org), Note = ad.GetStr("NOTE",Org),
                SysNote = ad.GetStr("SYSNOTE",Org), InputDate = ad.GetDcm("INPUTDATE",Org),
                InputUser = ad.GetStr("INPUTUSER",Org),
            };
        }
        /// <summary>
        /// Public here, with no default for _AddMode. Several fields land under other property
        /// names: SEda to SlipNumber, Eigyou to SalesOffice, SGaku to SubtotalAmount, MGaku to
        /// MiscAmount, AGaku to AdjustedAmount, Zan to Balance. It posts under AutoCommit or add
        /// mode, then resets AddMode and returns true.
        /// </summary>
        public bool SetAll(ManufactureOrderRow rc, bool _AddMode)
        {
            AddMode = _AddMode;
            Seiban = rc.Seiban; CDate = rc.CDate; HDate = rc.HDate; NDate = rc.NDate; FDate = rc.FDate; JDate = rc.JDate; Cust = rc.Cust; Nouba = rc.Nouba; SOrder = rc.SOrder;SlipNumber = rc.SEda; SalesOffice = rc.Eigyou; Tantou = rc.Tantou; CRate = rc.CRate; UriageGaku = rc.UriageGaku; SubtotalAmount = rc.SGaku; MiscAmount = rc.MGaku; AdjustedAmount = rc.AGaku; Balance = rc.Zan; Tax = rc.Tax; Note = rc.Note; SysNote = rc.SysNote;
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
