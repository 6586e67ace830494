using System.Security.Cryptography;
using System.IO.Compression;

namespace OrderEntry
{
    /// <summary>
    /// Declares only a constructor; everything else comes from SharedServices.
    /// </summary>
    public class DefaultComponent2 : SharedServices
    {
        /// <summary>
        /// The body is empty, but SharedServices' parameterless constructor still runs first.
        /// </summary>
        public DefaultComponent2()
        {
        }
    }
}
