/*
 * A SharedServices subclass that only declares an empty constructor.
 */
using System.Data.OracleClient;
using System.Windows.Forms;

namespace OrderEntry {
    public class SharedLibrary : SharedServices {
        public SharedLibrary() //constructor
        {
        }
    }
}
