/*
 * Reads and writes rows of the SeikTbl table, whose records carry a run of PV values numbered from
 * 1 up to AppGlobals.Maxb. SelectSQL builds a query that joins the item and head tables and
 * filters by SKUBU, DOSEIBAN and plant. The GetDataMemory methods find a row in the preloaded
 * SeikMemory when AppGlobals.GottenMemorySeik is set, or else query through SelectSQL.
 * NextDataMemory0 then steps through the same source. SetAll and GetAll move records in and out of
 * the current row; mx limits how many PV slots they handle, and 0 stands for Maxb.
 */
using System.Windows.Forms;

namespace AlneNix
{
    public class SeikTable : DataRowEditor
    {
        public string SelectSQL(string _InpStr = "", bool ReadSeib = false)
        {
            string froms = "";

            string _str01;
            string _str02;

            // ReadSeib drops the DOSEIBAN in(0,1) restriction on the head row; the CODE join to
            // the head table is kept either way.
            if (ReadSeib)
            {
                _str01 = " and h2.CODE=s.CODE ";
            }
            else
            {
                _str01 = " and h2.CODE=s.CODE and h2.DOSEIBAN in(0,1) ";
            }

            // Only rows with one of the listed SKUBU codes are read.
            _str02 = " and SKUBU in(0,1,2,3,4,6,7,9,13,14) ";

            if (TextExtensions.isNotNull(AppStartup.Network.PlantID))
            {

                // With a plant ID set, a row must belong to that plant through the head table,
                // except SKUBU 6 rows, which pass whatever their plant.
                _str01 += string.Concat(" and (h2.PLANTID=", LL_DBLib.MojiIns(AppStartup.Network.PlantID), " or s.SKUBU=6)");
            }

            // _InpStr is appended last, so it must begin with ' and'. The query selects s.* plus
            // the item's BUMO as IBUMO, joins the item on CODE and BUMO, and applies the NOKANRI
            // condition, the SKUBU list and the head-table conditions.
            froms = " From " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i, " + AppStartup.HeadTbl + " h2";
            return "Select s.*,i.BUMO as IBUMO" + froms + " where i.CODE=s.CODE and i.BUMO=s.BUMO and " +
                                                AppStartup.LedgerDb.NotEqOrNull("i.NOKANRI", "9") + _str02 + _str01 + _InpStr;

        }

        public bool GetDataMemory(string dCode, string dBumo, string dNextBumo, int dSKubu, out TSeikRc SeikRc)
        {
            bool ret;
            // With the memory loaded the database is not queried; otherwise the four key columns
            // are added to SelectSQL and the current row after GetSQL becomes the result.
            if (AppGlobals.GottenMemorySeik)
            {
                ret = AppStartup.MonitorLib.SeikMemory.GetSeikMemory0(dCode, dBumo, dNextBumo, dSKubu, out SeikRc);
            }
            else
            {
                ret = GetSQL(SelectSQL() +
                            " and s.CODE=" + AppStartup.LedgerDb.QuoteValue(dCode) +
                            " and s.BUMO=" + AppStartup.LedgerDb.QuoteValue(dBumo) +
                            " and s.SKUBU=" + dSKubu.ToString() +
                            " and s.NEXTBUMO=" + AppStartup.LedgerDb.QuoteValue(dNextBumo));
                // On a miss SeikRc is still assigned, as an empty TSeikRc(0), so callers get a
                // record either way.
                if (ret) { SeikRc = All; }
                else { SeikRc = new TSeikRc(0); }
            }

            return ret;
        }

        public bool GetDataMemoryInLoop0(string dCode, string dBumo, string dNextBumo, int dSKubu, out TSeikRc SeikRc)
        {
            bool ret;
            if (AppGlobals.GottenMemorySeik)
            {
                // Same as GetDataMemory except that the memory lookup goes through
                // GetSeikMemoryInLoop0.
                ret = AppStartup.MonitorLib.SeikMemory.GetSeikMemoryInLoop0(dCode, dBumo, dNextBumo, dSKubu, out SeikRc);
            }
            else
            {
                ret = GetSQL(SelectSQL() +
                            " and s.CODE=" + AppStartup.LedgerDb.QuoteValue(dCode) +
                            " and s.BUMO=" + AppStartup.LedgerDb.QuoteValue(dBumo) +
                            " and s.SKUBU=" + dSKubu.ToString() +
                            " and s.NEXTBUMO=" + AppStartup.LedgerDb.QuoteValue(dNextBumo));
                if (ret) { SeikRc = All; }
                else { SeikRc = new TSeikRc(0); }
            }

            return ret;
        }

