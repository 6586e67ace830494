/*
 * Declares Widget, an InputBaseLibrary subclass that adds nothing and defers all construction to
 * the base constructor.
 */
#region Using Directives

using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Windows.Forms;
using Oracle.ManagedDataAccess.Client;

#endregion

namespace OrderEntry
{
    public class Widget : InputBaseLibrary
    {
        public Widget()
            : base()
        {
        }
    }
}
