/*
 * Maps rows of the table named by AppStartup.RActTbl to and from TRActRc records and writes
 * inserts for them. GetAll reads a record from the current row, or from its original values.
 * SetAll writes a record into the row and posts it when adding or when AutoCommit is on. All and
 * AllOrg wrap these two. MakeInsertStr builds an insert statement in the shared FStr and VStr
 * fields, aimed at the log table AppStartup.LRAcTbl when a mode string is given; Insert runs it
 * and then either inserts the log copy through InsertLogATrn or calls WriteATrn.
 */
namespace AlneNix
{
    /// <summary>
    /// R売上明細テーブル
    /// </summary>
    public class RActTable : DataRowEditor
    {
        /// <summary>
        /// Every constructor assigns tName before calling SetDefValInTeigi. The overloads differ
        /// only in whether DbControl is taken from the given SqlBuilder and whether the AutoCommit
        /// flag is passed to the base class.
        /// </summary>
        public RActTable()
        {
            tName = AppStartup.RActTbl;
            SetDefValInTeigi();
        }

        public RActTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.RActTbl;
            SetDefValInTeigi();
        }

        public RActTable(bool _AutoCommit) : base(_AutoCommit)
        {
            tName = AppStartup.RActTbl;
            SetDefValInTeigi();
        }

        public RActTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.RActTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// A copy on the same connection holding a copy of the loaded rows (and of the pending new
        /// row in add mode) at the same position, so changing the copy leaves this one as it is.
        /// </summary>
        public RActTable Clone()
        {
            // The copy shares this instance's DbControl and AutoCommit setting, so statements it
            // runs go through the same SqlBuilder.
            RActTable copy = new RActTable(DbControl, AutoCommit);
            // DataTable.Copy duplicates both the column layout and the rows, so edits to the
            // copy's rows do not reach this table.
            copy.Table = Table.Copy();
            // The pending row is created anew from the copied table, because a DataRow belongs to
            // one table and cannot be moved to another.
            copy.NewAddRow = copy.Table.NewRow();
            // Values are copied only when the column counts match, because assigning an ItemArray
            // longer than the row's columns throws. Otherwise the copy keeps a blank new row.
            if (NewAddRow != null && NewAddRow.Table.Columns.Count == copy.Table.Columns.Count)
            {
                copy.NewAddRow.ItemArray = NewAddRow.ItemArray;
            }
            // Add mode and position are carried over, so the copy works on the same row index as
            // this instance.
            copy.AddMode = AddMode;
            copy.CurrentIndex = CurrentIndex;
            return copy;
        }

