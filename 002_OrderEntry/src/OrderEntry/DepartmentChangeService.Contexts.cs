using System;
using System.Data;
using System.Data.Common;
using AlneNix;

namespace OrderEntry
{
    public partial class DepartmentChangeService
    {
        /// <summary>
        /// State of one MentBumo run. CopyVendorRecords copies the work-time (JIKA) and unit-price
        /// (TANK) rows of ItemCode from OldVendor to NewVendor, as MentItem does when an item's
        /// vendor changes: nothing is copied into a table where the new vendor already has rows,
        /// and copied price rows get new TIDs after the current maximum.
        /// </summary>
        private sealed class BumoChangeContext
        {
            public string ItemCode;
            public string OldVendor;
            public string NewVendor;

            internal void CopyVendorRecords()
            {
                InventoryCalculator db = AppStartup.LedgerDb;
                using (DbCommand cmd = db.MakeParamCommand("insert into " + AppStartup.JikaTbl + " (CODE,WCODE,VENDOR,DTIME,STIME,DTSUM,DANSUU,ADTIME,SOUTIME,SOUSUUIN,ATIME,NOTE" + db.DateUserStr(false) + ") " +
                    "select j.CODE,j.WCODE,{0},j.DTIME,j.STIME,j.DTSUM,j.DANSUU,j.ADTIME,j.SOUTIME,j.SOUSUUIN,j.ATIME,j.NOTE" + db.DateUserVal(false) + " from " + AppStartup.JikaTbl + " j where CODE={1} and VENDOR={2}" +
                    " and not Exists(Select CODE from " + AppStartup.JikaTbl + " where CODE={3} and VENDOR={4})",
                    NewVendor, ItemCode, OldVendor, ItemCode, NewVendor))
                {
                    cmd.ExecuteNonQuery();
                }
                AppStartup.ClientDb.CanLockContLastID(AppStartup.TankTbl);
                using (DbCommand cmd = db.MakeParamCommand("insert into " + AppStartup.TankTbl + " (TID,CODE,VCODE,VENDOR,WCODE,MAKERNAME,TDATE,EDATE,TVOL,TEMA,SPRICE,PRICE,TAXRATE,TAXKUBU,SOUKINGAKU,SOUSUUIN,APRICE,HOKAN,NOTE" + db.DateUserStr(false) + ") " +
                    "select ((select MAX(TID) from " + AppStartup.TankTbl + ")+(select count( * ) from " + AppStartup.TankTbl + " tt where t.TID>=tt.TID and tt.CODE={0} and tt.VENDOR={1})) as TEMPTID," +
                    "t.CODE,t.VCODE,{2},t.WCODE,t.MAKERNAME,t.TDATE,t.EDATE,t.TVOL,t.TEMA,t.SPRICE,t.PRICE,t.TAXRATE,t.TAXKUBU,t.SOUKINGAKU,t.SOUSUUIN,t.APRICE,t.HOKAN,t.NOTE" + db.DateUserVal(false) +
                    " from " + AppStartup.TankTbl + " t where t.CODE={3} and t.VENDOR={4}" +
                    " and not Exists(Select CODE from " + AppStartup.TankTbl + " where CODE={5} and VENDOR={6})",
                    ItemCode, OldVendor, NewVendor, ItemCode, OldVendor, ItemCode, NewVendor))
                {
                    cmd.ExecuteNonQuery();
                }
                AppStartup.ClientDb.UnLockContLastID(AppStartup.TankTbl);
            }
        }

        /// <summary>
        /// Name lookups of CheckAll. Each leaves its result in the owner's queryReader (one row
        /// with NAME, or BNAME, when found; none when not), where CheckAll reads it, and in
        /// FoundName.
        /// </summary>
        private sealed class NameLookup
        {
            public DepartmentChangeService Owner;
            public string FoundName;

            /// <summary>The item head (HEAD) name of the code.</summary>
            internal bool LookupName(string code)
            {
                return Lookup("NAME", AppStartup.HeadTbl, "CODE", code);
            }

            /// <summary>The department (SECT) name of the department code.</summary>
            internal bool LookupBName(string bumo)
            {
                return Lookup("BNAME", AppStartup.SectTbl, "BUMO", bumo);
            }

            private bool Lookup(string nameField, string table, string keyField, string key)
            {
                FoundName = "";
                bool found = false;
                using (DbCommand cmd = AppStartup.LedgerDb.MakeParamCommand("select " + nameField + " from " + table + " where " + keyField + "={0}", key))
                using (DbDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        found = true;
                        FoundName = Convert.ToString(r[0]);
                    }
                }
                DataRowEditor reader = Owner.queryReader;
                reader.GetSQL("select " + nameField + " from " + table + " where 1=0");
                if (found)
                {
                    DataRow row = reader.Table.NewRow();
                    row[nameField] = FoundName;
                    reader.Table.Rows.Add(row);
                    reader.CurrentIndex = 0;
                }
                return found;
            }
        }
    }
}
