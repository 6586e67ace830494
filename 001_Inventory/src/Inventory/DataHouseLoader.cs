using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Reads the stored definition of one data panel of a screen into a GridEditor.
    /// </summary>
    public static class DataHouseLoader
    {
        /// <summary>
        /// Reads the stored tab title of data panel gNum of screen FrmName into Dh.TabTitleStr;
        /// with DisplayMode 1 (titles only) that is all. Otherwise the stored parts of the panel's
        /// query are read as well and returned joined.
        /// </summary>
        public static string EachDataHouse(string FrmName, GridEditor Dh, int gNum, bool ForPanel, int DisplayMode, InventoryCalculator Db, bool FromFieldList)
        {
            string dhName = Db.DhName(FrmName, gNum);
            Dh.TabTitleStr = GetStored(FrmName, dhName, "Title", gNum);
            if (DisplayMode == 1)
            {
                return "";
            }
            Dh.SelectOrgStr = GetStored(FrmName, dhName, "select", gNum);
            Dh.FromOrgStr = GetStored(FrmName, dhName, "from", gNum);
            Dh.WhereOrgStr = GetStored(FrmName, dhName, "where", gNum);
            Dh.OrderByOrgStr = GetStored(FrmName, dhName, "Orderby", gNum);
            return (Dh.SelectOrgStr + " " + Dh.FromOrgStr + " " + Dh.WhereOrgStr + " " + Dh.OrderByOrgStr).Trim();
        }

        /// <summary>
        /// The shared ("ALL") entry of the control table for the panel, or "" when none is stored.
        /// </summary>
        private static string GetStored(string FrmName, string dhName, string key, int gNum)
        {
            TContRc rc = AppGlobals.CL.GetRc("ALL", FrmName, dhName, key, gNum.ToString(), 0, 0, "", AppGlobals.AttribType.pub);
            return TextExtensions.isNull(rc.TextVal) ? "" : rc.TextVal;
        }
    }
}
