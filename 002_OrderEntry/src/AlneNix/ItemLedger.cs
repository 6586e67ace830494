/*
 * Maps the item record type TTeikRc to and from rows of the table named by AppStartup.TeikTbl,
 * using the row-editing base class DataRowEditor. A record is written in one of two ways. SetAll
 * copies it onto the current row's column properties, stamps the input date and user, and posts.
 * InsertStr and Insert instead build a literal SQL insert and run it. GetAll reads current or
 * original column values back into a new record. When AppStartup.Network.DoLogWriteTeik is 1, an
 * insert can also write a copy of the record, with a mode marker, into the log table
 * AppStartup.LTekTbl.
 */
namespace AlneNix
{
    /// <summary>データアクセスクラス</summary>
    public class ItemLedger : DataRowEditor
    {
        /// <summary>
        /// Every constructor binds the instance to AppStartup.TeikTbl and calls SetDefValInTeigi.
        /// The overloads differ only in whether a given SqlBuilder replaces DbControl and whether
        /// an AutoCommit flag is passed to the base.
        /// </summary>
        public ItemLedger() : base() { tName = AppStartup.TeikTbl; SetDefValInTeigi(); }
        public ItemLedger(SqlBuilder _DBL) : base() { DbControl = _DBL; tName = AppStartup.TeikTbl; SetDefValInTeigi(); }
        public ItemLedger(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.TeikTbl; SetDefValInTeigi(); }
        public ItemLedger(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.TeikTbl; SetDefValInTeigi(); }

        #region Columns Only This File Used Members ↓

