/*
 * Declares a subclass of SharedServices that adds no members of its own.
 */
using System.Windows.Forms;

namespace OrderEntry
{
    public class DefaultComponent : SharedServices
    {

        /// <summary>
        /// Only implicitly runs the base parameterless constructor.
        /// </summary>
        public DefaultComponent()
        {

        }

    }
}
