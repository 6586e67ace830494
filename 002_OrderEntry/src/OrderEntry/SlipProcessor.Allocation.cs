/*
 * Runs allocation and bookkeeping steps of slip processing as SQL built from the AppStartup table
 * names and the Database dialect helpers. Each public method is a separate step that reports
 * success as a bool. F_SeibanHikiate and DenpGenryouHikiate read candidate rows and hand each one
 * to an allocation object in turn. AddOrderCount and SlipApprove only run set-based updates. The
 * two private helpers log the rows of an already positioned record set, stopping after a
 * configured maximum.
 */
using AlneNix;

namespace OrderEntry
{
    public partial class SlipProcessor
    {
        // データ操作系関数 ------
        // 引当
        public bool F_SeibanHikiate()
        {
            // The allocation manager is created on first use and kept in the helper field, so
            // later calls reuse the same instance and its settings.
            if (helper == null)
            {
                helper = new AllocationManager(settings);
            }

            string cmd;
            // Both branches build the same recursive CTE in two SQL dialects. base numbers the
            // LnkPTbl rows and attaches DOSEIBAN from SeibTbl. saiki then follows HikiTbl links
            // from child order to parent order, one level (kai) per step.
            if (Database.DBType == TDBType.MDBType)
            {
                // Each step scales the volume by h.KVOL/s.KVOL. For example, a volume of 10 with
                // KVOL 3 over 2 carries 15 to the next level. Only slip rows with KBAN=0 let the
                // recursion continue.
                cmd = "with base as\r\n" +
                    "(select  cast((row_number() over(order by p.SEIBAN)) as decimal(28,0)) as ROW,p.PORDER,p.PEDA,p.SEIBAN,p.BEDA,p.HVOL,b.DOSEIBAN from " + AppStartup.LnkPTbl + " p left join " + AppStartup.SeibTbl + " b on p.SEIBAN=b.SEIBAN and p.BEDA=b.BEDA),\r\nsaiki as\r\n(select 1 as kai, cast('' as nvarchar(512)) as oyapo, 0 as oyaed, PORDER as koip, PEDA as koed\r\n,base.SEIBAN  as usingseib, base.BEDA  as usingbeda,base.HVOL as usingvol,cast(N'' as nvarchar(" + settings.SeibanLen.ToString() + ")) as hiki_seiban,0 as hiki_beda,base.DOSEIBAN\r\n from base\r\nunion all\r\nselect saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed\r\n,saiki.usingseib,saiki.usingbeda,cast(saiki.usingvol*h.KVOL/s.KVOL " + Database.DecimalTypeSuffix(settings.PeriodVol) + " as usingvol,h.SEIBAN as hiki_seiban,h.BEDA as hiki_beda,h.DOSEIBAN\r\nfrom saiki," + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s\r\nwhere saiki.koip=h.PORDER and saiki.koed=h.PEDA and h.PORDER=s.PORDER and h.PEDA=s.PEDA and s.KBAN=0)";
            }
            else
            {
                cmd = "with base(ROWNO,PORDER,PEDA,usingseib,usingbeda,usingvol,DOSEIBAN) as \r\n" +
                    "(select ROW_NUMBER() over(order by p.SEIBAN,p.BEDA) as ROWNO,p.PORDER,p.PEDA,p.SEIBAN,p.BEDA,p.HVOL,b.DOSEIBAN from " + AppStartup.LnkPTbl + " p left join " + AppStartup.SeibTbl + " b on p.SEIBAN=b.SEIBAN and p.BEDA=b.BEDA),\r\nsaiki(kai,oyapo,oyaed,koip,koed,usingseib,usingbeda,usingvol,hiki_seiban,hiki_beda,DOSEIBAN) as \r\n" +
                    "(select cast(1 as numeric(10,0)) as kai," + Database.MojiIns_Cast("") + " as oyapo,0 as oyaed,PORDER as koip, PEDA as koed,usingseib,usingbeda,usingvol," + Database.MojiIns_Cast("") + " as hiki_seiban,0 as hiki_beda, DOSEIBAN from base\r\n" +
                    "union all\r\n" +
                    "select cast((s.kai +1) as numeric(10,0)) as kai,h.PORDER as oyaod, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed, s.usingseib, s.usingbeda, cast(s.usingvol*h.kvol/sl.kvol " + Database.DecimalTypeSuffix(settings.PeriodVol) + " as usingvol, h.SEIBAN as hiki_seiban, h.BEDA as hiki_beda,h.DOSEIBAN\r\n" +
                    "from saiki s inner join " + AppStartup.HikiTbl + " h on s.koip=h.PORDER and s.koed=h.PEDA inner join " + AppStartup.SlipTbl + " sl on h.PORDER=sl.PORDER and h.PEDA=sl.PEDA and sl.KBAN=0)";
            }

