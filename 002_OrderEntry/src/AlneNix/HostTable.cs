/*
 * Maps one row of the AppStartup.HostTbl table to and from a THostRc record, building on the row
 * buffer and typed column properties of DataRowEditor. GetAll reads a row into a record, and
 * SetAll writes a record into the current row, posting it when in add mode or when AutoCommit is
 * set. Add, AddSumi, Put and the All setter all go through SetAll. Insert does not use the row
 * buffer: it writes a literal INSERT statement into the shared FStr and VStr fields. It then uses
 * a scratch HostTable, filled by Put, to append user-defined columns before running the statement
 * through DbControl.
 */
using System;
using System.Linq;

namespace AlneNix
{
    //Host入出庫情報
    public class HostTable : DataRowEditor
    {
        #region GetBU Sub

        /// <summary>
        /// Each constructor points the editor at AppStartup.HostTbl and calls SetDefValInTeigi.
        /// This one keeps the DbControl and auto-commit setting the base default constructor
        /// provides.
        /// </summary>
        public HostTable()
        {
            tName = AppStartup.HostTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// Uses the supplied SqlBuilder as DbControl, which Insert relies on for QuoteValue and
        /// ExeSQLNoCheck.
        /// </summary>
        public HostTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.HostTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// Passes the auto-commit flag to the base, and SetAll then posts at once whenever
        /// AutoCommit is true, even for Put.
        /// </summary>
        public HostTable(Boolean _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.HostTbl;
            SetDefValInTeigi();
        }

        public HostTable(SqlBuilder _DBL, Boolean _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.HostTbl;
            SetDefValInTeigi();
        }

        #endregion
        #region Add
        #region Exec
        /// <summary>
        /// Loads the column schema if the in-memory table has none, then writes rc as a new row in
        /// add mode, which SetAll always posts.
        /// </summary>
        public Boolean Add(THostRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                // The condition 1=2 matches no rows, so this only fills Table with the column
                // definitions that the property setters in SetAll need.
                GetSQL("select * from " + AppStartup.HostTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " THostData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc,true);
        }
        /// <summary>
        /// Loads the schema on demand and then adds and posts rc as a new row through SetAll(rc,
        /// true).
        /// </summary>
        public Boolean AddSumi(THostRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.HostTbl + " where 1=2");
            }
            
            return SetAll(rc, true);
        }

        /// <summary>
        /// Overwrites the current row's values outside add mode; the change is posted only if
        /// AutoCommit is set, otherwise it stays pending until Post is called.
        /// </summary>
        public Boolean Put(THostRc rc)
        {
            return SetAll(rc,false);
        }
        #endregion
        #region Insert文

