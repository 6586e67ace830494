/*
 * Maps rows of the code-change table (AppStartup.ChngTbl) to and from CodeChangeRecord values and
 * builds the SQL that reads and inserts them. Reads pair SelectStr with FromWhereStr, which join
 * the change table to the head table. GetAll and the All/AllOrg properties turn the current row
 * into a record. SetAll writes a record back into the row and posts it when AutoCommit or add mode
 * is on. Insert sends the SQL from InsertStr through DbControl and, for a mode other than err,
 * calls InsertLogATrn, which re-enters Insert once to copy the same data to AppStartup.LChgTbl.
 */
using System.Windows.Forms;

namespace AlneNix
{
    public class ChngTable : DataRowEditor
    {
        public string FromWhereStr(string InpStr = "")
        {
            // Plant filter: when a plant ID is set, a row must belong to that plant or to the
            // shared 'ALL' plant; with no plant ID the clause is empty.
            string SkTblString;
            if (TextExtensions.isNotNull(AppStartup.Network.PlantID))
            {
                SkTblString = " and (PLANTID=" + AppStartup.LedgerDb.QuoteValue(AppStartup.Network.PlantID) + " or PLANTID=" + AppStartup.LedgerDb.QuoteValue("ALL") + ")";
            }
            else
            {
                SkTblString = "";
            }
            
            // InpStr lands between 'FIXED<9 ' and the plant clause, so it must start with its own
            // ' and'. Example: InpStr ' and c.CODE=X' with plant P1 gives '... where c.CODE=h.CODE
            // and FIXED<9  and c.CODE=X and (PLANTID=<quoted P1> or PLANTID=<quoted ALL>)'.
            return  " from " + AppStartup.ChngTbl + " c," + AppStartup.HeadTbl + " h where c.CODE=h.CODE and FIXED<9 " + InpStr + SkTblString;
        }

        /// <summary>
        /// Copies the key and change fields of the current row into a new record; Note, SysNote and
        /// the input stamps are not copied.
        /// </summary>
        public CodeChangeRecord AllMemory()
        {
            return new CodeChangeRecord
            {
                Code = Code,
                Bumo = Bumo,
                NextBumo = NextBumo,
                SDate = SDate,
                NewCode = NewCode,
                OldGrp = OldGrp,
                NewGrp = NewGrp,
                CDate = CDate,
                Fixed = Fixed
            };
        }

        /// <summary>
        /// Column list meant for FromWhereStr: it relies on the aliases c and h, takes DOFUKUSUU
        /// from the head table, and distinct drops duplicate rows from the join.
        /// </summary>
        public string SelectStr = " distinct c.CODE,c.BUMO,c.NEXTBUMO,c.SDATE,c.NEWCODE,c.OLDGRP,c.NEWGRP,c.CDATE,c.FIXED,h.DOFUKUSUU,c.INPUTDATE ";