            // Picks open SeibTbl rows (FDATE null) with DOSEIBAN=1 for which some chain step is
            // unallocated. That is either a level-1 row whose order is the Mihikiate marker, or a
            // deeper row with no hiki_seiban. Results are ordered by NDATE, CODE, BUMO, SEIBAN,
            // BEDA so allocation follows due date.
            string bsql = cmd + "\r\nselect s.* from " + AppStartup.SeibTbl + " s where " + Database.IsNull("s.FDATE") + " and Exists(select * from saiki where ((" + Database.IsNull("saiki.oyapo") + " and saiki.koip=" + Database.QuoteValue("Mihikiate") + ") or (" + Database.IsNotNull("saiki.oyapo") + " and " + Database.IsNull("saiki.hiki_seiban") + ")) and saiki.usingseib=s.SEIBAN and saiki.usingbeda=s.BEDA and saiki.DOSEIBAN=1)\r\norder by s.NDATE,s.CODE,s.BUMO,s.SEIBAN,s.BEDA";

            DataRowEditor QBS = new DataRowEditor();
            if (QBS.GetSQL(bsql))
            {
                // GetSQL leaves the cursor on the first row, so a do/while handles it before Next
                // advances.
                do
                {
                    helper.HikiateAll(QBS, null, false, false, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, true);
                    // A cancel from the shared counter ends processing at once and reports
                    // failure, leaving earlier rows already allocated.
                    if (AppStartup.Counter.Canceled)
                    {
                        return false;
                    }
                } while (QBS.Next());
            }
            return true;
        }

        // 伝票指定材料
        public bool DenpGenryouHikiate()
        {
            DenpyoTable h = null;
            HikiTable QLK = null;
            HikiTable QLK2 = null;
            StockAllocator ud = new StockAllocator(settings);

            // Without the Rireki option there is nothing to allocate, and the step counts as
            // successful.
            if (!AppStartup.Opt.Rireki)
            {
                return true;
            }

            h = new DenpyoTable();
            QLK = new HikiTable();
            QLK2 = new HikiTable();

            // Shared FROM/WHERE tail: HikiTbl child rows (DORIREKIKO=1, no DOSEIBAN, no IPORDER)
            // of slips marked DORIREKIOYA=2 with KBAN=0.
            string pcmd = "from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s where s.DORIREKIOYA=2 and h.DORIREKIKO=1 and (h.DOSEIBAN=0 and " + Database.IsNull("IPORDER") + ") and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 ";

            // Item codes touched by these rows are locked before they are read and allocated.
            Database.LockWithAllHead("where CODE in (select h.CODE " + pcmd + ")");
            // Rows are allocated in PDATE then HID order, one full row at a time.
            if (QLK2.GetSQL("Select h.* " + pcmd + " order by h.PDATE,h.HID"))
            {
                do
                {
                    ud.Hikiate_Genr(QLK2.All, false);
                } while (QLK2.Next());
            }
            QLK2.Free();
            h.Free();
            QLK.Free();

            return true;
        }
        public bool AddOrderCount()
        {
            bool rslt = true;

            rslt = true;
            // Lowers ZAIKMIN to TEMPZAIKMIN for items that appear in DenpTbl. Each of the three
            // updates runs only if the one before returned a non-negative result.
            string cmd = Database.SQL.Query.ReSetUpdateBetu("update " + AppStartup.ItemTbl + " i SET ZAIKMIN=TEMPZAIKMIN where ZAIKMIN>TEMPZAIKMIN and Exists(Select Distinct CODE,BUMO From " + AppStartup.DenpTbl + " d Where i.CODE=d.CODE and i.BUMO=d.BUMO)");
            rslt = 0 <= Database.ExeSQLNoInputDate(cmd);

            if (rslt)
            {
                // Adds, per CODE/BUMO, the number of distinct NDATE values among DenpTbl rows with
                // EMA=0 and KBAN=0. Three slips on dates A, A, B add 2 to STDCOUNT.
                cmd = Database.SQL.Query.UpdateBySubQuery("update " + AppStartup.ItemTbl + " i", " Set(STDCOUNT)", " Select (i.STDCOUNT+d.DENPSTDCOUNT) as STDCOUNT From (Select Count( * ) as DENPSTDCOUNT,CODE,BUMO From (Select Distinct CODE,BUMO,NDATE From "+ AppStartup.DenpTbl + " where EMA=0 and KBAN=0) tmp Group By CODE,BUMO) d", "i.CODE=d.CODE and i.BUMO=d.BUMO");
                rslt = 0 <= Database.ExeSQLNoInputDate(cmd);
            }

            if (rslt)
            {
                // Same distinct-date count for EMA values 1, 3 or 13, added to EMACOUNT.
                cmd = Database.SQL.Query.UpdateBySubQuery("update " + AppStartup.ItemTbl + " i", " Set(EMACOUNT)", " Select (i.EMACOUNT+d.DENPEMACOUNT) as EMACOUNT From (Select Count( * ) as DENPEMACOUNT,CODE,BUMO From (Select Distinct CODE,BUMO,NDATE From " + AppStartup.DenpTbl + " where (EMA=1 or EMA=3 or EMA=13) and KBAN=0) tmp Group By CODE,BUMO) d", "i.CODE=d.CODE and i.BUMO=d.BUMO");
                rslt = 0 <= Database.ExeSQLNoInputDate(cmd);
            }

            return rslt;
        }

