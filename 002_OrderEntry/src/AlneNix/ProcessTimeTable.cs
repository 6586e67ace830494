/*
 * Maps a LaborCostRecord, holding time and count values per CODE, WCODE, VENDOR and KBAN, onto the
 * table named by AppStartup.JikaTbl through the DataRowEditor base. Put, Add, AddSumi and the All
 * setter copy the record into row properties through SubPut. Insert runs the SQL text from
 * InsertStr and, for a TDMode other than err, calls InsertLogATrn. InsertLogATrn writes a copy to
 * AppStartup.LJikTbl through a second Insert in log mode, but only when
 * AppStartup.Network.DoLogWriteJika is 1. GetAll reads current or original row values back into a
 * record.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlneNix
{
    public class ProcessTimeTable : DataRowEditor
    {
        /// <summary>
        /// クラス初期化
        /// </summary>
        public ProcessTimeTable()
        {
            tName = AppStartup.JikaTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// クラス初期化
        /// </summary>
        public ProcessTimeTable(SqlBuilder _DBL)
        {
            // Insert and QuoteValue then use the caller's SqlBuilder, while the default
            // constructor leaves DbControl to the base.
            DbControl = _DBL;
            tName = AppStartup.JikaTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// クラス初期化
        /// </summary>
        public ProcessTimeTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.JikaTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// クラス初期化
        /// </summary>
        public ProcessTimeTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.JikaTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// ADDでの新規登録
        /// </summary>
        public bool Add(LaborCostRecord rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.JikaTbl + " where 1=2");//スカスカでもよいので一つ物理列が必要。
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TJikaData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // Add mode makes SubPut post whatever AutoCommit is.
            return SubPut(rc, true);
        }

        public bool AddSumi(LaborCostRecord rc)
        {
            // Loads the column schema in the same way as Add, without the ExitEmg and MsgS calls,
            // and then posts in add mode.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.JikaTbl + " where 1=2");
            return SubPut(rc, true);
        }
        
        /// <summary>
        /// PUT登録
        /// </summary>
        public bool Put(LaborCostRecord rc)
        {
         
            // Without add mode the values are posted only when AutoCommit is true.
            return SubPut(rc, false);//BUssOrderUdProcで使用できるような形にする。
        }
       
        /// <summary>
        /// ExeSQL用SQL文
        /// </summary>
        public string InsertStr(LaborCostRecord rc, string Kubu, string tName)
        {
            FStr = ""; VStr = "";

            // The log columns are added first here. Their position does not matter because FStr
            // and VStr grow in step and stay matched.
            if (TextExtensions.isNotNull(Kubu))
            {//Kubuというフィールドを持っているログファイルに入れる場合のみ
                FStr += ",MKUBU";
                VStr += "," + DbControl.QuoteValue(Kubu);
                FStr += ",ORGDATE";
                VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }

            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",WCODE"; VStr += "," + DbControl.QuoteValue(rc.WCode);
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            // Numeric columns go in as unquoted ToString text, and text columns go through
            // QuoteValue.
            FStr += ",KBAN"; VStr += "," + rc.KBan.ToString();
            FStr += ",DTIME"; VStr += "," + rc.DTime.ToString();
            FStr += ",STIME"; VStr += "," + rc.STime.ToString();
            FStr += ",DTSUM"; VStr += "," + rc.DTSum.ToString();
            FStr += ",DANSUU"; VStr += "," + rc.DanSuu.ToString();
            FStr += ",ADTIME"; VStr += "," + rc.ADTime.ToString();
            FStr += ",SOUTIME"; VStr += "," + rc.SouTime.ToString();
            FStr += ",SOUSUUIN"; VStr += "," + rc.SousuuIn.ToString();
            FStr += ",ATIME"; VStr += "," + rc.ATime.ToString();
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // INPUTDATE and INPUTUSER come from today and AppGlobals.MyUserID, not from rc.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Passes the log flag to the user-field step before the leading commas are removed.
            SaveOrgUsrfldJson(TextExtensions.isNotNull(Kubu), rc);
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // Example: with Kubu set to the name made from TDMode.New, the statement targets
            // LJikTbl and includes MKUBU and ORGDATE. With Kubu "" it targets this.tName without
            // them.
            if (TextExtensions.isNotNull(Kubu))//ログ区分があるときは[JikaLogテーブルに]入力する。
                return "insert into " + AppStartup.LJikTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            else
                return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
        }

        private void SaveOrgUsrfldJson(bool jsk, LaborCostRecord jsl)
        {
            // pr is a separate ProcessTimeTable holding one new row with the record in it. The
            // shared user-field list is built from it only while that list is empty.
            ProcessTimeTable pr = new ProcessTimeTable();
            pr.GetNoData();//新規
            pr.AddRow(true);//ONにする
            pr.Put(jsl);//登録する一行
            if (UserfldList.Count == 0) MakeUserFldList(pr);
            UserFldInsertStr(jsk, pr);
        }

        /// <summary>
        /// Insert対応版
        /// </summary>
        public bool Insert(LaborCostRecord rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            string str_kubun = "";
            // The log-kind name is set only for a log insert, so a plain Insert passes "" and
            // InsertStr targets the main table.
            if (IsLogTbl) str_kubun = MakeDModeStr(Kubu); //Kubuの名前をつけておく。
            int iret = DbControl.ExeSQLNoCheck(InsertStr(rc, str_kubun, tName));
            // Logging runs only for a real mode with DoWriteLog true. The nested call passes
            // false, which limits the chain to one log row per insert.
            if (!(Kubu == TDMode.err) && DoWriteLog) InsertLogATrn(rc, rc, Kubu);
            return (1 <= iret);
        }

        public bool InsertLogATrn(LaborCostRecord orgrc, LaborCostRecord newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool Ret = true;
            // A setting other than 1 skips logging entirely and returns true.
            if (AppStartup.Network.DoLogWriteJika == 1)
            {
                // New and Modi log newrc and Del logs orgrc, each through Insert in log mode.
                if (TextExtensions.In(mode, TDMode.Modi, TDMode.New))//左の者が以下のものの中に含まれていれば
                    Ret = Insert(newrc, mode, false, true);
                else if (TextExtensions.In(mode, TDMode.Del))
                    Ret = Insert(orgrc, mode, false, true);
            }
            return Ret;
        }

        /// <summary>
        /// 現在処理中のレコード（編集中ならそこまでの入力値）を返す。
        /// </summary>
        public static LaborCostRecord GetAll(DataRowEditor ad, bool Org)
        {
            // KBAN is read with GetInt, the time and count columns with GetDcm, and Org picks
            // original over current values.
            return new LaborCostRecord()
           {
               Code = ad.GetStr("CODE", Org)
               , WCode = ad.GetStr("WCODE", Org)
               , Vendor = ad.GetStr("VENDOR", Org)
               , KBan = ad.GetInt("KBAN", Org)
               , DTime = ad.GetDcm("DTIME", Org)
               , STime = ad.GetDcm("STIME", Org)
               , DTSum = ad.GetDcm("DTSUM", Org)
               , DanSuu = ad.GetDcm("DANSUU", Org)
               , ADTime = ad.GetDcm("ADTIME", Org)
               , SouTime = ad.GetDcm("SOUTIME", Org)
               , SousuuIn = ad.GetDcm("SOUSUUIN", Org)
               , ATime = ad.GetDcm("ATIME", Org), Note = ad.GetStr("NOTE", Org), SysNote = ad.GetStr("SYSNOTE", Org), InputDate = ad.GetDcm("INPUTDATE", Org), InputUser = ad.GetStr("INPUTUSER", Org)
           };
        }

        //ClipのDBOdのSubOrderPutをまねて作る。
        private bool SubPut(LaborCostRecord jsm, bool jsn)
        {
            AddMode = jsn;
            Code = jsm.Code;
            WCode = jsm.WCode;
            Vendor = jsm.Vendor;
            // KBan goes to BatchNumber and DanSuu goes to StepCount, while the other fields keep
            // their names.
            BatchNumber = jsm.KBan;
            DTime = jsm.DTime;
            STime = jsm.STime;
            DTSum = jsm.DTSum;
            StepCount = jsm.DanSuu;
            ADTime = jsm.ADTime;
            SouTime = jsm.SouTime;
            SousuuIn = jsm.SousuuIn;
            ATime = jsm.ATime;
            Note = jsm.Note;
            SysNote = jsm.SysNote;
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;
            // Posts in add mode or under auto-commit. AddMode is then reset so later edits are not
            // treated as inserts.
            if (AutoCommit || jsn) Post(true, false, true);
            AddMode = false;
            // Returns true whatever Post did.
            return true;
        }

        //friendは使わずに、UDやclipでは、各プロパティを使う。
        #region 専用プロパティ
        public LaborCostRecord All
        {
            get { return GetAll(this, false); }
            set
            {
                SubPut(value, false);
                // The setter always posts, so assigning All saves the row even without
                // auto-commit.
                Post(true, false, true);//Addの時はSubPut->Add->Post と2回実行されるようになっている（Autocommit true のとき）
            }
        }

        public LaborCostRecord AllOrg
        {
            get
            {
                // AllOrg returns the values from before editing, for example as the orgrc that
                // InsertLogATrn logs on delete.
                return GetAll(this, true);
            }
        }
        #endregion  専用プロパティ
    }  //ProcessTimeTableクラス
}
