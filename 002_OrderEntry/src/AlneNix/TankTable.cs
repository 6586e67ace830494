/*
 * Maps rows of the table named by AppStartup.TankTbl between a TTankRc record and the
 * DataRowEditor row state, and turns a record into INSERT text. Add, AddSumi, Put and the All
 * setter all go through Put_. Put_ copies the fields into the current row and posts when adding or
 * auto-committing. GetAll reads a row back, either current or pre-post. Insert executes the text
 * built by InsertStr; for a mode other than err, when DoLogWriteTank is 1, InsertLogATrn writes
 * the record again as a log row carrying the mode name. FStr and VStr are shared scratch fields
 * rebuilt on each InsertStr call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
    #region TankTable : DataRowEditor
    /// <summary>
    /// タンクテーブル
    /// </summary>
    public partial class TankTable : DataRowEditor
    {
        #region IniGenerate
        /// <summary>
        /// Each constructor binds the editor to AppStartup.TankTbl before SetDefValInTeigi runs.
        /// The overloads differ only in whether DbControl is replaced by the given SqlBuilder and
        /// whether the AutoCommit flag goes to the base constructor.
        /// </summary>
        public TankTable()
        {
            tName = AppStartup.TankTbl;
            SetDefValInTeigi();
        }

        public TankTable(SqlBuilder _DBL)
        {
            this.DbControl = _DBL;
            tName = AppStartup.TankTbl;
            SetDefValInTeigi();
        }

        public TankTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.TankTbl;
            SetDefValInTeigi();
        }

        public TankTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            this.DbControl = _DBL;
            tName = AppStartup.TankTbl;
            SetDefValInTeigi();
        }
        #endregion
        #region AddRow

        /// <summary>
        /// 行追加後即INSERTできる
        /// </summary>
        /// <param name="rc">レコードインスタンス</param>
        /// <returns></returns>
        public bool Add(TTankRc rc)
        {
            // A query that can match no row (1=2) loads the column layout without data, so Put_
            // has columns to write into when Add is the first call on a fresh instance.
            if (Table.Columns.Count == 0)
            {//初期化前呼出
                GetSQL("select * from " + AppStartup.TankTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TTankData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));

            // Passing isAdd as true makes Put_ post the row even when AutoCommit is off.
            return Put_(rc, true);
        }

        /// <summary>
        /// 既存データを参照しない借用AddRow
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool AddSumi(TTankRc rc)
        {
            // Uses the same column preload and posting path as Add, without the two messages Add
            // raises first.
            if (Table.Columns.Count == 0)
            {//初期化前呼出
                GetSQL("select * from " + AppStartup.TankTbl + " where 1=2");
            }
            return Put_(rc, true);
        }
        /// <summary>
        /// 表示後・参照後編集可能
        /// </summary>
        /// <param name="rc">レコードインスタンス</param>
        /// <returns></returns>
        public bool Put(TTankRc rc)
        {
            return Put_(rc, false);
        }

        /// <summary>
        /// INSERT文作成(TankTbl or LTnkTbl)
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="tName"></param>
        /// <returns></returns>
        public string InsertStr(TTankRc rc, string Kubu, string tName)
        {
            // FStr and VStr are instance fields, so they are cleared first. Each column is
            // appended with a leading comma, strings through QuoteValue and numbers through
            // ToString, which keeps names and values in the same order.
            FStr = "";
            VStr = "";
            FStr += ",TID";
            VStr += "," + rc.TID.ToString();
            FStr += ",CODE";
            VStr += "," + this.DbControl.QuoteValue(rc.Code);
            FStr += ",VCODE";
            VStr += "," + this.DbControl.QuoteValue(rc.VCode);
            FStr += ",VENDOR";
            VStr += "," + this.DbControl.QuoteValue(rc.Vendor);
            FStr += ",WCODE";
            VStr += "," + this.DbControl.QuoteValue(rc.WCode);
            FStr += ",MAKERNAME";
            VStr += "," + this.DbControl.QuoteValue(rc.MakerName);
            FStr += ",TDATE";
            VStr += "," + this.DbControl.QuoteValue(rc.TDate);
            FStr += ",EDATE";
            VStr += "," + this.DbControl.QuoteValue(rc.EDate);
            FStr += ",TVOL";
            VStr += "," + rc.TVol.ToString();
            FStr += ",TEMA";
            VStr += "," + rc.TEMA.ToString();
            FStr += ",SPRICE";
            VStr += "," + rc.SPrice.ToString();
            FStr += ",PRICE";
            VStr += "," + rc.Price.ToString();
            FStr += ",TAXRATE";
            VStr += "," + rc.TaxRate.ToString();
            FStr += ",TAXKUBU";
            VStr += "," + rc.TaxKubu.ToString();
            FStr += ",SOUKINGAKU";
            VStr += "," + rc.SouKingaku.ToString();
            FStr += ",SOUSUUIN";
            VStr += "," + rc.SousuuIn.ToString();
            FStr += ",APRICE";
            VStr += "," + rc.APrice.ToString();
            FStr += ",HOKAN";
            VStr += "," + this.DbControl.QuoteValue(rc.Hokan);
            FStr += ",NOTE";
            VStr += "," + this.DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + this.DbControl.QuoteValue(rc.SysNote);
            // INPUTDATE and INPUTUSER come from today's date and the logged-in user, not from rc.
            FStr += ",INPUTDATE";
            VStr += $",'{LL_DBLib.TodayInputDate(false, false)}'";
            FStr += ",INPUTUSER";
            VStr += "," + this.DbControl.QuoteValue(AppGlobals.MyUserID);

            // Drops the leading comma, so ",TID,CODE,..." becomes "TID,CODE,...". The fixed
            // columns above guarantee there is always a character to remove.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // Only log rows get MKUBU (the mode name) and ORGDATE. They are appended after the
            // trim, so their leading comma acts as a separator.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr += ",MKUBU";
                VStr += "," + this.DbControl.QuoteValue(Kubu);

                FStr += ",ORGDATE";
                VStr += $",'{LL_DBLib.TodayKousinDate()}'";
            }
            // Runs after the fixed and log columns are in place and before the statement is
            // composed, using the same log or non-log choice.
            MakeUserFldInsStr(TextExtensions.isNotNull(Kubu), rc);

            string WORIG = "";
            // When Kubu passes TextExtensions.isNotNull, the statement gets the log columns and
            // targets AppStartup.LTnkTbl. Otherwise it targets this.tName, the table this instance
            // is bound to.
            if (TextExtensions.isNotNull(Kubu))
            {
                WORIG = $"insert into {AppStartup.LTnkTbl} ({FStr})\r\n values \r\n({VStr})";
            }
            else
            {
                WORIG = $"insert into {this.tName} ({FStr})\r\n values \r\n({VStr})";
            }
            return WORIG;
        }

        /// <summary>
        /// Loads rc into a throwaway TankTable row (empty result set plus one added row) so the
        /// user-defined fields can be derived from a populated row. UserfldList is built only when
        /// it is empty, so it is filled once per instance.
        /// </summary>
        private void MakeUserFldInsStr(bool isLogTbl, TTankRc rc)
        {
            TankTable mm = new TankTable();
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
        public bool Insert(TTankRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            // Only log inserts carry a mode name. With IsLogTbl false, DModeName stays empty and
            // is passed as Kubu to InsertStr.
            string DModeName = "";
            if (IsLogTbl)
            {
                DModeName = MakeDModeStr(Kubu);
            }
            // Success means ExeSQLNoCheck reported at least one affected row.
            int ne = this.DbControl.ExeSQLNoCheck(InsertStr(rc, DModeName, this.tName));

            // The log step runs only for a mode other than err and only when the caller allows it.
            // InsertLogATrn calls back into Insert with DoWriteLog false, which stops the
            // recursion after one log row.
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
        public bool InsertLogATrn(TTankRc orgrc, TTankRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            // Returns true when logging is off or the mode is not New, Modi or Del, so those cases
            // count as success. New and Modi log the new record and Del logs the original; each
            // call passes IsLogTbl true so InsertStr receives the mode name.
            bool b = true;
            if (AppStartup.Network.DoLogWriteTank == 1)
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

        public static TTankRc GetAll(DataRowEditor ad, bool Org)
        {
            // Reads each column of the editor's current row by name, taking the pre-post value
            // when Org is true. Because it is static, any DataRowEditor positioned on a tank row
            // can be read.
            TTankRc rc = new TTankRc();

            rc.TID = ad.GetInt("TID", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.VCode = ad.GetStr("VCODE", Org);
            rc.Vendor = ad.GetStr("VENDOR", Org);
            rc.WCode = ad.GetStr("WCODE", Org);
            rc.MakerName = ad.GetStr("MAKERNAME", Org);
            rc.TDate = ad.GetStr("TDATE", Org);
            rc.EDate = ad.GetStr("EDATE", Org);
            rc.TVol = ad.GetDcm("TVOL", Org);
            rc.TEMA = ad.GetInt("TEMA", Org);
            rc.SPrice = ad.GetDcm("SPRICE", Org);
            rc.Price = ad.GetDcm("PRICE", Org);
            rc.TaxRate = ad.GetDcm("TAXRATE", Org);
            rc.TaxKubu = ad.GetInt("TAXKUBU", Org);
            rc.SouKingaku = ad.GetDcm("SOUKINGAKU", Org);
            rc.SousuuIn = ad.GetDcm("SOUSUUIN", Org);
            rc.APrice = ad.GetDcm("APRICE", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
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
        private bool Put_(TTankRc rc, bool isAdd)
        {
            // AddMode is true only while the fields are assigned and the optional post runs, then
            // it is reset. Some fields go into differently named properties: TID into TradeId,
            // TVol into TradeVolume and TaxKubu into TaxClass.
            AddMode = isAdd;

            TradeId = rc.TID;
            Code = rc.Code;
            VCode = rc.VCode;
            Vendor = rc.Vendor;
            WCode = rc.WCode;
            MakerName = rc.MakerName;
            TDate = rc.TDate;
            EDate = rc.EDate;
            TradeVolume = rc.TVol;
            TEMA = rc.TEMA;
            SPrice = rc.SPrice;
            Price = rc.Price;
            TaxRate = rc.TaxRate;
            TaxClass = rc.TaxKubu;
            SouKingaku = rc.SouKingaku;
            SousuuIn = rc.SousuuIn;
            APrice = rc.APrice;
            Hokan = rc.Hokan;
            Note = rc.Note;
            SysNote = rc.SysNote;
            // InputDate and InputUser are stamped with today and the current user, overriding
            // whatever rc holds.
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
        public TTankRc All
        {
            // Setting All writes the record through Put_ and then always posts, whatever
            // AutoCommit is.
            get { return GetAll(this, false); }
            set
            {
                Put_(value, false);
                Post(true);
            }
        }

        /// <summary>
        /// 表示レコードのPOST前の状態での取得
        /// </summary>
        public TTankRc AllOrg
        {
            get { return GetAll(this, true); }
        }

        /// <summary>
        /// 表示レコードの強制デフォルト化
        /// </summary>
        public TTankRc AllDef
        {
            // Adds a blank row, reads its default values, then deletes it, so the table does not
            // keep the extra row. The read must happen before Delete.
            get { AddRow(); TTankRc rc = GetAll(this, false); Delete(); return rc; }
        }
        #endregion
        #endregion


    }

    #endregion //TankTable : DataRowEditor

}
