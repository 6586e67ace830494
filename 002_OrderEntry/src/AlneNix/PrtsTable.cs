/*
 * Maps rows of the parts table (AppStartup.PrtsTbl) to and from PartsRecord values and builds its
 * read and insert SQL. FromWhereSQL, used after the static SelectStr column list, can join the
 * head table to filter by plant. GetAll and All/AllOrg read the current row, and SetAll writes a
 * record into it, posting in add mode or under AutoCommit. Insert executes the SQL from InsertStr
 * and, for a mode other than err, goes through InsertLogATrn, which calls Insert once more with
 * the log flag so the row is copied to AppStartup.LPrtTbl when DoLogWritePrts is 1.
 */
using System.Windows.Forms;

namespace AlneNix
{
    public class PrtsTable : DataRowEditor
    {
        public string FromWhereSQL(string _InpStr = "", bool FromFmrp = false)
        {
            string plantCondition, SkTblString;
            // The plant filter applies only when FromFmrp is true and a plant ID is set; it joins
            // the head table as h on CODE and accepts that plant or the shared 'ALL' plant.
            if (FromFmrp && TextExtensions.isNotNull(AppStartup.Network.PlantID))
            {
                SkTblString = "," + AppStartup.HeadTbl + " h";
                plantCondition = " p.CODE=h.CODE and (PLANTID=" + AppStartup.LedgerDb.QuoteValue(AppStartup.Network.PlantID) + " or PLANTID=" + AppStartup.LedgerDb.QuoteValue("ALL") + ")";
            }
            else
            {
                SkTblString = "";
                plantCondition = "";
            }
            string whereString;
            // The where keyword is added only when some condition follows, so with FromFmrp false
            // and an empty _InpStr the result is 'From <PrtsTbl> p' plus whatever BetweenAnd
            // returns for two empty strings.
            if (TextExtensions.isNotNull(_InpStr) || TextExtensions.isNotNull(plantCondition))
            {
                whereString = " where ";
            }
            else
            {
                whereString = "";
            }

            // Both conditions go to LedgerDb.BetweenAnd to be combined. The result starts with
            // 'From' and no leading space, which the trailing space of SelectStr covers.
            return "From " + AppStartup.PrtsTbl + " p" + SkTblString + whereString + AppStartup.LedgerDb.BetweenAnd(_InpStr, plantCondition);
        }

        /// <summary>
        /// Copies the current row into a TPrtsMemoryRc under other names, e.g. KBranchNumber into
        /// KeySubNumber and UsageAmount, UsageAmountW, UsageAmountF into Usage, UsageWeight,
        /// UsageFixed; ChangeGroup, the notes and the input stamps are not copied.
        /// </summary>
        public TPrtsMemoryRc AllMemory()
        {
            return new TPrtsMemoryRc
            {
                Code = Code,
                Revision = Revision,//ﾘﾋﾞｼﾞｮﾝ追加
                Bumo = Bumo,
                Opt = Opt,
                KCode = KCode,
                KeySubNumber = KBranchNumber,
                Usage = UsageAmount,
                UsageWeight = UsageAmountW,
                UsageFixed = UsageAmountF,
                Furyou = Furyou,
                SDate = SDate,
                EDate = EDate,
                NoKanri = NoKanri
            };
        }


