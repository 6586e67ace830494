/*
 * Moves department records between TSectRc values and the current row of a DataRowEditor, and
 * turns them into INSERT statements for the department table or its log table. Put copies a record
 * into the row, stamps today's input date and the current user, and posts the row in add mode or
 * under AutoCommit. The static GetAll reads a row back for All and AllOrg. Insert builds the SQL
 * with InsertStr and runs it, and for a real mode InsertLogATrn then re-enters Insert in log mode
 * when department logging is on. AllMemory returns the same 18 columns that SelectStr lists, for
 * code that reads properties without binding.
 */
namespace AlneNix
{
    using System.Collections.Generic;

    /// <summary>
    /// テーブル「部署情報」タスク。各タスクのルートティン レコード
    /// </summary>
    public class SectionTable : DataRowEditor
    {
        /// <summary>
        /// Bindingをしないプロパティアクセス専用
        /// List系処理でメモリ管理は行わない
        /// </summary>
        /// <returns></returns>
        public TSectRc AllMemory()
        {
            // Fills a new record with only the columns listed in SelectStr, and every other
            // TSectRc field keeps its initial value. Gku is taken from GakuCode, and HasuuGaku and
            // HasuuTax from FractionAmount and FractionTax.
            TSectRc rc = new TSectRc();
            rc.Bumo = Bumo;
            rc.CaleN = CaleN;
            rc.CalePowerN = CalePowerN;
            rc.DesName = DesName;
            rc.Power = Power;
            rc.DoFlat = DoFlat;
            rc.HasuuGaku = FractionAmount;
            rc.HasuuTax = FractionTax;
            rc.DenpPattern = DenpPattern;
            rc.Gku = GakuCode;
            rc.BName = BName;
            rc.Mail = Mail;
            rc.MailTerm = MailTerm;
            rc.Rate = Rate;
            rc.Curre = Curre;
            rc.Web = Web;
            rc.NoAnsTerm = NoAnsTerm;
            rc.InputDate = InputDate;
            return rc;
        }
        /// <summary>
        /// Each constructor sets tName to the department table and calls SetDefValInTeigi before
        /// the object is used.
        /// </summary>
        public SectionTable() : base()
        {
            tName = AppStartup.SectTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// Overloads with a SqlBuilder store it in DbControl first, because InsertStr quotes values
        /// through it and Insert executes through it.
        /// </summary>
        public SectionTable(SqlBuilder _DBL) : base()
        {
            DbControl = _DBL;
            tName = AppStartup.SectTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// The AutoCommit flag passed to the base class decides whether a plain Put posts right
        /// away.
        /// </summary>
        public SectionTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.SectTbl;
            SetDefValInTeigi();
        }
        public SectionTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.SectTbl;
            SetDefValInTeigi();
        }
        public bool Add(TSectRc rc)
        {
            // Running where 1=2 returns zero rows but gives Table the department columns, so Put
            // can write a row even when nothing has been loaded.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.SectTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSectData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // Add mode makes Put post immediately, regardless of AutoCommit.
            return Put(rc, true);
        }
        /// <summary>
        /// 転送データ取込みにのみ使用
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool AddSumi(TSectRc rc)
        {
            // Loads the schema the same way as Add and posts in add mode, but skips the message
            // calls.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + AppStartup.SectTbl + " where 1=2");
            return Put(rc, true);
        }
        /// <summary>
        /// １行データを更新済にセット。DB更新はしていない
        /// </summary>
        /// <param name="rc"></param>
        /// <returns>常にtrue</returns>
        public bool Put(TSectRc rc)
        {
            // Without add mode the edit is posted only when AutoCommit is on, and otherwise it
            // waits for an explicit Post.
            return Put(rc, false);
        }
        /// <summary>
        /// INSERT文を生成します
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="Kubu"></param>
        /// <param name="tName"></param>
        /// <returns></returns>
        public string InsertStr(TSectRc rc, string Kubu, string tName)
        {
            // FStr and VStr are shared fields and are reset here. Every step appends a comma, a
            // column name, and the matching value in the same position. String columns pass
            // through QuoteValue, and numeric and decimal columns go in with ToString.
            FStr = "";
            VStr = "";
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",CALEN"; VStr += "," + rc.CaleN.ToString();
            FStr += ",CALEPOWERN"; VStr += "," + rc.CalePowerN.ToString();
            // SORTORDER is written here and read by GetAll, but it is not among the AllMemory or
            // SelectStr columns.
            FStr += ",SORTORDER"; VStr += "," + rc.SortOrder.ToString();
            FStr += ",DOFLAT"; VStr += "," + rc.DoFlat.ToString();
            FStr += ",POWER"; VStr += "," + rc.Power.ToString();
            FStr += ",DESNAME"; VStr += "," + DbControl.QuoteValue(rc.DesName);
            FStr += ",DESNAMEGENP"; VStr += "," + DbControl.QuoteValue(rc.DesNameGenp);
            FStr += ",BNAME"; VStr += "," + DbControl.QuoteValue(rc.BName);
            FStr += ",GKU"; VStr += "," + rc.Gku.ToString();
            FStr += ",BUNRS"; VStr += "," + DbControl.QuoteValue(rc.BunrS);
            FStr += ",BUSHO"; VStr += "," + DbControl.QuoteValue(rc.Busho);
            FStr += ",RATE"; VStr += "," + rc.Rate.ToString();
            FStr += ",ARATE"; VStr += "," + rc.ARate.ToString();
            FStr += ",YRATE"; VStr += "," + rc.YRate.ToString();
            FStr += ",BFNORMA"; VStr += "," + rc.BfNorma.ToString();
            FStr += ",TOUJITU"; VStr += "," + rc.Toujitu.ToString();
            FStr += ",NORMA"; VStr += "," + rc.Norma.ToString();
            FStr += ",COUNTORDER"; VStr += "," + rc.CountOrder.ToString();
            FStr += ",COUNTOKURE"; VStr += "," + rc.CountOkure.ToString();
            FStr += ",COUNTSUSUMI"; VStr += "," + rc.CountSusumi.ToString();
            FStr += ",WEB"; VStr += "," + rc.Web.ToString();
            FStr += ",NOANSTERM"; VStr += "," + rc.NoAnsTerm.ToString();
            FStr += ",MAILTERM"; VStr += "," + rc.MailTerm.ToString();
            FStr += ",DENPPATTERN"; VStr += "," + DbControl.QuoteValue(rc.DenpPattern);
            FStr += ",TANKSEARCHKU"; VStr += "," + rc.TankSearchKu.ToString();
            FStr += ",HASUUGAKU"; VStr += "," + rc.HasuuGaku.ToString();
            FStr += ",HASUUTAX"; VStr += "," + rc.HasuuTax.ToString();
            FStr += ",PAYEECODE"; VStr += "," + DbControl.QuoteValue(rc.PayeeCode);
            FStr += ",LASTSIMEDATE"; VStr += "," + DbControl.QuoteValue(rc.LastSimeDate);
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
            FStr += ",SECTKU"; VStr += "," + rc.SectKu.ToString();
            // INPUTDATE and INPUTUSER come from today's input date and the current user, not from
            // rc, which matches what Put stamps.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Strips the first comma of each list before the mode columns are added, so
            // ",BUMO,CALEN" becomes "BUMO,CALEN". The appends that follow bring their own leading
            // comma.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // A non-empty Kubu marks a log row and adds MKUBU with the mode string and ORGDATE
            // with today's update date.
            if (TextExtensions.isNotNull(Kubu))
            {    //ログやMキャンセルのとき
                FStr += ",MKUBU"; VStr += ",'" + Kubu + "'";
                FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }

            //ユーザーフィールド
            addUserFldItems2Insert(TextExtensions.isNotNull(Kubu), rc);

            // The target is chosen from Kubu rather than the tName argument. Log rows go to
            // LSctTbl, and all others go to the instance's tName field.
            if (TextExtensions.isNotNull(Kubu))
                return "insert into " + AppStartup.LSctTbl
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
        private void addUserFldItems2Insert(bool isLogTbl, TSectRc rc)
        {
            // ---- ↓ユーザーフィールド ----
            SectionTable bdu = new SectionTable();
            // A separate SectionTable gets an empty new row holding rc's values, so the user-field
            // step can read them in the table's own columns.
            bdu.GetNoData();
            bdu.AddRow();
            bdu.Put(rc);
            // The user-field list is built only once per instance, while it is still empty, and
            // reused for later inserts.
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
        public bool Insert(TSectRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            // Without IsLogTbl the mode string stays empty, and InsertStr then writes to the main
            // department table.
            string dModeStr = "";
            if (IsLogTbl)
            {
                dModeStr = MakeDModeStr(Kubu);
            }

            // ExeSQLNoCheck returns the affected row count, and any count of at least 1 counts as
            // success.
            int cnt = DbControl.ExeSQLNoCheck(InsertStr(rc, dModeStr, tName));
            //ログテーブル書込み
            if (Kubu != TDMode.err && DoWriteLog)
            {
                // A real mode with DoWriteLog set also writes a log row. InsertLogATrn calls
                // Insert with DoWriteLog false and IsLogTbl true, so this branch does not run
                // again. rc is passed as both the original and the new record.
                InsertLogATrn(rc, rc, Kubu, false);
            }
            return 1 <= cnt;
        }
        /// <summary>
        /// ログテーブルを書込み 部署情報
        /// </summary>
        /// <param name="orgrc">データ変更時はORG データ</param>
        /// <param name="newrc">データ変更時はNew データ</param>
        /// <param name="mode"></param>
        /// <param name="InDelAct">削除処理の中での呼び出しあるいはそれ以外</param>
        /// <returns></returns>
        public bool InsertLogATrn(TSectRc orgrc, TSectRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool StR = true;

            // With department logging off, or a mode other than Modi, New or Del, nothing is
            // inserted and true is returned.
            if (AppStartup.Network.DoLogWriteSect == 1)
            {
                // New and modified records log newrc, while deletes log orgrc, which keeps the
                // removed values in the log.
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New }))
                { StR = Insert(newrc, mode, false, true); }
                else if (TextExtensions.In(mode, new object[] { TDMode.Del }))
                { StR = Insert(orgrc, mode, false, true); }
            }

