//HS返事自動受信.採番
using System;
using System.Linq;

namespace AlneNix
{
    /// <summary>
    /// Row editor for the AppStartup.HsFcTbl table that converts rows to and from HostForecast
    /// records. Add, AddSumi and Put write through the row buffer, while Insert writes a literal
    /// INSERT statement.
    /// </summary>
    public class HsFcTable : DataRowEditor
    {
        #region GetBU Sub
        /// <summary>
        /// Every constructor targets AppStartup.HsFcTbl and applies SetDefValInTeigi, and the
        /// SqlBuilder overloads also set DbControl, which Insert needs.
        /// </summary>
        public HsFcTable()
        {
            tName = AppStartup.HsFcTbl;
            SetDefValInTeigi();
        }
        public HsFcTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.HsFcTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// The flag goes to the base and decides whether Put posts at once.
        /// </summary>
        public HsFcTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.HsFcTbl;
            SetDefValInTeigi();
        }
        public HsFcTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.HsFcTbl;
            SetDefValInTeigi();
        }
        #endregion
        #region Add
        #region Exec
        /// <summary>
        /// Loads the column schema on first use, then calls SetAll in add mode, which always posts.
        /// </summary>
        public bool Add(HostForecast rc)
        {
            if (Table.Columns.Count == 0)
            {
                // The condition 1=2 returns no rows, so only the column definitions are loaded.
                GetSQL("select * from " + AppStartup.HsFcTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " THsFcData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// Loads the schema if needed, then adds and posts rc as a new row.
        /// </summary>
        public bool AddSumi(HostForecast rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.HsFcTbl + " where 1=2");
            }
            return SetAll(rc, true);
        }

        /// <summary>
        /// Updates the current row, which is posted only when AutoCommit is true.
        /// </summary>
        public bool Put(HostForecast rc)
        {
            return SetAll(rc, false);
        }
        #endregion
        #region Insert文
        /// <summary>
        /// Fills the shared FStr and VStr fields with column and value lists and strips their
        /// leading commas. BuildUserFldInsertStr then appends the user-defined columns, and the
        /// statement runs through DbControl. Success means ExeSQLNoCheck returned 1 or more.
        /// </summary>
        public bool Insert(HostForecast rc)
        {
            FStr = "";
            VStr = "";

            // DSTATE is escaped inline by doubling single quotes, other text columns use
            // QuoteValue, and numeric ones plain ToString.
            FStr += ",DSTATE"; VStr += ",'" + rc.DState?.Replace("'", "''") + "'";
            FStr += ",COMSTATE"; VStr += "," + DbControl.QuoteValue(rc.ComState);
            FStr += ",CMMD"; VStr += "," + DbControl.QuoteValue(rc.Cmmd);
            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",VCODE"; VStr += "," + DbControl.QuoteValue(rc.VCode);
            FStr += ",KVOL"; VStr += "," + rc.KVol.ToString();
            FStr += ",RCVOL"; VStr += "," + rc.RCVol.ToString();
            FStr += ",LASTRCVOL"; VStr += "," + rc.LastRCVol.ToString();
            FStr += ",RNDATE"; VStr += "," + DbControl.QuoteValue(rc.RNDate);
            FStr += ",LASTRNDATE"; VStr += "," + DbControl.QuoteValue(rc.LastRNDate);
            FStr += ",RDATETIME"; VStr += "," + rc.RDateTime.ToString();
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",VENDORNAME"; VStr += "," + DbControl.QuoteValue(rc.VendorName);
            FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
            FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",BUMONAME"; VStr += "," + DbControl.QuoteValue(rc.BumoName);
            FStr += ",NEXTBUMO"; VStr += "," + DbControl.QuoteValue(rc.NextBumo);
            FStr += ",NEXTBUMONAME"; VStr += "," + DbControl.QuoteValue(rc.NextBumoName);
            FStr += ",RHITO"; VStr += "," + DbControl.QuoteValue(rc.RHito);
            FStr += ",DDATE"; VStr += "," + DbControl.QuoteValue(rc.DDate);
            FStr += ",ATTACHFILE"; VStr += "," + DbControl.QuoteValue(rc.AttachFile);
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // The input stamp always uses today's date and AppGlobals.MyUserID, never the values
            // in rc.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // For example ",DSTATE,COMSTATE" becomes "DSTATE,COMSTATE", which is ready for the
            // user-field columns to be appended.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            //ユーザーフィールド用文字列作成(それらを作り、FStr、VStr 文字列にくっつける作業)
            BuildUserFldInsertStr(false, rc);
            return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }
        #endregion
        #region Post文
        /// <summary>
        /// Puts rc into a scratch HsFcTable row so the user-defined column values can be read.
        /// UserfldList is built from it only while the list is still empty, and the user-field
        /// columns are then appended to FStr and VStr.
        /// </summary>
        private void BuildUserFldInsertStr(Boolean AddNewRow, HostForecast rc)
        {
            //処理用class初期化
            HsFcTable bc = new HsFcTable();
            //処理用 class のカラム情報のみデータベースから取得
            bc.GetNoData();
            //1行挿入(結局ユーザーフィールド用データ列の情報のみ取得できれば良い)
            //処理class に追加モード行(1行)追加
            bc.AddRow(true);
            bc.Put(rc);//処理class に渡された情報を入力

            //初回処理判定変数判定
            if (UserfldList.Count == 0)
            {
                MakeUserFldList(bc);
            }
            UserFldInsertStr(AddNewRow, bc);
        }
        #endregion
        #endregion
        #region All
        /// <summary>
        /// Reads a row from any DataRowEditor into a HostForecast, passing Org unchanged to every
        /// getter. KVOL, RCVOL, LASTRCVOL, RDATETIME and INPUTDATE are read as decimals, and the
        /// rest as strings.
        /// </summary>
        public static HostForecast GetAll(DataRowEditor ad, bool Org)
        {
            HostForecast rc = new HostForecast();
            #region カラム値取得設定
            rc.DState = ad.GetStr("DSTATE", Org);
            rc.ComState = ad.GetStr("COMSTATE", Org);
            rc.Cmmd = ad.GetStr("CMMD", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.VCode = ad.GetStr("VCODE", Org);
            rc.KVol = ad.GetDcm("KVOL", Org);
            rc.RCVol = ad.GetDcm("RCVOL", Org);
            rc.LastRCVol = ad.GetDcm("LASTRCVOL", Org);
            rc.RNDate = ad.GetStr("RNDATE", Org);
            rc.LastRNDate = ad.GetStr("LASTRNDATE", Org);
            rc.RDateTime = ad.GetDcm("RDATETIME", Org);
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.VendorName = ad.GetStr("VENDORNAME", Org);
            rc.POrder = ad.GetStr("PORDER", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.BumoName = ad.GetStr("BUMONAME", Org);
            rc.NextBumo = ad.GetStr("NEXTBUMO", Org);
            rc.NextBumoName = ad.GetStr("NEXTBUMONAME", Org);
            rc.RHito = ad.GetStr("RHITO", Org);
            rc.DDate = ad.GetStr("DDATE", Org);
            rc.AttachFile = ad.GetStr("ATTACHFILE", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);
            #endregion
            return rc;
        }

        /// <summary>
        /// Assigns rc to the row through properties such as Command for Cmmd and KeyVolume for
        /// KVol, and stamps today's date and the current user. It posts when AutoCommit or addNew
        /// is true, clears AddMode, and returns true in every case.
        /// </summary>
        private bool SetAll(HostForecast rc, bool addNew)
        {
            AddMode = addNew;
            #region カラム値設定
            DState = rc.DState;
            ComState = rc.ComState;
            Command = rc.Cmmd;
            Code = rc.Code;
            VCode = rc.VCode;
            KeyVolume = rc.KVol;
            ReceivedVolume = rc.RCVol;
            LastRCVol = rc.LastRCVol;
            RNDate = rc.RNDate;
            LastRNDate = rc.LastRNDate;
            RDateTime = rc.RDateTime;
            Vendor = rc.Vendor;
            VendorName = rc.VendorName;
            POrder = rc.POrder;
            Hokan = rc.Hokan;
            Bumo = rc.Bumo;
            BumoName = rc.BumoName;
            NextBumo = rc.NextBumo;
            NextBumoName = rc.NextBumoName;
            RHito = rc.RHito;
            DDate = rc.DDate;
            AttachFile = rc.AttachFile;
            Note = rc.Note;
            SysNote = rc.SysNote;
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            #endregion
            if (AutoCommit | addNew)
            {
                Post();
            }
            AddMode = false;
            return true;
        }
        /// <summary>
        /// The setter posts after SetAll regardless of AutoCommit.
        /// </summary>
        public HostForecast All//nullの所はAddしてから値を入れなおしてください
        {
            #region カラムに値を入れたり、カラム値を返したり
            get
            {
                return GetAll(this, false);
            }
            set
            {
                SetAll(value, false);
                Post();
            }
            #endregion
        }
        /// <summary>
        /// Reads the same fields as All, with Org set to true.
        /// </summary>
        public HostForecast AllOrg
        {
            #region カラムのOrg値を返したり
            get
            {
                return GetAll(this, true);
            }
            #endregion
        }
        #endregion
    }
}
