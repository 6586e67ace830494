using System.Windows.Forms;
using Express;
using Express.Db;
using Express.Control;
using Express.Drawing;
using Express.O2S.Components.PDFView4NET;
using ClosedXML.Excel;

namespace OrderEntry
{
    /// <summary>
    /// Empty form library; all behaviour comes from SharedServices.
    /// </summary>
    public class DefaultFormLib : SharedServices
    {
        public DefaultFormLib()
        {
        }
    }    
}
