/*
 * Groups application settings, screen settings, an allocator and shared helpers. Err and Utility
 * are read from AppGlobals for each instance, while the two static fields read it once for the
 * type.
 */
namespace Inventory
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using AlneNix;
    using WeifenLuo.WinFormsUI.Docking;

    public class SharedServices
    {
        public AppSettings Query;
        public FormUserSettings Screens;
        public AlneNix.StockAllocator UserAccess;
        public AlneNix.ErrorHandler Err = AlneNix.AppGlobals.Err;
        public AlneNix.AppUtilities Utility = AlneNix.AppGlobals.UL;
        public static AlneNix.InventoryCalculator ConfigLookup = AlneNix.AppGlobals.LL;
        public static ContStore ConfigList = AlneNix.AppGlobals.CL;
    }
}
