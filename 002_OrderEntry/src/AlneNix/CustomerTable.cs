/*
 * Moves customer records between TCustRc values and the current row of a DataRowEditor, and writes
 * them to the database through generated INSERT statements. Put copies a record into the row,
 * stamps today's input date and the current user, and posts the row when AutoCommit or add mode is
 * set. GetAll reads the row back, and All and AllOrg choose current or original values. Insert
 * runs the SQL from InsertStr, which targets the log table when a mode string is given. When
 * customer logging is on, InsertLogATrn then calls Insert again in log mode. AllMemory, AllMemory2
 * and the two SelectStr strings cover the same reduced column set.
 */
namespace AlneNix
{
    using System.Collections.Generic;

    /// <summary>
    /// テーブル「得意先情報」タスク。各タスクのルートティン レコード
    /// </summary>
    public class CustomerTable : DataRowEditor
    {
        /// <summary>
        /// Bindingをしないプロパティアクセス専用
        /// List系処理でメモリ管理は行わない
        /// </summary>
        /// <returns></returns>
        public TCustRc AllMemory()
        {
            // Copies only the 17 columns listed in SelectStr into a new record, and every other
            // field keeps the value new TCustRc() gives it. TaxH is read from TaxHeader, and
            // HasuuGaku and HasuuTax from FractionAmount and FractionTax.
            TCustRc rc = new TCustRc();
            rc.Cust = Cust;
            rc.CName = CName;
            rc.TaxH = TaxHeader;
            rc.DesName = DesName;
            rc.DesNameSkyu = DesNameSkyu;

            rc.CaleN = CaleN;
            rc.YLead = YLead;
            rc.DelNaijiKikan = DelNaijiKikan;
            rc.OverTake = OverTake;
            rc.HasuuGaku = FractionAmount;
            rc.HasuuTax = FractionTax;
            rc.BunrC = BunrC;
            rc.Sime = Sime;
            rc.SkyTermsM = SkyTermsM;
            rc.SkyTermsD = SkyTermsD;
            rc.Curre = Curre;
            rc.InputDate = InputDate;
            return rc;
        }

        /// <summary>
        /// Bindingをしないプロパティアクセス専用
        /// List系処理でメモリ管理は行わない
        /// </summary>
        /// <returns></returns>
        public TCustRc AllMemory2()
        {
            // Extends the AllMemory record with the four columns of SelectStr2, so the result
            // lines up with SelectStr followed by SelectStr2.
            TCustRc rc = AllMemory();
            rc.Busho = Busho;
            rc.Hito = Hito;
            rc.Tel = Phone;
            rc.Mail = Mail;
            return rc;
        }

        /// <summary>
        /// Every constructor points tName at the customer table and then calls SetDefValInTeigi, so
        /// both are ready before any Put or InsertStr.
        /// </summary>
        public CustomerTable() : base()
        {
            tName = AppStartup.CustTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// DbControl is assigned before anything else, because InsertStr quotes values through it
        /// and Insert runs its SQL through it.
        /// </summary>
        public CustomerTable(SqlBuilder _DBL) : base()
        {
            DbControl = _DBL;
            tName = AppStartup.CustTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// The flag goes to the base class as AutoCommit, and with it set every Put posts the row
        /// at once instead of only in add mode.
        /// </summary>
        public CustomerTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.CustTbl;
            SetDefValInTeigi();
        }
        public CustomerTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.CustTbl;
            SetDefValInTeigi();
        }
        public bool Add(TCustRc rc)
        {
            // The where 1=2 query returns no rows but fills Table with the customer columns, so
            // Put has columns to write into when nothing has been loaded yet.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.CustTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TCustData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return Put(rc, true);
        }
        /// <summary>
        /// 転送データ取込みにのみ使用
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool AddSumi(TCustRc rc)
        {
            // Loads the schema the same way as Add, then puts the record in add mode so it is
            // posted straight away, without the message calls.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.CustTbl + " where 1=2");
            return Put(rc, true);
        }
        /// <summary>
        /// １行データを更新済にセット。DB更新はしていない
        /// </summary>
        /// <param name="rc"></param>
        /// <returns>常にtrue</returns>
        public bool Put(TCustRc rc)
        {
            // This is an edit without add mode, so the row is posted only when AutoCommit is on
            // and otherwise stays pending until Post is called.
            return Put(rc, false);
        }

