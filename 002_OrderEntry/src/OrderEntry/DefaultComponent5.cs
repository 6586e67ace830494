/*
 * Declares a SharedServices subclass that adds no members of its own.
 */
using System.Windows.Forms;
using System.Data.OleDb;

namespace OrderEntry
{
    public class DefaultComponent5 : SharedServices
    {
        /// <summary>
        /// Implicitly calls SharedServices' parameterless constructor.
        /// </summary>
        public DefaultComponent5()
        {
        }
    }
}
