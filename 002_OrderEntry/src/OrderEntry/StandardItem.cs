/*
 * Declares StandardItem as a SharedServices subclass whose only member is an empty parameterless
 * constructor.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO.Ports;
using NonMailNet;
using System.Data.OleDb;
using System.Data.OracleClient;

namespace OrderEntry
{
    public class StandardItem : SharedServices
    {
        public StandardItem()
        {
        }
    }
}
