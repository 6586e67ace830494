using System;

namespace AlneNix
{
    public partial class AppUtilities
    {
        /// <summary>
        /// Sets the isolation level that each open store of AppStartup (ledger, client, report,
        /// general) uses for its transactions: snapshot on SQL Server, enabling it on the
        /// database when needed, and ReadCommitted on Oracle (see SetSnapshotIsolationLevel).
        /// Returns false when a store's database refused snapshot isolation.
        /// </summary>
        public bool SetIsolationLvl()
        {
            bool result = true;
            foreach (SqlBuilder store in new SqlBuilder[] { AppStartup.LedgerDb, AppStartup.ClientDb, AppStartup.ReportDb, AppStartup.GeneralDb })
            {
                if (store == null || store.OOPdce == null)
                {
                    continue;
                }
                if (!store.SetSnapshotIsolationLevel(store.OOPdce.Database))
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