        public bool Add(TRActRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.RActTbl + " where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TRActData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }

        public bool AddSumi(TRActRc rc)
        {
            // When no columns are loaded yet, the always-false condition 1=2 fetches the table's
            // column layout with zero rows, so SetAll has fields to write into.
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.RActTbl + " where 1=2");
            }
            // SetAll runs in add mode, so the new row is posted whether or not AutoCommit is on.
            return SetAll(rc, true);
        }

        public bool Put(TRActRc rc)
        {
            // Put edits the current row and posts it only when AutoCommit is on.
            return SetAll(rc, false);
        }

        /// <summary>
        /// 挿入文の作成
        /// </summary>
        public string MakeInsertStr(TRActRc rc, string Kubu = "")
        {
            // FStr and VStr are shared fields. Each column is appended with a leading comma, and
            // the first character is stripped at the end; for example ",SORDER,SEDA" becomes
            // "SORDER,SEDA".
            FStr = "";
            VStr = "";
            // A non-empty Kubu marks a log-table insert. It adds the MKUBU mode column and the
            // ORGDATE stamp first, and the statement then targets AppStartup.LRAcTbl instead of
            // tName.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr = FStr + ",MKUBU";
                VStr = VStr + ",'" + Kubu + "'";
                FStr = FStr + ",ORGDATE";
                VStr = VStr + ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            FStr = FStr + ",SORDER";
            // Text columns go through DbControl.QuoteValue, while numeric ones are concatenated as
            // their ToString text.
            VStr = VStr + "," + DbControl.QuoteValue(rc.SOrder);
            FStr = FStr + ",SEDA";
            VStr = VStr + "," + rc.SEda;
            FStr = FStr + ",BUN";
            VStr = VStr + "," + rc.Bun;
            FStr = FStr + ",SKYORDER";
            VStr = VStr + "," + DbControl.QuoteValue(rc.SkyOrder);
            FStr = FStr + ",CODE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Code);
            FStr = FStr + ",HOKAN";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Hokan);
            FStr = FStr + ",CCODE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.CCode);
            FStr = FStr + ",CUST";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Cust);
            FStr = FStr + ",AKUBU";
            VStr = VStr + "," + DbControl.QuoteValue(rc.AKubu);
            FStr = FStr + ",AKUBU2";
            VStr = VStr + "," + DbControl.QuoteValue(rc.AKubu2);
            FStr = FStr + ",JITU";
            VStr = VStr + "," + rc.Jitu;
            FStr = FStr + ",JITU0";
            VStr = VStr + "," + rc.Jitu0;
            FStr = FStr + ",APRICE";
            VStr = VStr + "," + rc.APrice;
            FStr = FStr + ",DISCOUNT";
            VStr = VStr + "," + rc.Discount;
            FStr = FStr + ",URIAGEGAKU";
            VStr = VStr + "," + rc.UriageGaku;
            FStr = FStr + ",CRATE";
            VStr = VStr + "," + rc.CRate;
            FStr = FStr + ",TAX";
            VStr = VStr + "," + rc.Tax;
            FStr = FStr + ",NYUKINJYOGAI";
            VStr = VStr + "," + rc.NyukinJyogai;
            FStr = FStr + ",HPRICE";
            VStr = VStr + "," + rc.HPrice;
            FStr = FStr + ",IDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.IDate);
            FStr = FStr + ",NOUBA";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Nouba);
            FStr = FStr + ",KEIRI";
            VStr = VStr + "," + rc.Keiri;
            FStr = FStr + ",DORIREKIKO";
            VStr = VStr + "," + rc.DoRirekiKo;
            FStr = FStr + ",DDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.DDate);
            FStr = FStr + ",WATRN";
            VStr = VStr + "," + rc.WAtrn;
            FStr = FStr + ",NOTE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.Note);
            FStr = FStr + ",SYSNOTE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.SysNote);
            FStr = FStr + ",FTIME";
            VStr = VStr + "," + DbControl.QuoteValue(rc.FTime);
            FStr = FStr + ",FDATE";
            VStr = VStr + "," + DbControl.QuoteValue(rc.FDate);
            FStr = FStr + ",INPUTDATE";
            // INPUTDATE and INPUTUSER come from today's input date and the current user, not from
            // rc.
            VStr = VStr + ",'" + LL_DBLib.TodayInputDate(false).ToString() + "'";
            FStr = FStr + ",INPUTUSER";
            VStr = VStr + "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // User-defined columns are appended here, while FStr and VStr still carry their
            // leading comma.
            AppendUserFields(TextExtensions.isNotNull(Kubu), rc);

            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            if (TextExtensions.isNotNull(Kubu))
            {
                return "insert into " + AppStartup.LRAcTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
            else
            {
                return "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }

        private void AppendUserFields(bool isLogTable, TRActRc rc)
        {
            // A throwaway table with no data gets one new row filled from rc through Put. That
            // row, laid out like this table, is handed to MakeUserFldList and UserFldInsertStr.
            RActTable work = new RActTable();
            work.GetNoData();
            work.AddRow(true);
            work.Put(rc);
            // The user field list is built only while UserfldList is empty, so later calls reuse
            // the first list.
            if (UserfldList.Count == 0)
            {
                MakeUserFldList(work);
            }
            UserFldInsertStr(isLogTable, work);
        }

        public bool Insert(TRActRc rc, TDMode Kubu = TDMode.New, bool DoWriteAtrn = true, bool DoWriteLog = false, bool IsLogTbl = false)
        {
            // An empty mode string sends the insert to tName. With IsLogTbl set, the text from
            // MakeDModeStr routes it to the log table instead.
            string mkstr = "";
            if (IsLogTbl)
            {
                mkstr = MakeDModeStr(Kubu);
            }
            // ExeSQLNoCheck returns an affected-row count, and the method reports success when it
            // is at least one.
            int r = DbControl.ExeSQLNoCheck(MakeInsertStr(rc, mkstr));
            // TDMode.err, or DoWriteAtrn set to false, skips the follow-up write. InsertLogATrn
            // calls back into Insert with DoWriteAtrn false and IsLogTbl true, which stops the
            // chain after one log row.
            if (Kubu != TDMode.err & DoWriteAtrn)
            {
                if (DoWriteLog)
                {
                    InsertLogATrn(rc, rc, Kubu);
                }
                else
                {
                    WriteATrn(AppStartup.RActTbl, Kubu);
                }
            }
            return 1 <= r;
        }

        /// <summary>
        /// Reads every column into a new record, taking the row's original values when Org is true.
        /// Because it is static, it accepts any DataRowEditor that has these columns.
        /// </summary>
        public static TRActRc GetAll(DataRowEditor ad, bool Org)
        {
            TRActRc rc = new TRActRc();
            rc.SOrder = ad.GetStr("SORDER", Org);
            rc.SEda = ad.GetInt("SEDA", Org);
            rc.Bun = ad.GetInt("BUN", Org);
            rc.SkyOrder = ad.GetStr("SKYORDER", Org);
            rc.Code = ad.GetStr("CODE", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.CCode = ad.GetStr("CCODE", Org);
            rc.Cust = ad.GetStr("CUST", Org);
            rc.AKubu = ad.GetStr("AKUBU", Org);
            rc.AKubu2 = ad.GetStr("AKUBU2", Org);
            rc.Jitu = ad.GetDcm("JITU", Org);
            rc.Jitu0 = ad.GetDcm("JITU0", Org);
            rc.APrice = ad.GetDcm("APRICE", Org);
            rc.Discount = ad.GetDcm("DISCOUNT", Org);
            rc.UriageGaku = ad.GetDcm("URIAGEGAKU", Org);
            rc.CRate = ad.GetDcm("CRATE", Org);
            rc.Tax = ad.GetDcm("TAX", Org);
            rc.NyukinJyogai = ad.GetInt("NYUKINJYOGAI", Org);
            rc.HPrice = ad.GetDcm("HPRICE", Org);
            rc.IDate = ad.GetStr("IDATE", Org);
            rc.FDate = ad.GetStr("FDATE", Org);
            rc.FTime = ad.GetStr("FTIME", Org);
            rc.Nouba = ad.GetStr("NOUBA", Org);
            rc.Keiri = ad.GetInt("KEIRI", Org);
            rc.DoRirekiKo = ad.GetInt("DORIREKIKO", Org);
            rc.DDate = ad.GetStr("DDATE", Org);
            // WATRN is read only when the column exists; otherwise WAtrn keeps TRActRc's default.
            if (ad.FieldExist("WATRN")) rc.WAtrn = ad.GetInt("WATRN", Org);
            rc.Note = ad.GetStr("NOTE", Org);
            rc.SysNote = ad.GetStr("SYSNOTE", Org);
            rc.InputDate = ad.GetDcm("INPUTDATE", Org);
            rc.InputUser = ad.GetStr("INPUTUSER", Org);
            return rc;
        }

        public bool SetAll(TRActRc rc, bool _AddMode)
        {
            // AddMode is set before any field is written and cleared after the optional Post, so
            // it holds only for the duration of this call.
            AddMode = _AddMode;
            SOrder = rc.SOrder;
            SlipNumber = rc.SEda;
            Portion = rc.Bun;
            SkyOrder = rc.SkyOrder;
            Code = rc.Code;
            Hokan = rc.Hokan;
            CCode = rc.CCode;
            Cust = rc.Cust;
            AccountClass = rc.AKubu;
            AccountClass2 = rc.AKubu2;
            UnitPrice = rc.Jitu;
            OriginalUnitPrice = rc.Jitu0;
            APrice = rc.APrice;
            Discount = rc.Discount;
            UriageGaku = rc.UriageGaku;
            CRate = rc.CRate;
            Tax = rc.Tax;
            PaymentExclusion = rc.NyukinJyogai;
            HPrice = rc.HPrice;
            IDate = rc.IDate;
            FDate = rc.FDate;
            FTime = rc.FTime;
            Nouba = rc.Nouba;
            Keiri = rc.Keiri;
            DoRirekiKo = rc.DoRirekiKo;
            DDate = rc.DDate;
            WAtrn = rc.WAtrn;
            Note = rc.Note;
            SysNote = rc.SysNote;

            // rc.InputDate and rc.InputUser are ignored; every save stamps today's date and the
            // current user.
            InputDate = LL_DBLib.TodayInputDate(false);
            InputUser = AppGlobals.MyUserID;
            // The row is posted when AutoCommit is on or a new row is being added; otherwise the
            // edit waits for a later Post. The method always returns true.
            if (AutoCommit | _AddMode) Post(true);
            AddMode = false;
            return true;
        }

        public TRActRc All
        {
            get
            {
                return GetAll(this, false);
            }

            set
            {
                // The setter posts after SetAll even when AutoCommit is off, so assigning All
                // always saves the current row.
                SetAll(value, false);
                Post(true);
            }
        }

        public TRActRc AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }

        public bool InsertLogATrn(TRActRc orgrc, TRActRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            bool r = true;
            // With DoLogWriteRAct set to 1, this step inserts one log row: the new record for
            // Modi, New and MinusJitu, or the old record for Del. Any other mode, including err,
            // inserts nothing here.
            if (AppStartup.Network.DoLogWriteRAct == 1)
            {
                if (TextExtensions.In(mode, new object[] { TDMode.Modi, TDMode.New, TDMode.MinusJitu }))
                {
                    // Passing DoWriteAtrn as false keeps this nested Insert from calling back into
                    // InsertLogATrn.
                    r = Insert(newrc, mode, false, false, true);
                }
                else if (TextExtensions.In(mode, new object[] { TDMode.Del }))
                {
                    r = Insert(orgrc, mode, false, false, true);
                }
            }
            if (AppStartup.Network.WriteRAct)
            {
                // An unspecified mode is worked out only after the log insert above. No SOrder on
                // the old record gives New, a new record with Jitu and Jitu0 both zero gives Del,
                // and anything else gives Modi; for example, a set SOrder with a new Jitu of 0 and
                // Jitu0 of 5 gives Modi.
                if (mode == TDMode.err)
                {
                    if (TextExtensions.isNull(orgrc.SOrder))
                    {
                        mode = TDMode.New;
                    }
                    else if (newrc.Jitu == 0 && newrc.Jitu0 == 0)
                    {
                        mode = TDMode.Del;
                    }
                    else
                    {
                        mode = TDMode.Modi;
                    }
                }
                if (InDelAct && mode == TDMode.Modi)
                {
                    tName = AppStartup.LRAcTbl;
                    return r;
                }
                // Before WriteATrn runs, Del and VerUp rebuild FStr and VStr from the old record
                // with the mode column. Other modes rebuild them from the new record without that
                // column.
                if (TextExtensions.In(mode, new object[] { TDMode.Del, TDMode.VerUp }))
                {
                    MakeInsertStr(orgrc, MakeDModeStr(mode));
                }
                else
                {
                    MakeInsertStr(newrc);
                }
                WriteATrn(AppStartup.RActTbl, mode);
            }
            return r;
        }
    }
}
