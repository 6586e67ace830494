/*
 * Subclasses SharedServices, adding only an empty public constructor.
 */
using System.Data.OracleClient;
using System.Windows.Forms;

namespace OrderEntry
{
    public class OrderEntryServices : SharedServices
    {
        /// <summary>
        /// Implicitly runs SharedServices' parameterless constructor first.
        /// </summary>
        public OrderEntryServices()
        {
        }
    }
}
