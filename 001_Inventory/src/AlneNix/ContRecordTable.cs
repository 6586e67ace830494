/*
 * Reads and writes rows of the AppGlobals.ContTbl table, each shaped as a TContRc with user,
 * section, entry and key columns plus string, decimal, integer and text values. The constructors
 * take the DB control and table name from a ContStore or SqlBuilder. GetAll turns the current
 * reader row into a TContRc, and SetRecord copies one back into the row properties for Post.
 * Insert and Delete bypass that row buffer and send literal SQL through DbControl, matching rows
 * on USERID, SECTION, ENTRY and CKEY.
 */
namespace AlneNix
{
    public class ContRecordTable : QueryReader
    {
        /// <summary>
        /// Set by TContDataSet; the SqlBuilder constructor leaves it null.
        /// </summary>
        public ContStore ContLibrary;

        public ContRecordTable()
        {
            // The parameterless form binds the shared AppGlobals.CL store.
            TContDataSet(AppGlobals.CL);
        }
        public ContRecordTable(ContStore ContLib)
        {
            TContDataSet(ContLib);
        }
        public ContRecordTable(SqlBuilder dbl)
        {
            SetDBCtrl(dbl);
            // tName is taken from the Cont schema table only when both DbControl and its teigi
            // exist; otherwise it keeps its previous value.
            if (this.DbControl != null && this.DbControl.teigi != null)
            {
                tName = this.DbControl.teigi.Cont.SchmTbl;
            }
        }
        //-------------------------------------------------------------------------------------------
        //	TCont
        //-------------------------------------------------------------------------------------------
        public void TContDataSet(ContStore ContLib)
        {
            SetDBCtrl(ContLib);
            ContLibrary = ContLib;
            if (this.DbControl != null && this.DbControl.teigi != null)
            {
                tName = this.DbControl.teigi.Cont.SchmTbl;
            }
        }
        
        public bool Add(TContRc rc)
        {
            if (dt.Columns.Count == 0)
            {
                GetSQL("select * from " + AppGlobals.ContTbl + " where 1=2");
            }
            //-------------------------------------
            //DB接続不備考慮
            //-------------------------------------
            AppGlobals.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TContData");
            // ExitEmg throws, so Add never reaches SetRecord: records are added through AddSumi.
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(31791));

