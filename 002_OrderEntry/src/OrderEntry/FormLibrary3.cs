using System.Windows.Forms;
using System.ServiceModel;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// DModelLib
    /// </summary>
    public class FormLibrary3 : SharedServices
    {
        /// <summary>
        /// Adds no members of its own; everything it offers comes from SharedServices.
        /// </summary>
        public FormLibrary3() { }
    } //FormLibrary3-e
}//namespace-e