        /// <summary>
        /// Builds and runs a literal INSERT directly through DbControl, bypassing the row buffer.
        /// FStr and VStr are instance fields that are reset here and later extended by the
        /// user-field step, so they must not be reused between these steps.
        /// </summary>
        public Boolean Insert(THostRc rc)
        {
            FStr = "";
            VStr = "";

            // Every pair starts with a comma so all columns are appended the same way; the first
            // comma is cut off below. DSTATE is escaped inline by doubling single quotes, whereas
            // the other text columns go through QuoteValue.
            FStr += ",DSTATE"; VStr += ",'" + rc.DState?.Replace("'", "''") + "'";
            FStr += ",COMSTATE"; VStr += "," + DbControl.QuoteValue(rc.ComState);
            FStr += ",REFSTATE"; VStr += "," + DbControl.QuoteValue(rc.RefState);
            FStr += ",CMMD"; VStr += "," + DbControl.QuoteValue(rc.Cmmd);
            // Numeric columns are written with ToString and no quoting.
            FStr += ",RSTATUS"; VStr += "," + rc.RStatus.ToString();
            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",VCODE"; VStr += "," + DbControl.QuoteValue(rc.VCode);
            FStr += ",JCODE"; VStr += "," + DbControl.QuoteValue(rc.JCode);
            FStr += ",WCODE"; VStr += "," + DbControl.QuoteValue(rc.WCode);
            FStr += ",WNAME"; VStr += "," + DbControl.QuoteValue(rc.WName);
            FStr += ",RCVOL"; VStr += "," + rc.RCVol.ToString();
            FStr += ",ACVOL"; VStr += "," + rc.ACVol.ToString();
            FStr += ",RNDATE"; VStr += "," + DbControl.QuoteValue(rc.RNDate);
            FStr += ",ANDATE"; VStr += "," + DbControl.QuoteValue(rc.ANDate);
            FStr += ",APRICE"; VStr += "," + rc.APrice.ToString();
            FStr += ",RDATETIME"; VStr += "," + rc.RDateTime.ToString();
            FStr += ",ADATETIME"; VStr += "," + rc.ADateTime.ToString();
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",VENDORNAME"; VStr += "," + DbControl.QuoteValue(rc.VendorName);
            FStr += ",AHITO"; VStr += "," + DbControl.QuoteValue(rc.AHito);
            FStr += ",PORDER"; VStr += "," + DbControl.QuoteValue(rc.POrder);
            FStr += ",PEDA"; VStr += "," + rc.PEda.ToString();
            FStr += ",KBAN"; VStr += "," + rc.KBan.ToString();
            FStr += ",IBAN"; VStr += "," + rc.IBan.ToString();
            FStr += ",WID"; VStr += "," + rc.WID.ToString();
            FStr += ",ORGNUM"; VStr += "," + DbControl.QuoteValue(rc.OrgNum);
            FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",BUMONAME"; VStr += "," + DbControl.QuoteValue(rc.BumoName);
            FStr += ",RHITO"; VStr += "," + DbControl.QuoteValue(rc.RHito);
            FStr += ",EMA"; VStr += "," + rc.Ema.ToString();
            FStr += ",YDATE"; VStr += "," + DbControl.QuoteValue(rc.YDate);
            FStr += ",IDATE"; VStr += "," + DbControl.QuoteValue(rc.IDate);
            FStr += ",TJITU"; VStr += "," + rc.TJitu.ToString();
            FStr += ",TJITUM"; VStr += "," + rc.TJituM.ToString();
            FStr += ",REV"; VStr += "," + DbControl.QuoteValue(rc.Rev);
            FStr += ",OPT"; VStr += "," + DbControl.QuoteValue(rc.Opt);
            FStr += ",SEIBAN"; VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA"; VStr += "," + rc.BEda.ToString();
            FStr += ",PRICE"; VStr += "," + rc.Price.ToString();
            FStr += ",HACHUUGAKU"; VStr += "," + rc.HachuuGaku.ToString();
            FStr += ",CURRE"; VStr += "," + DbControl.QuoteValue(rc.Curre);
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",ANSERR"; VStr += "," + DbControl.QuoteValue(rc.AnsErr);
            FStr += ",ERRSTATE"; VStr += "," + DbControl.QuoteValue(rc.ErrState);
            FStr += ",ATTACHFILE"; VStr += "," + DbControl.QuoteValue(rc.AttachFile);
            FStr += ",TRANFILE"; VStr += "," + DbControl.QuoteValue(rc.TranFile);
            FStr += ",REQUESTAGAIN"; VStr += "," + DbControl.QuoteValue(rc.RequestAgain);
            FStr += ",MVOL"; VStr += "," + rc.MVol.ToString();
            FStr += ",RMVOL"; VStr += "," + rc.RMVol.ToString();
            // The input stamp comes from today's date and the current user, not from rc.InputDate
            // or rc.InputUser.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Drops the leading comma, e.g. ",DSTATE,COMSTATE" becomes "DSTATE,COMSTATE", before
            // the user-field columns are appended.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            //ユーザーフィールド用文字列作成(それらを作り、FStr、VStr 文字列にくっつける作業)
            BuildUserFldInsertStr(false, rc);
            // The insert counts as successful when ExeSQLNoCheck returns 1 or more.
            return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }
        #endregion
        #region Post文