        #region Function Methods ↓
        public bool Add(TTeikRc rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.TeikTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TTeikData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// If the in-memory table has no columns yet, a query whose condition 1=2 matches no row
        /// loads just the column layout, so the setters in SetAll have columns to write to. SetAll
        /// then runs in add mode, which posts at once.
        /// </summary>
        public bool AddSumi(TTeikRc rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.TeikTbl + " where 1=2");
            return SetAll(rc, true);
        }
        /// <summary>
        /// Writes rc onto the current row without add mode, so the row is posted only when
        /// AutoCommit is set; otherwise the caller must call Post.
        /// </summary>
        public bool Put(TTeikRc rc)
        {
            return SetAll(rc, false);
        }
        /// <summary>
        /// Builds the insert statement as text. Each column name is appended to FStr and its value
        /// to VStr, both with a leading comma, so the two lists stay aligned by position. String
        /// fields pass through DbControl.QuoteValue, while numeric fields are appended as their
        /// plain text.
        /// </summary>
        public string InsertStr(TTeikRc rc, string Kubu, string tName)
        {
            FStr = "";
            VStr = "";
            FStr += ",TEKIYOU" ; VStr += "," + DbControl.QuoteValue(rc.Tekiyou); 
            FStr += ",PCODE" ; VStr += "," + DbControl.QuoteValue(rc.PCode); 
            FStr += ",CODE" ; VStr += "," + DbControl.QuoteValue(rc.Code); 
            FStr += ",NAME" ; VStr += "," + DbControl.QuoteValue(rc.Name); 
            FStr += ",JEDA" ; VStr += "," + rc.JEda; 
            FStr += ",NEXTEDA" ; VStr += "," + rc.NextEda; 
            FStr += ",ITEMKUBU" ; VStr += "," + rc.ItemKubu; 
            FStr += ",BUMO" ; VStr += "," + DbControl.QuoteValue(rc.Bumo); 
            FStr += ",VENDOR" ; VStr += "," + DbControl.QuoteValue(rc.Vendor); 
            FStr += ",HOKAN" ; VStr += "," + DbControl.QuoteValue(rc.Hokan); 
            FStr += ",SIYOU" ; VStr += "," + rc.Siyou; 
            FStr += ",TANI" ; VStr += "," + DbControl.QuoteValue(rc.Tani); 
            FStr += ",JCODE" ; VStr += "," + DbControl.QuoteValue(rc.JCode); 
            FStr += ",BUNRB" ; VStr += "," + DbControl.QuoteValue(rc.BunrB); 
            FStr += ",BUNRM" ; VStr += "," + DbControl.QuoteValue(rc.BunrM); 
            FStr += ",DKAKU" ; VStr += "," + rc.DKaku; 
            FStr += ",KOUKI" ; VStr += "," + rc.Kouki; 
            FStr += ",LEAD" ; VStr += "," + rc.Lead; 
            FStr += ",HIMOKU" ; VStr += "," + rc.Himoku; 
            FStr += ",DOSEIBAN" ; VStr += "," + rc.DoSeiban; 
            FStr += ",DTIME" ; VStr += "," + rc.DTime; 
            FStr += ",STIME" ; VStr += "," + rc.STime; 
            FStr += ",PRICE" ; VStr += "," + rc.Price; 
            FStr += ",NOTE" ; VStr += "," + DbControl.QuoteValue(rc.Note); 
            FStr += ",SYSNOTE" ; VStr += "," + DbControl.QuoteValue(rc.SysNote); 
            // INPUTDATE and INPUTUSER come from today's input date and AppGlobals.MyUserID, not
            // from rc, so rc.InputDate and rc.InputUser are not written here.
            FStr += ",INPUTDATE" ; VStr += ",'" + LL_DBLib.TodayInputDate() + "'"; 
            FStr += ",INPUTUSER" ; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID); 
            // Removing the first character drops the comma added before the first column, e.g.
            // ",TEKIYOU,PCODE" becomes "TEKIYOU,PCODE".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // When TextExtensions.isNotNull accepts Kubu, the row is a log row. MKUBU gets Kubu,
            // ORGDATE gets today's update date, and the statement targets AppStartup.LTekTbl
            // instead of this instance's table.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr += ",MKUBU"; VStr += ",'" + Kubu + "'";
                FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
                // The flag passed to InsertUserFldOnMemory differs by branch: true for the log
                // table here, false for the main table below.
                InsertUserFldOnMemory(true, rc);
                return "insert into " + AppStartup.LTekTbl + " ("+FStr+")\r\n values \r\n("+VStr+")";
            }
            else
            {
                InsertUserFldOnMemory(false, rc);
                return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }
        /// <summary>
        /// Builds a separate ItemLedger holding one empty row filled from rc through Put. It builds
        /// the user field list from that row only while UserfldList is still empty, then hands the
        /// row and the Insert flag to UserFldInsertStr.
        /// </summary>
        private void InsertUserFldOnMemory(bool Insert, TTeikRc rc)
        {
            ItemLedger B = new ItemLedger();
            B.GetNoData();
            B.AddRow(true);
            B.Put(rc);
            if (UserfldList.Count == 0) MakeUserFldList(B);
            UserFldInsertStr(Insert, B);
        }
        /// <summary>
        /// Runs the statement from InsertStr through ExeSQLNoCheck and reports success when at
        /// least one row was affected. KbStr is filled only when IsLogTbl is true. Example:
        /// Insert(rc, TDMode.New) inserts into the main table, then InsertLogATrn calls Insert(rc,
        /// New, false, true). That second call targets the log table, and because DoWriteLog is
        /// false it writes no further log row.
        /// </summary>
        public bool Insert(TTeikRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            var KbStr = "";
            if (IsLogTbl) KbStr = MakeDModeStr(Kubu);
            int rt = DbControl.ExeSQLNoCheck(InsertStr(rc, KbStr, tName));
            if (Kubu != TDMode.err & DoWriteLog) InsertLogATrn(rc, rc, Kubu);
            return (1 <= rt);
        }
        /// <summary>
        /// Acts only when DoLogWriteTeik is 1. Modi and New log the new record, Del logs the
        /// original, and any other mode, err included, writes nothing and returns true.
        /// </summary>
        public bool InsertLogATrn(TTeikRc orgrc, TTeikRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            var rt = true;
            if (AppStartup.Network.DoLogWriteTeik == 1)
            {
                if (TextExtensions.In(mode, TDMode.Modi, TDMode.New)) { rt = Insert(newrc, mode, false, true); }
                else if (TextExtensions.In(mode, TDMode.Del)) { rt = Insert(orgrc, mode, false, true); }
            }
            return rt;
        }
        #endregion Function Methods ↑

