/*
 * Maps a calendar record (TCaleRc) to and from the row-editing base class. Add_Excute copies the
 * record's fields, its 31 WDAYNUM values and an input date and user stamp into the current row,
 * and GetAll reads them back from current or original values. InsertStr builds a raw INSERT
 * statement instead, aimed at the calendar table, or at the calendar log table when a mode string
 * is given. Insert runs that statement, and InsertLogATrn calls Insert again to write the log
 * copy.
 */
using AlneNix;

namespace AlneNix {

    public class CalendarTable : DataRowEditor {

        /// <summary>
        /// Each constructor sets tName (and DbControl, when one is passed) before SetDefValInTeigi
        /// runs.
        /// </summary>
        public CalendarTable() {
            tName = AppStartup.CaleTbl;
            SetDefValInTeigi();
        }
        public CalendarTable(SqlBuilder _DBL) {
            DbControl = _DBL;
            tName = AppStartup.CaleTbl;
            SetDefValInTeigi();
        }
        public CalendarTable(bool _AutoCommit) :
            base(_AutoCommit) {
            tName = AppStartup.CaleTbl;
            SetDefValInTeigi();
        }
        public CalendarTable(SqlBuilder _DBL, bool _AutoCommit) :
            base(_AutoCommit) {
            DbControl = _DBL;
            tName = AppStartup.CaleTbl;
            SetDefValInTeigi();
        }



        /// <summary>
        /// A query whose condition 1=2 never holds loads the table's column layout with no rows, so
        /// an empty editor gets columns before Add_Excute writes into them.
        /// </summary>
        public bool Add(TCaleRc rc) {
            if (Table.Columns.Count == 0) {
                this.GetSQL("select * from " + AppStartup.CaleTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TCaleData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Add_Excute(rc, true);
        }
        /// <summary>
        /// Loads the columns the same way as Add, but without Add's messages, then adds and posts
        /// the record.
        /// </summary>
        public bool AddSumi(TCaleRc rc) {
            if (Table.Columns.Count == 0) {
                this.GetSQL("select * from " + AppStartup.CaleTbl + " where 1=2");
            }
            return Add_Excute(rc, true);
        }

        /// <summary>
        /// The AddMode flag is set only for the length of this call and is reset to false
        /// afterwards; the method returns true whether or not it posted.
        /// </summary>
        private bool Add_Excute(TCaleRc rc, bool AddMode) {
            this.AddMode = AddMode;
            CaleName = rc.CaleName;
            CaleType = rc.CaleType;
            CaleNo = rc.CaleNo;
            CaleS = rc.CaleS;
            DayN = rc.DayN;
            // Only indices 1 to 31 of WdayNum are read, so the array needs at least 32 entries, as
            // GetAll allocates; index 0 is ignored.
            for (int i = 1; i <= 31; i++) {
                SetVal("WDAYNUM" + i.ToString(), rc.WdayNum[i]);
            }
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // Add and AddSumi pass AddMode true, so they always post; Put passes false, so it
            // posts only when the editor was built with AutoCommit.
            if (AutoCommit || AddMode) {
                Post(true, false, true);
            }
            this.AddMode = false;
            return true;
        }

        public bool Put(TCaleRc rc) {
            return Add_Excute(rc, false);
        }

        /// <summary>
        /// Every column and value is appended with a leading comma. For example, FStr
        /// ",CALENAME,CALETYPE,..." becomes "CALENAME,CALETYPE,..." once the first character is
        /// removed.
        /// </summary>
        public string InsertStr(TCaleRc rc, string Kubu, string tName) {
            //[1] Make INSERT statement 
            FStr = "";
            VStr = "";
            FStr += ",CALENAME"; VStr += "," + DbControl.QuoteValue(rc.CaleName);
            FStr += ",CALETYPE"; VStr += "," + rc.CaleType.ToString();
            FStr += ",CALENO"; VStr += "," + rc.CaleNo.ToString();
            FStr += ",CALES"; VStr += "," + rc.CaleS.ToString();
            FStr += ",DAYN"; VStr += "," + rc.DayN.ToString();
            for (int i = 1; i <= 31; i++) {
                FStr += ",WDAYNUM" + i.ToString();
            }
            for (int i = 1; i <= 31; i++) {
                VStr += "," + rc.WdayNum[i].ToString();
            }
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false) + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            //2016/07/29, Add MKUBU,ORGDATE to CalendarTable
            UserFldInsertStrLogTbl(TextExtensions.isNotNull(Kubu), rc);
            // A non-empty Kubu is a mode string. It adds MKUBU, with single quotes doubled, and
            // ORGDATE, and sends the row to LCalTbl instead of the calendar table.
            if (TextExtensions.isNotNull(Kubu)) {
                FStr += ",MKUBU";
                VStr += ",'" + Kubu.Replace("'", "''") + "'";
                FStr += ",ORGDATE";
                VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            if (TextExtensions.isNotNull(Kubu)) {
                return "insert into " + AppStartup.LCalTbl + " (" + FStr + ")\r\n"
                    + " values \r\n"
                    + "(" + VStr + ")";
            } else {
                return "insert into " + this.tName + " (" + FStr + ")\r\n"
                + " values \r\n"
                + "(" + VStr + ")";
            }
        }

        /// <summary>
        /// Loads the record into a separate empty CalendarTable row and builds the user-field list
        /// from it, once, when the list is empty. UserFldInsertStr then runs against that row.
        /// </summary>
        private void UserFldInsertStrLogTbl(bool IsLog, TCaleRc rc) {
            CalendarTable m = new CalendarTable();
            m.GetNoData();
            m.AddRow(true);
            m.Put(rc);
            if (UserfldList.Count == 0) {
                this.MakeUserFldList(m);
            }
            UserFldInsertStr(IsLog, m);
        }

        /// <summary>
        /// Kubu becomes a table mode string only when IsLogTbl is set. With the default TDMode.err,
        /// no log is written. The method returns true when at least one row was affected.
        /// </summary>
        public bool Insert(TCaleRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true,bool IsLogTbl=false) {
            string S = "";
            if (IsLogTbl) {
                S = MakeDModeStr(Kubu);
            }
            int iRet = DbControl.ExeSQLNoCheck(InsertStr(rc,S,tName));
            if (Kubu != TDMode.err && DoWriteLog) {
                InsertLogATrn(rc,rc, Kubu);
            }
            return (1 <= iRet);
        }

        /// <summary>
        /// Writes only when DoLogWriteCale is 1. Modi and New log newrc, Del logs orgrc, and any
        /// other mode returns true without writing. Insert is called with DoWriteLog false, so it
        /// does not re-enter this method.
        /// </summary>
        public bool InsertLogATrn(TCaleRc orgrc, TCaleRc newrc, TDMode mode = TDMode.err, bool InDelAct = false) {
            bool Ret = true;
            if (AppStartup.Network.DoLogWriteCale == 1) {
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New })) {//new item only, Write Slip LogTbl
                    Ret = Insert(newrc, mode, false, true);
                } else if (TextExtensions.In(mode, new object[] { TDMode.Del })) {
                    Ret = Insert(orgrc, mode, false, true);
                }
            }
            return Ret;
        }


