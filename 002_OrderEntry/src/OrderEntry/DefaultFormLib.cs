/*
 * Declares an empty library class that inherits everything from SharedServices.
 */
using System.Windows.Forms;
using ClosedXML.Excel;

namespace OrderEntry
{
    public class DefaultFormLib : SharedServices
    {
        public DefaultFormLib()
        {
        }
    }    
}