        /// <summary>
        /// INSERT文を生成します
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="tName"></param>
        /// <returns></returns>
        public string InsertStr(TCustRc rc, string Kubu, string tName)
        {
            // FStr and VStr are shared fields and are reset here. Each step appends a column name
            // and its value, both with a leading comma, so the two lists stay in the same order.
            // Text columns pass through QuoteValue, and numeric columns are written with ToString.
            FStr = "";
            VStr = "";
            FStr += ",CUST"; VStr += "," + DbControl.QuoteValue(rc.Cust);
            FStr += ",CNAME"; VStr += "," + DbControl.QuoteValue(rc.CName);
            FStr += ",SKYTERMSM"; VStr += "," + rc.SkyTermsM.ToString();
            FStr += ",SKYTERMSD"; VStr += "," + rc.SkyTermsD.ToString();
            FStr += ",LASTSIMEDATE"; VStr += "," + DbControl.QuoteValue(rc.LastSimeDate);
            FStr += ",TAXH"; VStr += "," + rc.TaxH.ToString();
            FStr += ",DESNAME"; VStr += "," + DbControl.QuoteValue(rc.DesName);
            FStr += ",DESNAMEGENP"; VStr += "," + DbControl.QuoteValue(rc.DesNameGenp);
            FStr += ",DESNAMESKYU"; VStr += "," + DbControl.QuoteValue(rc.DesNameSkyu);
            FStr += ",CALEN"; VStr += "," + rc.CaleN.ToString();
            FStr += ",YLEAD"; VStr += "," + rc.YLead.ToString();
            FStr += ",DELNAIJIKIKAN"; VStr += "," + rc.DelNaijiKikan.ToString();
            FStr += ",OVERTAKE"; VStr += "," + rc.OverTake.ToString();
            FStr += ",HASUUGAKU"; VStr += "," + rc.HasuuGaku.ToString();
            FStr += ",HASUUTAX"; VStr += "," + rc.HasuuTax.ToString();
            FStr += ",BUNRC"; VStr += "," + DbControl.QuoteValue(rc.BunrC);
            FStr += ",BUSHO"; VStr += "," + DbControl.QuoteValue(rc.Busho);
            FStr += ",HITO"; VStr += "," + DbControl.QuoteValue(rc.Hito);
            FStr += ",TEL"; VStr += "," + DbControl.QuoteValue(rc.Tel);
            FStr += ",FAX"; VStr += "," + DbControl.QuoteValue(rc.Fax);
            FStr += ",SIME"; VStr += "," + rc.Sime.ToString();
            FStr += ",KAMOKU"; VStr += "," + DbControl.QuoteValue(rc.Kamoku);
            FStr += ",CURRE"; VStr += "," + DbControl.QuoteValue(rc.Curre);
            FStr += ",ZIP"; VStr += "," + DbControl.QuoteValue(rc.Zip);
            FStr += ",ADR1"; VStr += "," + DbControl.QuoteValue(rc.Adr1);
            FStr += ",ADR2"; VStr += "," + DbControl.QuoteValue(rc.Adr2);
            FStr += ",MAIL"; VStr += "," + DbControl.QuoteValue(rc.Mail);
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",CUSTKU"; VStr += "," + rc.CustKu.ToString();
            FStr += ",LINKCUST"; VStr += "," + DbControl.QuoteValue(rc.LinkCust);
            // INPUTDATE and INPUTUSER ignore rc and take today's input date and the current user
            // ID, which are the same values Put stamps on the row.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // A non-empty Kubu marks a log row. It adds MKUBU carrying the mode string and ORGDATE
            // carrying today's update date, and the statement then goes to the log table.
            if (TextExtensions.isNotNull(Kubu))
            {    //ログやMキャンセルのとき
                FStr += ",MKUBU"; VStr += ",'" + Kubu + "'";
                FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }


            //ユーザーフィールド
            addUserFldItems2Insert(TextExtensions.isNotNull(Kubu), rc);


            // Drops the first comma of each list, so ",CUST,CNAME" becomes "CUST,CNAME". It runs
            // once, after all the appends in this method.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // The target is chosen from Kubu, not from the tName argument. Log rows go to LCstTbl,
            // and all others go to this instance's tName field.
            if (TextExtensions.isNotNull(Kubu))
                return "insert into " + AppStartup.LCstTbl
                    + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            else
                return "insert into " + this.tName
                    + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
        }