        public bool NextDataMemory0(bool DoDB, out TSeikRc SeikRc)
        {
            bool ret;
            // DoDB forces the database path even when the memory is loaded, so it should match the
            // source of the preceding Get call; Next walks the rows of the last GetSQL.
            if (AppGlobals.GottenMemorySeik && !DoDB)
            {
                ret = AppStartup.MonitorLib.SeikMemory.NextSeikMemory0(out SeikRc);
            }
            else
            {
                ret = Next();
                if (ret) { SeikRc = All; }
                else { SeikRc = new TSeikRc(0); }
            }

            return ret;
        }


        /// <summary>
        /// Each constructor sets tName to SeikTbl and then calls SetDefValInTeigi; the SqlBuilder
        /// variants set DbControl first.
        /// </summary>
        public SeikTable() { tName = AppStartup.SeikTbl; SetDefValInTeigi(); }
        public SeikTable(SqlBuilder _DBL) { DbControl = _DBL; tName = AppStartup.SeikTbl; SetDefValInTeigi(); }
        public SeikTable(bool _AutoCommit) : base(_AutoCommit) { tName = AppStartup.SeikTbl; SetDefValInTeigi(); }
        public SeikTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) { DbControl = _DBL; tName = AppStartup.SeikTbl; SetDefValInTeigi(); }