        #region Method Get and Set All
        /// <summary>
        /// Reading All returns the current values as a record. Assigning it copies the fields
        /// through SetAll without add mode, then posts regardless of AutoCommit.
        /// </summary>
        public TTeikRc All { get { return GetAll(this, false); } set { SetAll(value); Post(); } }
        /// <summary>
        /// Passes Org true to every getter, so the row's original values are read instead of its
        /// current ones.
        /// </summary>
        public TTeikRc AllOrg { get { return GetAll(this,true); } }

        /// <summary>
        /// Static, so it can read any DataRowEditor positioned on a row of this layout. Each column
        /// is read by name with a typed getter; INPUTDATE is read as a decimal through GetDcm.
        /// </summary>
        public static TTeikRc GetAll(DataRowEditor ad, bool Org)
        {
            return new TTeikRc
            {
                Tekiyou = ad.GetStr("TEKIYOU",Org), PCode = ad.GetStr("PCODE",Org),
                Code = ad.GetStr("CODE",Org), Name = ad.GetStr("NAME",Org),
                JEda = ad.GetInt("JEDA",Org), NextEda = ad.GetInt("NEXTEDA",Org),
                ItemKubu = ad.GetInt("ITEMKUBU",Org), Bumo = ad.GetStr("BUMO",Org),
                Vendor = ad.GetStr("VENDOR",Org), Hokan = ad.GetStr("HOKAN",Org),
                Siyou = ad.GetDcm("SIYOU",Org), Tani = ad.GetStr("TANI",Org),
                JCode = ad.GetStr("JCODE",Org), BunrB = ad.GetStr("BUNRB",Org),
                BunrM = ad.GetStr("BUNRM",Org), DKaku = ad.GetDcm("DKAKU",Org),
                Kouki = ad.GetDcm("KOUKI",Org), Lead = ad.GetDcm("LEAD",Org),
                Himoku = ad.GetInt("HIMOKU",Org), DoSeiban = ad.GetInt("DOSEIBAN",Org),
                DTime = ad.GetDcm("DTIME",Org), STime = ad.GetDcm("STIME",Org),
                Price = ad.GetDcm("PRICE",Org), Note = ad.GetStr("NOTE",Org),
                SysNote = ad.GetStr("SYSNOTE",Org), InputDate = ad.GetDcm("INPUTDATE",Org),
                InputUser = ad.GetStr("INPUTUSER",Org),
            };
        }
        /// <summary>
        /// Copies rc onto the row's column properties, some under other names: Tekiyou to
        /// Description, JEda to JobBranch, Siyou to UsageAmount, DKaku to DisplayRounding, Kouki to
        /// PeriodCode. It then stamps input date and user and posts when AutoCommit or add mode is
        /// set. AddMode is cleared afterwards so later setters are not treated as adding, and the
        /// method always returns true.
        /// </summary>
        private bool SetAll(TTeikRc rc, bool _AddMode=false)
        {
            AddMode = _AddMode;
            Description = rc.Tekiyou; PCode = rc.PCode; Code = rc.Code; Name = rc.Name; JobBranch = rc.JEda; NextEda = rc.NextEda; ItemKubu = rc.ItemKubu; Bumo = rc.Bumo; Vendor = rc.Vendor; Hokan = rc.Hokan; UsageAmount = rc.Siyou; Tani = rc.Tani; JCode = rc.JCode; BunrB = rc.BunrB; BunrM = rc.BunrM; DisplayRounding = rc.DKaku; PeriodCode = rc.Kouki; Lead = rc.Lead; Himoku = rc.Himoku; DoSeiban = rc.DoSeiban; DTime = rc.DTime; STime = rc.STime; Price = rc.Price; Note = rc.Note; SysNote = rc.SysNote;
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