        /// <summary>
        /// テーブルのユーザーフィールド型設定をするリストを生成。
        /// さらにINERT文の構文の一部を生成する
        /// </summary>
        /// <param name="isLogTbl"></param>
        /// <param name="rc"></param>
        private void addUserFldItems2Insert(bool isLogTbl, TCustRc rc)
        {
            // ---- ↓ユーザーフィールド ----
            CustomerTable bdu = new CustomerTable();
            // Builds a throwaway CustomerTable whose empty new row holds rc's values, so the
            // user-field helpers read them in the table's own column layout.
            bdu.GetNoData();
            bdu.AddRow();
            bdu.Put(rc);
            // The user-field list is built only while it is empty, so later inserts through this
            // instance reuse the list built the first time.
            if (UserfldList.Count == 0)
            {
                MakeUserFldList(bdu);
            }
            UserFldInsertStr(isLogTbl, bdu);
            // ---- ↑ユーザーフィールド ----
        }

        /// <summary>
        /// DBにデータを挿入します
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="IsLogTbl"></param>
        /// <returns></returns>
        public bool Insert(TCustRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            // dModeStr stays empty unless IsLogTbl is set, and an empty string makes InsertStr
            // write to the main customer table.
            string dModeStr = "";
            if (IsLogTbl)
            {
                dModeStr = MakeDModeStr(Kubu);
            }
            // ExeSQLNoCheck returns the number of affected rows, and the result is true when that
            // count is at least 1.
            int cnt = DbControl.ExeSQLNoCheck(InsertStr(rc, dModeStr, tName));
            //ログテーブル書込み
            if (Kubu != TDMode.err && DoWriteLog)
            {
                // Writes a log row only for a real mode with DoWriteLog set. InsertLogATrn calls
                // Insert back with DoWriteLog false and IsLogTbl true, which stops after one log
                // insert. The same rc is passed as both the original and the new record.
                InsertLogATrn(rc, rc, Kubu, false);
            }
            return 1 <= cnt;
        }

