/*
 * Maps a TKoutRc record, holding JCODE, KBAN and WCODE plus notes, onto the table named by
 * AppStartup.KoutTbl, and can also write each insert to a log table. The write path through Put,
 * Add, AddSumi, SubPut and All follows the same row-property pattern as the other DataRowEditor
 * tables. Insert gets its SQL from InsertStr, runs it, and then InsertLogATrn may call Insert
 * again in log mode. In log mode InsertStr adds MKUBU and ORGDATE and targets AppStartup.LKouTbl.
 * Logging happens only when AppStartup.Network.DoLogWriteKout is 1.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlneNix
{
    public class OutputTable : DataRowEditor
    {
        public OutputTable()
        {
            tName = AppStartup.KoutTbl;
            SetDefValInTeigi();
        }

        public OutputTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.KoutTbl;
            SetDefValInTeigi();
        }

        public OutputTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.KoutTbl;
            SetDefValInTeigi();
        }

        public OutputTable(SqlBuilder _DBL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.KoutTbl;
            SetDefValInTeigi();
        }


        public bool Add(TKoutRc rc)//INSERTDATASが増えたら増やす。
        {
            // The condition 1=2 loads only the column schema, and only while the table has no
            // columns yet.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.KoutTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TKoutData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SubPut(rc, true);
        }

        public bool AddSumi(TKoutRc rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.KoutTbl + " where 1=2");
            return SubPut(rc, true);
        }


        public bool Put(TKoutRc rc)//INSERTDATASが増えたら増やす。
        {
            return SubPut(rc, false);//BUssOrderUdProcで使用できるような形にする。
        }

        /// <summary>
        /// Returns the statement without running it. When TextExtensions.isNotNull(Kubu) holds, it
        /// adds the log-kind and ORGDATE columns and targets the log table instead of this.tName.
        /// </summary>
        public string InsertStr(TKoutRc rc, string Kubu, string tName)
        {
            FStr = ""; VStr = "";
            // Only JCODE, WCODE and the texts are quoted. KBAN is appended as plain number text.
            FStr += ",JCODE"; VStr += "," + DbControl.QuoteValue(rc.JCode);
            FStr += ",KBAN"; VStr += "," + rc.KBan.ToString();
            FStr += ",WCODE"; VStr += "," + DbControl.QuoteValue(rc.WCode);
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            if (TextExtensions.isNotNull(Kubu))
            {//Kubuというフィールドを持っているログファイルに入れる場合のみ
                FStr += ",MKUBU";
                VStr += "," + DbControl.QuoteValue(Kubu);
                FStr += ",ORGDATE";
                VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }

            // This runs before the leading commas are stripped, and it passes whether this is a
            // log insert.
            SaveOrgUsrfldJson(TextExtensions.isNotNull(Kubu), rc);
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            if (TextExtensions.isNotNull(Kubu))//ログ区分があるときは[KoutLogテーブルに]入力する。
                return "insert into " + AppStartup.LKouTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            else
                return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
        }

        /// <summary>
        /// Puts the record into a fresh, empty OutputTable row so the user-field list can be built
        /// from it once and the user-field insert text can be produced with the jsg flag.
        /// </summary>
        private void SaveOrgUsrfldJson(bool jsg, TKoutRc jsh)
        {
            OutputTable pr = new OutputTable();
            pr.GetNoData();//新規
            pr.AddRow(true);//ONにする
            pr.Put(jsh);//登録する一行
            if (UserfldList.Count == 0) MakeUserFldList(pr);
            UserFldInsertStr(jsg, pr);
        }

        /// <summary>
        /// Insert対応版
        /// </summary>
        public bool Insert(TKoutRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            string str_kubun = "";
            // Example with Insert(rc, TDMode.New): IsLogTbl is false, so str_kubun stays "" and
            // the main table is written. Then InsertLogATrn calls Insert(rc, New, false, true),
            // which names the kind through MakeDModeStr and writes LKouTbl. Its DoWriteLog of
            // false stops any further logging.
            if (IsLogTbl) str_kubun = MakeDModeStr(Kubu); //Kubuの名前をつけておく。
            int iret = DbControl.ExeSQLNoCheck(InsertStr(rc, str_kubun, tName));
            if (!(Kubu == TDMode.err) && DoWriteLog) InsertLogATrn(rc, rc, Kubu);
            // Only the main insert decides the result, because the log insert's outcome is not
            // used here.
            return (1 <= iret);
        }

        public bool InsertLogATrn(TKoutRc orgrc, TKoutRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool Ret = true;
            if (AppStartup.Network.DoLogWriteKout == 1)
            {
                // New and Modi log the new record, Del logs the original one, and any other mode
                // writes nothing and returns true.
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
        public static TKoutRc GetAll(DataRowEditor ad, bool Org)
        {
            return new TKoutRc()
           {
               JCode = ad.GetStr("JCODE", Org)
               , KBan = ad.GetInt("KBAN", Org)
               , WCode = ad.GetStr("WCODE", Org)
               , Note = ad.GetStr("NOTE", Org), SysNote = ad.GetStr("SYSNOTE", Org), InputDate = ad.GetDcm("INPUTDATE", Org), InputUser = ad.GetStr("INPUTUSER", Org)
           };
        }

        //ClipのDBOdのSubOrderPutをまねて作る。
        private bool SubPut(TKoutRc jsi, bool jsj)//INPUTDATASが増えたら増やす。
        {
            AddMode = jsj;
            JCode = jsi.JCode;
            // KBan is stored through the BatchNumber property.
            BatchNumber = jsi.KBan;
            WCode = jsi.WCode;
            Note = jsi.Note;
            SysNote = jsi.SysNote;
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;
            // Posts at once only in add mode or under auto-commit, and AddMode is cleared right
            // after.
            if (AutoCommit || jsj) Post(true, false, true);
            AddMode = false;
            return true;
        }
        //friendは使わずに、UDやclipでは、各プロパティを使う。
        #region 専用プロパティ
        public TKoutRc All
        {
            get { return GetAll(this, false); }
            set
            {
                SubPut(value, false);
                // The setter always posts, even when auto-commit is off.
                Post(true, false, true);//Addの時はSubPut->Add->Post と2回実行されるようになっている（Autocommit true のとき）
            }
        }

        public TKoutRc AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }
        #endregion  専用プロパティ
    }  //OutputTableクラス
}
