/*
 * Empty class deriving from SharedServices that adds no members.
 */
using System.Windows.Forms;
using System.ServiceProcess;
using AlneNix;
using System.ServiceModel;

namespace OrderEntry
{
    public class StockAllocatorCompat : SharedServices
    {
    }
}
