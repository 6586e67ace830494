/*
 * Empty SharedServices subclass that WorkForm creates and assigns as Lib.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

using AlneNix;

namespace OrderEntry
{
    public class WorkFormLib : SharedServices
    {
        public WorkFormLib()
        {
        }
    }
}