        /// <summary>
        /// WdayNum is sized 32 so that indices 1 to 31 line up with WDAYNUM1 to WDAYNUM31. WPwrNum
        /// is allocated but left unfilled here.
        /// </summary>
        public static TCaleRc GetAll(DataRowEditor ad, bool Org) {
            TCaleRc Ret;//default
            Ret = new TCaleRc();
            Ret.WdayNum = new decimal[32];
            Ret.WPwrNum = new int[8];
            Ret.CaleName = ad.GetStr("CALENAME", Org);
            Ret.CaleType = ad.GetInt("CALETYPE", Org);
            Ret.CaleNo = ad.GetInt("CALENO", Org);
            Ret.CaleS = ad.GetInt("CALES", Org);
            Ret.DayN = ad.GetInt("DAYN", Org);
            for (int i = 1; i <= 31; i++) {
                Ret.WdayNum[i] = ad.GetDcm("WDAYNUM" + i.ToString(), Org);
            }
            Ret.InputDate = ad.GetDcm("INPUTDATE", Org);
            Ret.InputUser = ad.GetStr("INPUTUSER", Org);
            return Ret;
        }
        public TCaleRc All {
            get { return GetAll(this, false); }
            // The setter posts whatever the AutoCommit setting is.
            set {
                Add_Excute(value, false);
                Post(true, false, true);
            }
        }
        public TCaleRc AllOrg {
            get { return GetAll(this, true); }
        }


    }
}
