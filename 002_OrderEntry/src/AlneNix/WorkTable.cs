/*
 * Maps rows of the table named by AppStartup.WorkTbl between a TWorkRc record and the
 * DataRowEditor row state, and turns a record into INSERT text. Add, AddSumi, Put and the All
 * setter all go through Put_. Put_ copies the fields into the current row and posts when adding or
 * auto-committing; GetAll reads a row back, current or pre-post. Insert executes the text built by
 * InsertStr; for a mode other than err, when DoLogWriteWork is 1, InsertLogATrn writes the record
 * again as a log row with the mode name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
    #region WorkTable : DataRowEditor
    /// <summary>
    /// ワークTBL
    /// </summary>
    public partial class WorkTable : DataRowEditor
    {
        /// <summary>
        /// Each constructor binds the editor to AppStartup.WorkTbl before SetDefValInTeigi runs.
        /// The overloads differ only in whether DbControl takes the given SqlBuilder and whether
        /// AutoCommit goes to the base constructor.
        /// </summary>
        public WorkTable()
        {
            tName = AppStartup.WorkTbl;
            SetDefValInTeigi();
        }

        public WorkTable(SqlBuilder _DBL)
        {
            this.DbControl = _DBL;
            tName = AppStartup.WorkTbl;
            SetDefValInTeigi();
        }

        public WorkTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.WorkTbl;
            SetDefValInTeigi();
        }

        public WorkTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            this.DbControl = _DBL;
            tName = AppStartup.WorkTbl;
            SetDefValInTeigi();
        }
        #region AddRow

        /// <summary>
        /// 行追加後即INSERTできる
        /// </summary>
        /// <param name="rc">レコードインスタンス</param>
        /// <returns></returns>
        public bool Add(TWorkRc rc)
        {
            // The 1=2 query loads the column layout with no rows, so Put_ has columns to write
            // into on a fresh instance.
            if (Table.Columns.Count == 0)
            {//初期化前呼出
                GetSQL("select * from " + AppStartup.WorkTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TWorkData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));

            return Put_(rc, true);
        }

        /// <summary>
        /// 既存データを参照しない借用AddRow
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool AddSumi(TWorkRc rc)
        {
            // Uses the same preload and posting path as Add, without the two messages Add raises
            // first.
            if (Table.Columns.Count == 0)
            {//初期化前呼出
                GetSQL("select * from " + AppStartup.WorkTbl + " where 1=2");
            }
            return Put_(rc, true);
        }
        /// <summary>
        /// 表示後・参照後編集可能
        /// </summary>
        /// <param name="rc">レコードインスタンス</param>
        /// <returns></returns>
        public bool Put(TWorkRc rc)
        {
            return Put_(rc, false);
        }

        /// <summary>
        /// INSERT文作成(WTbl or LWrk)
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="tName"></param>
        /// <returns></returns>
        public string InsertStr(TWorkRc rc, string Kubu, string tName)
        {
            // FStr and VStr are shared instance fields, so they are reset first. Each column is
            // appended with a leading comma, strings through QuoteValue and numbers through
            // ToString, which keeps both lists aligned.
            FStr = "";
            VStr = "";
            FStr += ",WCODE";
            VStr += "," + this.DbControl.QuoteValue(rc.WCode);
            FStr += ",WNAME";
            VStr += "," + this.DbControl.QuoteValue(rc.WName);
            FStr += ",VENDOR";
            VStr += "," + this.DbControl.QuoteValue(rc.Vendor);
            FStr += ",LEAD";
            VStr += "," + rc.Lead.ToString();
            FStr += ",KOUKI";
            VStr += "," + rc.Kouki.ToString();
            FStr += ",TANIKOUKI";
            VStr += "," + rc.TaniKouki.ToString();
            FStr += ",KENSA";
            VStr += "," + rc.Kensa.ToString();
            FStr += ",KDESNAME";
            VStr += "," + this.DbControl.QuoteValue(rc.KDesName);
            FStr += ",FURYOU";
            VStr += "," + rc.Furyou.ToString();
            FStr += ",NOTE";
            VStr += "," + this.DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + this.DbControl.QuoteValue(rc.SysNote);
            FStr += ",HIMOKU";
            VStr += "," + rc.Himoku.ToString();
            // INPUTDATE and INPUTUSER come from today's date and the logged-in user, not from rc.
            FStr += ",INPUTDATE";
            VStr += $",'{LL_DBLib.TodayInputDate(false, false)}'";
            FStr += ",INPUTUSER";
            VStr += "," + this.DbControl.QuoteValue(AppGlobals.MyUserID);

            // Drops the leading comma, so ",WCODE,WNAME,..." becomes "WCODE,WNAME,...".
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // Log rows also get MKUBU (the mode name) and ORGDATE, appended after the trim so
            // their comma separates them from the fixed columns.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr += ",MKUBU";
                VStr += "," + this.DbControl.QuoteValue(Kubu);

                FStr += ",ORGDATE";
                VStr += $",'{LL_DBLib.TodayKousinDate()}'";
            }
            MakeUserFldInsStr(TextExtensions.isNotNull(Kubu), rc);

            string WORIG = "";
            // When Kubu passes TextExtensions.isNotNull, the statement targets AppStartup.LWrkTbl;
            // otherwise it targets this.tName.
            if (TextExtensions.isNotNull(Kubu))
            {
                WORIG = $"insert into {AppStartup.LWrkTbl} ({FStr})\r\n values \r\n({VStr})";
            }
            else
            {
                WORIG = $"insert into {this.tName} ({FStr})\r\n values \r\n({VStr})";
            }
            return WORIG;
        }

        /// <summary>
        /// Loads rc into a throwaway WorkTable row so the user-defined fields can be derived from a
        /// populated row. UserfldList is built only while it is empty, so it is filled once per
        /// instance.
        /// </summary>
        private void MakeUserFldInsStr(bool isLogTbl, TWorkRc rc)
        {
            WorkTable mm = new WorkTable();
            {
                mm.GetNoData();
                mm.AddRow();
                mm.Put(rc);
            }

            if (UserfldList.Count == 0) { MakeUserFldList(mm); }
            UserFldInsertStr(isLogTbl, mm);
        }
        /// <summary>
        /// -指定レコードをDBにInsert
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="DoWriteLog">ログを書き込むファンクションをコールするかどうか</param>
        /// <param name="IsLogTbl"></param>
        /// <returns></returns>
        public bool Insert(TWorkRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            // With IsLogTbl false, DModeName stays empty and InsertStr receives it as Kubu.
            string DModeName = "";
            if (IsLogTbl)
            {
                DModeName = MakeDModeStr(Kubu);
            }
            int ne = this.DbControl.ExeSQLNoCheck(InsertStr(rc, DModeName, this.tName));

            // InsertLogATrn calls back into Insert with DoWriteLog false, so only one log row is
            // written per call.
            if (Kubu != TDMode.err && DoWriteLog)
            {
                InsertLogATrn(rc, rc, Kubu);
            }

            return ne >= 1;
        }

        /// <summary>
        /// -トランザクションテーブルにデータをInsert
        /// </summary>
        /// <param name="orgrc"></param>
        /// <param name="newrc"></param>
        /// <param name="mode"></param>
        /// <param name="InDelAct"></param>
        public bool InsertLogATrn(TWorkRc orgrc, TWorkRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            // Returns true when DoLogWriteWork is not 1 or the mode is not New, Modi or Del. New
            // and Modi log newrc, and Del logs orgrc.
            bool b = true;
            if (AppStartup.Network.DoLogWriteWork == 1)
            {
                if (TextExtensions.In(mode, TDMode.Modi, TDMode.New))
                {
                    b = Insert(newrc, mode, false, true);
                }
                else if (TextExtensions.In(mode, TDMode.Del))
                {
                    b = Insert(orgrc, mode, false, true);
                }
            }
            return b;
        }
        #endregion

        #region Get/Put POSTDEL GetNew etc..

        // ***************************** All/AllOrg
        #region All/AllOrg

        public static TWorkRc GetAll(DataRowEditor ad, bool Org)
        {
            // Reads the current row's columns by name; when Org is true it takes the pre-post
            // values.
            TWorkRc rc = new TWorkRc();

            rc.WCode = ad.GetStr("WCODE", Org);
            rc.WName = ad.GetStr("WNAME", Org);
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.Lead = ad.GetDcm("LEAD", Org);
            rc.Kouki = ad.GetDcm("KOUKI", Org);
            rc.TaniKouki = ad.GetDcm("TANIKOUKI", Org);
            rc.Kensa = ad.GetInt("KENSA", Org);
            rc.KDesName = ad.GetStr("KDESNAME", Org);
            rc.Furyou = ad.GetDcm("FURYOU", Org);
            rc.Himoku = ad.GetInt("HIMOKU", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);


            return rc;
        }


        /// <summary>
        /// 編集用rc代入
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="isAdd"></param>
        /// <returns></returns>
        private bool Put_(TWorkRc rc, bool isAdd)
        {
            // AddMode is set only for this call. Kouki is stored in PeriodCode and KDesName in
            // kDesName.
            AddMode = isAdd;

            WCode = rc.WCode;
            WName = rc.WName;
            Vendor = rc.Vendor;
            Lead = rc.Lead;
            PeriodCode = rc.Kouki;
            TaniKouki = rc.TaniKouki;
            Kensa = rc.Kensa;
            kDesName = rc.KDesName;
            Furyou = rc.Furyou;
            Himoku = rc.Himoku;
            Note = rc.Note;
            SysNote = rc.SysNote;
            // Stamps today's date and the current user, overriding rc's InputDate and InputUser.
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;

            //自動コミットオンならポストする
            if (AutoCommit | isAdd) { Post(true); }
            AddMode = false;
            return true;
        }

        /// <summary>
        /// 表示レコードの取得及びメモリー上での変更
        /// </summary>
        public TWorkRc All
        {
            get { return GetAll(this, false); }
            // The setter always posts after Put_, whatever AutoCommit is.
            set
            {
                Put_(value, false);
                Post(true);
            }
        }

        /// <summary>
        /// 表示レコードのPOST前の状態での取得
        /// </summary>
        public TWorkRc AllOrg
        {
            get { return GetAll(this, true); }
        }
        #endregion
        #endregion

    }

    #endregion //WorkTable : DataRowEditor

}
