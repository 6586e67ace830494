/*
 * Maps rows of the packing table (AppStartup.PackTbl) to and from TPackRc records and inserts new
 * ones. GetAll reads the current row into a record for All and AllOrg. SetAll writes a record back
 * into the row and posts it in add mode or under AutoCommit. Insert builds its own SQL in the
 * inherited FStr and VStr fields and writes only to this table, with no log path.
 */
using System.Windows.Forms;


namespace AlneNix
{
    public class PackTable : DataRowEditor
    {
        public string FromWhereStr(string InpStr = "")
        {
            // No where keyword is added, so InpStr must bring its own; for example ' where
            // p.CODE=X' gives ' from <PackTbl> p where p.CODE=X'.
            return " from " + AppStartup.PackTbl + " p" + InpStr;
        }

        /// <summary>
        /// Fills only six members from the current row's properties; CanBara, Note, SysNote and the
        /// input stamps are not copied.
        /// </summary>
        public TPackRc AllMemory()
        {
            return new TPackRc
            {
                Code = Code,
                Cust = Bumo,
                Style = NextBumo,
                LotS = LotS,
                Volume = Volume,
                Weight = Weight
            };
        }

        /// <summary>
        /// Column list for the p alias that FromWhereStr declares.
        /// </summary>
        public string SelectStr = " distinct p.CODE,p.CUST,p.STYLE,p.LOTS,p.CANBARA,p.VOLUME,p.WEIGHT,p.NOTE,p.SYSNOTE,p.INPUTDATE,p.INPUTUSER ";
        /// <summary>
        /// Each constructor sets tName to the packing table and then calls SetDefValInTeigi; the
        /// SqlBuilder variants set DbControl first.
        /// </summary>
        public PackTable() { tName = AppStartup.PackTbl; SetDefValInTeigi(); }
        public PackTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.PackTbl; SetDefValInTeigi(); }
        public PackTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.PackTbl; SetDefValInTeigi(); }
        public PackTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.PackTbl; SetDefValInTeigi(); }

        public bool Add(TPackRc rc)
        {
            // where 1=2 loads only the column layout, so an instance that has read nothing can
            // still take a new row.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.PackTbl + " where 1=2"); }

            // Passes a translated message tagged TPackData to Err.ExitEmg and shows another before
            // the same write AddSumi performs.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TPackData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }

        public bool AddSumi(TPackRc rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.PackTbl + " where 1=2"); }

            return SetAll(rc, true);
        }

        public bool Put(TPackRc rc)
        {
            // Without add mode the row is posted only when AutoCommit is on.
            return SetAll(rc);
        }

        public bool Insert(TPackRc rc)
        {
            FStr = ""; VStr = "";
            // Each pair is appended with a leading comma, stripped once both lists are complete.
            FStr = FStr + "," + "CODE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Code);
            FStr = FStr + "," + "CUST"; VStr = VStr + "," + DbControl.QuoteValue(rc.Cust);
            FStr = FStr + "," + "STYLE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Style);
            // LOTS, CANBARA, VOLUME and WEIGHT go in unquoted through ToString; text columns go
            // through QuoteValue.
            FStr = FStr + "," + "LOTS"; VStr = VStr + "," + rc.LotS.ToString();
            FStr = FStr + "," + "CANBARA"; VStr = VStr + "," + rc.CanBara.ToString();
            FStr = FStr + "," + "VOLUME"; VStr = VStr + "," + rc.Volume.ToString();
            FStr = FStr + "," + "WEIGHT"; VStr = VStr + "," + rc.Weight.ToString();
            FStr = FStr + "," + "NOTE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Note);
            FStr = FStr + "," + "SYSNOTE"; VStr = VStr + "," + DbControl.QuoteValue(rc.SysNote);
            FStr = FStr + "," + "INPUTDATE"; VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
            FStr = FStr + "," + "INPUTUSER"; VStr = VStr + "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // The leading commas are dropped before the user-defined columns are added.
            FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);
            UserFldInsertStr(false, rc);
            // True when at least one row is reported affected.
            return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }



        private void UserFldInsertStr(bool IsLogTbl, TPackRc rc)//ﾕｰｻﾞｰﾌｨｰﾙﾄﾞのMODORIとログの関係
        {
            // Scratch instance holding rc in one new row, so the table-based user-field overload
            // can read it; the user-field list is filled only while empty.
            PackTable tr = new PackTable();
            tr.GetNoData();
            tr.AddRow(true);
            tr.Put(rc);
            if (UserfldList.Count == 0) { MakeUserFldList(tr); }
            UserFldInsertStr(IsLogTbl, tr);
        }

        /// <summary>
        /// Org is forwarded to each getter; All passes false and AllOrg true.
        /// </summary>
        public static TPackRc GetAll(DataRowEditor ad, bool Org)
        {
            return new TPackRc
            {
                Code = ad.GetStr("CODE", Org),
                Cust = ad.GetStr("CUST", Org),
                Style = ad.GetStr("STYLE", Org),
                LotS = ad.GetDcm("LOTS", Org),
                CanBara = ad.GetInt("CANBARA", Org),
                Volume = ad.GetDcm("VOLUME", Org),
                Weight = ad.GetDcm("WEIGHT", Org),
                Note = ad.GetStr("NOTE", Org),
                SysNote = ad.GetStr("SYSNOTE", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }

        /// <summary>
        /// すべてのﾌｨｰﾙﾄﾞへ一気にSetする。
        /// </summary>
        /// <param name="rc">ﾚｺｰﾄﾞｽﾄﾗｸﾁｬ</param>
        /// <param name="_AddMode">DB操作中か</param>
        private bool SetAll(TPackRc rc, bool _AddMode = false)
        {
            AddMode = _AddMode;

            Code = rc.Code;
            Cust = rc.Cust;
            Style = rc.Style;
            LotS = rc.LotS;
            CanBara = rc.CanBara;
            Volume = rc.Volume;
            Weight = rc.Weight;
            Note = rc.Note;
            SysNote = rc.SysNote;

            // The input stamps always become today's input date and the current user, whatever rc
            // holds.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // Posts only under AutoCommit or in add mode; AddMode is cleared before returning
            // true.
            if (AutoCommit | _AddMode) { Post(true, false, true); }

            AddMode = false;
            return true;
        }

        /// <summary>
        /// LookupMemoryを使う場合はda.FieldValueを使うこと
        /// </summary>
        public TPackRc All
        {
            get { return GetAll(this, false); }
            // The setter posts even when AutoCommit is off.
            set { SetAll(value); Post(true, false, true); }
        }

        public TPackRc AllOrg { get { return GetAll(this, true); } }


    }
}
