/*
 * Declares a docking panel's shared static flags and a nested helper that reports whether a table
 * has any row whose column equals a given value.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class ButtonBarPanel : DockContent
    {
        public static Type PanelType = typeof(ButtonBarPanel);

        /// <summary>
        /// Static, so these flags are shared by every panel instance.
        /// </summary>
        public static bool userbtnchanged = false;
        public static bool yobidasibtnchanged = false;

        private sealed class RowCountQuery
        {
            public ButtonBarPanel Owner;
            public string ColumnName;
            public string ColumnValue;

            public RowCountQuery()
            {
            }

            internal bool HasRows(string tableName)
            {
                // Owner must be set first; only the value passes through MojiIns, while table and
                // column names are inserted as given.
                return Owner.DbConnection.GetInt("select count(*) from " + tableName + " where " + this.ColumnName + "=" + Owner.DbConnection.MojiIns(this.ColumnValue)) > 0;
            }
        }
    }
}