        public bool SlipApprove()
        {
            string cmd;

            // Copies approval data from DenpTbl rows with a positive APPROVEDATE onto matching
            // slips. The filter restricts this to slips where all three approval columns are still
            // null, so existing approvals stay unchanged.
            cmd = Database.SQL.Query.UpdateBySubQuery("update " + AppStartup.SlipTbl + " s", "SET(APPROVEKEY,APPROVER,APPROVEDATE)",
                "Select d.APPROVEKEY,d.APPROVER,d.APPROVEDATE From " + AppStartup.DenpTbl + " d where d.APPROVEDATE>0",
                "s.PORDER = d.PORDER AND s.PEDA = d.PEDA", 
                "Where" + Database.IsNull("s.APPROVEKEY") + " and " + Database.IsNull("s.APPROVER") + " and " + Database.IsNull("s.APPROVEDATE"));

            return (0 <= Database.ExeSQL(cmd));
        }

        private void LogRecordErrors(DataRowEditor bbl, string errMsg, string listMsg = "")
        {
            // An empty summary label falls back to message 38921.
            if (TextExtensions.isNull(listMsg))
            {
                listMsg = MessageTranslator.TransMsg(38921); //処理中断伝票数
            }

            int iCount = 0;
            // Logging starts at the current row, so the caller must position bbl first. Once more
            // than MaxErr rows are logged the method returns without the summary line. With MaxErr
            // 3, four rows are logged.
            do
            {
                AppStartup.Err.Log(errMsg, Database.MakeCodePOrderEKMsg(bbl.Code, bbl.POrder, bbl.ProcessBranch, bbl.BatchNumber) + MessageTranslator.TransMsg(247) + bbl.Vendor + MessageTranslator.TransMsg(113) + Ui.ShowDateFormat(bbl.NDate));
                iCount++;
                if (iCount > settings.MaxErr)
                {
                    return;
                }
            } while (bbl.Next());

            // Reached only when every row fit within the limit; it logs the label with the total
            // record count.
            AppStartup.Err.Log(listMsg + "=" + bbl.RecordCount.ToString() + MessageTranslator.TransMsg(385));
        }
        private void LogRecordNotices(DataRowEditor bbl, string errMsg, string listMsg = "")
        {
            if (TextExtensions.isNull(listMsg))
            {
                listMsg = MessageTranslator.TransMsg(38921); //処理中断伝票数
            }

            int iCount = 0;
            do
            {
                // Same as the error logging, but each line omits the batch number and vendor.
                AppStartup.Err.Log(errMsg, Database.MakeCodePOrderEMsg(bbl.Code, bbl.POrder, bbl.ProcessBranch) + MessageTranslator.TransMsg(38923) + Ui.ShowDateFormat(bbl.NDate));
                iCount++;
                if (iCount > settings.MaxErr)
                {
                    return;
                }
            } while (bbl.Next());

            AppStartup.Err.Log(listMsg + "=" + bbl.RecordCount.ToString() + MessageTranslator.TransMsg(385));
        }
    }
}