            return StR;
        }

        /// <summary>
        /// Reads every department column from any DataRowEditor's current row by name. Org is
        /// passed to each getter unchanged: All passes false and AllOrg passes true.
        /// </summary>
        public static TSectRc GetAll(DataRowEditor ad, bool Org)
        {
            TSectRc rc = new TSectRc();

            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.CaleN = ad.GetInt("CALEN", Org);
            rc.CalePowerN = ad.GetInt("CALEPOWERN", Org);
            rc.SortOrder = ad.GetInt("SORTORDER", Org);
            rc.DoFlat = ad.GetInt("DOFLAT", Org);
            // POWER, the rate columns, the NORMA columns, TOUJITU and INPUTDATE are read as
            // decimals, and the other numeric columns as ints.
            rc.Power = ad.GetDcm("POWER", Org);
            rc.DesName = ad.GetStr("DESNAME", Org);
            rc.DesNameGenp = ad.GetStr("DESNAMEGENP", Org);
            rc.BName = ad.GetStr("BNAME", Org);
            rc.Gku = ad.GetInt("GKU", Org);
            rc.BunrS = ad.GetStr("BUNRS", Org);
            rc.Busho = ad.GetStr("BUSHO", Org);
            rc.Rate = ad.GetDcm("RATE", Org);
            rc.ARate = ad.GetDcm("ARATE", Org);
            rc.YRate = ad.GetDcm("YRATE", Org);
            rc.BfNorma = ad.GetDcm("BFNORMA", Org);
            rc.Toujitu = ad.GetDcm("TOUJITU", Org);
            rc.Norma = ad.GetDcm("NORMA", Org);
            rc.CountOrder = ad.GetInt("COUNTORDER", Org);
            rc.CountOkure = ad.GetInt("COUNTOKURE", Org);
            rc.CountSusumi = ad.GetInt("COUNTSUSUMI", Org);
            rc.Web = ad.GetInt("WEB", Org);
            rc.NoAnsTerm = ad.GetInt("NOANSTERM", Org);
            rc.MailTerm = ad.GetInt("MAILTERM", Org);
            rc.DenpPattern = ad.GetStr("DENPPATTERN", Org);
            rc.TankSearchKu = ad.GetInt("TANKSEARCHKU", Org);
            rc.HasuuGaku = ad.GetInt("HASUUGAKU", Org);
            rc.HasuuTax = ad.GetInt("HASUUTAX", Org);
            rc.PayeeCode = ad.GetStr("PAYEECODE", Org);
            rc.LastSimeDate = ad.GetStr("LASTSIMEDATE", Org);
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
            rc.SectKu = ad.GetInt("SECTKU", Org);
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
        private bool Put(TSectRc rc, bool addMode)
        {
            // AddMode stays set only while this call runs and is reset before returning, so later
            // edits are not treated as adds.
            AddMode = addMode;
            Bumo = rc.Bumo;
            CaleN = rc.CaleN;
            CalePowerN = rc.CalePowerN;
            SortOrder = rc.SortOrder;
            DoFlat = rc.DoFlat;
            Power = rc.Power;
            DesName = rc.DesName;
            DesNameGenp = rc.DesNameGenp;
            BName = rc.BName;
            GakuCode = rc.Gku;
            BunrS = rc.BunrS;
            Busho = rc.Busho;
            Rate = rc.Rate;
            ARate = rc.ARate;
            YRate = rc.YRate;
            BfNorma = rc.BfNorma;
            Toujitu = rc.Toujitu;
            Norma = rc.Norma;
            CountOrder = rc.CountOrder;
            CountOkure = rc.CountOkure;
            CountSusumi = rc.CountSusumi;
            Web = rc.Web;
            NoAnsTerm = rc.NoAnsTerm;
            MailTerm = rc.MailTerm;
            DenpPattern = rc.DenpPattern;
            TankSearchKu = rc.TankSearchKu;
            FractionAmount = rc.HasuuGaku;
            FractionTax = rc.HasuuTax;
            PayeeCode = rc.PayeeCode;
            LastSimeDate = rc.LastSimeDate;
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
            SectKu = rc.SectKu;
            // InputDate and InputUser are always overwritten with today's input date and the
            // current user ID, whatever rc carries.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;

            // Posts under AutoCommit or in add mode from Add or AddSumi. Otherwise the edited row
            // is left for the caller to post.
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
        public TSectRc All
        {
            get
            {
                // Builds a new record from the current values, and changes to it reach the row
                // only when it is assigned back through the setter.
                return GetAll(this, false);
            }
            set
            {
                // Put leaves posting to AutoCommit, so the setter calls Post itself to make every
                // assignment take effect.
                Put(value, false);

                Post();
            }
        }
        /// <summary>
        /// 値の取出しのみ
        /// </summary>
        public TSectRc AllOrg
        {
            get
            {
                // Reads the same columns as All but asks each getter for the original value.
                return GetAll(this, true);
            }
        }
        /// <summary>
        /// 従来の帳票印刷と共通化するのに作ったクラス
        /// List系の印刷に対応できるようにならないと廃止される経過のクラス
        /// </summary>
        public static string SelectStr =
             "BUMO,BNAME,CALEN,CALEPOWERN,GKU,DOFLAT,POWER,DESNAME," +
             "HASUUTAX,HASUUGAKU,DENPPATTERN,MAIL,MAILTERM,RATE,CURRE,WEB,NOANSTERM,INPUTDATE ";
    }

}