        public bool Add(TSeikRc rc, int mx)
        {
            // where 1=2 loads only the column layout, giving an instance that has read nothing a
            // schema for the new row.
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.SeikTbl + " where 1=2"); }

            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TSeikData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // mx goes on to SetAll to bound the PV copy; AddSumi passes 0, meaning all Maxb slots.
            return SetAll(rc, true, mx);
        }

        /// <summary>
        /// 内容を埋めて放り込む
        /// </summary>
        public bool AddSumi(TSeikRc rc)
        {
            if (Table.Columns.Count == 0) { GetSQL("select * from " + AppStartup.SeikTbl + " where 1=2"); }

            return SetAll(rc, true, 0);
        }

        public bool Put(TSeikRc rc, int mx)
        {
            // Without add mode the row is posted only when AutoCommit is on.
            return SetAll(rc, false, mx);
        }

        public bool Insert(TSeikRc rc)
        {
            FStr = ""; VStr = "";

            FStr = FStr + "," + "CODE"; VStr = VStr + "," + DbControl.QuoteValue(rc.Code);
            FStr = FStr + "," + "BUMO"; VStr = VStr + "," + DbControl.QuoteValue(rc.Bumo);
            FStr = FStr + "," + "SKUBU"; VStr = VStr + "," + rc.SKubu.ToString();
            FStr = FStr + "," + "NEXTBUMO"; VStr = VStr + "," + DbControl.QuoteValue(rc.NextBumo);
            FStr = FStr + "," + "HOKAN"; VStr = VStr + "," + DbControl.QuoteValue(rc.Hokan);
            FStr = FStr + "," + "SDKAKU"; VStr = VStr + "," + rc.SDKaku.ToString();
            FStr = FStr + "," + "SKAKU"; VStr = VStr + "," + rc.SKaku.ToString();
            FStr = FStr + "," + "RECOVER"; VStr = VStr + "," + rc.Recover.ToString();
            // Names and values come from two separate loops over the same range 1..Maxb, so they
            // line up. Example with Maxb=3: columns PV1,PV2,PV3 and values rc.PV[1], rc.PV[2],
            // rc.PV[3]. Slot 0 is skipped, so rc.PV needs at least Maxb+1 entries.
            for (int Ix = 1; Ix <= AppGlobals.Maxb; Ix++)
            {
                FStr = FStr + "," + "PV" + Ix.ToString();
            }
            for (int Ix = 1; Ix <= AppGlobals.Maxb; Ix++)
            {
                VStr = VStr + "," + rc.PV[Ix].ToString();
            }
            FStr = FStr + "," + "INPUTDATE"; VStr = VStr + ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
            FStr = FStr + "," + "INPUTUSER"; VStr = VStr + "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            UserFldInsertStr(false, rc);

            // True when at least one row is affected; this table has no log path.
            return 1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")");
        }

        /// <summary>
        /// ﾕｰｻﾞｰﾌｨｰﾙﾄﾞのMODORIをﾀﾞﾐｰﾃﾞｰﾀで賄う累計をする
        /// </summary>
        private void UserFldInsertStr(bool IsLogTbl, TSeikRc rc)
        {
            // Scratch instance holding rc in one new row; Put(rc, 0) copies all Maxb PV slots
            // before the table-based user-field overload reads it.
            SeikTable tr = new SeikTable();
            tr.GetNoData();
            tr.AddRow(true);
            tr.Put(rc, 0);
            if (UserfldList.Count == 0) { MakeUserFldList(tr); }
            UserFldInsertStr(IsLogTbl, tr);
        }

        public static TSeikRc GetAll(DataRowEditor ad, bool Org, int mx)
        {
            int _mx;
            // mx 0 means the full Maxb; PV is reallocated with mx+1 slots so indexes 1..mx are
            // valid and slot 0 stays 0.
            if (mx == 0) { _mx = AppGlobals.Maxb; } else { _mx = mx; }
            TSeikRc rc = new TSeikRc(_mx);
            rc.PV = new decimal[_mx + 1];

            rc.Code = ad.GetStr("CODE", Org);
            rc.Bumo = ad.GetStr("BUMO", Org);
            rc.SKubu = ad.GetInt("SKUBU", Org);
            rc.NextBumo = ad.GetStr("NEXTBUMO", Org);
            rc.Hokan = ad.GetStr("HOKAN", Org);
            rc.SDKaku = ad.GetInt("SDKAKU", Org);
            rc.SKaku = ad.GetInt("SKAKU", Org);
            rc.Recover = ad.GetDcm("RECOVER", Org);
            for (int Ix = 1; Ix <= _mx; Ix++)
            {
                rc.PV[Ix] = ad.GetPV(Ix, Org);
            }
            // The input stamps are read only on a full read; for example mx 5 fills PV[1..5] and
            // leaves InputDate and InputUser unread.
            if (mx == 0)
            {
                rc.InputDate = ad.GetDcm("INPUTDATE", Org);
                rc.InputUser = ad.GetStr("INPUTUSER", Org);
            }

            return rc;
        }

        /// <summary>
        /// すべてのﾌｨｰﾙﾄﾞへ一気にSetするｺﾏﾝﾄﾞ
        /// </summary>
        /// <param name="rc">ﾚｺｰﾄﾞｽﾄﾗｸﾁｬ</param>
        /// <param name="mx">ﾕｰｻﾞｰﾌｨｰﾙﾄﾞの数</param>
        /// <param name="_AddMode">DB操作中か</param>
        public bool SetAll(TSeikRc rc, bool _AddMode, int mx)
        {
            // rc.PV must hold index mx, or the loop below throws IndexOutOfRangeException.
            if (mx == 0) { mx = AppGlobals.Maxb; }
            AddMode = _AddMode;

            Code = rc.Code;
            Bumo = rc.Bumo;
            // SKubu, SDKaku and SKaku land in the row properties SegmentCode2, SalesDetailConfirm
            // and SalesConfirm.
            SegmentCode2 = rc.SKubu;
            NextBumo = rc.NextBumo;
            Hokan = rc.Hokan;
            SalesDetailConfirm = rc.SDKaku;
            SalesConfirm = rc.SKaku;
            Recover = rc.Recover;
            for (int Ix = 1; Ix <= mx; Ix++)
            {
                SetPV(Ix, rc.PV[Ix]);
            }

            // The input stamps always become today's input date and the current user, whatever rc
            // holds.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;

            // Posts only under AutoCommit or in add mode; AddMode is cleared before returning
            // true.
            if (AutoCommit | _AddMode) { Post(true, false, true); }

            AddMode = false;
            return true;
        }

        /// <summary>
        /// LookupMemoryを使う場合はda.FieldValueを使うこと
        /// </summary>
        public TSeikRc All
        {
            get { return GetAll(this, false, 0); }
            // Both accessors handle all Maxb slots; the setter posts even when AutoCommit is off.
            set { SetAll(value, false, 0); Post(true, false, true); }
        }

        public TSeikRc AllOrg { get { return GetAll(this, true, 0); } }


    }
}
