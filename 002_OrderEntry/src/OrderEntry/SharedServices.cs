/*
 * Groups handles to application services; the two static fields and some instance fields are
 * initialised from AppStartup members, while the others start unassigned.
 */
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
namespace OrderEntry
{
    public class SharedServices
    {
 public static InventoryCalculator Logger=AppStartup.LedgerDb;
    public static ContStore Config=AppStartup.ClientDb;
      public global::AlneNix.AppSettings  SqlHelper;
      public UserSettings  SessionSettings;
      public ErrorHandler Err= AppStartup.Err;
      public AppUtilities Utilities= AppStartup.Ui;
      public StockAllocator UserAccess;
    }
}
