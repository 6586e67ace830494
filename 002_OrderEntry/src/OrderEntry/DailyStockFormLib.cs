/*
 * Empty SharedServices subclass that DailyStockForm creates as its FrmLib and Lib.
 */
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlneNix;
#nullable disable
namespace OrderEntry;

public class DailyStockFormLib : SharedServices
{
}