        /// <summary>
        /// Each constructor sets tName to the parts table and then calls SetDefValInTeigi; the
        /// SqlBuilder variants set DbControl first.
        /// </summary>
        public PrtsTable() { tName = AppStartup.PrtsTbl; SetDefValInTeigi(); }
        public PrtsTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.PrtsTbl; SetDefValInTeigi(); }
        public PrtsTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.PrtsTbl; SetDefValInTeigi(); }
        public PrtsTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.PrtsTbl; SetDefValInTeigi(); }

        public bool Add(PartsRecord rc)
        {
            // where 1=2 loads only the column layout, giving an instance that has read nothing a
            // schema for the new row.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.PrtsTbl + " where 1=2"); }

            // Passes a translated message tagged TPrtsData to Err.ExitEmg and shows another before
            // the same write AddSumi performs.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TPrtsData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }

        public bool AddSumi(PartsRecord rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.PrtsTbl + " where 1=2"); }

            return SetAll(rc, true);
        }

        public bool Put(PartsRecord rc)
        {
            // Without add mode the row is posted only when AutoCommit is on.
            return SetAll(rc);
        }

        public string InsertStr(PartsRecord rc, string Kubu, string tName)
        {
            // FStr and VStr are instance fields rebuilt on each call; every pair is appended with
            // a leading comma and the first comma is stripped below.
            FStr = ""; VStr = "";

            FStr = FStr + "," + "CODE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Code);
            FStr = FStr + "," + "REV"; VStr = VStr + "," + DbControl.QuoteValue(rc.Rev);//ﾘﾋﾞｼﾞｮﾝ追加
            FStr = FStr + "," + "CHGGRP"; VStr = VStr + "," + DbControl.QuoteValue(rc.ChgGrp);
            FStr = FStr + "," + "KCODE"; VStr = VStr + "," + DbControl.QuoteValue(rc.KCode);
            // KEDA, SIYOU, SIYOUW, SIYOUF, FURYOU and NOKANRI are numeric and go in unquoted; text
            // and the two date columns go through QuoteValue.
            FStr = FStr + "," + "KEDA"; VStr = VStr + "," + rc.KEda.ToString();
            FStr = FStr + "," + "BUMO"; VStr = VStr + "," + DbControl.QuoteValue(rc.Bumo);
            FStr = FStr + "," + "OPT"; VStr = VStr + "," + DbControl.QuoteValue(rc.Opt);
            FStr = FStr + "," + "SIYOU"; VStr = VStr + "," + rc.Siyou.ToString();
            FStr = FStr + "," + "SIYOUW"; VStr = VStr + "," + rc.SiyouW.ToString();
            FStr = FStr + "," + "SIYOUF"; VStr = VStr + "," + rc.SiyouF.ToString();
            FStr = FStr + "," + "FURYOU"; VStr = VStr + "," + rc.Furyou.ToString();
            FStr = FStr + "," + "SDATE"; VStr = VStr + "," + DbControl.QuoteValue(rc.SDate);
            FStr = FStr + "," + "EDATE"; VStr = VStr + "," + DbControl.QuoteValue(rc.EDate);
            FStr = FStr + "," + "NOKANRI"; VStr = VStr + "," + rc.NoKanri.ToString();
            FStr = FStr + "," + "NOTE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Note);
            FStr = FStr + "," + "SYSNOTE"; VStr = VStr + "," + DbControl.QuoteValue(rc.SysNote);
            FStr = FStr + "," + "INPUTDATE"; VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
            FStr = FStr + "," + "INPUTUSER"; VStr = VStr + "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // The commas are stripped before the log columns are appended; those carry their own
            // leading comma, so the lists stay well formed either way.
            FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);
            // A non-empty Kubu marks a log row: the mode goes into MKUBU and today's update date
            // into ORGDATE.
            if (TextExtensions.isNotNull(Kubu)) { FStr = FStr + "," + "MKUBU"; VStr = VStr + "," + DbControl.QuoteValue(Kubu); FStr = FStr + "," + "ORGDATE"; VStr = VStr + ",'" + LL_DBLib.TodayKousinDate() + "'"; }
            UserFldInsertStr(TextExtensions.isNotNull(Kubu), rc);

            // Log rows go to AppStartup.LPrtTbl; all others go to this table.
            if (TextExtensions.isNotNull(Kubu))
            {
                return "insert into " + AppStartup.LPrtTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
            else
            {
                return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }

        private void UserFldInsertStr(bool IsLogTbl, PartsRecord rc)//ﾕｰｻﾞｰﾌｨｰﾙﾄﾞのMODORIとログの関係
        {
            // Scratch instance holding rc in one new row, so the table-based user-field overload
            // can read it; the user-field list is built only while empty.
            PrtsTable tr = new PrtsTable();
            tr.GetNoData();
            tr.AddRow(true);
            tr.Put(rc);
            if (UserfldList.Count == 0) { MakeUserFldList(tr); }
            UserFldInsertStr(IsLogTbl, tr);
        }

        /// <summary>
        /// Insert文実行
        /// </summary>
        /// <param name="rc">更新直前のﾚｺｰﾄﾞ</param>
        /// <param name="Kubu">区分</param>
        /// <param name="DoWriteLog">ログに書くか</param>
        /// <param name="IsLogTbl">ログテーブルへ書くか</param>
        public bool Insert(PartsRecord rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            string kbStr = "";
            // Only the log pass builds a mode string; with IsLogTbl false Kubu stays empty and
            // InsertStr targets tName.
            if (IsLogTbl) { kbStr = MakeDModeStr(Kubu); }
            int res = DbControl.ExeSQLNoCheck(InsertStr(rc, kbStr, tName));
            // Example: Insert(rc, TDMode.Modi) inserts into the parts table, then InsertLogATrn
            // calls Insert(rc, Modi, false, true), which writes the log row and does not recurse
            // because DoWriteLog is false. The result reports only the first insert; the default
            // err mode writes no log.
            if ((Kubu != TDMode.err) & DoWriteLog) { InsertLogATrn(rc, rc, Kubu, false); }

            return res >= 1;
        }

        public bool InsertLogATrn(PartsRecord orgrc, PartsRecord newrc, TDMode mode = TDMode.err, bool InDelAct = false)//トランザクションでログを書き込む。
        {
            bool ret = true;
            // With DoLogWritePrts other than 1, or a mode other than Modi, New or Del, nothing is
            // logged and true is returned.
            if (AppStartup.Network.DoLogWritePrts == 1)
            {
                if ((TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New })))
                {
                    ret = Insert(newrc, mode, false, true);
                }
                else if ((TextExtensions.In(mode, new object[] { TDMode.Del })))
                {
                    // Del logs the original record; Modi and New log the new one.
                    ret = Insert(orgrc, mode, false, true);
                }
            }

            return ret;
        }

        /// <summary>
        /// Org is forwarded to each getter; All passes false and AllOrg true.
        /// </summary>
        public static PartsRecord GetAll(DataRowEditor ad, bool Org)
        {
            return new PartsRecord
            {
                Code = ad.GetStr("CODE", Org),
                Rev = ad.GetStr("REV", Org),//ﾘﾋﾞｼﾞｮﾝ追加
                ChgGrp = ad.GetStr("CHGGRP", Org),
                KCode = ad.GetStr("KCODE", Org),
                KEda = ad.GetInt("KEDA", Org),
                Bumo = ad.GetStr("BUMO", Org),
                Opt = ad.GetStr("OPT", Org),
                Siyou = ad.GetDcm("SIYOU", Org),
                SiyouW = ad.GetDcm("SIYOUW", Org),
                SiyouF = ad.GetDcm("SIYOUF", Org),
                Furyou = ad.GetDcm("FURYOU", Org),
                SDate = ad.GetStr("SDATE", Org),
                EDate = ad.GetStr("EDATE", Org),
                NoKanri = ad.GetInt("NOKANRI", Org),
                Note = ad.GetStr("NOTE", Org),
                SysNote = ad.GetStr("SYSNOTE", Org),
                InputDate = ad.GetDcm("INPUTDATE", Org),
                InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }

        /// <summary>
        /// すべてのﾌｨｰﾙﾄﾞへ一気にSetするｺﾏﾝﾄﾞ
        /// </summary>
        /// <param name="rc">ﾚｺｰﾄﾞｽﾄﾗｸﾁｬ</param>
        /// <param name="_AddMode">DB操作中か</param>
        private bool SetAll(PartsRecord rc, bool _AddMode = false)
        {
            // AddMode stays set while the fields are assigned and the row may be posted, and is
            // cleared before return.
            AddMode = _AddMode;

            Code = rc.Code;
            Revision = rc.Rev;//ﾘﾋﾞｼﾞｮﾝ追加
            // Record members land in differently named row properties: Rev in Revision, ChgGrp in
            // ChangeGroup, KEda in KBranchNumber, and Siyou, SiyouW, SiyouF in UsageAmount,
            // UsageAmountW, UsageAmountF.
            ChangeGroup = rc.ChgGrp;
            KCode = rc.KCode;
            KBranchNumber = rc.KEda;
            Bumo = rc.Bumo;
            Opt = rc.Opt;
            UsageAmount = rc.Siyou;
            UsageAmountW = rc.SiyouW;
            UsageAmountF = rc.SiyouF;
            Furyou = rc.Furyou;
            SDate = rc.SDate;
            EDate = rc.EDate;
            NoKanri = rc.NoKanri;
            Note = rc.Note;
            SysNote = rc.SysNote;

            // The input stamps always become today's input date and the current user, whatever rc
            // holds.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // Posts only under AutoCommit or in add mode; the method returns true either way.
            if (AutoCommit | _AddMode) { Post(true, false, true); }

            AddMode = false;
            return true;
        }

        /// <summary>
        /// LookupMemoryを使う場合はda.FieldValueを使うこと
        /// </summary>
        public PartsRecord All
        {
            get { return GetAll(this, false); }
            // The setter posts even when AutoCommit is off.
            set { SetAll(value); Post(true, false, true); }
        }

        public PartsRecord AllOrg { get { return GetAll(this, true); } }

        /// <summary>
        /// ﾃﾞｰﾀﾃｰﾌﾞﾙ作成SQL用
        /// </summary>
        public static string SelectStr =
                            "p.CODE,p.REV,p.CHGGRP,p.KEDA,p.BUMO,p.OPT,"+//ﾘﾋﾞｼﾞｮﾝ追加
                            "p.KCODE,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,"+
                            "p.SDATE,p.EDATE," +
                            "p.NOKANRI,p.INPUTDATE ";


    }
}
