/*
 * Declares a panel type that adds no members of its own, so everything it does comes from
 * SharedServices.
 */
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Security.Cryptography;


using System.ServiceModel;
using System.ServiceModel.Channels;

using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Security.Principal;
using System.Management;

namespace OrderEntry
{
    public class DefaultPanel : SharedServices
    {
    
        /// <summary>
        /// Does nothing itself; only the base class constructor runs.
        /// </summary>
        public DefaultPanel()
        {
        }
    }     
}
