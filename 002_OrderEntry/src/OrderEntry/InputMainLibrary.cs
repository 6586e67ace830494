using Oracle.ManagedDataAccess.Client;
using AlneNix;
using System.Windows.Forms;

namespace OrderEntry
{
    /// <summary>
    /// `InputMainLibrary` adds nothing to `InputBaseLibrary` beyond an empty constructor.
    /// </summary>
    public class InputMainLibrary : OrderEntry.InputBaseLibrary
    {
        public InputMainLibrary()
        {
        }
    }
}
