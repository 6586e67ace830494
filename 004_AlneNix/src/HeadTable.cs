/*
 * Reads and writes head records through the RecordEditor base, and builds and runs the insert
 * statements for the head table and its log table. The constructors set the table name and
 * defaults, and the two-argument forms also replace DbControl. Add, AddSumi and Put copy a THeadRc
 * into the current row through SetAll. GetAll reads the current or original column values back
 * into a THeadRc. Insert builds its SQL text with InsertStr and runs it. When a TDMode is given
 * and DoWriteLog is set, it goes through InsertLogATrn, which calls Insert again with IsLogTbl set
 * and DoWriteLog cleared, so the call goes only one level deep.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// Head テーブルへのアクセスをサポートするクラスです。
    /// </summary>
    public class HeadTable : RecordEditor
    {
        /// <summary>
        /// デフォルトのコンストラクタです。
        /// </summary>
        public HeadTable()
        {
            // Every constructor ends by setting tName and calling SetDefValInTeigi. tName becomes
            // the target of non-log inserts in InsertStr.
            this.tName = AppGlobals.HeadTbl;
            this.SetDefValInTeigi();
        }

        /// <summary>
        /// DBLインスタンスを指定するコンストラクタです。
        /// </summary>
        public HeadTable(SqlBuilder _DBL)
        {
            // The SqlBuilder is assigned before anything else runs, so later calls to
            // DbControl.MojiIns in InsertStr and DbControl.ExeSQLNoCheck in Insert go through the
            // instance passed in.
            this.DbControl = _DBL;
            this.tName = AppGlobals.HeadTbl;
            this.SetDefValInTeigi();
        }

        /// <summary>
        /// AutoCommit を指定するコンストラクタです。
        /// </summary>
        public HeadTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            // The flag goes only to the base constructor. SetAll later reads this.AutoCommit to
            // decide whether an edit in non-add mode is posted at once.
            this.tName = AppGlobals.HeadTbl;
            this.SetDefValInTeigi();
        }

        /// <summary>
        /// DBLインスタンスと AutoCommit を指定するコンストラクタです。
        /// </summary>
        public HeadTable(SqlBuilder _DBL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            this.DbControl = _DBL;
            this.tName = AppGlobals.HeadTbl;
            this.SetDefValInTeigi();
        }

        /// <summary>
        /// Add メソッド は、ヘッドレコードの追加を行います。
        /// </summary>
        /// <param name="rc">ヘッドデータ構造体</param>
        /// <returns></returns>
        public bool Add(THeadRc rc)
        {
            // A table with no columns has not been loaded yet. The query with the always-false
            // condition 1=2 returns the column layout with no rows, so SetAll has columns to write
            // into.
            if (Table.Columns.Count == 0)
            {

                this.GetSQL("select * from " + AppGlobals.HeadTbl + " where 1=2", false);
            }
            AppGlobals.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " THeadData");
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(31791));
            // SetAll with addMode true posts the row whatever the AutoCommit setting, so the new
            // record is written at once.
            return this.SetAll(rc, true);
        }

        /// <summary>
        /// AddSumi メソッド は、ヘッドレコードの追加を行います。
        /// </summary>
        /// <param name="rc">ヘッドデータ構造体</param>
        /// <returns></returns>
        public bool AddSumi(THeadRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                // Loads the column layout in the same way as Add. The record is then added without
                // the message steps Add performs.
                this.GetSQL("select * from " + AppGlobals.HeadTbl + " where 1=2", false);
            }

            return this.SetAll(rc, true);
        }

        /// <summary>
        /// Put メソッド は、ヘッドレコードの編集を行います。
        /// </summary>
        /// <param name="rc">ヘッドデータ構造体</param>
        /// <returns></returns>
        public bool Put(THeadRc rc)
        {
            // Put passes addMode false, so the edited row is posted only when AutoCommit is true.
            // Otherwise the change stays on the row until a later Post.
            return this.SetAll(rc, false);
        }

        /// <summary>
        /// ヘッドレコード書き込みの SQL文を作成します。
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="tName"></param>
        /// <param name="InputDate"></param>
        /// <returns></returns>
        public string InsertStr(THeadRc rc, string Kubu, string tName, decimal InputDate)
        {

            // FStr and VStr are shared fields that are rebuilt on every call. Each column is
            // appended with a leading comma, which is removed below. For example, after CODE and
            // NAME, FStr holds ",CODE,NAME" and becomes "CODE,NAME" after Remove(0, 1).
            FStr = "";
            VStr = "";
            // A non-empty Kubu marks a log write. It adds the MKUBU and ORGDATE columns, and the
            // code below then sends the insert to AppGlobals.LHedTbl instead of this.tName.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr += ",MKUBU"; VStr = VStr + ",'" + Kubu + "'";

                FStr += ",ORGDATE"; VStr = VStr + ",'" + LL_DBLib.TodayKousinDate() + "'";
            }


            // Text columns are quoted through DbControl.MojiIns. Numeric columns are appended as
            // plain ToString() text.
            FStr += ",CODE"; VStr = VStr + "," + DbControl.MojiIns(rc.Code);
            FStr += ",NAME"; VStr = VStr + "," + DbControl.MojiIns(rc.Name);
            FStr += ",MAINBUMO"; VStr = VStr + "," + DbControl.MojiIns(rc.MainBumo);
            FStr += ",DOFUKUSUU"; VStr = VStr + "," + rc.DoFukusuu.ToString();
            FStr += ",DOSEIBAN"; VStr = VStr + "," + rc.DoSeiban.ToString();
            FStr += ",SEIBHKU"; VStr = VStr + "," + rc.SeibHku.ToString();
            FStr += ",DORIREKIOYA"; VStr = VStr + "," + rc.DoRirekiOya.ToString();
            FStr += ",DORIREKIKO"; VStr = VStr + "," + rc.DoRirekiKo.ToString();
            FStr += ",DOLOT"; VStr = VStr + "," + rc.DoLot.ToString();
            FStr += ",PLANTID"; VStr = VStr + "," + DbControl.MojiIns(rc.PlantID);
            FStr += ",PROJONLY"; VStr = VStr + "," + rc.ProjOnly.ToString();
            FStr += ",TANI1"; VStr = VStr + "," + DbControl.MojiIns(rc.Tani1);
            FStr += ",OYAK"; VStr = VStr + "," + rc.Oyak.ToString();
            FStr += ",NOTE"; VStr = VStr + "," + DbControl.MojiIns(rc.Note);
            FStr += ",SYSNOTE"; VStr = VStr + "," + DbControl.MojiIns(rc.SysNote);
            // INPUTDATE comes from the argument and INPUTUSER from AppGlobals.MyUserID. The
            // InputDate and InputUser fields of rc are not used here.
            FStr += ",INPUTDATE"; VStr = VStr + "," + InputDate.ToString();
            FStr += ",INPUTUSER"; VStr = VStr + "," + DbControl.MojiIns(AppGlobals.MyUserID);
            // Runs while FStr and VStr still carry their leading commas. It is told whether this
            // is a log write.
            this.AddUserFields(TextExtensions.isNotNull(Kubu), rc);
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            if (TextExtensions.isNotNull(Kubu))
            {
                return "insert into " + AppGlobals.LHedTbl + " (" + FStr + ")\r\n"
                        + " values \r\n"
                        + "(" + VStr + ")";
            }
            else
            {
                // The non-log branch uses the instance field this.tName explicitly, not the tName
                // parameter.
                return "insert into " + this.tName + " (" + FStr + ")\r\n"
                        + " values \r\n"
                        + "(" + VStr + ")";
            }
        }

        private void AddUserFields(bool isLog, THeadRc rc)
        {
            // Builds a separate HeadTable with an added empty row and fills it from rc through
            // Put. The user-field code then reads values from a record that holds rc.
            var _in = new HeadTable();
            _in.GetNoData();
            _in.AddRow(true);
            _in.Put(rc);
            // The user-field list is built only once per instance, from the temporary record, and
            // is reused by later inserts.
            if (this.UserfldList.Count == 0)
            {
                this.MakeUserFldList(_in);
            }
            // ユーザーフィールド
            this.UserFldInsertStr(isLog, _in);
        }

        /// <summary>
        /// ヘッドレコードの書き込みを行います。
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="DoWriteLog"></param>
        /// <param name="IsLogTbl"></param>
        /// <returns></returns>
        public bool Insert(THeadRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            // KubuSt stays empty unless IsLogTbl is set, so normal inserts go to this.tName. Only
            // log inserts carry a mode string, which sends them to LHedTbl.
            string KubuSt = "";
            if (IsLogTbl)
            {
                KubuSt = this.MakeDModeStr(Kubu);
            }

            // ExeSQLNoCheck returns a row count, and the method reports success when it is at
            // least 1.
            int cnt = DbControl.ExeSQLNoCheck(this.InsertStr(rc, KubuSt, this.tName, LL_DBLib.TodayInputDate(false, false)));

            // With the default TDMode.err no log row is written. The nested call from
            // InsertLogATrn passes DoWriteLog false, which stops further logging.
            if (Kubu != TDMode.err & DoWriteLog)
            {
                this.InsertLogATrn(rc, rc, Kubu);
            }

            return 1 <= cnt;
        }

        /// <summary>
        /// ヘッドレコードのトランザクションログを追加します。
        /// </summary>
        /// <param name="orgrc"></param>
        /// <param name="newrc"></param>
        /// <param name="mode"></param>
        /// <param name="InDelAct"></param>
        /// <returns></returns>
        public bool InsertLogATrn(THeadRc orgrc, THeadRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool rc = true;
            // Logging runs only when DoLogWriteHead is 1. Otherwise the method returns true
            // without writing anything.
            if (AppGlobals.NN.DoLogWriteHead == 1)
            {
                // Modi and New log the new record, and Del logs the original. Any other mode
                // writes nothing and returns true.
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New }))
                {
                    rc = this.Insert(newrc, mode, false, true);
                }
                else if (TextExtensions.In(mode, new object[] { TDMode.Del }))
                {
                    rc = this.Insert(orgrc, mode, false, true);
                }
            }
            return rc;
        }

        #region プロパティ - - - - - - -

        /// <summary>
        /// 現在のレコードのヘッドデータ構造体
        /// </summary>
        public THeadRc All
        {
            // The setter always calls Post after SetAll, so assigning All writes the row even when
            // AutoCommit is off.
            get { return GetAll(this, false); }

            set { SetAll(value, false); Post(true, false, true); }
        }

        /// <summary>
        /// 現在のレコードのヘッドデータ構造体 (オリジナルカラム)
        /// </summary>
        public THeadRc AllOrg
        {
            // Org true reads the original column values. AllOrg and All can therefore supply the
            // orgrc and newrc pair that InsertLogATrn takes.
            get { return GetAll(this, true); }
        }

        /// <summary>
        /// 現在のレコードのヘッドデータ構造体を取得します。
        /// </summary>
        /// <param name="ad"></param>
        /// <param name="Org"></param>
        /// <returns></returns>
        public static THeadRc GetAll(RecordEditor ad, bool Org)
        {
            // The method is static and accepts any RecordEditor, so any editor with these column
            // names can be read into a THeadRc. INPUTDATE is read as a decimal, and the flag and
            // count columns as integers.
            return new THeadRc()
            {
                Code = ad.GetStr("CODE", Org),
                Name = ad.GetStr("NAME", Org),
                MainBumo = ad.GetStr("MAINBUMO", Org),
                DoFukusuu = ad.GetInt("DOFUKUSUU", Org),
                DoSeiban = ad.GetInt("DOSEIBAN", Org),
                SeibHku = ad.GetInt("SEIBHKU", Org),
                DoRirekiOya = ad.GetInt("DORIREKIOYA", Org),
                DoRirekiKo = ad.GetInt("DORIREKIKO", Org),
                DoLot = ad.GetInt("DOLOT", Org),
                PlantID = ad.GetStr("PLANTID", Org),
                ProjOnly = ad.GetInt("PROJONLY", Org),
                Tani1 = ad.GetStr("TANI1", Org),
                Oyak = ad.GetInt("OYAK", Org),
                Note = ad.GetStr("NOTE", Org),
                SysNote = ad.GetStr("SYSNOTE", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }


        /// <summary>
        /// Several fields map onto differently named properties, for example DoFukusuu to
        /// DoMultiple, SeibHku to SerialIssueCount, DoLot to DoLotNumber and Oyak to ParentCode.
        /// InputDate and InputUser from rc are replaced with today's input date and the current
        /// user.
        /// </summary>
        private bool SetAll(THeadRc rc, bool addMode)
        {

            this.AddMode = addMode;
            this.Code = rc.Code;
            this.Name = rc.Name;
            this.MainBumo = rc.MainBumo;
            this.DoMultiple = rc.DoFukusuu;
            this.DoSeiban = rc.DoSeiban;
            this.SerialIssueCount = rc.SeibHku;
            this.DoRirekiOya = rc.DoRirekiOya;
            this.DoRirekiKo = rc.DoRirekiKo;
            this.DoLotNumber = rc.DoLot;
            this.PlantID = rc.PlantID;
            this.ProjOnly = rc.ProjOnly;
            this.Tani1 = rc.Tani1;
            this.ParentCode = rc.Oyak;
            this.Note = rc.Note;
            this.SysNote = rc.SysNote;
            this.InputDate = LL_DBLib.TodayInputDate(false, false);
            this.InputUser = AppGlobals.MyUserID;
            // The non-short-circuit | posts when either AutoCommit or addMode is true.
            if (this.AutoCommit | addMode) this.Post(true, false, true);
            // AddMode is cleared after the optional post, so later property writes on this editor
            // are not treated as an addition.
            this.AddMode = false;
            return true;

        }


        #endregion
    }
}