        /// <summary>
        /// ログテーブルを書込み
        /// </summary>
        /// <param name="orgrc"></param>
        /// <param name="newrc"></param>
        /// <param name="mode"></param>
        /// <param name="InDelAct"></param>
        /// <returns></returns>
        public bool InsertLogATrn(TCustRc orgrc, TCustRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool StR = true;

            // If customer logging is off, or the mode is not Modi, New or Del, nothing is written
            // and the result stays true.
            if (AppStartup.Network.DoLogWriteCust == 1)
            {
                // New and modified records log the new values, while deletes log orgrc, so the log
                // keeps the data that was removed.
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New }))
                { StR = Insert(newrc, mode, false, true); }
                else if (TextExtensions.In(mode, new object[] { TDMode.Del }))
                { StR = Insert(orgrc, mode, false, true); }
            }

            return StR;
        }

        /// <summary>
        /// 全レコード値を戻り値に返す
        /// </summary>
        /// <param name="ad"></param>
        /// <param name="Org"></param>
        /// <returns></returns>
        public static TCustRc GetAll(DataRowEditor ad, bool Org)
        {
            // Reads every column of the given editor's current row by name. Org is passed to each
            // getter unchanged: All passes false and AllOrg passes true. YLEAD, OVERTAKE and
            // INPUTDATE are read as decimals.
            TCustRc rc = new TCustRc();

            rc.Cust = ad.GetStr("CUST", Org);
            rc.CName = ad.GetStr("CNAME", Org);
            rc.SkyTermsM = ad.GetInt("SKYTERMSM", Org);
            rc.SkyTermsD = ad.GetInt("SKYTERMSD", Org);
            rc.LastSimeDate = ad.GetStr("LASTSIMEDATE", Org);
            rc.TaxH = ad.GetInt("TAXH", Org);
            rc.DesName = ad.GetStr("DESNAME", Org);
            rc.DesNameGenp = ad.GetStr("DESNAMEGENP", Org);
            rc.DesNameSkyu = ad.GetStr("DESNAMESKYU", Org);
            rc.CaleN = ad.GetInt("CALEN", Org);
            rc.YLead = ad.GetDcm("YLEAD", Org);
            rc.DelNaijiKikan = ad.GetInt("DELNAIJIKIKAN", Org);
            rc.OverTake = ad.GetDcm("OVERTAKE", Org);
            rc.HasuuGaku = ad.GetInt("HASUUGAKU", Org);
            rc.HasuuTax = ad.GetInt("HASUUTAX", Org);
            rc.BunrC = ad.GetStr("BUNRC", Org);
            rc.Busho = ad.GetStr("BUSHO", Org);
            rc.Hito = ad.GetStr("HITO", Org);
            rc.Tel = ad.GetStr("TEL", Org);
            rc.Fax = ad.GetStr("FAX", Org);
            rc.Sime = ad.GetInt("SIME", Org);
            rc.Kamoku = ad.GetStr("KAMOKU", Org);
            rc.Curre = ad.GetStr("CURRE", Org);
            rc.Zip = ad.GetStr("ZIP", Org);
            rc.Adr1 = ad.GetStr("ADR1", Org);
            rc.Adr2 = ad.GetStr("ADR2", Org);
            rc.Mail = ad.GetStr("MAIL", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.CustKu = ad.GetInt("CUSTKU", Org);
            rc.LinkCust = ad.GetStr("LINKCUST", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);

            return rc;
        }
        /// <summary>
        /// １行データを更新済にセット。DB更新はしていない
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="addMode"></param>
        /// <returns>常にtrue</returns>
        private bool Put(TCustRc rc, bool addMode)
        {
            // AddMode is set only for this call and cleared before returning, so later edits are
            // not treated as adds.
            AddMode = addMode;
            Cust = rc.Cust;
            CName = rc.CName;
            SkyTermsM = rc.SkyTermsM;
            SkyTermsD = rc.SkyTermsD;
            TaxHeader = rc.TaxH;
            DesName = rc.DesName;
            DesNameGenp = rc.DesNameGenp;
            DesNameSkyu = rc.DesNameSkyu;
            CaleN = rc.CaleN;
            YLead = rc.YLead;
            DelNaijiKikan = rc.DelNaijiKikan;
            OverTake = rc.OverTake;
            FractionAmount = rc.HasuuGaku;
            FractionTax = rc.HasuuTax;
            BunrC = rc.BunrC;
            Busho = rc.Busho;
            Hito = rc.Hito;
            Phone = rc.Tel;
            FaxNumber = rc.Fax;
            Sime = rc.Sime;
            Kamoku = rc.Kamoku;
            Curre = rc.Curre;
            Zip = rc.Zip;
            AddressLine1 = rc.Adr1;
            AddressLine2 = rc.Adr2;
            Mail = rc.Mail;
            Note = rc.Note;
            SysNote = rc.SysNote;
            CustKu = rc.CustKu;
            LinkCust = rc.LinkCust;
            // InputDate and InputUser are always replaced with today's input date and the current
            // user, whatever rc holds.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;

            // Posts when AutoCommit is on or the call comes from Add or AddSumi. A plain Put with
            // AutoCommit off leaves the edit unposted.
            if (AutoCommit || addMode)
            {
                Post();
            }
            AddMode = false;

            return true;
        }

        /// <summary>
        /// 全項目値の取出しと設定
        /// </summary>
        public TCustRc All
        {
            get
            {
                // Returns a new record built from the current values, and editing that record does
                // not change the row until it is assigned back.
                return GetAll(this, false);
            }
            set
            {
                // The setter then calls Post itself, so an assignment is posted even when
                // AutoCommit is off.
                Put(value, false);
                Post();
            }
        }

        /// <summary>
        /// 値の取出しのみ
        /// </summary>
        public TCustRc AllOrg
        {
            get
            {
                // Reads the same columns as All but asks each getter for its original value.
                return GetAll(this, true);
            }
        }
        /// <summary>
        /// 従来の帳票印刷と共通化するのに作ったクラス
        /// List系の印刷に対応できるようにならないと廃止される経過のクラス
        /// </summary>
        public static string SelectStr =
              "CUST,CNAME,TAXH,CALEN,DESNAME,DESNAMESKYU,YLEAD,DELNAIJIKIKAN,OVERTAKE," +
              "HASUUGAKU,HASUUTAX,BUNRC,SIME,SKYTERMSM,SKYTERMSD,CURRE,INPUTDATE ";
        /// <summary>
        /// 従来の帳票印刷と共通化するのに作ったクラス
        /// List系の印刷に対応できるようにならないと廃止される経過のクラス
        /// </summary>
        public static string SelectStr2 = ",BUSHO,HITO,TEL,MAIL";
    }
}