            return SetRecord(rc, true);
        }
        public bool AddSumi(TContRc rc)
        {
            // While the table has no columns, a query is run first whose where 1=2 matches no row,
            // so only the column layout of ContTbl is asked for before any value is set.
            if (dt.Columns.Count == 0)
            {
                GetSQL("select * from " + AppGlobals.ContTbl + " where 1=2");
            }
            return SetRecord(rc, true);
        }
        public bool Put(TContRc rc)
        {
            // Put runs in edit mode rather than add mode, so SetRecord posts it only when
            // AutoCommit is on; otherwise a later Post must write it.
            return SetRecord(rc, false);
        }
        public bool Insert(TContRc rc)
        {
            // FStr collects column names and VStr the matching values in the same order. Each
            // piece starts with a comma, and the leading comma is cut off below, so
            // ",USERID,GROUPLEVEL" becomes "USERID,GROUPLEVEL".
            FStr = "";
            VStr = "";
            FStr += ",USERID"; VStr += "," + DbControl.MojiIns(rc.UserID);
            FStr += ",GROUPLEVEL"; VStr += "," + rc.GroupLevel.ToString();
            FStr += ",SECTION"; VStr += "," + DbControl.MojiIns(rc.Section);
            FStr += ",ENTRY"; VStr += "," + DbControl.MojiIns(rc.Entry);
            FStr += ",CKEY"; VStr += "," + DbControl.MojiIns(rc.CKey);
            FStr += ",STRVAL"; VStr += "," + DbControl.MojiIns(rc.StrVal);
            // Numbers go in unquoted; FLOATVAL is written with the invariant culture, so a decimal
            // comma of the current culture can't split it into two values.
            FStr += ",FLOATVAL"; VStr += "," + rc.FloatVal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            FStr += ",INTVAL"; VStr += "," + rc.IntVal.ToString();
            FStr += ",TEXTVAL"; VStr += "," + DbControl.MojiInsLarge(rc.TextVal);
            // INPUTDATE and INPUTUSER come from today's date and AppGlobals.MyUserID, not from rc.
            FStr += ",INPUTDATE"; VStr += "," + DbControl.TodayInputDate(false, false).ToString();
            FStr += ",INPUTUSER"; VStr += "," + DbControl.MojiIns(AppGlobals.MyUserID);
            //--削れ
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // True when ExeSQLNoCheck returns 1 or more. The row goes straight to ContTbl, not
            // through the row buffer or Post.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + AppGlobals.ContTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        public bool Delete(TContRc rc)
        {
            FStr = "";
            FStr += " and ";
            FStr += "USERID = " + DbControl.MojiIns(rc.UserID);
            FStr += " and ";
            FStr += "SECTION = " + DbControl.MojiIns(rc.Section);
            FStr += " and ";
            FStr += "ENTRY = " + DbControl.MojiIns(rc.Entry);
            FStr += " and ";
            FStr += "CKEY = " + DbControl.MojiIns(rc.CKey);
            // Every condition starts with " and ", and the first five characters are removed here,
            // so " and USERID = x and SECTION = y" becomes "USERID = x and SECTION = y".
            FStr = FStr.Remove(0, 5);

            // Targets rows matching all four key columns, and returns false when ExeSQLNoCheck
            // returns 0 or less.
            return (1 <= DbControl.ExeSQLNoCheck("delete from " + AppGlobals.ContTbl + " where " + FStr));
        }
        //-------------------------------------------------------------------------------------------
        public static TContRc GetAll(QueryReader ad, bool Org)
        {
            // Static, so it can read from any QueryReader positioned on a row with these columns.
            // Org is handed unchanged to every getter, and AllOrg is the same read with Org set to
            // true.
            TContRc rc = new TContRc
            {
                // bu //
                UserID = ad.GetStr("USERID", Org),
                GroupLevel = ad.GetInt("GROUPLEVEL", Org),
                Section = ad.GetStr("SECTION", Org),
                Entry = ad.GetStr("ENTRY", Org),
                CKey = ad.GetStr("CKEY", Org),
                StrVal = ad.GetStr("STRVAL", Org),
                FloatVal = ad.GetDcm("FLOATVAL", Org),
                IntVal = ad.GetInt("INTVAL", Org),
                TextVal = ad.GetStr("TEXTVAL", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org),
                // bu end //
            };

            return rc;
        }
        private bool SetRecord(TContRc rc, bool addMode)
        {
            // AddMode is raised only for this call and reset to false before returning, so the
            // next Put starts in edit mode. The method returns true whether or not Post ran.
            AddMode = addMode;
            // bu //
            UserID = rc.UserID;
            GroupLevel = rc.GroupLevel;
            Section = rc.Section;
            Entry = rc.Entry;
            CKey = rc.CKey;
            StrVal = rc.StrVal;
            FloatVal = rc.FloatVal;
            IntVal = rc.IntVal;
            TextVal = rc.TextVal;
            // InputDate and InputUser ignore the values in rc and take today's date and the
            // current user.
            InputDate = DbControl.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // bu end //

            if (AutoCommit || addMode)
            {
                // An add posts at once; a put posts only when AutoCommit is on.
                Post(true);
            }

            AddMode = false;
            return true;
        }
        public TContRc All
        {
            get{
                return GetAll(this, false);
            }
            set{
                // The setter posts even when AutoCommit is off.
                SetRecord(value, false);
                Post(true);
            }
        }
        //-------------------------------------------------------------------------------------------
        public TContRc AllOrg
        {
            get{
                return GetAll(this, true);
            }
        }
        //-------------------------------------------------------------------------------------------
    }
}
