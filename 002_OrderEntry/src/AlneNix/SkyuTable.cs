/*
 * Maps rows of the table named by AppStartup.SkyuTbl to and from SalesBillingRecord values and
 * writes inserts for them. GetAll reads a record from a row's current or original values. The
 * private SetAll writes a record into the row and posts it when adding or when AutoCommit is on,
 * and All and AllOrg wrap the two. InsertStr builds the insert statement in the shared FStr and
 * VStr fields, aimed at the log table AppStartup.LSkyTbl when a mode string is given. Insert runs
 * that statement, and InsertLogATrn adds the log copy when DoLogWriteSkyu is 1.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlneNix
{
    /// <summary>
    ///Sテーブル
    /// </summary>
    public class SkyuTable : DataRowEditor
    {
        /// <summary>
        /// Every constructor sets tName before SetDefValInTeigi. The overloads differ only in
        /// taking DbControl from a SqlBuilder and in passing AutoCommit to the base class.
        /// </summary>
        public SkyuTable()
        {
            tName = AppStartup.SkyuTbl;
            SetDefValInTeigi();
        }

        public SkyuTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.SkyuTbl;
            SetDefValInTeigi();
        }
        public SkyuTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.SkyuTbl;
            SetDefValInTeigi();
        }

        public SkyuTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.SkyuTbl;
            SetDefValInTeigi();
        }

        public bool Add(SalesBillingRecord rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.SkyuTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSkyuData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }

        public bool AddSumi(SalesBillingRecord rc)
        {
            // If no columns are loaded yet, the always-false condition 1=2 fetches the column
            // layout with zero rows, giving SetAll fields to write into.
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.SkyuTbl + " where 1=2");
            }
            // Add mode makes SetAll post the new row regardless of AutoCommit.
            return SetAll(rc, true);
        }

        public bool Put(SalesBillingRecord rc)
        {
            return SetAll(rc, false);
        }

        public string InsertStr(SalesBillingRecord rc, string Kubu, string tName)
        {
            // Each column is appended with a leading comma, and the first comma is stripped later;
            // for example ",SMONTH,SKYORDER" becomes "SMONTH,SKYORDER".
            FStr = "";
            VStr = "";
            // A non-empty Kubu adds the MKUBU mode column and the ORGDATE stamp, and sends the
            // statement to AppStartup.LSkyTbl instead of this.tName.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr = FStr + ",MKUBU";
                VStr = VStr + ",'" + Kubu + "'";
                FStr = FStr + ",ORGDATE";
                VStr = VStr + ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            FStr = FStr + ",SMONTH";
            // Text values pass through DbControl.QuoteValue, while numeric ones are concatenated
            // as their ToString text.
            VStr = VStr + "," + DbControl.QuoteValue(rc.SMonth);
            FStr = FStr + ",SKYORDER";
            VStr = VStr + "," + DbControl.QuoteValue(rc.SkyOrder);
            FStr = FStr + ",SKYEDA";
            VStr = VStr + "," + rc.SkyEda;
            FStr = FStr + ",YOTEIDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.YoteiDate);
            FStr = FStr + ",CUST";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Cust);
            FStr = FStr + ",URIAGEGAKU";
            VStr = VStr + "," + rc.UriageGaku;
            FStr = FStr + ",TAX";
            VStr = VStr + "," + rc.Tax;
            FStr = FStr + ",NYUKIN";
            VStr = VStr + "," + rc.NyuKin;
            FStr = FStr + ",CHOUSEIGAKU";
            VStr = VStr + "," + rc.ChouseiGaku;
            FStr = FStr + ",HIKIATEGAKU";
            VStr = VStr + "," + rc.HikiateGaku;
            FStr = FStr + ",KENSUU";
            VStr = VStr + "," + rc.Kensuu;
            FStr = FStr + ",SIMEDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.SimeDate);
            FStr = FStr + ",DDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.DDate);
            FStr = FStr + ",DESNAMESKYU";
            VStr = VStr + "," + DbControl.QuoteValue(rc.DesNameSkyu);
            FStr = FStr + ",NOTE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Note);
            FStr = FStr + ",SYSNOTE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.SysNote);
            FStr = FStr + ",INPUTDATE";
            // INPUTDATE and INPUTUSER are stamped from today's input date and the current user,
            // not from rc.
            VStr = VStr + ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
            FStr = FStr + ",INPUTUSER";
            VStr = VStr + "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // User-defined columns are added after the leading commas are stripped, with
            // isLogTable false whatever Kubu holds.
            AppendUserFields(false, rc);
            if (TextExtensions.isNotNull(Kubu))
            {
                return "insert into " + AppStartup.LSkyTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
            else
            {
                return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }

        private void AppendUserFields(bool isLogTable, SalesBillingRecord rc)
        {
            // A throwaway table with no data gets one new row filled from rc, giving
            // MakeUserFldList and UserFldInsertStr a row laid out like this table.
            SkyuTable work = new SkyuTable();
            work.GetNoData();
            work.AddRow(true);
            work.Put(rc);
            // The user field list is built only while UserfldList is empty, so later calls reuse
            // it.
            if (UserfldList.Count == 0)
            {
                MakeUserFldList(work);
            }
            UserFldInsertStr(isLogTable, work);
        }

        /// <summary>
        /// Insert文作成
        /// </summary>
        public bool Insert(SalesBillingRecord rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            // Only when IsLogTbl is set does the mode text from MakeDModeStr reach InsertStr and
            // route the row to the log table.
            string mkstr = "";
            if (IsLogTbl)
            {
                mkstr = MakeDModeStr(Kubu);
            }
            int r = DbControl.ExeSQLNoCheck(InsertStr(rc, mkstr, tName));
            // With the default Kubu of TDMode.err, no log row follows. Otherwise InsertLogATrn
            // calls back into Insert with DoWriteLog false, which ends the chain after one log
            // row.
            if (Kubu != TDMode.err & DoWriteLog)
            {
                InsertLogATrn(rc, rc, Kubu);
            }
            return 1 <= r;
        }

        /// <summary>
        /// LogテーブルへのInsert文の作成処理
        /// </summary>
        public bool InsertLogATrn(SalesBillingRecord orgrc, SalesBillingRecord newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool r = true;
            // When DoLogWriteSkyu is 1, Modi and New log the new record and Del logs the old one.
            // Any other mode, err included, writes nothing and still returns true.
            if (AppStartup.Network.DoLogWriteSkyu == 1)
            {
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New }))
                {
                    r = Insert(newrc, mode, false, true);
                }
                else if (TextExtensions.In(mode, new object[] { TDMode.Del }))
                {
                    r = Insert(orgrc, mode, false, true);
                }
            }
            return r;
        }

        /// <summary>
        /// Reads each column into a new record, using the row's original values when Org is true.
        /// Because it is static, it works on any DataRowEditor with these columns.
        /// </summary>
        public static SalesBillingRecord GetAll(DataRowEditor ad, bool Org)
        {
            SalesBillingRecord rc = new SalesBillingRecord();
            rc.SMonth = ad.GetStr("SMONTH", Org);
            rc.SkyOrder = ad.GetStr("SKYORDER", Org);
            rc.SkyEda = ad.GetInt("SKYEDA", Org);
            rc.YoteiDate = ad.GetStr("YOTEIDATE", Org);
            rc.Cust = ad.GetStr("CUST", Org);
            rc.UriageGaku = ad.GetDcm("URIAGEGAKU", Org);
            rc.Tax = ad.GetDcm("TAX", Org);
            rc.NyuKin = ad.GetDcm("NYUKIN", Org);
            rc.ChouseiGaku = ad.GetDcm("CHOUSEIGAKU", Org);
            rc.HikiateGaku = ad.GetDcm("HIKIATEGAKU", Org);
            rc.Kensuu = ad.GetInt("KENSUU", Org);
            rc.SimeDate = ad.GetStr("SIMEDATE", Org);
            rc.DDate = ad.GetStr("DDATE", Org);
            rc.DesNameSkyu = ad.GetStr("DESNAMESKYU", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);
            return rc;
        }

        /// <summary>
        /// 項目値編集
        /// </summary>
        private bool SetAll(SalesBillingRecord rc, bool _AddMode)
        {
            SkyOrder = rc.SkyOrder;
            SkyEdition = rc.SkyEda;
            AddMode = _AddMode;
            SMonth = rc.SMonth;
            Cust = rc.Cust;
            YoteiDate = rc.YoteiDate;
            UriageGaku = rc.UriageGaku;
            Tax = rc.Tax;
            PaymentAmount = rc.NyuKin;
            ChouseiGaku = rc.ChouseiGaku;
            HikiateGaku = rc.HikiateGaku;
            Kensuu = rc.Kensuu;
            SimeDate = rc.SimeDate;
            DDate = rc.DDate;
            DesNameSkyu = rc.DesNameSkyu;
            Note = rc.Note;
            SysNote = rc.SysNote;

            // Whatever rc holds in InputDate and InputUser, each save stamps today's date and the
            // current user.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            // The row is posted when AutoCommit is on or a new row is being added; otherwise it
            // stays pending. The method returns true in every case.
            if (AutoCommit | _AddMode) Post(true);
            AddMode = false;
            return true;
        }

        /// <summary>
        /// 項目値列挙処理
        /// </summary>
        public SalesBillingRecord All
        {
            get
            {
                return GetAll(this, false);
            }

            set
            {
                // Assigning All posts even when AutoCommit is off, so the current row is always
                // saved.
                SetAll(value, false);
                Post(true);
            }
        }

        public SalesBillingRecord AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }
    }
}
