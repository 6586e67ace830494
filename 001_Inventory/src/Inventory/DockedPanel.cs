/*
 * Declares a dockable WinForms panel that takes the shared ledger object when constructed, keeps
 * two flags shared by every instance, and nests a helper that asks that ledger whether a table
 * holds a row matching one column value.
 */
using System;
using System.IO.Compression;
using System.Data.OleDb;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using System.ServiceProcess;
using System.Drawing.Printing;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using WeifenLuo.WinFormsUI.Docking;

using NonMailNet;

namespace Inventory {
    public partial class DockedPanel : DockContent {
        public AlneNix.InventoryCalculator LL = AlneNix.AppStartup.LedgerDb;

        #region 변수

        public static Type SelfType = typeof(DockedPanel);

        public static bool userbtnchanged = false;

        public static bool yobidasibtnchanged = false;

        #endregion

        /// <summary>
        /// Owner must be set before Exists is called, because the query runs through Owner.LL.
        /// </summary>
        private sealed class RowExistsQuery {
            public DockedPanel Owner;
            public string ColumnName;
            public string ColumnValue;

            internal bool Exists(string tableName) {
                // Builds one count query: the value goes through MojiIns, while the table and
                // column names are inserted as given. A count of zero returns false, and any
                // higher count returns true.
                return Owner.LL.GetInt("select count(*) from " + tableName + " where " + ColumnName + "=" + Owner.LL.MojiIns(ColumnValue)) > 0;
            }
        }

    }
}
