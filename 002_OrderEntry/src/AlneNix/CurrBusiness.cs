/*
 * Maps a currency record (TCurrRc) onto an editable row of the table named by AppStartup.CurrTbl,
 * using the same SetFields, Add, Put and All pattern. Insert gets its SQL from InsertStr, which
 * targets either this table or the log table AppStartup.LCurTbl. After a main-table insert with a
 * mode other than err, InsertLogATrn writes a second copy to the log table when the network
 * setting DoLogWriteCurr is 1. It passes flags that keep that log insert from logging again.
 */
namespace AlneNix
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Row editor for the currency table; the four constructors differ only in whether they take a
    /// connection and an auto-commit choice.
    /// </summary>
    public class CurrBusiness : DataRowEditor
    {
        public CurrBusiness()
        {
            this.tName = AppStartup.CurrTbl;
            base.SetDefValInTeigi();
        }

        public CurrBusiness(SqlBuilder _DBL)
        {
            this.DbControl = _DBL;
            this.tName = AppStartup.CurrTbl;
            base.SetDefValInTeigi();
        }

        public CurrBusiness(bool _AutoCommit) : base(_AutoCommit)
        {
            this.tName = AppStartup.CurrTbl;
            base.SetDefValInTeigi();
        }

        public CurrBusiness(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            this.DbControl = _DBL;
            this.tName = AppStartup.CurrTbl;
            base.SetDefValInTeigi();
        }

        /// <summary>
        /// Copies the record fields into the row (COpe feeds OperatorCode) and stamps input date
        /// and user from the session. It posts when auto-commit is on or addMode is true.
        /// </summary>
        private bool SetFields(TCurrRc record, bool addMode)
        {
            this.AddMode = addMode;
            this.Curre = record.Curre;
            this.TDate = record.TDate;
            this.CRateS = record.CRateS;
            this.CRateF = record.CRateF;
            this.OperatorCode = record.COpe;
            this.CPointT = record.CPointT;
            this.CPointG = record.CPointG;
            this.Note = record.Note;
            this.SysNote = record.SysNote;
            this.InputDate = LL_DBLib.TodayInputDate(false, false);
            this.InputUser = AppGlobals.MyUserID;
            if (this.AutoCommit | addMode)
            {
                base.Post(true, false, true);
            }
            this.AddMode = false;
            return true;
        }

        public bool Add(TCurrRc rc)
        {
            if (base.Table.Columns.Count == 0)
            {
                base.GetSQL("select * from " + AppStartup.CurrTbl + " where 1=2", false, null);
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(0x7c2e) + " TCurrData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(0x7c2f), null, null);
            return this.SetFields(rc, true);
        }

        public bool AddSumi(TCurrRc rc)
        {
            if (base.Table.Columns.Count == 0)
            {
                base.GetSQL("select * from " + AppStartup.CurrTbl + " where 1=2", false, null);
            }
            return this.SetFields(rc, true);
        }

        public bool Put(TCurrRc rc)
        {
            return this.SetFields(rc, false);
        }

        /// <summary>
        /// Stages the record in a separate, freshly built editor row and hands that row to the base
        /// helpers for user-defined columns.
        /// </summary>
        private void AppendUserFields(bool isLogTable, TCurrRc record)
        {
            CurrBusiness row = new CurrBusiness();
            row.GetNoData();
            row.AddRow(true);
            row.Put(record);
            // The user field list is built from the staged row only while UserfldList is empty,
            // and is reused on later calls.
            if (base.UserfldList.Count == 0)
            {
                base.MakeUserFldList(row);
            }
            base.UserFldInsertStr(isLogTable, row);
        }

        public static TCurrRc GetAll(DataRowEditor ad, bool Org)
        {
            return new TCurrRc { Curre = ad.GetStr("CURRE", Org), TDate = ad.GetStr("TDATE", Org), CRateS = ad.GetDcm("CRATES", Org), CRateF = ad.GetDcm("CRATEF", Org), COpe = ad.GetStr("COPE", Org), CPointT = ad.GetInt("CPOINTT", Org), CPointG = ad.GetInt("CPOINTG", Org), Note = ad.GetStr("NOTE", Org), SysNote = ad.GetStr("SYSNOTE", Org), InputDate = ad.GetDcm("INPUTDATE", Org), InputUser = ad.GetStr("INPUTUSER", Org) };
        }

        /// <summary>
        /// Returns the INSERT text without running it. When Kubu passes isNotNull, the statement
        /// goes to the log table with MKUBU and ORGDATE appended; otherwise it goes to this.tName.
        /// </summary>
        public string InsertStr(TCurrRc rc, string Kubu, string tName)
        {
            this.FStr = "";
            this.VStr = "";
            this.FStr = this.FStr + ",CURRE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Curre);
            this.FStr = this.FStr + ",TDATE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.TDate);
            this.FStr = this.FStr + ",CRATES";
            this.VStr = this.VStr + "," + rc.CRateS.ToString();
            this.FStr = this.FStr + ",CRATEF";
            this.VStr = this.VStr + "," + rc.CRateF.ToString();
            this.FStr = this.FStr + ",COPE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.COpe);
            this.FStr = this.FStr + ",CPOINTT";
            this.VStr = this.VStr + "," + rc.CPointT.ToString();
            this.FStr = this.FStr + ",CPOINTG";
            this.VStr = this.VStr + "," + rc.CPointG.ToString();
            this.FStr = this.FStr + ",NOTE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.Note);
            this.FStr = this.FStr + ",SYSNOTE";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(rc.SysNote);
            this.FStr = this.FStr + ",INPUTDATE";
            this.VStr = this.VStr + ",'" + LL_DBLib.TodayInputDate(false, false).ToString() + "'";
            this.FStr = this.FStr + ",INPUTUSER";
            this.VStr = this.VStr + "," + this.DbControl.QuoteValue(AppGlobals.MyUserID);
            if (TextExtensions.isNotNull(Kubu))
            {
                this.FStr = this.FStr + ",MKUBU";
                this.VStr = this.VStr + ",'" + Kubu + "'";
                this.FStr = this.FStr + ",ORGDATE";
                this.VStr = this.VStr + ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            this.AppendUserFields(TextExtensions.isNotNull(Kubu), rc);
            this.FStr = this.FStr.Remove(0, 1);
            this.VStr = this.VStr.Remove(0, 1);
            if (TextExtensions.isNotNull(Kubu))
            {
                return ("insert into " + AppStartup.LCurTbl + " (" + this.FStr + ")\r\n values \r\n(" + this.VStr + ")");
            }
            return ("insert into " + this.tName + " (" + this.FStr + ")\r\n values \r\n(" + this.VStr + ")");
        }

        /// <summary>
        /// Runs the statement from InsertStr and returns true when at least one row is reported.
        /// For example, Insert(rc, TDMode.New) writes rc to the main table with an empty mode
        /// string. Because the mode is not err and DoWriteLog is true, it then calls InsertLogATrn,
        /// which calls Insert(rc, New, false, true). That call writes to the log table and, with
        /// DoWriteLog false, logs nothing further.
        /// </summary>
        public bool Insert(TCurrRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            string modeStr = "";
            // The mode string is built only for log inserts; for main-table inserts it stays
            // empty, so InsertStr targets tName.
            if (IsLogTbl)
            {
                modeStr = base.MakeDModeStr(Kubu);
            }
            int count = this.DbControl.ExeSQLNoCheck(this.InsertStr(rc, modeStr, this.tName));
            if ((Kubu != TDMode.err) & DoWriteLog)
            {
                this.InsertLogATrn(rc, rc, Kubu, false);
            }
            return (1 <= count);
        }

        /// <summary>
        /// Picks which record to log: the new values for Modi and New, and the original values for
        /// Del. Any other mode, or DoLogWriteCurr other than 1, writes nothing and returns true.
        /// </summary>
        public bool InsertLogATrn(TCurrRc orgrc, TCurrRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool result = true;
            if (AppStartup.Network.DoLogWriteCurr == 1)
            {
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New }))
                {
                    result = this.Insert(newrc, mode, false, true);
                }
                else if (TextExtensions.In(mode, new object[] { TDMode.Del }))
                {
                    result = this.Insert(orgrc, mode, false, true);
                }
            }
            return result;
        }
        
        public TCurrRc All
        {
            get
            {
                return GetAll(this, false);
            }
            set
            {
                this.SetFields(value, false);
                base.Post(true, false, true);
            }
        }

        public TCurrRc AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }
    }
}
