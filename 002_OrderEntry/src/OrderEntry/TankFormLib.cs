/*
 * Empty SharedServices subclass that TankForm creates and assigns as Lib.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

using AlneNix;

namespace OrderEntry
{
    public class TankFormLib : SharedServices
    {
        public TankFormLib()
        {
        }
    }
}