        /// <summary>
        /// Fills a throwaway HostTable with rc so the user-defined columns have values to read,
        /// then appends those columns to FStr and VStr through UserFldInsertStr. The user-field
        /// list is built from a scratch row only while UserfldList is empty; later calls on this
        /// instance reuse it.
        /// </summary>
        private void BuildUserFldInsertStr(Boolean AddNewRow,THostRc rc)
        {
            //処理用class初期化
            HostTable bc = new HostTable();
            //処理用 class のカラム情報のみデータベースから取得
            bc.GetNoData();
            //1行挿入(結局ユーザーフィールド用データ列の情報のみ取得できれば良い)
            //処理class に追加モード行(1行)追加
            bc.AddRow(true);
            // Put runs SetAll outside add mode, so whether the scratch row is posted depends on
            // the scratch instance's AutoCommit setting.
            bc.Put(rc);//処理class に渡された情報を入力

            //初回処理判定変数判定
            if (UserfldList.Count == 0)
            {
                MakeUserFldList(bc);
            }
            // Insert passes false for AddNewRow.
            UserFldInsertStr(AddNewRow, bc);
        }
        #endregion
        #endregion
        #region All
        /// <summary>
        /// Static so any DataRowEditor positioned on a host-table row can be read into a THostRc.
        /// The same Org flag goes to every getter, so all fields come from one version of the row.
        /// Text columns use GetStr, counters use GetInt, and volumes, prices, RDATETIME, ADATETIME
        /// and INPUTDATE use GetDcm.
        /// </summary>
        public static THostRc GetAll(DataRowEditor ad, Boolean Org)
        {
            THostRc rc = new THostRc();
            #region カラム値取得設定
            rc.DState = ad.GetStr("DSTATE", Org);
            rc.ComState = ad.GetStr("COMSTATE", Org);
            rc.RefState = ad.GetStr("REFSTATE", Org);
            rc.Cmmd = ad.GetStr("CMMD", Org);
            rc.RStatus = ad.GetInt("RSTATUS", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.VCode = ad.GetStr("VCODE", Org);
            rc.JCode = ad.GetStr("JCODE", Org);
            rc.WCode = ad.GetStr("WCODE", Org);
            rc.WName = ad.GetStr("WNAME", Org);
            rc.RCVol = ad.GetDcm("RCVOL", Org);
            rc.ACVol = ad.GetDcm("ACVOL", Org);
            rc.RNDate = ad.GetStr("RNDATE", Org);
            rc.ANDate = ad.GetStr("ANDATE", Org);
            rc.APrice = ad.GetDcm("APRICE", Org);
            rc.RDateTime = ad.GetDcm("RDATETIME", Org);
            rc.ADateTime = ad.GetDcm("ADATETIME", Org);
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.VendorName = ad.GetStr("VENDORNAME", Org);
            rc.AHito = ad.GetStr("AHITO", Org);
            rc.POrder = ad.GetStr("PORDER", Org);
            rc.PEda = ad.GetInt("PEDA", Org);
            rc.KBan = ad.GetInt("KBAN", Org);
            rc.IBan = ad.GetInt("IBAN", Org);
            rc.WID = ad.GetInt("WID", Org);
            rc.OrgNum = ad.GetStr("ORGNUM", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.BumoName = ad.GetStr("BUMONAME", Org);
            rc.RHito = ad.GetStr("RHITO", Org);
            rc.Ema = ad.GetInt("EMA", Org);
            rc.YDate = ad.GetStr("YDATE", Org);
            rc.IDate = ad.GetStr("IDATE", Org);
            rc.TJitu = ad.GetDcm("TJITU", Org);
            rc.TJituM = ad.GetDcm("TJITUM", Org);
            rc.Rev = ad.GetStr("REV", Org);
            rc.Opt = ad.GetStr("OPT", Org);
            rc.Seiban = ad.GetStr("SEIBAN", Org);
            rc.BEda = ad.GetInt("BEDA", Org);
            rc.Price = ad.GetDcm("PRICE", Org);
            rc.HachuuGaku = ad.GetDcm("HACHUUGAKU", Org);
            rc.Curre = ad.GetStr("CURRE", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.AnsErr = ad.GetStr("ANSERR", Org);
            rc.ErrState = ad.GetStr("ERRSTATE", Org);
            rc.AttachFile = ad.GetStr("ATTACHFILE", Org);
            rc.TranFile = ad.GetStr("TRANFILE", Org);
            rc.RequestAgain = ad.GetStr("REQUESTAGAIN", Org);
            rc.MVol = ad.GetDcm("MVOL", Org);
            rc.RMVol = ad.GetDcm("RMVOL", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);
            #endregion
            return rc;
        }

        /// <summary>
        /// Copies rc into the current row through typed properties, several of which are named
        /// differently from the record fields, e.g. Cmmd goes to Command, RCVol to ReceivedVolume
        /// and PEda to ProcessBranch. Returns true in every case.
        /// </summary>
        private Boolean SetAll(THostRc rc, Boolean addNew)
        {
                // AddMode stays on only while values are assigned and posted, and it is cleared
                // afterwards so later calls start outside add mode.
                AddMode = addNew;
                #region カラム値設定
                DState = rc.DState;
                ComState = rc.ComState;
                RefState = rc.RefState;
                Command = rc.Cmmd;
                RStatus = rc.RStatus;
                Code = rc.Code;
                VCode = rc.VCode;
                JCode = rc.JCode;
                WCode = rc.WCode;
                WName = rc.WName;
                ReceivedVolume = rc.RCVol;
                AcceptedVolume = rc.ACVol;
                APrice = rc.APrice;
                RNDate = rc.RNDate;
                ANDate = rc.ANDate;
                RDateTime = rc.RDateTime;
                ADateTime = rc.ADateTime;
                Vendor = rc.Vendor;
                VendorName = rc.VendorName;
                AHito = rc.AHito;
                POrder = rc.POrder;
                ProcessBranch = rc.PEda;
                BatchNumber = rc.KBan;
                BankAccount = rc.IBan;
                WorkId = rc.WID;
                OrgNum = rc.OrgNum;
                Hokan = rc.Hokan;
                Bumo = rc.Bumo;
                BumoName = rc.BumoName;
                RHito = rc.RHito;
                MovingAverage = rc.Ema;
                YDate = rc.YDate;
                IDate = rc.IDate;
                ActualQuantity = rc.TJitu;
                ActualQuantityM = rc.TJituM;
                Revision = rc.Rev;
                Opt = rc.Opt;
                Seiban = rc.Seiban;
                BEda = rc.BEda;
                Price = rc.Price;
                HachuuGaku = rc.HachuuGaku;
                Curre = rc.Curre;
                Note = rc.Note;
                SysNote = rc.SysNote;
                AnsErr = rc.AnsErr;
                ErrState = rc.ErrState;
                AttachFile = rc.AttachFile;
                TranFile = rc.TranFile;
                RequestAgain = rc.RequestAgain;
                MoveVolume = rc.MVol;
                ReturnMoveVolume = rc.RMVol;
                // The input stamp is replaced with today's date and the current user, and
                // rc.InputDate and rc.InputUser are ignored.
                InputDate = LL_DBLib.TodayInputDate(false);
                InputUser = AppGlobals.MyUserID;
                #endregion
                // Uses the non-short-circuit OR, which gives the same result for two plain
                // booleans: a new row is always posted, and an edit is posted only under
                // AutoCommit.
                if (AutoCommit | addNew)
                {
                    Post();
                }
                AddMode = false;
            return true;
        }
        /// <summary>
        /// The getter reads current values; the setter writes them with SetAll outside add mode and
        /// then calls Post regardless of AutoCommit.
        /// </summary>
        public THostRc All//nullの所はAddしてから値を入れなおしてください
        {
            #region カラムに値を入れたり、カラム値を返したり
            get
            {
                return GetAll(this,false);
            }
            set
            {
                SetAll(value,false);
                Post();
            }
            #endregion
        }
        /// <summary>
        /// Reads the same fields as All, with Org set to true for every getter.
        /// </summary>
        public THostRc AllOrg
        {
            #region カラムのOrg値を返したり
            get
            {
                return GetAll(this,true);
            }
            #endregion
        }
        #endregion
    }
}
