/*
 * Reads and writes rows of the AppGlobals.MngeTbl table shaped as TMngeRc, reusing the row buffer
 * and Post of ContRecordTable with a SettingStore as the DB control. The constructor first runs
 * the parameterless base constructor, which binds AppGlobals.CL. TMngeDataSet then replaces the
 * control and takes tName from the Mnge schema table. Insert and Delete build literal SQL as the
 * base does, but run it and take the insert date through MngeLibrary.
 */
namespace AlneNix
{
    public class ManagementRecordTable : ContRecordTable
    {
        /// <summary>
        /// Set by TMngeDataSet. Insert, Delete and SetRecord call it directly, so it must be
        /// non-null before they run.
        /// </summary>
        public SettingStore MngeLibrary;

        public ManagementRecordTable(SettingStore MngeLib)
        {
            TMngeDataSet(MngeLib);
        }
        //-------------------------------------------------------------------
        //	TMnge
        //-------------------------------------------------------------------
        public void TMngeDataSet(SettingStore MngeLib)
        {
            SetDBCtrl(MngeLib);
            MngeLibrary = MngeLib;
            // tName is replaced only when DbControl and its teigi exist; otherwise the value left
            // by the base constructor stays.
            if (this.DbControl != null && this.DbControl.teigi != null)
            {
                tName = this.DbControl.teigi.Mnge.SchmTbl;
            }
        }
        //-------------------------------------------------------------------
        public bool Add(TMngeRc rc)
        {
            if (dt.Columns.Count == 0)
            {
                GetSQL("select * from " + AppGlobals.MngeTbl + " where 1=2");
            }
            //-------------------------------------
            //DB接続不備考慮
            //-------------------------------------
            AppGlobals.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TMngeData");
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(31791));
            return SetRecord(rc, true);
        }
        public bool AddSumi(TMngeRc rc)
        {
            if (dt.Columns.Count == 0)
            {
                // As in the base, a where 1=2 query matching no row is run only while the table
                // has no columns.
                GetSQL("select * from " + AppGlobals.MngeTbl + " where 1=2");
            }
            return SetRecord(rc, true);
        }
        public bool Put(TMngeRc rc)
        {
            return SetRecord(rc, false);
        }
        /// <summary>
        /// Overloads the base Insert by parameter type, so a TContRc argument still goes to
        /// ContTbl.
        /// </summary>
        public bool Insert(TMngeRc rc)
        {
            FStr = "";
            VStr = "";
            FStr += ",USERID"; VStr += "," + DbControl.MojiIns(rc.UserID);
            FStr += ",GROUPLEVEL"; VStr += "," + rc.GroupLevel.ToString();
            FStr += ",SECTION"; VStr += "," + DbControl.MojiIns(rc.Section);
            FStr += ",ENTRY"; VStr += "," + DbControl.MojiIns(rc.Entry);
            FStr += ",CKEY"; VStr += "," + DbControl.MojiIns(rc.CKey);
            FStr += ",STRVAL"; VStr += "," + DbControl.MojiIns(rc.StrVal);
            FStr += ",FLOATVAL"; VStr += "," + rc.FloatVal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            FStr += ",INTVAL"; VStr += "," + rc.IntVal.ToString();
            FStr += ",TEXTVAL"; VStr += "," + DbControl.MojiInsLarge(rc.TextVal);
            // The insert date comes from MngeLibrary with a second argument of true, while
            // SetRecord passes false for both arguments.
            FStr += ",INPUTDATE"; VStr += "," + MngeLibrary.TodayInputDate(false, true).ToString();
            FStr += ",INPUTUSER"; VStr += "," + DbControl.MojiIns(AppGlobals.MyUserID);
            //--削れ
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            // Runs through MngeLibrary, while the value text above is built by DbControl. Returns
            // true when the returned count is 1 or more.
            return (1 <= MngeLibrary.ExeSQLNoCheck("insert into " + AppGlobals.MngeTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }
        public bool Delete(TMngeRc rc)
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
            // Cuts the leading " and " (five characters), so the where clause starts with USERID.
            FStr = FStr.Remove(0, 5);

            return (1 <= MngeLibrary.ExeSQLNoCheck("delete from " + AppGlobals.MngeTbl + " where " + FStr));
        }
        //-------------------------------------------------------------------
        public static TMngeRc GetAll(QueryReader ad, bool Org)
        {
            // Has the same parameter list as ContRecordTable.GetAll and so hides it. A call
            // through the derived type returns a TMngeRc, and a call through the base returns a
            // TContRc.
            TMngeRc rc = new TMngeRc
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
        private bool SetRecord(TMngeRc rc, bool addMode)
        {
            // SetRecord is private, so base methods such as ContRecordTable.Put keep calling the
            // base SetRecord. As there, AddMode is reset to false after any Post.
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
            InputDate = MngeLibrary.TodayInputDate(false, false);

            InputUser = AppGlobals.MyUserID;
            // bu end //

            if (AutoCommit || addMode)
            {
                Post(true);
            }

            AddMode = false;
            return true;
        }
        public TMngeRc All
        {
            get{
                // All hides the base All, so the reference's declared type decides whether a
                // TContRc or a TMngeRc is read or written.
                return GetAll(this, false);
            }
            set{
                // Posts whatever the AutoCommit setting is.
                SetRecord(value, false);
                Post(true);
            }
        }
        public TMngeRc AllOrg
        {
            get{
                return GetAll(this, true);
            }
        }
        //-------------------------------------------------------------------
    }
}