        /// <summary>
        /// Every constructor points tName at the change table and then calls SetDefValInTeigi; the
        /// SqlBuilder overloads set DbControl first, and the bool overloads pass AutoCommit to the
        /// base.
        /// </summary>
        public ChngTable() { tName = AppStartup.ChngTbl; SetDefValInTeigi(); }
        public ChngTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.ChngTbl; SetDefValInTeigi(); }
        public ChngTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.ChngTbl; SetDefValInTeigi(); }
        public ChngTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.ChngTbl; SetDefValInTeigi(); }

        public bool Add(CodeChangeRecord rc)
        {
            // A where 1=2 query returns no rows but loads the column layout, so SetAll has a
            // schema to write into when nothing has been read yet.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.ChngTbl + " where 1=2"); }

            // Add passes a translated message tagged TChngData to Err.ExitEmg and shows a second
            // one before writing; AddSumi takes the same write path without the messages.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TChngData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }

        public bool AddSumi(CodeChangeRecord rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.ChngTbl + " where 1=2"); }

            return SetAll(rc, true);
        }

        public bool Put(CodeChangeRecord rc)
        {
            // No add mode here, so the row is posted only when AutoCommit is on.
            return SetAll(rc);
        }

        public string InsertStr(CodeChangeRecord rc, string Kubu, string tName)
        {
            // Each column and value is appended with a leading comma, and the first comma is
            // stripped afterwards, so both lists stay aligned one to one; FStr and VStr are
            // instance fields reset on each call.
            FStr = ""; VStr = "";
            FStr = FStr + "," + "CODE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Code);
            FStr = FStr + "," + "BUMO"; VStr = VStr + "," + DbControl.QuoteValue(rc.Bumo);
            FStr = FStr + "," + "NEXTBUMO"; VStr = VStr + "," + DbControl.QuoteValue(rc.NextBumo);
            FStr = FStr + "," + "SDATE"; VStr = VStr + "," + DbControl.QuoteValue(rc.SDate);
            FStr = FStr + "," + "NEWCODE"; VStr = VStr + "," + DbControl.QuoteValue(rc.NewCode);
            FStr = FStr + "," + "OLDGRP"; VStr = VStr + "," + DbControl.QuoteValue(rc.OldGrp);
            FStr = FStr + "," + "NEWGRP"; VStr = VStr + "," + DbControl.QuoteValue(rc.NewGrp);
            FStr = FStr + "," + "CDATE"; VStr = VStr + "," + DbControl.QuoteValue(rc.CDate);
            // FIXED is numeric and goes in unquoted; the input date is wrapped in single quotes by
            // hand, and the input user is the current user, not rc.InputUser.
            FStr = FStr + "," + "FIXED"; VStr = VStr + "," + rc.Fixed.ToString();
            FStr = FStr + "," + "NOTE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Note);
            FStr = FStr + "," + "SYSNOTE"; VStr = VStr + "," + DbControl.QuoteValue(rc.SysNote);
            FStr = FStr + "," + "INPUTDATE"; VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
            FStr = FStr + "," + "INPUTUSER"; VStr = VStr + "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            UserFldInsertStr(TextExtensions.isNotNull(Kubu), rc);

            //ログテーブル用付加項目
            if (TextExtensions.isNotNull(Kubu)) { FStr = FStr + "," + "MKUBU"; VStr = VStr + "," + DbControl.QuoteValue(Kubu); FStr = FStr + "," + "ORGDATE"; VStr = VStr + ",'" + LL_DBLib.TodayKousinDate() + "'"; }

            //実SQL段階

            FStr = FStr.Remove(0, 1); VStr = VStr.Remove(0, 1);
            // A non-empty Kubu marks a log row: it gets the MKUBU and ORGDATE columns above and
            // goes to AppStartup.LChgTbl instead of this table.
            if (TextExtensions.isNotNull(Kubu))
            {
                return "insert into " + AppStartup.LChgTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
            else
            {
                return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }

        private void UserFldInsertStr(bool IsLogTbl, CodeChangeRecord rc)
        {
            // A throwaway instance with one new row holds rc, so the user-field overload that
            // takes a table can read the values from it; the user-field list is built from it only
            // while it is still empty.
            ChngTable tr = new ChngTable();
            tr.GetNoData();
            tr.AddRow(true);
            tr.Put(rc);
            if (UserfldList.Count == 0) { MakeUserFldList(tr); }
            UserFldInsertStr(IsLogTbl, tr);
        }

        public bool Insert(CodeChangeRecord rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            string kbStr = "";
            // Only the log pass builds a mode string; a plain insert passes an empty Kubu, so
            // InsertStr targets tName.
            if (IsLogTbl) {  kbStr = MakeDModeStr(Kubu); }
            int res = DbControl.ExeSQLNoCheck(InsertStr(rc, kbStr, tName));
            // Trace: Insert(rc, TDMode.New) writes the main row, then InsertLogATrn calls
            // Insert(rc, New, false, true), which writes to the log table and stops there because
            // DoWriteLog is false. The return value reflects only the main insert.
            if ((Kubu != TDMode.err) & DoWriteLog) { InsertLogATrn(rc, rc, Kubu, false); }

            return res >= 1;
        }

        public bool InsertLogATrn(CodeChangeRecord orgrc, CodeChangeRecord newrc, TDMode mode = TDMode.err, bool InDelAct = false)//トランザクションでログを書き込む。
        {
            bool ret = true;
            // Logging runs only when DoLogWriteChng is 1; otherwise, and for any mode but Modi,
            // New or Del, nothing is written and true is returned.
            if (AppStartup.Network.DoLogWriteChng == 1)
            {
                if ((TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New })))
                {
                    ret = Insert(newrc, mode, false, true);
                }
                else if ((TextExtensions.In(mode, new object[] { TDMode.Del })))
                {
                    // Deletions log the record as it was before the change; inserts and
                    // modifications log the new one.
                    ret = Insert(orgrc, mode, false, true);
                }
            }

            return ret;
        }
        /// <summary>
        /// Reads every column of the current row of any DataRowEditor; Org is forwarded to each
        /// getter, with AllOrg passing true and All false.
        /// </summary>
        public static CodeChangeRecord GetAll(DataRowEditor ad, bool Org)
        {
            return new CodeChangeRecord
            {
                Code = ad.GetStr("CODE", Org),
                Bumo = ad.GetStr("BUMO", Org),
                NextBumo = ad.GetStr("NEXTBUMO", Org),
                SDate = ad.GetStr("SDATE", Org),
                NewCode = ad.GetStr("NEWCODE", Org),
                OldGrp = ad.GetStr("OLDGRP", Org),
                NewGrp = ad.GetStr("NEWGRP", Org),
                CDate = ad.GetStr("CDATE", Org),
                Fixed = ad.GetInt("FIXED", Org),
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
        private bool SetAll(CodeChangeRecord rc, bool _AddMode = false)
        {
            AddMode = _AddMode;

            Code = rc.Code;
            Bumo = rc.Bumo;
            NextBumo = rc.NextBumo;
            SDate = rc.SDate;
            NewCode = rc.NewCode;
            OldGrp = rc.OldGrp;
            NewGrp = rc.NewGrp;
            CDate = rc.CDate;
            Fixed = rc.Fixed;
            Note = rc.Note;
            SysNote = rc.SysNote;

            // The input stamps are always replaced with today's input date and the current user;
            // rc.InputDate and rc.InputUser are ignored.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // With AutoCommit off and no add mode the change stays unposted; the method returns
            // true either way.
            if (AutoCommit | _AddMode) { Post(true, false, true); }

            AddMode = false;
            return true;
        }

        /// <summary>
        /// LookupMemoryを使う場合はda.FieldValueを使うこと
        /// </summary>
        public CodeChangeRecord All
        {
            get { return GetAll(this, false); }
            // The setter posts after SetAll whatever AutoCommit is, so assigning All always writes
            // the row.
            set { SetAll(value); Post(true, false, true); }
        }

        public CodeChangeRecord AllOrg { get { return GetAll(this, true); } }

    }
}
